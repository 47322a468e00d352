/*
 * Builds chart points from the shared patient activity collection, bucketing readings by time of
 * day, week, month or year according to the segmented control's selected index. The constructor
 * subscribes to that static collection's CollectionChanged event through a weak reference, so the
 * static event does not keep this control alive. Every collection change and every segment
 * selection goes through the same method, which rebuilds Chart.ItemsSource from scratch.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using LUMISOFT.MyWellnessPortal.Model;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;

namespace LUMISOFT.MyWellnessPortal
{
    public partial class MyActivityChart : Prisalin.WellnessPortal.MyControls.TileContentView
    {
        public MyActivityChart()
        {
            // Must run before the call below, because Chart and SegmentedControl are created by
            // the XAML loading.
            InitializeComponent();
            // Only a weak reference is captured, so the long-lived static collection does not hold
            // this control in memory.
            var chart = new WeakReference<MyActivityChart>(this);
            // Declared as null first so the lambda can refer to itself when it unsubscribes.
            NotifyCollectionChangedEventHandler handler = null;
            // Once the control has been collected, the next change detaches this handler from the
            // collection that raised it.
            handler = (s, e) => { if (chart.TryGetTarget(out var target)) target.PatientActivity_CollectionChanged(s, e); else ((INotifyCollectionChanged)s).CollectionChanged -= handler; };
            MyWellness.VmObservationStatic.PatientActivity.CollectionChanged += handler;
            // Fills the chart right away with the data already present; the handler ignores its
            // arguments, so null is passed.
            SegmentedControl_SelectionChanged(null, null);
        }

        private void PatientActivity_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any add, remove or reset rebuilds the whole series for the currently selected
            // segment.
            SegmentedControl_SelectionChanged(null, null);
        }

        void SegmentedControl_SelectionChanged(object sender, Syncfusion.XForms.Buttons.SelectionChangedEventArgs e)
        {
            // Index 0 keeps readings since local midnight, while the other segments filter from
            // the UTC date one year back.
            if (SegmentedControl.SelectedIndex == 0)
            {
                // Load Todays
                Chart.ItemsSource = new ObservableCollection<MyGraphModel>((from en in MyWellness.VmObservationStatic.PatientActivity.Where(d => d.ReadingDate >= DateTime.Now.Date).OrderBy(en => en.ReadingDate)
                                                                            group en by en.ReadingDate.TimeOfDay into Heart_Rate_Today_Group
                                                                            select new MyGraphModel()
                                                                            {
                                                                                // Readings are grouped by exact time of day, and
                                                                                // only the first reading in each group is plotted,
                                                                                // without averaging; two readings at 09:15:00 give a
                                                                                // single "09:15" point.
                                                                                XValue = Heart_Rate_Today_Group.FirstOrDefault().ReadingDate.ToString("HH:mm"),
                                                                                YValue = Heart_Rate_Today_Group.FirstOrDefault().Value1
                                                                            }));
            }
            else if (SegmentedControl.SelectedIndex == 1) // Load Weekly
            {
                // Ordering before grouping keeps the buckets in chronological order, since GroupBy
                // emits groups in the order their first element appears.
                Chart.ItemsSource = new ObservableCollection<MyGraphModel>((from en in MyWellness.VmObservationStatic.PatientActivity.Where(d => d.ReadingDate >= DateTime.UtcNow.Date.AddYears(-1)).OrderBy(o => o.ReadingDate)
                                                                            group en by new { en.ReadingDate.Year, Week = en.ReadingDate.DayOfYear / 7 } into Heart_Rate_Week_Group
                                                                            select new MyGraphModel()
                                                                            {
                                                                                // The week is DayOfYear / 7 with integer division,
                                                                                // so 1–6 January fall in week 0 and 7 January in
                                                                                // week 1. The label omits the year, and each value
                                                                                // is the mean of Value1 after converting it to
                                                                                // decimal through its string form.
                                                                                XValue = string.Format("Week: {0}", Heart_Rate_Week_Group.Key.Week),
                                                                                YValue = Heart_Rate_Week_Group.Average(Value => decimal.Parse(Value.Value1.ToString()))
                                                                            }));
            }
            else if (SegmentedControl.SelectedIndex == 2) // Load Monthly
            {
                // A one-year window can span 13 (Year, Month) buckets, because the starting month
                // and the current month are counted separately.
                Chart.ItemsSource = new ObservableCollection<MyGraphModel>((from en in MyWellness.VmObservationStatic.PatientActivity.Where(d => d.ReadingDate >= DateTime.UtcNow.Date.AddYears(-1)).OrderBy(o => o.ReadingDate)
                                                                            group en by new { en.ReadingDate.Year, en.ReadingDate.Month } into Heart_Rate_Month_Group
                                                                            select new MyGraphModel()
                                                                            {
                                                                                // The label is the abbreviated month name, so the
                                                                                // two buckets at either end of such a window get the
                                                                                // same label.
                                                                                XValue = Heart_Rate_Month_Group.FirstOrDefault().ReadingDate.ToString("MMM"),
                                                                                YValue = Heart_Rate_Month_Group.Average(Value => decimal.Parse(Value.Value1.ToString()))
                                                                            }));
            }
            else if (SegmentedControl.SelectedIndex == 3) // Load Yearly
            {
                // Because of the one-year window, there are at most two buckets: last year and
                // this year.
                Chart.ItemsSource = new ObservableCollection<MyGraphModel>((from en in MyWellness.VmObservationStatic.PatientActivity.Where(d => d.ReadingDate >= DateTime.UtcNow.Date.AddYears(-1)).OrderBy(o => o.ReadingDate)
                                                                            group en by en.ReadingDate.Year into Heart_Rate_Year_Group
                                                                            select new MyGraphModel()
                                                                            {
                                                                                XValue = Heart_Rate_Year_Group.FirstOrDefault().ReadingDate.ToString("yyyy"),
                                                                                YValue = Heart_Rate_Year_Group.Average(Value => decimal.Parse(Value.Value1.ToString()))
                                                                            }));
            }
        }
    }
}
