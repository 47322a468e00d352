/*
 * Charts heart-rate readings from a shared static collection, rebuilding the chart whenever the
 * segmented control's selection or the collection itself changes. The constructor subscribes
 * through a weak reference, so the static collection does not keep this view alive, then draws the
 * first chart. Each selected index picks a time window and grouping: today's readings by time of
 * day, or the last year's readings averaged per week, month or year.
 */
using LUMISOFT.MyWellnessPortal.Model; 
using Newtonsoft.Json;
using Syncfusion.XForms.Buttons;
using System;
using System.Data;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyHeartRateChart : Prisalin.WellnessPortal.MyControls.TileContentView
    {
        public MyHeartRateChart()
        {
            InitializeComponent();
            var chart = new WeakReference<MyHeartRateChart>(this);
            // The handler starts as null so the lambda can refer to itself and unsubscribe once
            // the view has been collected.
            System.Collections.Specialized.NotifyCollectionChangedEventHandler handler = null;
            handler = (s, e) => { if (chart.TryGetTarget(out var target)) target.HeartRate_CollectionChanged(s, e); else ((System.Collections.Specialized.INotifyCollectionChanged)s).CollectionChanged -= handler; };
            MyWellness.VmObservationStatic.HeartRate.CollectionChanged += handler;
            // This must follow InitializeComponent because it reads SegmentedControl and Chart;
            // its arguments are unused, so nulls are passed.
            SegmentedControl_SelectionChanged(null, null);
        }


        private void HeartRate_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            SegmentedControl_SelectionChanged(null, null);
        }

        private void SegmentedControl_SelectionChanged(object sender, Syncfusion.XForms.Buttons.SelectionChangedEventArgs e)
        {
            // An index outside 0 to 3 leaves the current ItemsSource unchanged.
            if (SegmentedControl.SelectedIndex == 0)
            {
                // Readings sharing an exact time of day collapse to the first one, and its raw
                // Value1 is plotted without averaging.
                Chart.ItemsSource = new System.Collections.ObjectModel.ObservableCollection<MyGraphModel>(MyWellness.VmObservationStatic.HeartRate.Where(d => d.ReadingDate >= DateTime.Now.Date)
                                    .OrderBy(o => o.ReadingDate)
                                    .GroupBy(en => en.ReadingDate.TimeOfDay)
                                    .Select(en => new MyGraphModel() { XValue = en.FirstOrDefault().ReadingDate.ToString("HH:mm"), YValue = en.FirstOrDefault().Value1 }));
            }

            else if (SegmentedControl.SelectedIndex == 1)
            {
                // Ordering before grouping keeps groups in date order. The week number uses
                // integer division, so day 15 gives week 2 and days 1 to 6 give week 0; labels
                // omit the year, so two years can show the same week label.
                Chart.ItemsSource = new System.Collections.ObjectModel.ObservableCollection<MyGraphModel>(MyWellness.VmObservationStatic.HeartRate.Where(d => d.ReadingDate >= DateTime.UtcNow.Date.AddYears(-1))
                                          .OrderBy(o => o.ReadingDate)
                                          .GroupBy(en => new { en.ReadingDate.Year, Week = en.ReadingDate.DayOfYear / 7 })
                                          .Select(Heart_Rate_Week_Group => new MyGraphModel() { XValue = string.Format("Week: {0}", Heart_Rate_Week_Group.Key.Week), YValue = Heart_Rate_Week_Group.Average(Value => decimal.Parse(Value.Value1.ToString())) }));

            }
            else if (SegmentedControl.SelectedIndex == 2)
            {
                Chart.ItemsSource = new System.Collections.ObjectModel.ObservableCollection<MyGraphModel>(MyWellness.VmObservationStatic.HeartRate.Where(d => d.ReadingDate >= DateTime.UtcNow.Date.AddYears(-1))
                                           .OrderBy(o => o.ReadingDate)
                                           .GroupBy(en => new { en.ReadingDate.Year, en.ReadingDate.Month })
                                           .Select(Heart_Rate_Month_Group => new MyGraphModel() { XValue = Heart_Rate_Month_Group.FirstOrDefault().ReadingDate.ToString("MMM"), YValue = Heart_Rate_Month_Group.Average(Value => decimal.Parse(Value.Value1.ToString())) }));

            }
            else if (SegmentedControl.SelectedIndex == 3)
            {
                // A one-year window spans at most two calendar years, so this yields one or two
                // points.
                Chart.ItemsSource = new System.Collections.ObjectModel.ObservableCollection<MyGraphModel>(MyWellness.VmObservationStatic.HeartRate.Where(d => d.ReadingDate >= DateTime.UtcNow.Date.AddYears(-1))
                                          .OrderBy(o => o.ReadingDate)
                                          .GroupBy(en => en.ReadingDate.Year)
                                          .Select(Heart_Rate_Year_Group => new MyGraphModel() { XValue = Heart_Rate_Year_Group.FirstOrDefault().ReadingDate.ToString("yyyy"), YValue = Heart_Rate_Year_Group.Average(Value => decimal.Parse(Value.Value1.ToString())) }));

            }
        }
    }

}
