// Stand-in for Xamarin.Forms.Platform.Android (renderer base classes, ToAndroid/ToView/ToBitmap) and
// Xamarin.Forms.Forms.Context: the types the Android renderer and pages compile against. No platform creates renderers
// here; ToView gives an empty Xamarin.Forms view in the Android view's place.
using System;
using System.ComponentModel;
using AView = Android.Views.View;
using Context = Android.Content.Context;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static Context Context { get; } = global::Android.App.Application.Context;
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

        /// <summary>
        /// Never set, so it stays null; Xamarin.Forms sets it in SetElement, which also raises
        /// OnElementChanged.
        /// </summary>
        public TElement Element { get; }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
    {
        protected ViewRenderer(Context context) : base(context) { }

        public TNativeView Control { get; private set; }

        protected void SetNativeControl(TNativeView control) => Control = control;

        protected virtual void OnFocusChangeRequested(object sender, VisualElement.FocusRequestArgs e) { }
    }

    /// <summary>A Xamarin.Forms view standing for an Android view placed in the page.</summary>
    public class NativeViewWrapper : View
    {
    }

    public static class LayoutExtensions
    {
        public static View ToView(this AView view) => new NativeViewWrapper();
    }

    public static class ColorExtensions
    {
        /// <summary>
        /// Ignores the colour, unlike Xamarin.Forms, which converts it.
        /// </summary>
        public static global::Android.Graphics.Color ToAndroid(this Color self) => new global::Android.Graphics.Color();
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public static class ImageSourceExtensions
    {
        /// <summary>A font glyph as an Android drawable: nothing is drawn.</summary>
        public static global::Android.Graphics.Drawables.Drawable ToBitmap(this FontImageSource source, global::Android.Content.Context context) =>
            new global::Android.Graphics.Drawables.Drawable();
    }
}
