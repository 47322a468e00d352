// Stand-in for Syncfusion.SfRotator.XForms (SfRotator, Syncfusion Essential Studio, paid, not served): a carousel as data, no
// drawing. One view per entry of ItemsSource (an SfRotatorItem's ItemContent, a View itself, or ItemTemplate's content with
// the entry as BindingContext), made again when the source or its collection changes; SelectedIndex says which is shown.
// The host reads ItemViews and sets SelectedIndex, which raises SelectedIndexChanged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Syncfusion.XForms.Core;
using Xamarin.Forms;

namespace Syncfusion.SfRotator.XForms
{
    public class SelectedIndexChangedEventArgs : EventArgs
    {
        public SelectedIndexChangedEventArgs(int index) { Index = index; }
        public int Index { get; }
    }

    public class SfRotatorItem : Element
    {
        public static readonly BindableProperty ItemContentProperty = BindableProperty.Create(nameof(ItemContent), typeof(View), typeof(SfRotatorItem), null, propertyChanged: Owned.Changed);

        public View ItemContent { get => (View)GetValue(ItemContentProperty); set => SetValue(ItemContentProperty, value); }

        public override IEnumerable<Element> LogicalChildren => base.LogicalChildren.With(ItemContent);
    }

    public class SfRotator : View
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfRotator), null,
            propertyChanged: (b, o, n) => ((SfRotator)b).SourceChanged((IEnumerable)o, (IEnumerable)n));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SfRotator), null,
            propertyChanged: (b, o, n) => ((SfRotator)b).Rebuild());
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(SfRotator), 0, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfRotator)b).SelectedIndexChanged?.Invoke(b, new SelectedIndexChangedEventArgs((int)n)));

        readonly List<Element> children = new List<Element>();
        readonly List<View> itemViews = new List<View>();

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }

        /// <summary>The entries to show (the same as ItemsSource).</summary>
        public IEnumerable DataSource { get => ItemsSource; set => ItemsSource = value; }

        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }

        /// <summary>The view of each entry, in order; ItemViews[SelectedIndex] is the one shown.</summary>
        public IReadOnlyList<View> ItemViews => itemViews;

        public event EventHandler<SelectedIndexChangedEventArgs> SelectedIndexChanged;

        public override IEnumerable<Element> LogicalChildren => base.LogicalChildren.Concat(children);

        void SourceChanged(IEnumerable oldSource, IEnumerable newSource)
        {
            if (oldSource is INotifyCollectionChanged old)
                old.CollectionChanged -= OnCollectionChanged;
            if (newSource is INotifyCollectionChanged observable)
                observable.CollectionChanged += OnCollectionChanged;
            Rebuild();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Rebuild();

        void Rebuild()
        {
            foreach (var old in children)
                OnChildRemoved(old);
            children.Clear();
            itemViews.Clear();
            foreach (var entry in ItemsSource?.Cast<object>().ToList() ?? new List<object>())
            {
                View view;
                Element child;
                if (entry is SfRotatorItem rotatorItem)
                {
                    child = rotatorItem;
                    view = rotatorItem.ItemContent;
                }
                else if (entry is View entryView)
                    child = view = entryView;
                else
                {
                    var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(entry, this) : ItemTemplate;
                    child = view = template != null ? (View)template.CreateContent() : new Label { Text = entry?.ToString() };
                    view.BindingContext = entry;
                }
                OnChildAdded(child);
                children.Add(child);
                itemViews.Add(view);
            }
        }
    }
}
