// Stand-in for the Xamarin.Forms cells and lists (Cell, ViewCell, TextCell, ItemsView, ListView, TableView): data only —
// a ListView makes one cell per item from its template and keeps them for the host to show and tap.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;

namespace Xamarin.Forms
{
    public abstract class Cell : Element
    {
        protected virtual void OnAppearing() { }

        /// <summary>The host taps the cell.</summary>
        public virtual void OnTapped() { }
    }

    [ContentProperty("View")]
    public class ViewCell : Cell
    {
        public static readonly BindableProperty ViewProperty = BindableProperty.Create(nameof(View), typeof(View), typeof(ViewCell), null, propertyChanged: OwnedChild.Changed);

        public View View { get => (View)GetValue(ViewProperty); set => SetValue(ViewProperty, value); }

        public override IEnumerable<Element> LogicalChildren => base.LogicalChildren.With(View);
    }

    public class TextCell : Cell
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(TextCell), null);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TextCell), null);

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }

        public override void OnTapped()
        {
            base.OnTapped();
            var command = Command;
            // Both calls get null here, whereas Xamarin.Forms passes the cell's CommandParameter,
            // a property this stub does not have.
            if (command != null && command.CanExecute(null))
                command.Execute(null);
        }
    }

    /// <summary>A view that makes one visual per item of ItemsSource from ItemTemplate (or its selector's choice).</summary>
    public abstract class ItemsView<TVisual> : View where TVisual : BindableObject
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ItemsView<TVisual>), null,
            propertyChanged: (b, o, n) => ((ItemsView<TVisual>)b).ItemsSourceChanged((IEnumerable)o, (IEnumerable)n));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(ItemsView<TVisual>), null,
            propertyChanged: (b, o, n) => ((ItemsView<TVisual>)b).Rebuild());

        readonly List<TVisual> visuals = new List<TVisual>();

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }

        /// <summary>The visuals made for the items, in the items' order.</summary>
        protected IReadOnlyList<TVisual> Visuals => visuals;

        /// <summary>The visual for an item when there is no template.</summary>
        protected abstract TVisual CreateDefault(object item);

        public override IEnumerable<Element> LogicalChildren => base.LogicalChildren.Concat(visuals.OfType<Element>());

        void ItemsSourceChanged(IEnumerable oldSource, IEnumerable newSource)
        {
            if (oldSource is INotifyCollectionChanged oldObservable)
                oldObservable.CollectionChanged -= OnCollectionChanged;
            if (newSource is INotifyCollectionChanged newObservable)
                newObservable.CollectionChanged += OnCollectionChanged;
            Rebuild();
        }

        /// <summary>
        /// Any change, even one added item, drops and remakes every cell here, while Xamarin.Forms
        /// updates only the cells the change touches.
        /// </summary>
        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Rebuild();

        void Rebuild()
        {
            foreach (var old in visuals.OfType<Element>())
                OnChildRemoved(old);
            visuals.Clear();
            if (ItemsSource == null)
                return;
            foreach (var item in ItemsSource.Cast<object>().ToList())
                visuals.Add(CreateVisual(item));
        }

        TVisual CreateVisual(object item)
        {
            var template = ItemTemplate;
            if (template is DataTemplateSelector selector)
                template = selector.SelectTemplate(item, this);
            TVisual visual;
            if (template == null)
                visual = CreateDefault(item);
            else
            {
                var content = template.CreateContent();
                visual = content as TVisual ?? throw new InvalidOperationException(
                    $"{GetType().Name}: the item template made a {content?.GetType().Name ?? "null"}, not a {typeof(TVisual).Name}");
            }
            visual.BindingContext = item;
            if (visual is Element element)
                OnChildAdded(element);
            return visual;
        }
    }

    public class ListView : ItemsView<Cell>
    {
        public static readonly BindableProperty SeparatorColorProperty = BindableProperty.Create(nameof(SeparatorColor), typeof(Color), typeof(ListView), Color.Default);

        public Color SeparatorColor { get => (Color)GetValue(SeparatorColorProperty); set => SetValue(SeparatorColorProperty, value); }

        /// <summary>One cell per item of ItemsSource, made again when the source or its contents change.</summary>
        public IReadOnlyList<Cell> Cells => Visuals;

        public event EventHandler<ItemTappedEventArgs> ItemTapped;

        protected override Cell CreateDefault(object item) => new TextCell { Text = item?.ToString() };

        /// <summary>The host taps the row at index: taps its cell, raises ItemTapped.</summary>
        public void NotifyRowTapped(int index)
        {
            var cell = Cells[index];
            cell.OnTapped();
            // Only the cell's tap and ItemTapped happen here; in Xamarin.Forms a row tap also sets
            // SelectedItem and raises ItemSelected, and this stub has neither.
            ItemTapped?.Invoke(this, new ItemTappedEventArgs(cell.BindingContext));
        }
    }

    public class ItemTappedEventArgs : EventArgs
    {
        /// <summary>
        /// Takes only the item; the Xamarin.Forms constructor also takes the item's group and
        /// exposes it as Group.
        /// </summary>
        public ItemTappedEventArgs(object item) { Item = item; }

        public object Item { get; }
    }

    public class TableView : View
    {
        TableRoot root;

        /// <summary>The sections; their cells belong to this view (also those added later).</summary>
        public TableRoot Root
        {
            get => root;
            set
            {
                root?.SetOwner(null);
                root = value;
                root?.SetOwner(this);
            }
        }

        public override IEnumerable<Element> LogicalChildren =>
            root == null ? base.LogicalChildren : base.LogicalChildren.Concat(root.SelectMany(section => section));
    }

    public abstract class TableSectionBase : BindableObject
    {
        internal TableView Owner { get; private set; }

        internal void SetOwner(TableView owner)
        {
            var old = Owner;
            Owner = owner;
            foreach (var child in Children)
                Adopt(old, owner, child);
        }

        internal abstract IEnumerable<object> Children { get; }

        internal static void Adopt(TableView old, TableView owner, object child)
        {
            if (child is TableSectionBase section)
                section.SetOwner(owner);
            else if (child is Element element)
            {
                old?.OnChildRemoved(element);
                owner?.OnChildAdded(element);
            }
        }
    }

    public abstract class TableSectionBase<T> : TableSectionBase, IEnumerable<T> where T : BindableObject
    {
        readonly List<T> items = new List<T>();

        public void Add(T item)
        {
            items.Add(item);
            Adopt(null, Owner, item);
        }

        internal override IEnumerable<object> Children => items;

        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    public sealed class TableSection : TableSectionBase<Cell>
    {
        public TableSection() { }
    }

    public sealed class TableRoot : TableSectionBase<TableSection>
    {
        /// <summary>
        /// The title is dropped here; in Xamarin.Forms it becomes the root's Title.
        /// </summary>
        public TableRoot(string title) { }
    }
}
