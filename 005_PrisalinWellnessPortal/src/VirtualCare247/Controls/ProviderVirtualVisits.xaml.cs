/*
 * Displays notifications from the shared nursing view model in two Syncfusion lists. Each list is
 * sorted newest first by SendTime and filtered by Type: type 1 goes in the pending list, types 2
 * through 5 in the scheduled list. Pressing a button stores that item and toggles the date picker.
 * OK then sends the stored item through the view model's send command, and Cancel clears the view
 * model's time-picker flag.
 */
using Prisalin.WellnessPortal.MyControls;
using ZenbeNix;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Buttons;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VirtualCare247.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ProviderVirtualVisits : ContentView
	{
		/// <summary>
		/// Set when a button is pressed and read when OK is pressed, so OK sends the item whose
		/// button was pressed last.
		/// </summary>
		public Object _Notification { get; private set; }

		// Delegate
		private bool FilterPendingList(object obj)
		{
			Notification note = obj as Notification;
			if (note.Type == 1)
				return true;
			return false;
		}

		private bool FilterScheduleList(object obj)
		{
			Notification note = obj as Notification;
			// Takes types 2 to 5 inclusive, so a type of 0 or 6 appears in neither list.
			if (note.Type > 1 && note.Type <= 5)
				return true;
			return false;
		}

		private void Date_CancelButtonClicked(object sender, Syncfusion.SfPicker.XForms.SelectionChangedEventArgs e)
		{
			App.NursingViewModelStatic.IsOpenTimePicker = false;
		}

		private void Date_OkButtonClicked(object sender, Syncfusion.SfPicker.XForms.SelectionChangedEventArgs e)
		{
			App.NursingViewModelStatic.SendNotificationCommand.Execute(_Notification);
		}

		private void SfButton_Clicked(object sender, EventArgs e)
		{
			_Notification = (sender as SfButton).BindingContext;
			try
			{
				date.IsOpen = !date.IsOpen;
			}
			catch(Exception )
			{
			}
		}

		// Constructor
		public ProviderVirtualVisits()
		{
			InitializeComponent();
			// Binding view model
			BindingContext = App.NursingViewModelStatic;

			// Sorting By Date
			PendingRequestList.DataSource.SortDescriptors.Add(new Syncfusion.DataSource.SortDescriptor { PropertyName = "SendTime", Direction = Syncfusion.DataSource.ListSortDirection.Descending });
			ScheduledList.DataSource.SortDescriptors.Add(new Syncfusion.DataSource.SortDescriptor { PropertyName = "SendTime", Direction = Syncfusion.DataSource.ListSortDirection.Descending });

			// Assign filter delegate
			PendingRequestList.DataSource.Filter = FilterPendingList;
			ScheduledList.DataSource.Filter = FilterScheduleList;
			// Reapplies the filters to the data the lists already hold, so the newly assigned
			// delegates take effect at once.
			PendingRequestList.DataSource.RefreshFilter();
			ScheduledList.DataSource.RefreshFilter();
			date.OkButtonClicked += Date_OkButtonClicked;
			date.CancelButtonClicked += Date_CancelButtonClicked;
		}
	}
}
