// Stand-in for Android.Views, Android.Widget and Com.Google.Android.Material.Button of Xamarin.Android: views that hold
// what is set on them (layout parameters, colours, padding, children, click handlers); nothing is laid out or drawn,
// and VideoView records the address it is asked to play as a request to the device (EssentialsHost) without playing it.
using System;
using System.Collections.Generic;
using AColor = Android.Graphics.Color;
using Context = Android.Content.Context;
using Drawable = Android.Graphics.Drawables.Drawable;

namespace Android.Views
{
    public enum TextAlignment { Inherit, Gravity, TextStart, TextEnd, Center, ViewStart, ViewEnd }

    public class View
    {
        public View(Context context) { Context = context; }

        public Context Context { get; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public Drawable Background { get; set; }
        public global::Android.Content.Res.ColorStateList BackgroundTintList { get; set; }
        public AColor BackgroundColor { get; private set; }
        public bool Enabled { get; set; } = true;
        public bool Focusable { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public int MinimumWidth { get; private set; }
        public int MinimumHeight { get; private set; }
        public (int Left, int Top, int Right, int Bottom) Padding { get; private set; }

        public event EventHandler Click;

        /// <summary>The host taps the view.</summary>
        public bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        public void SetBackgroundColor(AColor color) => BackgroundColor = color;
        public void SetPadding(int left, int top, int right, int bottom) => Padding = (left, top, right, bottom);
        public void SetMinimumWidth(int minWidth) => MinimumWidth = minWidth;
        public void SetMinimumHeight(int minHeight) => MinimumHeight = minHeight;
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }

        public IReadOnlyList<View> Children => children;

        public void AddView(View child) => children.Add(child);

        public class LayoutParams
        {
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }
            public int Height { get; set; }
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

        public AColor TextColor { get; private set; }
        public int MinWidth { get; private set; }
        public int MinHeight { get; private set; }

        public void SetTextColor(AColor color) => TextColor = color;
        public void SetMinWidth(int minPixels) => MinWidth = minPixels;
        public void SetMinHeight(int minPixels) => MinHeight = minPixels;
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }

        public Drawable Drawable { get; private set; }

        public void SetImageDrawable(Drawable drawable) => Drawable = drawable;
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

        /// <summary>Whether Start was called (nothing is played).</summary>
        public bool IsPlaying { get; private set; }

        public void SetVideoURI(global::Android.Net.Uri uri) => VideoUri = uri;

        public void Start()
        {
            IsPlaying = true;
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
