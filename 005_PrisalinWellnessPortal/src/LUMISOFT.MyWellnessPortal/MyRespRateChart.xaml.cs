/*
 * Shows respiratory-rate readings from the shared observation store as a chart, and the segmented
 * control's selected index picks the time bucketing. The constructor subscribes to changes in that
 * collection, and every change or selection rebuilds the chart's items source from scratch.
 */
using LUMISOFT.MyWellnessPortal.Model;
using Rg.Plugins.Popup.Services;
using Syncfusion.SfChart.XForms;
using Syncfusion.XForms.Buttons;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyRespRateChart : Prisalin.WellnessPortal.MyControls.TileContentView
    {
        public MyRespRateChart()
        {
            InitializeComponent();
            // The static collection holds the handler, not the view, so the view can still be
            // collected; once it is gone, the handler unsubscribes itself on the next change.
            var chart = new WeakReference<MyRespRateChart>(this);
            System.Collections.Specialized.NotifyCollectionChangedEventHandler handler = null;
            handler = (s, e) => { if (chart.TryGetTarget(out var target)) target.RespiratoryRate_CollectionChanged(s, e); else ((System.Collections.Specialized.INotifyCollectionChanged)s).CollectionChanged -= handler; };
            MyWellness.VmObservationStatic.RespiratoryRate.CollectionChanged += handler;
            // Draws the chart once at startup for whatever segment is selected.
            SegmentedControl_SelectionChanged(null,null);
        }
        private void RespiratoryRate_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            SegmentedControl_SelectionChanged(null, null);
        }
        private void SegmentedControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SegmentedControl.SelectedIndex == 0)
            {
                // Today's readings by local date, grouped by exact time of day; only the first
                // reading at each time is plotted, labelled "HH:mm".
                Chart.ItemsSource = new ObservableCollection<MyGraphModel>((MyWellness.VmObservationStatic.RespiratoryRate.Where(d => d.ReadingDate >= DateTime.Now.Date).OrderBy(en => en.ReadingDate).GroupBy(en => en.ReadingDate.TimeOfDay)).Select(en => new MyGraphModel { XValue = en.FirstOrDefault().ReadingDate.ToString("HH:mm"), YValue = en.FirstOrDefault().Value1 }));
            }
            else if (SegmentedControl.SelectedIndex == 1)
            {
                // Week number is DayOfYear / 7 with integer division, so day 6 gives week 0 and
                // day 10 gives week 1. The window starts one year before today's UTC date, and
                // each Value1 goes through a string and is parsed to decimal before averaging.
                Chart.ItemsSource = new ObservableCollection<MyGraphModel>(MyWellness.VmObservationStatic.RespiratoryRate.Where(d => d.ReadingDate >= DateTime.UtcNow.Date.AddYears(-1)).OrderBy(o => o.ReadingDate).GroupBy(en => new { en.ReadingDate.Year, Week = en.ReadingDate.DayOfYear / 7 }).Select(Respiratory_Week_Group => new MyGraphModel { XValue = $"Week: {Respiratory_Week_Group.Key.Week}", YValue = (decimal?)Respiratory_Week_Group.Average(Value => decimal.Parse(Value.Value1.ToString())) }));
            }
            else if (SegmentedControl.SelectedIndex == 2)
            {
                // Groups by year and month, so the same month in two years yields two points with
                // the same "MMM" label.
                Chart.ItemsSource = new ObservableCollection<MyGraphModel>(MyWellness.VmObservationStatic.RespiratoryRate.Where(d => d.ReadingDate >= DateTime.UtcNow.Date.AddYears(-1)).OrderBy(o => o.ReadingDate).GroupBy(en => new { en.ReadingDate.Year, en.ReadingDate.Month }).Select(Respiratory_Month_Group => new MyGraphModel { XValue = Respiratory_Month_Group.FirstOrDefault().ReadingDate.ToString("MMM"), YValue = (decimal?)Respiratory_Month_Group.Average(Value => decimal.Parse(Value.Value1.ToString())) }));
            }
            else if (SegmentedControl.SelectedIndex == 3)
            {
                // The one-year window can span two calendar years, which gives up to two yearly
                // averages.
                Chart.ItemsSource = new ObservableCollection<MyGraphModel>(MyWellness.VmObservationStatic.RespiratoryRate.Where(d => d.ReadingDate >= DateTime.UtcNow.Date.AddYears(-1)).OrderBy(o => o.ReadingDate).GroupBy(en => en.ReadingDate.Year).Select(Respiratory_Year_Group => new MyGraphModel { XValue = Respiratory_Year_Group.FirstOrDefault().ReadingDate.ToString("yyyy"), YValue = (decimal?)Respiratory_Year_Group.Average(Value => decimal.Parse(Value.Value1.ToString())) }));
            }
        }
    }

}
