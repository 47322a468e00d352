/*
 * Draws systolic and diastolic lines from the shared static blood pressure readings, rebuilding
 * both series on each change to that collection and on each call of the selection handler. The
 * segmented control's index picks the points: today's readings by clock time, or last year's
 * readings averaged per week, month or year.
 */
using LUMISOFT.MyWellnessPortal.Model;
using Prisalin.WellnessPortal.MyControls;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyBloodPressureChart : TileContentView
    {
        public MyBloodPressureChart()
        {
            InitializeComponent();
            Subscribe(this);
            SegmentedControl_SelectionChanged(null, null);
        }

        // holds the chart weakly so the static collection does not keep it alive
        private static void Subscribe(MyBloodPressureChart chart)
        {
            var weak = new WeakReference<MyBloodPressureChart>(chart);
            NotifyCollectionChangedEventHandler handler = null;
            // The handler refers to itself so it can unsubscribe, which happens only on the first
            // collection change after the chart is collected.
            handler = (s, e) =>
            {
                if (weak.TryGetTarget(out var target))
                    target.BloodPressure_CollectionChanged(s, e);
                else
                    ((INotifyCollectionChanged)s).CollectionChanged -= handler;
            };
            MyWellness.VmObservationStatic.BloodPressure.CollectionChanged += handler;
        }


        void BloodPressure_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SegmentedControl_SelectionChanged(null, null);
        }

        /// <summary>
        /// Both arguments are ignored, so the constructor and the collection handler pass null.
        /// </summary>
        void SegmentedControl_SelectionChanged(object sender, Syncfusion.XForms.Buttons.SelectionChangedEventArgs e)
        {
            SystolicSeries.ItemsSource = Points(reading => reading.Value1);
            DiastolicSeries.ItemsSource = Points(reading => reading.Value2);
        }

        // today's readings by time, or the last year's averages by week, month or year
        ObservableCollection<MyGraphModel> Points(Func<PatientObservation, decimal?> value)
        {
            var readings = MyWellness.VmObservationStatic.BloodPressure;
            // GroupBy keeps groups in order of first appearance, so this ordering puts the week,
            // month and year points oldest first.
            var lastYear = readings.Where(d => d.ReadingDate >= DateTime.UtcNow.Date.AddYears(-1)).OrderBy(o => o.ReadingDate);
            switch (BPSegmentedControl.SelectedIndex)
            {
                case 0:
                    // Readings at the same time of day become one point with the first reading's
                    // value, not an average.
                    return new ObservableCollection<MyGraphModel>(readings.Where(d => d.ReadingDate >= DateTime.Now.Date).OrderBy(en => en.ReadingDate).GroupBy(en => en.ReadingDate.TimeOfDay).Select(en => new MyGraphModel { XValue = en.First().ReadingDate.ToString("HH:mm"), YValue = value(en.First()) }));
                case 1:
                    // Integer division makes day 6 week 0 and day 7 week 1, so week 0 has six
                    // days; Average skips nulls.
                    return new ObservableCollection<MyGraphModel>(lastYear.GroupBy(en => new { en.ReadingDate.Year, Week = en.ReadingDate.DayOfYear / 7 }).Select(week => new MyGraphModel { XValue = $"Week: {week.Key.Week}", YValue = week.Average(value) }));
                case 2:
                    return new ObservableCollection<MyGraphModel>(lastYear.GroupBy(en => new { en.ReadingDate.Year, en.ReadingDate.Month }).Select(month => new MyGraphModel { XValue = month.First().ReadingDate.ToString("MMM"), YValue = month.Average(value) }));
                // Index 3 and any other value, such as -1, give yearly averages.
                default:
                    return new ObservableCollection<MyGraphModel>(lastYear.GroupBy(en => en.ReadingDate.Year).Select(year => new MyGraphModel { XValue = year.First().ReadingDate.ToString("yyyy"), YValue = year.Average(value) }));
            }
        }
    }
}
