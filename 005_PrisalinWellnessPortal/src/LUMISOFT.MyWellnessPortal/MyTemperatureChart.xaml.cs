/*
 * Charts temperature readings from the shared static observation list, grouped by the selected
 * segment. The constructor subscribes to changes in that list, and each change, like construction
 * itself, calls SegmentedControl_SelectionChanged. That method replaces the chart's ItemsSource
 * with a new collection of points. Day plots today's readings, one per distinct time of day, while
 * week, month and year average the readings from the past year.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.Buttons;
using LUMISOFT.MyWellnessPortal.Model;
using System.Collections.Specialized;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyTemperatureChart : Prisalin.WellnessPortal.MyControls.TileContentView
    {
        public MyTemperatureChart()
        {
            InitializeComponent();
            // The static collection holds the handler, so a weak reference keeps that subscription
            // from keeping this view alive.
            var chart = new WeakReference<MyTemperatureChart>(this);
            // The handler is declared as null first so the lambda can refer to itself and
            // unsubscribe.
            NotifyCollectionChangedEventHandler handler = null;
            // Once the view has been collected, the next collection change removes this handler
            // instead of forwarding the event.
            handler = (s, e) => { if (chart.TryGetTarget(out var target)) target.Temperature_CollectionChanged(s, e); else ((INotifyCollectionChanged)s).CollectionChanged -= handler; };
            MyWellness.VmObservationStatic.Temperature.CollectionChanged += handler;
            // Fills the chart once at creation, before any collection change has happened.
            SegmentedControl_SelectionChanged(null, null);
        }
        private void Temperature_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any add, remove or reset rebuilds the whole series for the current segment.
            SegmentedControl_SelectionChanged(null, null);
        }
        /// <summary>
        /// Sender and arguments are ignored, so passing null for both is valid. An index outside 0
        /// to 3 leaves the current ItemsSource unchanged.
        /// </summary>
        private void SegmentedControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The week key is DayOfYear / 7 within each year, so days 1 to 6 fall in week 0 and
            // day 7 starts week 1. Day points take the first reading at each time of day rather
            // than an average.
            if (TemperatureSegment.SelectedIndex == 0)
            {
                //for Day
                Chart.ItemsSource = new ObservableCollection<MyGraphModel>(MyWellness.VmObservationStatic.Temperature
                    .Where(d => d.ReadingDate >= DateTime.Now.Date).OrderBy(en => en.ReadingDate).GroupBy(en => en.ReadingDate.TimeOfDay).Select((en) => new MyGraphModel() { XValue = en.FirstOrDefault().ReadingDate.ToString("HH:mm"), YValue = en.FirstOrDefault().Value1 }).AsEnumerable());
            }
            else if (TemperatureSegment.SelectedIndex == 1)
            {
                //for Week
                Chart.ItemsSource = new ObservableCollection<MyGraphModel>(MyWellness.VmObservationStatic.Temperature
                    .Where(d => d.ReadingDate >= DateTime.UtcNow.Date.AddYears(-1)).OrderBy(o => o.ReadingDate).GroupBy(en => new { en.ReadingDate.Year, Week = en.ReadingDate.DayOfYear / 7 })
                    .Select(Temperature_Week_Group => new MyGraphModel()
                    {
                        XValue = String.Format($"Week: {Temperature_Week_Group.Key.Week}"),
                        YValue = Temperature_Week_Group.Average(Value => decimal.Parse(Value.Value1.ToString())),
                    }).AsEnumerable());
            }

            else if (TemperatureSegment.SelectedIndex == 2)
            {
                //for Month
                Chart.ItemsSource = new ObservableCollection<MyGraphModel>(MyWellness.VmObservationStatic.Temperature
                    .Where(d => d.ReadingDate >= DateTime.UtcNow.Date.AddYears(-1)).OrderBy(o => o.ReadingDate).GroupBy(en => new { en.ReadingDate.Year, en.ReadingDate.Month })
                    .Select(Temperature_Month_Group => new MyGraphModel()
                    {
                        XValue = Temperature_Month_Group.FirstOrDefault().ReadingDate.ToString("MMM"),
                        YValue = Temperature_Month_Group.Average(Value => decimal.Parse(Value.Value1.ToString())),
                    }).AsEnumerable());
            }
            else if (TemperatureSegment.SelectedIndex == 3)
            {
                //for Year
                Chart.ItemsSource = new ObservableCollection<MyGraphModel>(MyWellness.VmObservationStatic.Temperature
                    .Where(d => d.ReadingDate >= DateTime.UtcNow.Date.AddYears(-1)).OrderBy(o => o.ReadingDate).GroupBy(en => en.ReadingDate.Year)
                    .Select(Temperature_Year_Group => new MyGraphModel()
                    {
                        XValue = Temperature_Year_Group.FirstOrDefault().ReadingDate.ToString("yyyy"),
                        YValue = Temperature_Year_Group.Average(Value => decimal.Parse(Value.Value1.ToString())),
                    }).AsEnumerable());
            }
        }
    }
}
