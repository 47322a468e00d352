// Stand-in for Syncfusion.DataSource (Syncfusion Essential Studio, paid, not served): the view of a list that SfListView
// shows, worked out for real — filtered by Filter, sorted by SortDescriptors, grouped by the first GroupDescriptor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;

namespace Syncfusion.DataSource
{
    public enum ListSortDirection { Ascending, Descending }

    public class SortDescriptor
    {
        public string PropertyName { get; set; }
        public ListSortDirection Direction { get; set; }
    }

    public class GroupDescriptor
    {
        public string PropertyName { get; set; }

        /// <summary>The group key of a record; when null, the value of PropertyName.</summary>
        public Func<object, object> KeySelector { get; set; }
    }

    /// <summary>A group in DisplayItems: its key and its records in display order (a group header template binds Key).</summary>
    public class GroupResult
    {
        internal GroupResult(object key, IList<object> items)
        {
            Key = key;
            Items = items;
        }

        public object Key { get; }
        public IList<object> Items { get; }
    }

    public class DataSource
    {
        IEnumerable source;
        Predicate<object> filter;
        List<object> displayItems = new List<object>();

        public DataSource()
        {
            SortDescriptors.CollectionChanged += (s, e) => Refresh();
            GroupDescriptors.CollectionChanged += (s, e) => Refresh();
        }

        public ObservableCollection<SortDescriptor> SortDescriptors { get; } = new ObservableCollection<SortDescriptor>();
        public ObservableCollection<GroupDescriptor> GroupDescriptors { get; } = new ObservableCollection<GroupDescriptor>();

        /// <summary>Records for which it returns false are left out (applied at once and on RefreshFilter).</summary>
        public Predicate<object> Filter
        {
            get => filter;
            set
            {
                filter = value;
                Refresh();
            }
        }

        /// <summary>What is shown, in order: the records, or when grouped each GroupResult followed by its records.</summary>
        public IReadOnlyList<object> DisplayItems => displayItems;

        public void RefreshFilter() => Refresh();

        /// <summary>The records (the list view's ItemsSource); its collection changes are followed.</summary>
        internal IEnumerable Source
        {
            get => source;
            set
            {
                if (source is INotifyCollectionChanged old)
                    old.CollectionChanged -= SourceChanged;
                source = value;
                if (source is INotifyCollectionChanged observable)
                    observable.CollectionChanged += SourceChanged;
                Refresh();
            }
        }

        /// <summary>DisplayItems were worked out again.</summary>
        internal event EventHandler Changed;

        void SourceChanged(object sender, NotifyCollectionChangedEventArgs e) => Refresh();

        internal void Refresh()
        {
            var records = source == null ? new List<object>() : source.Cast<object>().Where(r => filter == null || filter(r)).ToList();
            IEnumerable<object> sorted = records;
            IOrderedEnumerable<object> ordered = null;
            foreach (var descriptor in SortDescriptors.ToList())
            {
                Func<object, object> key = r => ValueOf(r, descriptor.PropertyName);
                var descending = descriptor.Direction == ListSortDirection.Descending;
                ordered = ordered == null
                    ? (descending ? sorted.OrderByDescending(key, KeyComparer.Instance) : sorted.OrderBy(key, KeyComparer.Instance))
                    : (descending ? ordered.ThenByDescending(key, KeyComparer.Instance) : ordered.ThenBy(key, KeyComparer.Instance));
            }
            if (ordered != null)
                sorted = ordered;
            // Only the first GroupDescriptor is used, so groups are never nested, unlike
            // Syncfusion, which adds a group level for each further descriptor.
            var group = GroupDescriptors.FirstOrDefault();
            var display = new List<object>();
            if (group == null)
                display.AddRange(sorted);
            else
            {
                // groups come in the order of their first record, so a sort also orders the groups
                var groups = new List<KeyValuePair<object, List<object>>>();
                foreach (var record in sorted)
                {
                    var key = group.KeySelector != null ? group.KeySelector(record) : ValueOf(record, group.PropertyName);
                    var index = groups.FindIndex(g => Equals(g.Key, key));
                    if (index < 0)
                        groups.Add(new KeyValuePair<object, List<object>>(key, new List<object> { record }));
                    else
                        groups[index].Value.Add(record);
                }
                foreach (var pair in groups)
                {
                    display.Add(new GroupResult(pair.Key, pair.Value.AsReadOnly()));
                    display.AddRange(pair.Value);
                }
            }
            displayItems = display;
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The value of a (dotted) property path on a record; null when a step is missing.</summary>
        static object ValueOf(object record, string path)
        {
            if (string.IsNullOrEmpty(path))
                return record;
            foreach (var name in path.Split('.'))
            {
                if (record == null)
                    return null;
                var property = record.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                record = property?.GetValue(record);
            }
            return record;
        }

        /// <summary>Nulls first, comparable values by their own order, anything else by its text.</summary>
        sealed class KeyComparer : IComparer<object>
        {
            public static readonly KeyComparer Instance = new KeyComparer();

            public int Compare(object x, object y)
            {
                if (x == null || y == null)
                    return x == null ? (y == null ? 0 : -1) : 1;
                if (x.GetType() == y.GetType() && x is IComparable comparable)
                    return comparable.CompareTo(y);
                return string.Compare(x.ToString(), y.ToString(), StringComparison.Ordinal);
            }
        }
    }
}
