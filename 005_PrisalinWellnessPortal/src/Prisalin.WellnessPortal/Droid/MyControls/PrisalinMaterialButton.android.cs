/*
 * Android renderer that turns a PrisalinMaterialButton into a native Material button and a
 * separate text label, both tinted with the background colour of the element's "myframe" child.
 * OnElementChanged builds the native views once, then updates the tint and enabled state and
 * attaches OnButtonClick. The button's enabled state follows the element's IsBusy. When the button
 * is clicked and the element is not busy, the frame's content is replaced with two icon images
 * that run the camera and attachment commands. Then the element's Clicked is raised, and
 * ActionCommand runs if it is set.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Util;
using Com.Google.Android.Material.Button;
using Com.Google.Android.Material.Shape;
using LUMISOFT.MyWellnessPortal.MyControls;
using Prisalin.WellnessPortal.Droid.MyControls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Forms = Xamarin.Forms.Forms;
using Android.Support.V4.Content;
using Android.Support.V4.Graphics.Drawable;
using Android.Views;

[assembly: ExportRenderer(typeof(PrisalinMaterialButton), typeof(Prisalin.WellnessPortal.Droid.MyControls.PrisalinMaterialButtonRenderer))]
namespace Prisalin.WellnessPortal.Droid.MyControls
{
    using AButton = Com.Google.Android.Material.Button.MaterialButton;
    using Label = Android.Widget.TextView;
    using LUMISOFT.MyWellnessPortal.Droid;
    using Android.OS;
    using Java.IO;
    using Android.Provider;
    using RelativeLayout = Android.Widget.RelativeLayout;
    public class PrisalinMaterialButtonRenderer : ViewRenderer<PrisalinMaterialButton, AButton>
    {
        public PrisalinMaterialButtonRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<PrisalinMaterialButton> e)
        {
            // Registers AndroidFileOpener with the DependencyService on every element change,
            // before the base handler runs.
            global::Xamarin.Forms.DependencyService.Register<AndroidFileOpener>();
            base.OnElementChanged(e);

            // Detaches the click handler from the outgoing element, pairing with the subscription
            // at the end of this method.
            if (e.OldElement != null)// Unsubscribe
            {
                Control.Click -= OnButtonClick;
            }
            if (e.NewElement != null)
            {
                // The element must contain a MyAwesomeFrame named "myframe". Its BackgroundColor
                // drives the tint of the button and the label text colour.
                MyAwesomeFrame myFrameControl = e.NewElement.FindByName<MyAwesomeFrame>("myframe");
                var baseColor = myFrameControl.BackgroundColor.ToAndroid();



                
                // Native views are created only when no Control exists yet. Later element changes
                // reuse the existing Control and only refresh its tint, enabled state and click
                // subscription below.
                if (Control == null)
                {
                    AButton nativeButton = new AButton(Context);
                    nativeButton.BackgroundTintList = ColorStateList.ValueOf(baseColor);
                    Label mylbl = new Label(Context);
                    // The label text is copied once from a Forms Label named "myLabel", and is
                    // null when no such label is found.
                    mylbl.Text = e.NewElement.FindByName<Xamarin.Forms.Label>("myLabel")?.Text;
                    mylbl.SetTextColor(baseColor);
                    RelativeLayout relativeLayout = new RelativeLayout(Context);
                    relativeLayout.BackgroundTintList = Android.Content.Res.ColorStateList.ValueOf(baseColor);

                    // Zeroing both minimum-size pairs lets the button shrink to its content
                    // instead of keeping the Material defaults.
                    nativeButton.SetMinWidth(0);
                    nativeButton.SetMinHeight(0);
                    nativeButton.SetMinimumWidth(0);
                    nativeButton.SetMinimumHeight(0);
                    // Margins are raw pixel counts, not scaled by screen density.
                    MarginLayoutParams param = new MarginLayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

                    param.TopMargin = 2;
                    param.LeftMargin = 24;
                    param.RightMargin = 24;
                    param.BottomMargin = 8;
                    nativeButton.LayoutParameters = param;


                    // SetNativeControl makes the button this renderer's Control. The label,
                    // wrapped in a RelativeLayout, is then added to the renderer as a separate
                    // child.
                    SetNativeControl(nativeButton);

                    MarginLayoutParams mylblParam = new MarginLayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
                    mylblParam.TopMargin = 24;
                    mylblParam.LeftMargin = 36;
                    mylblParam.RightMargin = 36;
                    mylblParam.BottomMargin = 8;
                    mylbl.LayoutParameters = mylblParam;

                    relativeLayout.AddView(mylbl);
                    AddView(relativeLayout);

                }
                
                // Clearing the colour filter lets the tint list set on the next line decide the
                // background colour.
                this.Control.Background.SetColorFilter(null);
                this.Control.BackgroundTintList = Android.Content.Res.ColorStateList.ValueOf(baseColor);
                Control.Focusable = true;
                // The button stays disabled while the element reports IsBusy.
                Control.Enabled = !e.NewElement.IsBusy;
               
                Control.Click += OnButtonClick;
                
             }
        }



        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Every property change re-reads IsBusy, whichever property changed.
            this.Control.Enabled = !this.Element.IsBusy;
        }

        private void OnButtonClick(object sender, System.EventArgs e)
        {
            // Clicks are ignored while busy, even if one slips through.
            if (this.Element.IsBusy) return;

            // Builds a panel of two icon images and assigns it as the frame's content, replacing
            // whatever the frame showed before.
            void onDisplayActionSheetFunc(EventArgs eventArgs)
            {
                var source = new FontImageSource
                {
                    Glyph = "",
                    Size = 40,
                    Color = Color.FromHex("#1264A3")
                };

                var imageView = new Android.Widget.ImageView(Context);

                // Renders the font glyph to a drawable so a plain ImageView can show it.
                var ffSource = source.ToBitmap(Context);

                imageView.SetImageDrawable(ffSource);
                void OnTapCamera()
                {
                    // The camera command receives the original button-click EventArgs, not the
                    // image's own tap args.
                    this.Element.ShowCameraCommand.Execute(eventArgs);
                }

                imageView.Click += (sender1, args) => OnTapCamera();

                var source2 = new FontImageSource
                {
                    Glyph = "",
                    Size = 40,

                    Color = Color.FromHex("#1264A3")
                };
                var imageView2 = new Android.Widget.ImageView(Context);

              
                var ffSource2 = source2.ToBitmap(Context);
                imageView2.SetImageDrawable(ffSource2);
               

                imageView2.Click += (sender2, args) =>
                {
                    // The attachment command also receives the original button-click EventArgs.
                    this.Element.ShowAttachmentCommand.Execute(eventArgs);
                };


                var linearLayout = new Android.Widget.LinearLayout(Context);
                linearLayout.SetBackgroundColor(Android.Graphics.Color.White);
                linearLayout.SetPadding(10, 10, 10, 10);
                // Portrait mode lays the two icons side by side, and landscape stacks them.
                if (DisplayProperties.PortraitMode)
                {
                    linearLayout.Orientation = Android.Widget.Orientation.Horizontal;

                }
                else
                {
                    linearLayout.Orientation = Android.Widget.Orientation.Vertical;

                }

                // Only one exact pixel width gives both icons a fixed 150-pixel width. Every other
                // width lets them wrap their content. Both branches share one LayoutParams
                // instance between the two images.
                int width= Android.Content.Res.Resources.System.DisplayMetrics.WidthPixels;
                if (width == 2177) {
                    Android.Widget.LinearLayout.LayoutParams layoutParams = new Android.Widget.LinearLayout.LayoutParams(150, ViewGroup.LayoutParams.WrapContent);
                    imageView.LayoutParameters = layoutParams;
                    imageView2.LayoutParameters = layoutParams;
                }
                else
                {
                    Android.Widget.LinearLayout.LayoutParams layoutParams = new Android.Widget.LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                    imageView.LayoutParameters = layoutParams;
                    imageView2.LayoutParameters = layoutParams;
                }
                // This padding replaces the 10-pixel padding set above.
                linearLayout.SetPadding(20, 20, 20, 20);

                imageView.TextAlignment = Android.Views.TextAlignment.ViewEnd;
                imageView2.TextAlignment = Android.Views.TextAlignment.ViewEnd;

                linearLayout.AddView(imageView);
                linearLayout.AddView(imageView2);
              
                // ToView wraps the native layout as a Forms view so it can become the frame's
                // Content.
                this.Element.FindByName<MyAwesomeFrame>("myframe").Content = linearLayout.ToView();

            }

            // Both branches show the icon panel and raise Clicked. ActionCommand runs only when it
            // is set, and only after Clicked.
            if (this.Element.ActionCommand != null)
            {
                onDisplayActionSheetFunc(e);
                this.Element.Clicked(this.Element, e);
                this.Element.ActionCommand.Execute(e);
            }
            else
            {
                onDisplayActionSheetFunc(e);
                this.Element.Clicked(this.Element, e);
            }
        }
        protected override void OnFocusChangeRequested(object sender, VisualElement.FocusRequestArgs e)
        {
            base.OnFocusChangeRequested(sender, e);
        }
    }
}
