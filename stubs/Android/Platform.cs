// Stand-in for Xamarin.Forms.Platform.Android (renderer base classes, ToAndroid/ToView) and Xamarin.Forms.Forms.Context:
// the types the Android renderer and pages compile against. No platform creates renderers here; ToView wraps an
// Android view in a Xamarin.Forms view that holds it.
using System;
using System.ComponentModel;
using AView = Android.Views.View;
using Context = Android.Content.Context;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static Context Context { get; set; } = global::Android.App.Application.Context;
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsViewGroup : global::Android.Views.ViewGroup
    {
        public FormsViewGroup(Context context) : base(context) { }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public abstract class VisualElementRenderer<TElement> : FormsViewGroup where TElement : VisualElement
    {
        protected VisualElementRenderer(Context context) : base(context) { }

        public TElement Element { get; private set; }

        public global::Android.Views.ViewGroup ViewGroup => this;

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
    {
        protected ViewRenderer(Context context) : base(context) { }

        public TNativeView Control { get; private set; }

        protected virtual void OnFocusChangeRequested(object sender, VisualElement.FocusRequestArgs e) { }
    }

    /// <summary>A Xamarin.Forms view standing for an Android view placed in the page.</summary>
    public class NativeViewWrapper : View
    {
        public NativeViewWrapper(AView nativeView) { NativeView = nativeView; }

        public AView NativeView { get; }
    }

    public static class LayoutExtensions
    {
        public static View ToView(this AView view) => new NativeViewWrapper(view);
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color self) =>
            self.IsDefault
                ? new global::Android.Graphics.Color(0)
                : new global::Android.Graphics.Color((int)Math.Round(self.R * 255), (int)Math.Round(self.G * 255), (int)Math.Round(self.B * 255), (int)Math.Round(self.A * 255));
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public static class ImageSourceExtensions
    {
        /// <summary>A font glyph as an Android drawable: it keeps the glyph, size and colour; nothing is drawn.</summary>
        public static global::Android.Graphics.Drawables.Drawable ToBitmap(this FontImageSource source, global::Android.Content.Context context) =>
            new GlyphDrawable { Glyph = source.Glyph, Size = source.Size, Color = source.Color };
    }

    public class GlyphDrawable : global::Android.Graphics.Drawables.Drawable
    {
        public string Glyph { get; set; }
        public double Size { get; set; }
        public Color Color { get; set; }
    }
}
