/*
 * Lists a patient's documents grouped by document name, one row with a count per name. The
 * documents come from VMPatientHealthStatic.DocumentDetailList and are filtered by category and
 * group when those are given. The tile rebuilds its rows on the main thread whenever the view
 * model reports a new DocumentDetailList or the current list changes. Both subscriptions go
 * through relays that hold only a weak reference to the tile, so the long-lived view model and
 * list do not keep it alive, and a relay removes itself at the first event after the tile is
 * collected. Tapping a row raises SelectGroup or, when nothing subscribes, opens the documents in
 * a new page.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prisalin.WellnessPortal.MyModels;

namespace LUMISOFT.MyWellnessPortal
{
    /// <summary>
    /// The reports of one group (e.g. category 7 "Chemistry"), one row per document type with its count.
    /// Tapping a row raises SelectGroup with the row's documents; when nobody listens, it opens them in MyReportTiles.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyReportGroupTile : ContentView
    {
        readonly int? DocumentCatId;
        readonly string GroupName;
        ObservableCollection<DocumentsSchema> WatchedList;
        readonly PropertyChangedEventHandler WeakPropertyHandler;
        readonly NotifyCollectionChangedEventHandler WeakCollectionHandler;

        public event EventHandler SelectGroup;

        public MyReportGroupTile()
        {
            InitializeComponent();
            CtrlGroups.ItemTapped += CtrlGroups_ItemTapped;
            WeakPropertyHandler = WeakPropertyRelay(this);
            WeakCollectionHandler = WeakCollectionRelay(this);
            MyWellness.VMPatientHealthStatic.PropertyChanged += WeakPropertyHandler;
            LoadGroups();
        }

        /// <summary>
        /// this() has already loaded every document, and the fields are set afterwards, so
        /// LoadGroups runs again with the filter applied.
        /// </summary>
        public MyReportGroupTile(int documentCatId, string groupName) : this()
        {
            DocumentCatId = documentCatId;
            GroupName = groupName;
            LoadGroups();
        }

        private void VMPatientHealth_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "DocumentDetailList")
                Device.BeginInvokeOnMainThread(LoadGroups);
        }

        private void DocumentDetailList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Device.BeginInvokeOnMainThread(LoadGroups);
        }

        /// <summary>The documents of this tile's category and group (all documents for the tile without a group).</summary>
        private ObservableCollection<DocumentsSchema> GroupDocuments()
        {
            var list = MyWellness.VMPatientHealthStatic.DocumentDetailList ?? new ObservableCollection<DocumentsSchema>();
            // The collection subscription moves only when the view model hands out a different
            // list object, so the same list object is not subscribed twice.
            if (!ReferenceEquals(list, WatchedList))
            {
                if (WatchedList != null)
                    WatchedList.CollectionChanged -= WeakCollectionHandler;
                WatchedList = list;
                WatchedList.CollectionChanged += WeakCollectionHandler;
            }
            // A null GroupName means no filter; otherwise both the category and the group name
            // must match, for example category 7 and "Chemistry".
            return new ObservableCollection<DocumentsSchema>(list.Where(d => GroupName == null || (d.DocumentCatId == DocumentCatId && d.GroupName == GroupName)));
        }

        private void LoadGroups()
        {
            // Documents without a name are dropped. For example, three named "Lipid Panel" and one
            // named "CBC" give two rows with counts 3 and 1, and each row takes its category and
            // type from the group's first document, with type 0 when that document has none.
            var groups = GroupDocuments().Where(d => d.DocumentName != null).GroupBy(d => d.DocumentName).Select(g => new DocumentGroupDetail
            {
                DocumentCatID = g.First().DocumentCatId,
                DocumentCount = g.Count(),
                DocumentName = g.Key,
                DocumentTypeID = g.First().DocumentTypeId ?? 0
            }).ToList();
            CtrlGroups.ItemsSource = new ObservableCollection<DocumentGroupDetail>(groups);
            LblNoReports.IsVisible = groups.Count == 0;
        }

        private async void CtrlGroups_ItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            var group = e.ItemData as DocumentGroupDetail;
            if (group == null)
                return;

            // Documents are matched by name alone within the filtered set and ordered newest first
            // by creation time.
            var documents = new ObservableCollection<DocumentsSchema>(GroupDocuments().Where(d => d.DocumentName == group.DocumentName).OrderByDescending(d => d.CreationDateTime));
            if (SelectGroup != null)
            {
                OnSelectGroup(documents);
            }
            else
            {
                await Navigation.PushAsync(new ContentPage
                {
                    Title = group.DocumentName,
                    Content = new MyReportTiles(documents)
                });
            }
        }

        protected virtual void OnSelectGroup(ObservableCollection<DocumentsSchema> documents)
        {
            SelectGroup?.Invoke(this, new DocumentsListArgs(documents));
        }

        private static PropertyChangedEventHandler WeakPropertyRelay(MyReportGroupTile tile)
        {
            var target = new WeakReference<MyReportGroupTile>(tile);
            PropertyChangedEventHandler relay = null;
            // The relay starts as null so that the lambda can refer to itself and unsubscribe from
            // the static view model.
            relay = (s, e) =>
            {
                if (target.TryGetTarget(out var t))
                    t.VMPatientHealth_PropertyChanged(s, e);
                else
                    MyWellness.VMPatientHealthStatic.PropertyChanged -= relay;
            };
            return relay;
        }

        private static NotifyCollectionChangedEventHandler WeakCollectionRelay(MyReportGroupTile tile)
        {
            var target = new WeakReference<MyReportGroupTile>(tile);
            NotifyCollectionChangedEventHandler relay = null;
            relay = (s, e) =>
            {
                if (target.TryGetTarget(out var t))
                    t.DocumentDetailList_CollectionChanged(s, e);
                else if (s is INotifyCollectionChanged source)
                    source.CollectionChanged -= relay;
            };
            return relay;
        }
    }
}
