// Stand-in for Syncfusion.XForms.TabView (SfTabView, Syncfusion Essential Studio, paid, not served): tabs as data, no
// drawing. Items holds the SfTabItems (children of the tab view, their HeaderContent and Content children of the item);
// SelectedIndex says which one is shown — the host selects a tab by setting it.
using System.Collections.Generic;
using System.Linq;
using Syncfusion.XForms.Core;
using Xamarin.Forms;

namespace Syncfusion.XForms.TabView
{
    public class SelectionIndicatorSettings : BindableObject
    {
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(SelectionIndicatorSettings), Color.Default);
        public static readonly BindableProperty StrokeThicknessProperty = BindableProperty.Create(nameof(StrokeThickness), typeof(double), typeof(SelectionIndicatorSettings), 2d);

        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
        public double StrokeThickness { get => (double)GetValue(StrokeThicknessProperty); set => SetValue(StrokeThicknessProperty, value); }
    }

    public class SfTabItem : View
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(SfTabItem), null, propertyChanged: Owned.Changed);
        public static readonly BindableProperty HeaderContentProperty = BindableProperty.Create(nameof(HeaderContent), typeof(View), typeof(SfTabItem), null, propertyChanged: Owned.Changed);
        public static readonly BindableProperty SelectionColorProperty = BindableProperty.Create(nameof(SelectionColor), typeof(Color), typeof(SfTabItem), Color.Default);
        public static readonly BindableProperty TitleFontColorProperty = BindableProperty.Create(nameof(TitleFontColor), typeof(Color), typeof(SfTabItem), Color.Default);
        public static readonly BindableProperty TitleFontSizeProperty = BindableProperty.Create(nameof(TitleFontSize), typeof(double), typeof(SfTabItem), 14d);

        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public View HeaderContent { get => (View)GetValue(HeaderContentProperty); set => SetValue(HeaderContentProperty, value); }
        public Color SelectionColor { get => (Color)GetValue(SelectionColorProperty); set => SetValue(SelectionColorProperty, value); }
        public Color TitleFontColor { get => (Color)GetValue(TitleFontColorProperty); set => SetValue(TitleFontColorProperty, value); }
        public double TitleFontSize { get => (double)GetValue(TitleFontSizeProperty); set => SetValue(TitleFontSizeProperty, value); }

        public override IEnumerable<Element> LogicalChildren => base.LogicalChildren.With(HeaderContent, Content);
    }

    [ContentProperty("Items")]
    public class SfTabView : View
    {
        /// <summary>
        /// SelectedIndex is stored without checking it against Items and raises no selection event,
        /// whereas Syncfusion's SfTabView raises SelectionChanged and shows the chosen tab.
        /// </summary>
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(SfTabView), 0, BindingMode.TwoWay);
        /// <summary>
        /// EnableSwiping, TabHeight and VisibleHeaderCount are only stored; Syncfusion's tab view
        /// uses them for swipe gestures and header layout.
        /// </summary>
        public static readonly BindableProperty EnableSwipingProperty = BindableProperty.Create(nameof(EnableSwiping), typeof(bool), typeof(SfTabView), true);
        public static readonly BindableProperty TabHeightProperty = BindableProperty.Create(nameof(TabHeight), typeof(double), typeof(SfTabView), 48d);
        public static readonly BindableProperty VisibleHeaderCountProperty = BindableProperty.Create(nameof(VisibleHeaderCount), typeof(int), typeof(SfTabView), -1);
        public static readonly BindableProperty SelectionIndicatorSettingsProperty = BindableProperty.Create(nameof(SelectionIndicatorSettings), typeof(SelectionIndicatorSettings), typeof(SfTabView), null,
            defaultValueCreator: b => new SelectionIndicatorSettings());

        public SfTabView()
        {
            Items = new ElementCollection<SfTabItem>(this);
        }

        public IList<SfTabItem> Items { get; }

        /// <summary>The tab shown; the host selects a tab by setting it.</summary>
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public bool EnableSwiping { get => (bool)GetValue(EnableSwipingProperty); set => SetValue(EnableSwipingProperty, value); }
        public double TabHeight { get => (double)GetValue(TabHeightProperty); set => SetValue(TabHeightProperty, value); }
        public int VisibleHeaderCount { get => (int)GetValue(VisibleHeaderCountProperty); set => SetValue(VisibleHeaderCountProperty, value); }
        public SelectionIndicatorSettings SelectionIndicatorSettings { get => (SelectionIndicatorSettings)GetValue(SelectionIndicatorSettingsProperty); set => SetValue(SelectionIndicatorSettingsProperty, value); }

        public override IEnumerable<Element> LogicalChildren => base.LogicalChildren.Concat(Items);
    }
}
