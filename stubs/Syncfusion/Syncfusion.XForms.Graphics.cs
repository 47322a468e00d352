// Stand-in for Syncfusion's gradient graphics (Syncfusion.XForms.Graphics, paid, not served): gradient brushes with
// their stops, and SfGradientView that shows a brush. Data only: stops are owned elements (so {Binding} works), nothing is drawn.
using System.Collections.Generic;
using Syncfusion.XForms.Core;
using Xamarin.Forms;

namespace Syncfusion.XForms.Graphics
{
    public class SfGradientStop : Element
    {
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(SfGradientStop), Color.Default);
        public static readonly BindableProperty OffsetProperty = BindableProperty.Create(nameof(Offset), typeof(double), typeof(SfGradientStop), 0d);

        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
        public double Offset { get => (double)GetValue(OffsetProperty); set => SetValue(OffsetProperty, value); }
    }

    public abstract class SfGradientBrush : Element
    {
        readonly ElementCollection<SfGradientStop> gradientStops;

        protected SfGradientBrush() { gradientStops = new ElementCollection<SfGradientStop>(this); }

        public IList<SfGradientStop> GradientStops => gradientStops;

        public override IEnumerable<Element> LogicalChildren => gradientStops;
    }

    /// <summary>
    /// Unlike Syncfusion's brushes, this linear brush keeps no StartPoint or EndPoint, and the
    /// radial one below keeps no Center, so only stops and Radius are recorded.
    /// </summary>
    public class SfLinearGradientBrush : SfGradientBrush { }

    public class SfRadialGradientBrush : SfGradientBrush
    {
        public static readonly BindableProperty RadiusProperty = BindableProperty.Create(nameof(Radius), typeof(double), typeof(SfRadialGradientBrush), 0.5d);

        public double Radius { get => (double)GetValue(RadiusProperty); set => SetValue(RadiusProperty, value); }
    }

    public class SfGradientView : View
    {
        public static readonly BindableProperty BackgroundBrushProperty = BindableProperty.Create(nameof(BackgroundBrush), typeof(SfGradientBrush), typeof(SfGradientView), null,
            propertyChanged: Owned.Changed);

        public SfGradientBrush BackgroundBrush { get => (SfGradientBrush)GetValue(BackgroundBrushProperty); set => SetValue(BackgroundBrushProperty, value); }

        public override IEnumerable<Element> LogicalChildren => base.LogicalChildren.With(BackgroundBrush);
    }
}
