// Stand-in for Syncfusion's SfChart (Syncfusion.SfChart.XForms, paid, not served): the chart holds its title, axes,
// legend, behaviors and series; each series holds ItemsSource and the X/Y binding paths. Parts are owned elements
// (binding context flows to them). No drawing.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.XForms.Core;
using Xamarin.Forms;

namespace Syncfusion.SfChart.XForms
{
    public enum LabelPlacement { OnTicks, BetweenTicks }
    public enum EdgeLabelsDrawingMode { Center, Shift }
    /// <summary>
    /// This stub has just two icons; Syncfusion's ChartLegendIcon also lists shapes such as Circle,
    /// Rectangle and Triangle.
    /// </summary>
    public enum ChartLegendIcon { SeriesType, Diamond }

    public class ChartLabelStyle : Element
    {
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(ChartLabelStyle), Color.Default);

        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
    }

    public class ChartAxisLabelStyle : ChartLabelStyle { }

    public class ChartLegendLabelStyle : ChartLabelStyle { }

    public class ChartLineStyle : Element
    {
        public static readonly BindableProperty StrokeWidthProperty = BindableProperty.Create(nameof(StrokeWidth), typeof(double), typeof(ChartLineStyle), 1d);

        public double StrokeWidth { get => (double)GetValue(StrokeWidthProperty); set => SetValue(StrokeWidthProperty, value); }
    }

    public class ChartAxisTickStyle : ChartLineStyle { }

    public class ChartTitle : Element
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(ChartTitle), null);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(ChartTitle), Color.Default);
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(ChartTitle), -1d);
        public static readonly BindableProperty FontAttributesProperty = BindableProperty.Create(nameof(FontAttributes), typeof(FontAttributes), typeof(ChartTitle), FontAttributes.None);
        public static readonly BindableProperty MarginProperty = BindableProperty.Create(nameof(Margin), typeof(Thickness), typeof(ChartTitle), default(Thickness));

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
        public FontAttributes FontAttributes { get => (FontAttributes)GetValue(FontAttributesProperty); set => SetValue(FontAttributesProperty, value); }
        public Thickness Margin { get => (Thickness)GetValue(MarginProperty); set => SetValue(MarginProperty, value); }
    }

    public class ChartLegend : Element
    {
        public static readonly BindableProperty ToggleSeriesVisibilityProperty = BindableProperty.Create(nameof(ToggleSeriesVisibility), typeof(bool), typeof(ChartLegend), false);
        public static readonly BindableProperty LabelStyleProperty = BindableProperty.Create(nameof(LabelStyle), typeof(ChartLegendLabelStyle), typeof(ChartLegend), null, propertyChanged: Owned.Changed);

        public bool ToggleSeriesVisibility { get => (bool)GetValue(ToggleSeriesVisibilityProperty); set => SetValue(ToggleSeriesVisibilityProperty, value); }
        public ChartLegendLabelStyle LabelStyle { get => (ChartLegendLabelStyle)GetValue(LabelStyleProperty); set => SetValue(LabelStyleProperty, value); }

        public override IEnumerable<Element> LogicalChildren => base.LogicalChildren.With(LabelStyle);
    }

    public abstract class ChartAxis : Element
    {
        public static readonly BindableProperty LabelStyleProperty = BindableProperty.Create(nameof(LabelStyle), typeof(ChartAxisLabelStyle), typeof(ChartAxis), null, propertyChanged: Owned.Changed);
        public static readonly BindableProperty AxisLineStyleProperty = BindableProperty.Create(nameof(AxisLineStyle), typeof(ChartLineStyle), typeof(ChartAxis), null, propertyChanged: Owned.Changed);
        public static readonly BindableProperty MajorTickStyleProperty = BindableProperty.Create(nameof(MajorTickStyle), typeof(ChartAxisTickStyle), typeof(ChartAxis), null, propertyChanged: Owned.Changed);
        public static readonly BindableProperty ShowMajorGridLinesProperty = BindableProperty.Create(nameof(ShowMajorGridLines), typeof(bool), typeof(ChartAxis), true);
        public static readonly BindableProperty EdgeLabelsDrawingModeProperty = BindableProperty.Create(nameof(EdgeLabelsDrawingMode), typeof(EdgeLabelsDrawingMode), typeof(ChartAxis), EdgeLabelsDrawingMode.Center);

        public ChartAxisLabelStyle LabelStyle { get => (ChartAxisLabelStyle)GetValue(LabelStyleProperty); set => SetValue(LabelStyleProperty, value); }
        public ChartLineStyle AxisLineStyle { get => (ChartLineStyle)GetValue(AxisLineStyleProperty); set => SetValue(AxisLineStyleProperty, value); }
        public ChartAxisTickStyle MajorTickStyle { get => (ChartAxisTickStyle)GetValue(MajorTickStyleProperty); set => SetValue(MajorTickStyleProperty, value); }
        public bool ShowMajorGridLines { get => (bool)GetValue(ShowMajorGridLinesProperty); set => SetValue(ShowMajorGridLinesProperty, value); }
        public EdgeLabelsDrawingMode EdgeLabelsDrawingMode { get => (EdgeLabelsDrawingMode)GetValue(EdgeLabelsDrawingModeProperty); set => SetValue(EdgeLabelsDrawingModeProperty, value); }

        public override IEnumerable<Element> LogicalChildren => base.LogicalChildren.With(LabelStyle, AxisLineStyle, MajorTickStyle);
    }

    public class CategoryAxis : ChartAxis
    {
        public static readonly BindableProperty LabelPlacementProperty = BindableProperty.Create(nameof(LabelPlacement), typeof(LabelPlacement), typeof(CategoryAxis), LabelPlacement.OnTicks);

        public LabelPlacement LabelPlacement { get => (LabelPlacement)GetValue(LabelPlacementProperty); set => SetValue(LabelPlacementProperty, value); }
    }

    /// <summary>A value axis; a null Minimum, Maximum or Interval means "from the data".</summary>
    public class NumericalAxis : ChartAxis
    {
        public static readonly BindableProperty MinimumProperty = BindableProperty.Create(nameof(Minimum), typeof(double?), typeof(NumericalAxis), null);
        public static readonly BindableProperty MaximumProperty = BindableProperty.Create(nameof(Maximum), typeof(double?), typeof(NumericalAxis), null);
        public static readonly BindableProperty IntervalProperty = BindableProperty.Create(nameof(Interval), typeof(double?), typeof(NumericalAxis), null);

        public double? Minimum { get => (double?)GetValue(MinimumProperty); set => SetValue(MinimumProperty, value); }
        public double? Maximum { get => (double?)GetValue(MaximumProperty); set => SetValue(MaximumProperty, value); }
        public double? Interval { get => (double?)GetValue(IntervalProperty); set => SetValue(IntervalProperty, value); }
    }

    public class ChartDataMarker : Element
    {
        public static readonly BindableProperty ShowMarkerProperty = BindableProperty.Create(nameof(ShowMarker), typeof(bool), typeof(ChartDataMarker), false);
        public static readonly BindableProperty ShowLabelProperty = BindableProperty.Create(nameof(ShowLabel), typeof(bool), typeof(ChartDataMarker), true);
        public static readonly BindableProperty MarkerColorProperty = BindableProperty.Create(nameof(MarkerColor), typeof(Color), typeof(ChartDataMarker), Color.Default);
        public static readonly BindableProperty MarkerBorderColorProperty = BindableProperty.Create(nameof(MarkerBorderColor), typeof(Color), typeof(ChartDataMarker), Color.Default);
        public static readonly BindableProperty MarkerWidthProperty = BindableProperty.Create(nameof(MarkerWidth), typeof(double), typeof(ChartDataMarker), 5d);
        public static readonly BindableProperty MarkerHeightProperty = BindableProperty.Create(nameof(MarkerHeight), typeof(double), typeof(ChartDataMarker), 5d);

        public bool ShowMarker { get => (bool)GetValue(ShowMarkerProperty); set => SetValue(ShowMarkerProperty, value); }
        public bool ShowLabel { get => (bool)GetValue(ShowLabelProperty); set => SetValue(ShowLabelProperty, value); }
        public Color MarkerColor { get => (Color)GetValue(MarkerColorProperty); set => SetValue(MarkerColorProperty, value); }
        public Color MarkerBorderColor { get => (Color)GetValue(MarkerBorderColorProperty); set => SetValue(MarkerBorderColorProperty, value); }
        public double MarkerWidth { get => (double)GetValue(MarkerWidthProperty); set => SetValue(MarkerWidthProperty, value); }
        public double MarkerHeight { get => (double)GetValue(MarkerHeightProperty); set => SetValue(MarkerHeightProperty, value); }
    }

    public abstract class ChartSeries : Element
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ChartSeries), null);
        public static readonly BindableProperty LabelProperty = BindableProperty.Create(nameof(Label), typeof(string), typeof(ChartSeries), null);
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(ChartSeries), Color.Default);
        public static readonly BindableProperty EnableTooltipProperty = BindableProperty.Create(nameof(EnableTooltip), typeof(bool), typeof(ChartSeries), false);
        public static readonly BindableProperty LegendIconProperty = BindableProperty.Create(nameof(LegendIcon), typeof(ChartLegendIcon), typeof(ChartSeries), ChartLegendIcon.SeriesType);
        public static readonly BindableProperty DataMarkerProperty = BindableProperty.Create(nameof(DataMarker), typeof(ChartDataMarker), typeof(ChartSeries), null, propertyChanged: Owned.Changed);

        /// <summary>The data points: any sequence; X and Y are read through the series' binding paths.</summary>
        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public string Label { get => (string)GetValue(LabelProperty); set => SetValue(LabelProperty, value); }
        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
        public bool EnableTooltip { get => (bool)GetValue(EnableTooltipProperty); set => SetValue(EnableTooltipProperty, value); }
        public ChartLegendIcon LegendIcon { get => (ChartLegendIcon)GetValue(LegendIconProperty); set => SetValue(LegendIconProperty, value); }
        public ChartDataMarker DataMarker { get => (ChartDataMarker)GetValue(DataMarkerProperty); set => SetValue(DataMarkerProperty, value); }

        public override IEnumerable<Element> LogicalChildren => base.LogicalChildren.With(DataMarker);
    }

    public abstract class XyDataSeries : ChartSeries
    {
        public static readonly BindableProperty XBindingPathProperty = BindableProperty.Create(nameof(XBindingPath), typeof(string), typeof(XyDataSeries), null);
        public static readonly BindableProperty YBindingPathProperty = BindableProperty.Create(nameof(YBindingPath), typeof(string), typeof(XyDataSeries), null);
        public static readonly BindableProperty StrokeWidthProperty = BindableProperty.Create(nameof(StrokeWidth), typeof(double), typeof(XyDataSeries), 2d);

        public string XBindingPath { get => (string)GetValue(XBindingPathProperty); set => SetValue(XBindingPathProperty, value); }
        public string YBindingPath { get => (string)GetValue(YBindingPathProperty); set => SetValue(YBindingPathProperty, value); }
        public double StrokeWidth { get => (double)GetValue(StrokeWidthProperty); set => SetValue(StrokeWidthProperty, value); }
    }

    /// <summary>
    /// Empty in this stub, as are the two series after it, so FastLineSeries, SplineSeries and
    /// SplineAreaSeries differ here only by type. In Syncfusion each one draws its points its own
    /// way: straight segments, a smooth curve, and a smooth curve with the area below it filled.
    /// </summary>
    public class FastLineSeries : XyDataSeries { }

    public class SplineSeries : XyDataSeries { }

    public class SplineAreaSeries : XyDataSeries { }

    public abstract class ChartBehavior : Element { }

    /// <summary>
    /// Empty in this stub, so adding it to ChartBehaviors turns nothing on. Syncfusion's
    /// ChartZoomPanBehavior lets the user pinch-zoom and pan the plot area, and it has settings for
    /// both.
    /// </summary>
    public class ChartZoomPanBehavior : ChartBehavior { }

    /// <summary>The chart: a legend and both axes exist from the start (a category X axis, a numerical Y axis).</summary>
    public class SfChart : View
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(ChartTitle), typeof(SfChart), null, propertyChanged: Owned.Changed);
        public static readonly BindableProperty LegendProperty = BindableProperty.Create(nameof(Legend), typeof(ChartLegend), typeof(SfChart), null,
            propertyChanged: Owned.Changed, defaultValueCreator: Owned.Create<ChartLegend>());
        public static readonly BindableProperty PrimaryAxisProperty = BindableProperty.Create(nameof(PrimaryAxis), typeof(ChartAxis), typeof(SfChart), null,
            propertyChanged: Owned.Changed, defaultValueCreator: Owned.Create<CategoryAxis>());
        public static readonly BindableProperty SecondaryAxisProperty = BindableProperty.Create(nameof(SecondaryAxis), typeof(ChartAxis), typeof(SfChart), null,
            propertyChanged: Owned.Changed, defaultValueCreator: Owned.Create<NumericalAxis>());
        public static readonly BindableProperty AreaBorderColorProperty = BindableProperty.Create(nameof(AreaBorderColor), typeof(Color), typeof(SfChart), Color.Default);
        public static readonly BindableProperty AreaBorderWidthProperty = BindableProperty.Create(nameof(AreaBorderWidth), typeof(double), typeof(SfChart), 1d);

        readonly ElementCollection<ChartSeries> series;
        readonly ElementCollection<ChartBehavior> chartBehaviors;

        public SfChart()
        {
            series = new ElementCollection<ChartSeries>(this);
            chartBehaviors = new ElementCollection<ChartBehavior>(this);
        }

        public ChartTitle Title { get => (ChartTitle)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public ChartLegend Legend { get => (ChartLegend)GetValue(LegendProperty); set => SetValue(LegendProperty, value); }
        public ChartAxis PrimaryAxis { get => (ChartAxis)GetValue(PrimaryAxisProperty); set => SetValue(PrimaryAxisProperty, value); }
        public ChartAxis SecondaryAxis { get => (ChartAxis)GetValue(SecondaryAxisProperty); set => SetValue(SecondaryAxisProperty, value); }
        public Color AreaBorderColor { get => (Color)GetValue(AreaBorderColorProperty); set => SetValue(AreaBorderColorProperty, value); }
        public double AreaBorderWidth { get => (double)GetValue(AreaBorderWidthProperty); set => SetValue(AreaBorderWidthProperty, value); }
        public IList<ChartSeries> Series => series;
        public IList<ChartBehavior> ChartBehaviors => chartBehaviors;

        public override IEnumerable<Element> LogicalChildren =>
            base.LogicalChildren.With(Title, Legend, PrimaryAxis, SecondaryAxis).Concat(series).Concat(chartBehaviors);
    }
}
