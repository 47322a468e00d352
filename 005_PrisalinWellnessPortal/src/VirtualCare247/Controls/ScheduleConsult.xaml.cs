/*
 * Shows a list of today's notifications of types 1, 2 and 5, newest first, bound to a shared
 * nursing view model.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VirtualCare247.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScheduleConsult : ContentView
    {

        private bool FilterList(object obj)
        {
            var notification = obj as Notification;
            // Only the date parts are compared against the local current date, so an item sent
            // late yesterday is hidden even if only minutes old.
            if((notification.Type == 1L || notification.Type == 2L || notification.Type == 5L) && notification.SendTime.Date == DateTime.Now.Date)
            {
                return true;
            }
            return false;
        }

        public ScheduleConsult()
        {
            InitializeComponent();
            BindingContext = ZenbeNix.App.NursingViewModelStatic;
            // Items for which the filter returns false are hidden from the list.
            PatientScheduleList.DataSource.Filter = FilterList;
            PatientScheduleList.DataSource.SortDescriptors.Add(new Syncfusion.DataSource.SortDescriptor
            {
                PropertyName = "SendTime",
                Direction = Syncfusion.DataSource.ListSortDirection.Descending
            });
            // Reapplies the filter to items already present in the data source.
            PatientScheduleList.DataSource.RefreshFilter();
        }
    }
}
