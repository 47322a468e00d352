// Stand-in for Android.Views, Android.Widget and Com.Google.Android.Material.Button of Xamarin.Android: views that hold
// the properties the app sets on them (layout parameters, background, alignment, click handlers); colours, padding, sizes
// and children given through Set…/AddView are dropped, as nothing reads them. Nothing is laid out or drawn, and VideoView
// records the address it is asked to play as a request to the device (EssentialsHost) without playing it.
using System;
using AColor = Android.Graphics.Color;
using Context = Android.Content.Context;
using Drawable = Android.Graphics.Drawables.Drawable;

namespace Android.Views
{
    /// <summary>
    /// Only two of Android's text alignments exist here, so ViewEnd is 1 rather than Android's 6.
    /// </summary>
    public enum TextAlignment { Inherit, ViewEnd }

    public class View
    {
        public View(Context context) { Context = context; }

        public Context Context { get; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public Drawable Background { get; set; }
        public global::Android.Content.Res.ColorStateList BackgroundTintList { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Focusable { get; set; }
        public TextAlignment TextAlignment { get; set; }

        /// <summary>
        /// Nothing in this stub raises Click, whereas Android raises it when the view is tapped or
        /// PerformClick is called.
        /// </summary>
        public event EventHandler Click;

        public void SetBackgroundColor(AColor color) { }
        public void SetPadding(int left, int top, int right, int bottom) { }
        public void SetMinimumWidth(int minWidth) { }
        public void SetMinimumHeight(int minHeight) { }
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context) { }

        public void AddView(View child) { }

        public class LayoutParams
        {
            public const int WrapContent = -2;

            /// <summary>
            /// Width and height are ignored here; Android keeps them in the Width and Height
            /// fields.
            /// </summary>
            public LayoutParams(int width, int height) { }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
        }
    }
}

namespace Android.Widget
{
    using Android.Views;

    public enum Orientation { Horizontal, Vertical }

    public class TextView : View
    {
        public TextView(Context context) : base(context) { }

        public string Text { get; set; }

        public void SetTextColor(AColor color) { }
        public void SetMinWidth(int minPixels) { }
        public void SetMinHeight(int minPixels) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }

        public void SetImageDrawable(Drawable drawable) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }

        public Orientation Orientation { get; set; }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
    }

    public class VideoView : View
    {
        public VideoView(Context context) : base(context) { }

        public global::Android.Net.Uri VideoUri { get; private set; }

        public void SetVideoURI(global::Android.Net.Uri uri) => VideoUri = uri;

        public void Start()
        {
            lock (Xamarin.Essentials.EssentialsHost.Requests)
                Xamarin.Essentials.EssentialsHost.Requests.Add("video: " + VideoUri);
        }
    }
}

namespace Com.Google.Android.Material.Button
{
    public class MaterialButton : global::Android.Widget.TextView
    {
        public MaterialButton(Context context) : base(context) { Background = new Drawable(); }
    }
}
