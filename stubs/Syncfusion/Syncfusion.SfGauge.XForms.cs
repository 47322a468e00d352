// Stand-in for Syncfusion's gauges (Syncfusion.SfGauge.XForms, paid, not served): SfCircularGauge and SfLinearGauge hold
// their scales, ranges, pointers (each with its Value), headers and annotations as owned elements, so {Binding} on them
// follows the gauge's binding context. No drawing.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Syncfusion.XForms.Core;
using Xamarin.Forms;

namespace Syncfusion.SfGauge.XForms
{
    public enum Orientation { Horizontal, Vertical }
    public enum CornerRadiusType { None, End, Both }
    public enum MarkerShape { InvertedTriangle, Rectangle }
    public enum HeaderPosition { Near, Center, Far }

    public class GaugeGradientStop : Element
    {
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(GaugeGradientStop), Color.Default);
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(double), typeof(GaugeGradientStop), 0d);

        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
        public double Value { get => (double)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
    }

    public class Range : Element
    {
        public static readonly BindableProperty StartValueProperty = BindableProperty.Create(nameof(StartValue), typeof(double), typeof(Range), 0d);
        public static readonly BindableProperty EndValueProperty = BindableProperty.Create(nameof(EndValue), typeof(double), typeof(Range), 0d);
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(Range), Color.Default);
        public static readonly BindableProperty OffsetProperty = BindableProperty.Create(nameof(Offset), typeof(double), typeof(Range), 0d);
        public static readonly BindableProperty ThicknessProperty = BindableProperty.Create(nameof(Thickness), typeof(double), typeof(Range), 5d);

        readonly ElementCollection<GaugeGradientStop> gradientStops;

        public Range() { gradientStops = new ElementCollection<GaugeGradientStop>(this); }

        public double StartValue { get => (double)GetValue(StartValueProperty); set => SetValue(StartValueProperty, value); }
        public double EndValue { get => (double)GetValue(EndValueProperty); set => SetValue(EndValueProperty, value); }
        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
        public double Offset { get => (double)GetValue(OffsetProperty); set => SetValue(OffsetProperty, value); }
        public double Thickness { get => (double)GetValue(ThicknessProperty); set => SetValue(ThicknessProperty, value); }
        public IList<GaugeGradientStop> GradientStops => gradientStops;

        public override IEnumerable<Element> LogicalChildren => gradientStops;
    }

    public abstract class Pointer : Element
    {
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(double), typeof(Pointer), 0d);
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(Pointer), Color.Default);
        public static readonly BindableProperty EnableAnimationProperty = BindableProperty.Create(nameof(EnableAnimation), typeof(bool), typeof(Pointer), true);

        public double Value { get => (double)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
        public bool EnableAnimation { get => (bool)GetValue(EnableAnimationProperty); set => SetValue(EnableAnimationProperty, value); }
    }

    /// <summary>
    /// This stub has only the settings every Pointer shares; Syncfusion's NeedlePointer adds its
    /// own needle and knob settings, such as knob radius and needle length.
    /// </summary>
    public class NeedlePointer : Pointer { }

    public class RangePointer : Pointer { }

    public class MarkerPointer : Pointer
    {
        public static readonly BindableProperty MarkerShapeProperty = BindableProperty.Create(nameof(MarkerShape), typeof(MarkerShape), typeof(MarkerPointer), MarkerShape.InvertedTriangle);
        public static readonly BindableProperty MarkerWidthProperty = BindableProperty.Create(nameof(MarkerWidth), typeof(double), typeof(MarkerPointer), 15d);
        public static readonly BindableProperty MarkerHeightProperty = BindableProperty.Create(nameof(MarkerHeight), typeof(double), typeof(MarkerPointer), 15d);

        public MarkerShape MarkerShape { get => (MarkerShape)GetValue(MarkerShapeProperty); set => SetValue(MarkerShapeProperty, value); }
        public double MarkerWidth { get => (double)GetValue(MarkerWidthProperty); set => SetValue(MarkerWidthProperty, value); }
        public double MarkerHeight { get => (double)GetValue(MarkerHeightProperty); set => SetValue(MarkerHeightProperty, value); }
    }

    public class BarPointer : Pointer
    {
        public static readonly BindableProperty ThicknessProperty = BindableProperty.Create(nameof(Thickness), typeof(double), typeof(BarPointer), 5d);
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(double), typeof(BarPointer), 0d);
        public static readonly BindableProperty CornerRadiusTypeProperty = BindableProperty.Create(nameof(CornerRadiusType), typeof(CornerRadiusType), typeof(BarPointer), CornerRadiusType.None);

        public double Thickness { get => (double)GetValue(ThicknessProperty); set => SetValue(ThicknessProperty, value); }
        public double CornerRadius { get => (double)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
        public CornerRadiusType CornerRadiusType { get => (CornerRadiusType)GetValue(CornerRadiusTypeProperty); set => SetValue(CornerRadiusTypeProperty, value); }
    }

    /// <summary>A circular gauge's scale: its value span, ranges and pointers.</summary>
    public class Scale : Element
    {
        public static readonly BindableProperty StartValueProperty = BindableProperty.Create(nameof(StartValue), typeof(double), typeof(Scale), 0d);
        public static readonly BindableProperty EndValueProperty = BindableProperty.Create(nameof(EndValue), typeof(double), typeof(Scale), 100d);
        public static readonly BindableProperty IntervalProperty = BindableProperty.Create(nameof(Interval), typeof(double), typeof(Scale), 10d);

        readonly ElementCollection<Range> ranges;
        readonly ElementCollection<Pointer> pointers;

        public Scale()
        {
            ranges = new ElementCollection<Range>(this);
            pointers = new ElementCollection<Pointer>(this);
        }

        public double StartValue { get => (double)GetValue(StartValueProperty); set => SetValue(StartValueProperty, value); }
        public double EndValue { get => (double)GetValue(EndValueProperty); set => SetValue(EndValueProperty, value); }
        public double Interval { get => (double)GetValue(IntervalProperty); set => SetValue(IntervalProperty, value); }
        public IList<Range> Ranges => ranges;
        public IList<Pointer> Pointers => pointers;

        public override IEnumerable<Element> LogicalChildren => ranges.Cast<Element>().Concat(pointers);
    }

    public class LinearTickSettings : Element
    {
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(LinearTickSettings), Color.Default);
        public static readonly BindableProperty OffsetProperty = BindableProperty.Create(nameof(Offset), typeof(double), typeof(LinearTickSettings), 0d);
        public static readonly BindableProperty ThicknessProperty = BindableProperty.Create(nameof(Thickness), typeof(double), typeof(LinearTickSettings), 1d);

        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
        public double Offset { get => (double)GetValue(OffsetProperty); set => SetValue(OffsetProperty, value); }
        public double Thickness { get => (double)GetValue(ThicknessProperty); set => SetValue(ThicknessProperty, value); }
    }

    /// <summary>A linear gauge's scale: value span, bar, labels, tick settings and pointers.</summary>
    public class LinearScale : Element
    {
        public static readonly BindableProperty MinimumValueProperty = BindableProperty.Create(nameof(MinimumValue), typeof(double), typeof(LinearScale), 0d);
        public static readonly BindableProperty MaximumValueProperty = BindableProperty.Create(nameof(MaximumValue), typeof(double), typeof(LinearScale), 100d);
        public static readonly BindableProperty IntervalProperty = BindableProperty.Create(nameof(Interval), typeof(double), typeof(LinearScale), 10d);
        public static readonly BindableProperty MinorTicksPerIntervalProperty = BindableProperty.Create(nameof(MinorTicksPerInterval), typeof(int), typeof(LinearScale), 1);
        public static readonly BindableProperty LabelColorProperty = BindableProperty.Create(nameof(LabelColor), typeof(Color), typeof(LinearScale), Color.Default);
        public static readonly BindableProperty LabelOffsetProperty = BindableProperty.Create(nameof(LabelOffset), typeof(double), typeof(LinearScale), 0d);
        public static readonly BindableProperty LabelPostfixProperty = BindableProperty.Create(nameof(LabelPostfix), typeof(string), typeof(LinearScale), null);
        public static readonly BindableProperty OffsetProperty = BindableProperty.Create(nameof(Offset), typeof(double), typeof(LinearScale), 0d);
        public static readonly BindableProperty OpposedPositionProperty = BindableProperty.Create(nameof(OpposedPosition), typeof(bool), typeof(LinearScale), false);
        public static readonly BindableProperty ScaleBarColorProperty = BindableProperty.Create(nameof(ScaleBarColor), typeof(Color), typeof(LinearScale), Color.Default);
        public static readonly BindableProperty ScaleBarSizeProperty = BindableProperty.Create(nameof(ScaleBarSize), typeof(double), typeof(LinearScale), 5d);
        public static readonly BindableProperty CornerRadiusTypeProperty = BindableProperty.Create(nameof(CornerRadiusType), typeof(CornerRadiusType), typeof(LinearScale), CornerRadiusType.None);
        public static readonly BindableProperty ShowLabelsProperty = BindableProperty.Create(nameof(ShowLabels), typeof(bool), typeof(LinearScale), true);
        public static readonly BindableProperty ShowTicksProperty = BindableProperty.Create(nameof(ShowTicks), typeof(bool), typeof(LinearScale), true);
        public static readonly BindableProperty MajorTickSettingsProperty = BindableProperty.Create(nameof(MajorTickSettings), typeof(LinearTickSettings), typeof(LinearScale), null, propertyChanged: Owned.Changed);
        public static readonly BindableProperty MinorTickSettingsProperty = BindableProperty.Create(nameof(MinorTickSettings), typeof(LinearTickSettings), typeof(LinearScale), null, propertyChanged: Owned.Changed);

        readonly ElementCollection<Pointer> pointers;

        public LinearScale() { pointers = new ElementCollection<Pointer>(this); }

        public double MinimumValue { get => (double)GetValue(MinimumValueProperty); set => SetValue(MinimumValueProperty, value); }
        public double MaximumValue { get => (double)GetValue(MaximumValueProperty); set => SetValue(MaximumValueProperty, value); }
        public double Interval { get => (double)GetValue(IntervalProperty); set => SetValue(IntervalProperty, value); }
        public int MinorTicksPerInterval { get => (int)GetValue(MinorTicksPerIntervalProperty); set => SetValue(MinorTicksPerIntervalProperty, value); }
        public Color LabelColor { get => (Color)GetValue(LabelColorProperty); set => SetValue(LabelColorProperty, value); }
        public double LabelOffset { get => (double)GetValue(LabelOffsetProperty); set => SetValue(LabelOffsetProperty, value); }
        public string LabelPostfix { get => (string)GetValue(LabelPostfixProperty); set => SetValue(LabelPostfixProperty, value); }
        public double Offset { get => (double)GetValue(OffsetProperty); set => SetValue(OffsetProperty, value); }
        public bool OpposedPosition { get => (bool)GetValue(OpposedPositionProperty); set => SetValue(OpposedPositionProperty, value); }
        public Color ScaleBarColor { get => (Color)GetValue(ScaleBarColorProperty); set => SetValue(ScaleBarColorProperty, value); }
        public double ScaleBarSize { get => (double)GetValue(ScaleBarSizeProperty); set => SetValue(ScaleBarSizeProperty, value); }
        public CornerRadiusType CornerRadiusType { get => (CornerRadiusType)GetValue(CornerRadiusTypeProperty); set => SetValue(CornerRadiusTypeProperty, value); }
        public bool ShowLabels { get => (bool)GetValue(ShowLabelsProperty); set => SetValue(ShowLabelsProperty, value); }
        public bool ShowTicks { get => (bool)GetValue(ShowTicksProperty); set => SetValue(ShowTicksProperty, value); }
        public LinearTickSettings MajorTickSettings { get => (LinearTickSettings)GetValue(MajorTickSettingsProperty); set => SetValue(MajorTickSettingsProperty, value); }
        public LinearTickSettings MinorTickSettings { get => (LinearTickSettings)GetValue(MinorTickSettingsProperty); set => SetValue(MinorTickSettingsProperty, value); }
        public IList<Pointer> Pointers => pointers;

        public override IEnumerable<Element> LogicalChildren => base.LogicalChildren.With(MajorTickSettings, MinorTickSettings).Concat(pointers);
    }

    /// <summary>A text on a circular gauge; Position is relative ("0.48, 0.41").</summary>
    public class Header : Element
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(Header), null);
        public static readonly BindableProperty TextSizeProperty = BindableProperty.Create(nameof(TextSize), typeof(double), typeof(Header), 12d);
        public static readonly BindableProperty ForegroundColorProperty = BindableProperty.Create(nameof(ForegroundColor), typeof(Color), typeof(Header), Color.Default);
        public static readonly BindableProperty FontAttributesProperty = BindableProperty.Create(nameof(FontAttributes), typeof(FontAttributes), typeof(Header), FontAttributes.None);
        public static readonly BindableProperty PositionProperty = BindableProperty.Create(nameof(Position), typeof(Point), typeof(Header), default(Point));
        public static readonly BindableProperty HorizontalHeaderPositionProperty = BindableProperty.Create(nameof(HorizontalHeaderPosition), typeof(HeaderPosition), typeof(Header), HeaderPosition.Center);

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public double TextSize { get => (double)GetValue(TextSizeProperty); set => SetValue(TextSizeProperty, value); }
        public Color ForegroundColor { get => (Color)GetValue(ForegroundColorProperty); set => SetValue(ForegroundColorProperty, value); }
        public FontAttributes FontAttributes { get => (FontAttributes)GetValue(FontAttributesProperty); set => SetValue(FontAttributesProperty, value); }
        public Point Position { get => (Point)GetValue(PositionProperty); set => SetValue(PositionProperty, value); }
        public HeaderPosition HorizontalHeaderPosition { get => (HeaderPosition)GetValue(HorizontalHeaderPositionProperty); set => SetValue(HorizontalHeaderPositionProperty, value); }
    }

    /// <summary>A View placed on a gauge.</summary>
    public class GaugeAnnotation : Element
    {
        public static readonly BindableProperty ViewProperty = BindableProperty.Create(nameof(View), typeof(View), typeof(GaugeAnnotation), null, propertyChanged: Owned.Changed);

        public View View { get => (View)GetValue(ViewProperty); set => SetValue(ViewProperty, value); }

        public override IEnumerable<Element> LogicalChildren => base.LogicalChildren.With(View);
    }

    public class LinearGaugeAnnotation : GaugeAnnotation
    {
        public static readonly BindableProperty OffsetXProperty = BindableProperty.Create(nameof(OffsetX), typeof(double), typeof(LinearGaugeAnnotation), 0d);
        public static readonly BindableProperty OffsetYProperty = BindableProperty.Create(nameof(OffsetY), typeof(double), typeof(LinearGaugeAnnotation), 0d);

        public double OffsetX { get => (double)GetValue(OffsetXProperty); set => SetValue(OffsetXProperty, value); }
        public double OffsetY { get => (double)GetValue(OffsetYProperty); set => SetValue(OffsetYProperty, value); }
    }

    public class SfCircularGauge : View
    {
        readonly ElementCollection<Scale> scales;
        readonly ElementCollection<Header> headers;
        readonly ElementCollection<GaugeAnnotation> annotations;

        public SfCircularGauge()
        {
            scales = new ElementCollection<Scale>(this);
            headers = new ElementCollection<Header>(this);
            annotations = new ElementCollection<GaugeAnnotation>(this);
        }

        public IList<Scale> Scales => scales;
        public IList<Header> Headers => headers;
        public IList<GaugeAnnotation> Annotations => annotations;

        public override IEnumerable<Element> LogicalChildren => scales.Cast<Element>().Concat(headers).Concat(annotations);
    }

    public class SfLinearGauge : View
    {
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(Orientation), typeof(SfLinearGauge), Orientation.Vertical);

        readonly ElementCollection<LinearScale> scales;
        readonly ElementCollection<LinearGaugeAnnotation> annotations;

        public SfLinearGauge()
        {
            scales = new ElementCollection<LinearScale>(this);
            annotations = new ElementCollection<LinearGaugeAnnotation>(this);
        }

        public Orientation Orientation { get => (Orientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
        public IList<LinearScale> Scales => scales;
        public IList<LinearGaugeAnnotation> Annotations => annotations;

        public override IEnumerable<Element> LogicalChildren => scales.Cast<Element>().Concat(annotations);
    }
}
