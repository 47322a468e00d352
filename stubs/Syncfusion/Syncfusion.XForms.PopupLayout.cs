// Stand-in for Syncfusion.XForms.PopupLayout (SfPopupLayout, Syncfusion Essential Studio, paid, not served): a layout with
// Content and a PopupView, no drawing. IsOpen = true makes the PopupView's content from its ContentTemplate (a child of the
// PopupView, so it binds to the layout's BindingContext and the host finds it in the page); IsOpen = false drops it.
using System.Collections.Generic;
using Syncfusion.XForms.Core;
using Xamarin.Forms;

namespace Syncfusion.XForms.PopupLayout
{
    /// <summary>
    /// Only Zoom is defined here; Syncfusion's AnimationMode also offers other modes such as Fade.
    /// </summary>
    public enum AnimationMode { Zoom }

    public class PopupStyle : BindableObject
    {
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(PopupStyle), Color.Default);
        public static readonly BindableProperty BorderThicknessProperty = BindableProperty.Create(nameof(BorderThickness), typeof(double), typeof(PopupStyle), 1d);
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(double), typeof(PopupStyle), 0d);

        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public double BorderThickness { get => (double)GetValue(BorderThicknessProperty); set => SetValue(BorderThicknessProperty, value); }
        public double CornerRadius { get => (double)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
    }

    public class PopupView : View
    {
        public static readonly BindableProperty ContentTemplateProperty = BindableProperty.Create(nameof(ContentTemplate), typeof(DataTemplate), typeof(PopupView), null);
        /// <summary>
        /// ShowHeader, ShowFooter, AnimationMode and PopupStyle are only stored; Syncfusion's popup
        /// uses them for its header, footer, opening animation and border.
        /// </summary>
        public static readonly BindableProperty ShowHeaderProperty = BindableProperty.Create(nameof(ShowHeader), typeof(bool), typeof(PopupView), true);
        public static readonly BindableProperty ShowFooterProperty = BindableProperty.Create(nameof(ShowFooter), typeof(bool), typeof(PopupView), true);
        public static readonly BindableProperty AnimationModeProperty = BindableProperty.Create(nameof(AnimationMode), typeof(AnimationMode), typeof(PopupView), AnimationMode.Zoom);
        public static readonly BindableProperty PopupStyleProperty = BindableProperty.Create(nameof(PopupStyle), typeof(PopupStyle), typeof(PopupView), null,
            defaultValueCreator: b => new PopupStyle());

        View content;

        public DataTemplate ContentTemplate { get => (DataTemplate)GetValue(ContentTemplateProperty); set => SetValue(ContentTemplateProperty, value); }
        public bool ShowHeader { get => (bool)GetValue(ShowHeaderProperty); set => SetValue(ShowHeaderProperty, value); }
        public bool ShowFooter { get => (bool)GetValue(ShowFooterProperty); set => SetValue(ShowFooterProperty, value); }
        public AnimationMode AnimationMode { get => (AnimationMode)GetValue(AnimationModeProperty); set => SetValue(AnimationModeProperty, value); }
        public PopupStyle PopupStyle { get => (PopupStyle)GetValue(PopupStyleProperty); set => SetValue(PopupStyleProperty, value); }

        public override IEnumerable<Element> LogicalChildren => base.LogicalChildren.With(content);

        /// <summary>Makes the content from ContentTemplate (open) or drops it (closed).</summary>
        internal void SetOpen(bool open)
        {
            OnChildRemoved(content);
            content = open ? (View)ContentTemplate?.CreateContent() : null;
            OnChildAdded(content);
        }
    }

    public class SfPopupLayout : ContentView
    {
        public static readonly BindableProperty PopupViewProperty = BindableProperty.Create(nameof(PopupView), typeof(PopupView), typeof(SfPopupLayout), null,
            propertyChanged: Owned.Changed);
        public static readonly BindableProperty IsOpenProperty = BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(SfPopupLayout), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfPopupLayout)b).PopupView?.SetOpen((bool)n));
        /// <summary>
        /// ShowOverlayAlways is only stored, so no overlay appears behind an open popup as it would
        /// in Syncfusion's layout.
        /// </summary>
        public static readonly BindableProperty ShowOverlayAlwaysProperty = BindableProperty.Create(nameof(ShowOverlayAlways), typeof(bool), typeof(SfPopupLayout), true);

        public SfPopupLayout()
        {
            PopupView = new PopupView();
        }

        public PopupView PopupView { get => (PopupView)GetValue(PopupViewProperty); set => SetValue(PopupViewProperty, value); }
        public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }
        public bool ShowOverlayAlways { get => (bool)GetValue(ShowOverlayAlwaysProperty); set => SetValue(ShowOverlayAlwaysProperty, value); }

        public override IEnumerable<Element> LogicalChildren => base.LogicalChildren.With(PopupView);
    }
}
