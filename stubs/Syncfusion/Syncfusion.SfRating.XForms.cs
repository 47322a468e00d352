// Stand-in for Syncfusion's SfRating (Syncfusion.SfRating.XForms, paid, not served): holds Value (two-way), precision,
// item size, read-only and the rating colours (SfRatingSettings, an owned element so its dynamic resources resolve).
// The host rates by setting Value. Nothing is drawn.
using System.Collections.Generic;
using Syncfusion.XForms.Core;
using Xamarin.Forms;

namespace Syncfusion.SfRating.XForms
{
    /// <summary>
    /// Holds only Standard and Half; Syncfusion's Precision also has an Exact member.
    /// </summary>
    public enum Precision { Standard, Half }

    public class SfRatingSettings : Element
    {
        public static readonly BindableProperty RatedFillProperty = BindableProperty.Create("RatedFill", typeof(Color), typeof(SfRatingSettings), Color.Default);
        public static readonly BindableProperty UnRatedFillProperty = BindableProperty.Create("UnRatedFill", typeof(Color), typeof(SfRatingSettings), Color.Default);
    }

    public class SfRating : View
    {
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(double), typeof(SfRating), 0d, BindingMode.TwoWay);
        public static readonly BindableProperty ItemSizeProperty = BindableProperty.Create("ItemSize", typeof(double), typeof(SfRating), 50d);
        public static readonly BindableProperty PrecisionProperty = BindableProperty.Create("Precision", typeof(Precision), typeof(SfRating), Precision.Standard);
        public static readonly BindableProperty ReadOnlyProperty = BindableProperty.Create("ReadOnly", typeof(bool), typeof(SfRating), false);
        public static readonly BindableProperty EnableViewRangeSelectionProperty = BindableProperty.Create("EnableViewRangeSelection", typeof(bool), typeof(SfRating), true);
        public static readonly BindableProperty RatingSettingsProperty = BindableProperty.Create(nameof(RatingSettings), typeof(SfRatingSettings), typeof(SfRating), null, propertyChanged: Owned.Changed);

        public double Value { get => (double)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public SfRatingSettings RatingSettings { get => (SfRatingSettings)GetValue(RatingSettingsProperty); set => SetValue(RatingSettingsProperty, value); }

        public override IEnumerable<Element> LogicalChildren => base.LogicalChildren.With(RatingSettings);
    }
}
