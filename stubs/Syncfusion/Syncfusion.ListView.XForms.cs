// Stand-in for Syncfusion.ListView.XForms (SfListView, Syncfusion Essential Studio, paid, not served): the list's data
// work for real, no drawing. Its DataSource filters, sorts and groups ItemsSource; one ListViewItem is made per displayed
// item (record or group header) from ItemTemplate / GroupHeaderTemplate with the item as BindingContext, and made again
// when the source, its collection or the view changes. The host reads ItemViews and calls TapItem / SwipeItem.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Syncfusion.DataSource;
using Syncfusion.XForms.Core;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
    public enum SelectionMode { None, Single, SingleDeselect, Multiple }
    public enum TouchGesture { Tap }
    public enum AutoFitMode { None, Height, DynamicHeight }
    public enum Orientation { Vertical, Horizontal }
    public enum ItemType { Record, GroupHeader }

    public abstract class LayoutBase { }

    public class GridLayout : LayoutBase
    {
        public int SpanCount { get; set; } = 1;
    }

    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs(object itemData) { ItemData = itemData; }
        public object ItemData { get; }
    }

    public class ItemHoldingEventArgs : EventArgs
    {
        public ItemHoldingEventArgs(object itemData) { ItemData = itemData; }
        public object ItemData { get; }
    }

    public class SwipeEndedEventArgs : EventArgs
    {
        public object ItemData { get; internal set; }
    }

    public class ItemSelectionChangedEventArgs : EventArgs
    {
        public ItemSelectionChangedEventArgs(IList<object> addedItems, IList<object> removedItems)
        {
            AddedItems = addedItems;
            RemovedItems = removedItems;
        }

        public IList<object> AddedItems { get; }
        public IList<object> RemovedItems { get; }
    }

    /// <summary>The container of one displayed item: BindingContext is the record (or GroupResult), Content the template's view.</summary>
    public class ListViewItem : ContentView
    {
        public static readonly BindableProperty VisibilityProperty = BindableProperty.Create(nameof(Visibility), typeof(bool), typeof(ListViewItem), true);

        Element other;
        View swipeView;

        /// <summary>False once the list has dropped this container.</summary>
        public bool Visibility { get => (bool)GetValue(VisibilityProperty); internal set => SetValue(VisibilityProperty, value); }

        protected internal virtual void OnItemAppearing() { }

        /// <summary>A template's content: a View becomes Content; a cell (ViewCell) is kept as the child that holds the view.</summary>
        internal void SetTemplateContent(object content)
        {
            if (content is View view)
                Content = view;
            else if (content is Element element)
            {
                other = element;
                OnChildAdded(element);
            }
        }

        /// <summary>The swipe template's view shown beside the item (null: swipe reset).</summary>
        internal View SwipeView
        {
            get => swipeView;
            set
            {
                OnChildRemoved(swipeView);
                swipeView = value;
                OnChildAdded(value);
            }
        }

        public override IEnumerable<Element> LogicalChildren => base.LogicalChildren.With(other, swipeView);
    }

    /// <summary>Makes the ListViewItem containers.</summary>
    public class ItemGenerator
    {
        public ItemGenerator(SfListView listView) { }

        protected internal virtual ListViewItem OnCreateListViewItem(int itemIndex, ItemType type, object data = null) => new ListViewItem();
    }

    /// <summary>Selects on tap per SelectionMode and raises SelectionChanged; AnimateSelectedItem gets the newly selected container.</summary>
    public class SelectionController
    {
        readonly SfListView listView;

        public SelectionController(SfListView listView) { this.listView = listView; }

        protected internal virtual void AnimateSelectedItem(ListViewItem selectedListViewItem) { }

        internal void HandleTap(ListViewItem item)
        {
            var data = item.BindingContext;
            var mode = listView.SelectionMode;
            if (mode == SelectionMode.None || listView.SelectionGesture != TouchGesture.Tap || data is GroupResult)
                return;
            var selected = listView.SelectedItems;
            var added = new List<object>();
            var removed = new List<object>();
            if (selected.Contains(data) && (mode == SelectionMode.Multiple || mode == SelectionMode.SingleDeselect))
            {
                selected.Remove(data);
                removed.Add(data);
            }
            else if (!selected.Contains(data))
            {
                if (mode != SelectionMode.Multiple)
                {
                    removed.AddRange(selected);
                    selected.Clear();
                }
                selected.Add(data);
                added.Add(data);
            }
            listView.SelectedItem = selected.LastOrDefault();
            // Only SelectionChanged is raised, after the change; SfListView also raises
            // SelectionChanging beforehand, where a handler can cancel it.
            if (added.Count + removed.Count > 0)
                listView.RaiseSelectionChanged(new ItemSelectionChangedEventArgs(added, removed));
            if (added.Count > 0)
                AnimateSelectedItem(item);
        }
    }

    public class SfListView : View
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfListView), null,
            propertyChanged: (b, o, n) => ((SfListView)b).DataSource.Source = (IEnumerable)n);
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SfListView), null,
            propertyChanged: (b, o, n) => ((SfListView)b).Rebuild());
        public static readonly BindableProperty GroupHeaderTemplateProperty = BindableProperty.Create(nameof(GroupHeaderTemplate), typeof(DataTemplate), typeof(SfListView), null,
            propertyChanged: (b, o, n) => ((SfListView)b).Rebuild());
        public static readonly BindableProperty HeaderTemplateProperty = BindableProperty.Create(nameof(HeaderTemplate), typeof(DataTemplate), typeof(SfListView), null,
            propertyChanged: (b, o, n) => { var list = (SfListView)b; list.headerView = list.Replace(list.headerView, (DataTemplate)n); });
        public static readonly BindableProperty FooterTemplateProperty = BindableProperty.Create(nameof(FooterTemplate), typeof(DataTemplate), typeof(SfListView), null,
            propertyChanged: (b, o, n) => { var list = (SfListView)b; list.footerView = list.Replace(list.footerView, (DataTemplate)n); });
        public static readonly BindableProperty LeftSwipeTemplateProperty = BindableProperty.Create(nameof(LeftSwipeTemplate), typeof(DataTemplate), typeof(SfListView), null);
        public static readonly BindableProperty RightSwipeTemplateProperty = BindableProperty.Create(nameof(RightSwipeTemplate), typeof(DataTemplate), typeof(SfListView), null);
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SfListView), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfListView)b).SelectedItemChanged(n));
        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(SfListView), SelectionMode.Single);
        public static readonly BindableProperty SelectionGestureProperty = BindableProperty.Create(nameof(SelectionGesture), typeof(TouchGesture), typeof(SfListView), TouchGesture.Tap);
        public static readonly BindableProperty SelectionBackgroundColorProperty = BindableProperty.Create(nameof(SelectionBackgroundColor), typeof(Color), typeof(SfListView), Color.Default);
        public static readonly BindableProperty TapCommandProperty = BindableProperty.Create(nameof(TapCommand), typeof(ICommand), typeof(SfListView), null);
        /// <summary>
        /// ItemSize, ItemSpacing, AutoFitMode, Orientation, LayoutManager, SwipeOffset, HeaderSize,
        /// FooterSize, the sticky flags, IsScrollBarVisible, AllowKeyboardNavigation,
        /// FocusBorderThickness and SelectionBackgroundColor are only stored in this stub: nothing
        /// here reads them.
        /// </summary>
        public static readonly BindableProperty ItemSizeProperty = BindableProperty.Create(nameof(ItemSize), typeof(double), typeof(SfListView), 40d);
        public static readonly BindableProperty ItemSpacingProperty = BindableProperty.Create(nameof(ItemSpacing), typeof(Thickness), typeof(SfListView), default(Thickness));
        public static readonly BindableProperty AutoFitModeProperty = BindableProperty.Create(nameof(AutoFitMode), typeof(AutoFitMode), typeof(SfListView), AutoFitMode.None);
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(Orientation), typeof(SfListView), Orientation.Vertical);
        public static readonly BindableProperty LayoutManagerProperty = BindableProperty.Create(nameof(LayoutManager), typeof(LayoutBase), typeof(SfListView), null);
        public static readonly BindableProperty AllowSwipingProperty = BindableProperty.Create(nameof(AllowSwiping), typeof(bool), typeof(SfListView), false);
        public static readonly BindableProperty SwipeOffsetProperty = BindableProperty.Create(nameof(SwipeOffset), typeof(double), typeof(SfListView), 100d);
        public static readonly BindableProperty AllowKeyboardNavigationProperty = BindableProperty.Create(nameof(AllowKeyboardNavigation), typeof(bool), typeof(SfListView), false);
        public static readonly BindableProperty FocusBorderThicknessProperty = BindableProperty.Create(nameof(FocusBorderThickness), typeof(Thickness), typeof(SfListView), new Thickness(2));
        public static readonly BindableProperty HeaderSizeProperty = BindableProperty.Create(nameof(HeaderSize), typeof(double), typeof(SfListView), 40d);
        public static readonly BindableProperty FooterSizeProperty = BindableProperty.Create(nameof(FooterSize), typeof(double), typeof(SfListView), 40d);
        public static readonly BindableProperty IsStickyHeaderProperty = BindableProperty.Create(nameof(IsStickyHeader), typeof(bool), typeof(SfListView), false);
        public static readonly BindableProperty IsStickyFooterProperty = BindableProperty.Create(nameof(IsStickyFooter), typeof(bool), typeof(SfListView), false);
        public static readonly BindableProperty IsScrollBarVisibleProperty = BindableProperty.Create(nameof(IsScrollBarVisible), typeof(bool), typeof(SfListView), true);

        readonly ItemGenerator generator;
        readonly List<ListViewItem> itemViews = new List<ListViewItem>();
        View headerView, footerView;
        ListViewItem swiped;

        public SfListView()
        {
            generator = new ItemGenerator(this);
            SelectionController = new SelectionController(this);
            DataSource = new Syncfusion.DataSource.DataSource();
            DataSource.Changed += (s, e) => Rebuild();
        }

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public DataTemplate GroupHeaderTemplate { get => (DataTemplate)GetValue(GroupHeaderTemplateProperty); set => SetValue(GroupHeaderTemplateProperty, value); }
        public DataTemplate HeaderTemplate { get => (DataTemplate)GetValue(HeaderTemplateProperty); set => SetValue(HeaderTemplateProperty, value); }
        public DataTemplate FooterTemplate { get => (DataTemplate)GetValue(FooterTemplateProperty); set => SetValue(FooterTemplateProperty, value); }
        public DataTemplate LeftSwipeTemplate { get => (DataTemplate)GetValue(LeftSwipeTemplateProperty); set => SetValue(LeftSwipeTemplateProperty, value); }
        public DataTemplate RightSwipeTemplate { get => (DataTemplate)GetValue(RightSwipeTemplateProperty); set => SetValue(RightSwipeTemplateProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public SelectionMode SelectionMode { get => (SelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public TouchGesture SelectionGesture { get => (TouchGesture)GetValue(SelectionGestureProperty); set => SetValue(SelectionGestureProperty, value); }
        public Color SelectionBackgroundColor { get => (Color)GetValue(SelectionBackgroundColorProperty); set => SetValue(SelectionBackgroundColorProperty, value); }
        public ICommand TapCommand { get => (ICommand)GetValue(TapCommandProperty); set => SetValue(TapCommandProperty, value); }
        public double ItemSize { get => (double)GetValue(ItemSizeProperty); set => SetValue(ItemSizeProperty, value); }
        public Thickness ItemSpacing { get => (Thickness)GetValue(ItemSpacingProperty); set => SetValue(ItemSpacingProperty, value); }
        public AutoFitMode AutoFitMode { get => (AutoFitMode)GetValue(AutoFitModeProperty); set => SetValue(AutoFitModeProperty, value); }
        public Orientation Orientation { get => (Orientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
        public LayoutBase LayoutManager { get => (LayoutBase)GetValue(LayoutManagerProperty); set => SetValue(LayoutManagerProperty, value); }
        public bool AllowSwiping { get => (bool)GetValue(AllowSwipingProperty); set => SetValue(AllowSwipingProperty, value); }
        public double SwipeOffset { get => (double)GetValue(SwipeOffsetProperty); set => SetValue(SwipeOffsetProperty, value); }
        public bool AllowKeyboardNavigation { get => (bool)GetValue(AllowKeyboardNavigationProperty); set => SetValue(AllowKeyboardNavigationProperty, value); }
        public Thickness FocusBorderThickness { get => (Thickness)GetValue(FocusBorderThicknessProperty); set => SetValue(FocusBorderThicknessProperty, value); }
        public double HeaderSize { get => (double)GetValue(HeaderSizeProperty); set => SetValue(HeaderSizeProperty, value); }
        public double FooterSize { get => (double)GetValue(FooterSizeProperty); set => SetValue(FooterSizeProperty, value); }
        public bool IsStickyHeader { get => (bool)GetValue(IsStickyHeaderProperty); set => SetValue(IsStickyHeaderProperty, value); }
        public bool IsStickyFooter { get => (bool)GetValue(IsStickyFooterProperty); set => SetValue(IsStickyFooterProperty, value); }
        public bool IsScrollBarVisible { get => (bool)GetValue(IsScrollBarVisibleProperty); set => SetValue(IsScrollBarVisibleProperty, value); }

        /// <summary>Filters, sorts and groups ItemsSource; its DisplayItems are what the list shows.</summary>
        public Syncfusion.DataSource.DataSource DataSource { get; }

        public ObservableCollection<object> SelectedItems { get; } = new ObservableCollection<object>();

        public SelectionController SelectionController { get; set; }

        /// <summary>One container per DataSource.DisplayItems entry, in that order (group headers included).</summary>
        public IReadOnlyList<ListViewItem> ItemViews => itemViews;

        public event EventHandler<ItemTappedEventArgs> ItemTapped;
        public event EventHandler<ItemSelectionChangedEventArgs> SelectionChanged;
        public event EventHandler<SwipeEndedEventArgs> SwipeEnded;

        public override IEnumerable<Element> LogicalChildren => base.LogicalChildren.With(headerView).Concat(itemViews).With(footerView);

        /// <summary>Reads ItemsSource again and remakes the item views.</summary>
        public void RefreshView() => DataSource.Refresh();

        /// <summary>Closes the open swipe view.</summary>
        public void ResetSwipe(bool animate)
        {
            // The animate flag is ignored: the swipe view is dropped at once.
            if (swiped != null)
                swiped.SwipeView = null;
            swiped = null;
        }

        /// <summary>The host taps displayed item i: selection per SelectionMode (records only), ItemTapped, then TapCommand with the
        /// ItemTappedEventArgs (records only).</summary>
        public void TapItem(int index)
        {
            var item = itemViews[index];
            var data = item.BindingContext;
            SelectionController?.HandleTap(item);
            var args = new ItemTappedEventArgs(data);
            ItemTapped?.Invoke(this, args);
            var command = TapCommand;
            if (!(data is GroupResult) && command != null && command.CanExecute(args))
                command.Execute(args);
        }

        /// <summary>The host swipes record i (AllowSwiping): shows the RightSwipeTemplate's view (rightTemplate) or the
        /// LeftSwipeTemplate's view beside it, with the record as BindingContext, and raises SwipeEnded.</summary>
        public bool SwipeItem(int index, bool rightTemplate)
        {
            var item = itemViews[index];
            var template = rightTemplate ? RightSwipeTemplate : LeftSwipeTemplate;
            // Only SwipeEnded is raised here, carrying ItemData alone, while SfListView also
            // raises SwipeStarted and Swiping and reports the direction, offset and item index.
            if (!AllowSwiping || item.BindingContext is GroupResult || template == null)
                return false;
            ResetSwipe(false);
            if (template is DataTemplateSelector selector)
                template = selector.SelectTemplate(item.BindingContext, this);
            item.SwipeView = (View)template.CreateContent();
            swiped = item;
            SwipeEnded?.Invoke(this, new SwipeEndedEventArgs { ItemData = item.BindingContext });
            return true;
        }

        internal void RaiseSelectionChanged(ItemSelectionChangedEventArgs args) => SelectionChanged?.Invoke(this, args);

        void SelectedItemChanged(object item)
        {
            if (item == null)
                SelectedItems.Clear();
            else if (!SelectedItems.Contains(item))
            {
                if (SelectionMode != SelectionMode.Multiple)
                    SelectedItems.Clear();
                SelectedItems.Add(item);
            }
        }

        View Replace(View old, DataTemplate template)
        {
            OnChildRemoved(old);
            var view = (View)template?.CreateContent();
            OnChildAdded(view);
            return view;
        }

        /// <summary>
        /// Every display item gets its own container, all remade at once on each change, where
        /// SfListView makes containers only for the items in view and reuses them while scrolling.
        /// </summary>
        void Rebuild()
        {
            ResetSwipe(false);
            foreach (var old in itemViews)
            {
                old.Visibility = false;
                OnChildRemoved(old);
            }
            itemViews.Clear();
            // a record that left the source leaves the selection
            var records = ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            foreach (var gone in SelectedItems.Where(s => !records.Contains(s)).ToList())
                SelectedItems.Remove(gone);
            if (SelectedItem != null && !records.Contains(SelectedItem))
                SelectedItem = SelectedItems.LastOrDefault();
            var display = DataSource.DisplayItems;
            for (int i = 0; i < display.Count; i++)
            {
                var data = display[i];
                var group = data as GroupResult;
                var template = group != null ? GroupHeaderTemplate : ItemTemplate;
                if (template is DataTemplateSelector selector)
                    template = selector.SelectTemplate(data, this);
                var item = generator.OnCreateListViewItem(i, group != null ? ItemType.GroupHeader : ItemType.Record, data) ?? new ListViewItem();
                item.BindingContext = data;
                item.SetTemplateContent(template != null ? template.CreateContent() : new Label { Text = (group != null ? group.Key : data)?.ToString() });
                OnChildAdded(item);
                itemViews.Add(item);
                // OnItemAppearing runs for each container as soon as it is made, shown or not; in
                // SfListView it follows an item coming into view.
                item.OnItemAppearing();
            }
        }
    }
}
