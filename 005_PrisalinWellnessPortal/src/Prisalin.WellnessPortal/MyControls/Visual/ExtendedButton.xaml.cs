/*
 * A tappable content view that exposes a label, an image source and two colors as bindable
 * properties, and binds its own XAML to itself. Picking a named palette through
 * ActiveButtonBaseColor makes its property-changed handler write a fixed pair of hex colors into
 * ButtonColor and ButtonColor2. A tap raises Clicked first and then runs a short fade-out and
 * fade-in.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.MyControls.Visual
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExtendedButton : ContentView
    {
        /// <summary>
        /// The default is ButtonBaseColor.Default, which the switch in
        /// extendedButton_PropertyChanged does not handle, so the two colors keep their own
        /// defaults until another palette is set.
        /// </summary>
        public static readonly BindableProperty ActiveButtonBaseColorProperty = BindableProperty.Create("ActiveButtonBaseColor", typeof(ButtonBaseColor), typeof(ContentView), ButtonBaseColor.Default, BindingMode.OneWay, null, HandleTextPropertyChanged);
        /// <summary>
        /// The four properties below are TwoWay, so a bound source is updated when the palette
        /// handler overwrites ButtonColor or ButtonColor2.
        /// </summary>
        public static readonly BindableProperty ButtonLabelProperty = BindableProperty.Create("ButtonLabel", typeof(string), typeof(ExtendedButton), null, BindingMode.TwoWay);
        public static readonly BindableProperty ButtonColor2Property = BindableProperty.Create("ButtonColor2", typeof(Color), typeof(ExtendedButton), new Color(), BindingMode.TwoWay);
        public static readonly BindableProperty ButtonColorProperty = BindableProperty.Create("ButtonColor", typeof(Color), typeof(ExtendedButton), new Color(), BindingMode.TwoWay);
        public static readonly BindableProperty ButtonImageProperty = BindableProperty.Create("ButtonImage", typeof(string), typeof(ExtendedButton), null, BindingMode.TwoWay);


        public event EventHandler Clicked;
        public ExtendedButton()
        {
            InitializeComponent();
            // Binding the view to itself lets the XAML read ButtonLabel, ButtonImage and the color
            // properties directly, without a view model.
            BindingContext = this;

            // This handler, not the BindableProperty callback, is what turns a palette choice into
            // colors.
            PropertyChanged += extendedButton_PropertyChanged;
            
        }

        void extendedButton_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            

            if (e.PropertyName == "ActiveButtonBaseColor")
            {
                // Each case sets ButtonColor to the lighter shade and ButtonColor2 to the darker
                // one. A value with no case leaves both colors as they were.
                switch (ActiveButtonBaseColor)
                {
                    case ButtonBaseColor.Red:
                        ButtonColor = Color.FromHex("#D5503F");
                        ButtonColor2 = Color.FromHex("#a8392a");
                        break;
                    case ButtonBaseColor.Yellow:
                        ButtonColor = Color.FromHex("#ff9d29");
                        ButtonColor2 = Color.FromHex("#c47212");
                        break;
                    case ButtonBaseColor.LightGreen:
                        ButtonColor = Color.FromHex("#2a9c93");
                        ButtonColor2 = Color.FromHex("#245954");
                        break;
                    case ButtonBaseColor.DarkishGreen:
                        ButtonColor = Color.FromHex("#559e46");
                        ButtonColor2 = Color.FromHex("#336C27");
                        break;
                    case ButtonBaseColor.Blue:
                        ButtonColor = Color.FromHex("#4983ab");
                        ButtonColor2 = Color.FromHex("#0A4974");
                        break;
                    case ButtonBaseColor.Pink:
                        ButtonColor = Color.FromHex("#cc436f");
                        ButtonColor2 = Color.FromHex("#9C2249");
                        break;


                }
            }
        }

        public ButtonBaseColor ActiveButtonBaseColor
        {
            get { return (ButtonBaseColor)GetValue(ActiveButtonBaseColorProperty); }
            set { SetValue(ActiveButtonBaseColorProperty, value); }
        }

        static void HandleTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
        }
        

        /// <summary>
        /// Subscribers run before the fade starts. The view drops to 70% opacity over 200 ms, then
        /// returns to full opacity over another 200 ms, about 400 ms in all.
        /// </summary>
        async void OnTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            OnClickEvent(EventArgs.Empty);
             await Task.Run(async () =>
            {
                await this.FadeTo(0.7, 200);
                await this.FadeTo(1, 200);
            });
        }

        /// <summary>
        /// Does nothing when no handler is attached. Subclasses can override this to change or
        /// extend what a click does.
        /// </summary>
        protected virtual void OnClickEvent(EventArgs e)
        {
            if (this.Clicked != null)
            {
                this.Clicked(this, e);
            }
        }

        public string ButtonLabel
        {
            get { return (string)GetValue(ButtonLabelProperty); }
            set { SetValue(ButtonLabelProperty, value); }
        }

        public Color ButtonColor2
        {
            get { return (Color)GetValue(ButtonColor2Property); }
            set { SetValue(ButtonColor2Property, value); }
        }

        public Color ButtonColor
        {
            get { return (Color)GetValue(ButtonColorProperty); }
            set { SetValue(ButtonColorProperty, value); }
        }

        public string ButtonImage
        {
            get { return (string)GetValue(ButtonImageProperty); }
            set { SetValue(ButtonImageProperty, value); }
        }
    }
}
