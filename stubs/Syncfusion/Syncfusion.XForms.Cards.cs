// Stand-in for Syncfusion's SfCardView (Syncfusion.XForms.Cards, paid, not served): a ContentView with card appearance
// properties (border, corner radius, shadow, indicator strip); the content is owned. Nothing is drawn.
using Xamarin.Forms;

namespace Syncfusion.XForms.Cards
{
    /// <summary>
    /// Only Left is defined in this stub, while the Syncfusion card's IndicatorPosition also offers
    /// Top, Right and Bottom.
    /// </summary>
    public enum IndicatorPosition { Left }

    public class SfCardView : ContentView
    {
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(SfCardView), Color.Default);
        public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create(nameof(BorderWidth), typeof(double), typeof(SfCardView), 1d);
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(Thickness), typeof(SfCardView), default(Thickness));
        public static readonly BindableProperty HasShadowProperty = BindableProperty.Create(nameof(HasShadow), typeof(bool), typeof(SfCardView), true);
        public static readonly BindableProperty ShadowColorProperty = BindableProperty.Create(nameof(ShadowColor), typeof(Color), typeof(SfCardView), Color.Default);
        public static readonly BindableProperty IndicatorColorProperty = BindableProperty.Create(nameof(IndicatorColor), typeof(Color), typeof(SfCardView), Color.Default);
        public static readonly BindableProperty IndicatorPositionProperty = BindableProperty.Create(nameof(IndicatorPosition), typeof(IndicatorPosition), typeof(SfCardView), IndicatorPosition.Left);
        public static readonly BindableProperty IndicatorThicknessProperty = BindableProperty.Create(nameof(IndicatorThickness), typeof(double), typeof(SfCardView), 0d);

        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public double BorderWidth { get => (double)GetValue(BorderWidthProperty); set => SetValue(BorderWidthProperty, value); }
        public Thickness CornerRadius { get => (Thickness)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
        public bool HasShadow { get => (bool)GetValue(HasShadowProperty); set => SetValue(HasShadowProperty, value); }
        public Color ShadowColor { get => (Color)GetValue(ShadowColorProperty); set => SetValue(ShadowColorProperty, value); }
        public Color IndicatorColor { get => (Color)GetValue(IndicatorColorProperty); set => SetValue(IndicatorColorProperty, value); }
        public IndicatorPosition IndicatorPosition { get => (IndicatorPosition)GetValue(IndicatorPositionProperty); set => SetValue(IndicatorPositionProperty, value); }
        public double IndicatorThickness { get => (double)GetValue(IndicatorThicknessProperty); set => SetValue(IndicatorThicknessProperty, value); }
    }
}
