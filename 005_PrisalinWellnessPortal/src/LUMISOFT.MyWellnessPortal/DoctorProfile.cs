/*
 * Shows a provider's profile and loads that provider's bookable appointment days for a chosen
 * practice location onto an inline calendar. The constructor fills the name and clinical-interest
 * text, offers the provider's type 1 and 2 locations in a list, embeds the full profile view and
 * makes the provider the binding context. Picking a location, or the virtual-visit action, calls
 * LoadSchedule. LoadSchedule writes location, practice and mode into the shared static
 * appointment, fetches the date slots and converts their times to local. It stores the slots in
 * the shared patient state and returns one calendar event per day. Tapping a calendar date that
 * has slots opens the visit screen with the last loaded events, so a schedule must be loaded
 * before taps do anything useful.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Prisalin.WellnessPortal.MyHelper;
using Prisalin.WellnessPortal.MyModels.ProviderToken;
using LUMISOFT.MyWellnessPortal.Model;
using Newtonsoft.Json;
using Syncfusion.SfCalendar.XForms;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prisalin.WellnessPortal.MyModels;

namespace LUMISOFT.MyWellnessPortal {
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class DoctorProfile : ContentView {

		private int SelectedAppointmentID;
		/// <summary>
		/// Last collection returned by LoadSchedule, set on location selection or virtual visit and
		/// handed on when a date is tapped; null until a load runs or after a failed load.
		/// </summary>
		private CalendarEventCollection _calendarEventCollection;

		public List<ColorResource> ColorResources { get; set; }

		public bool FromCareTeam { get; set; }

		public DoctorProfile (string ProviderFullName, string ClinicalInterest, Provider _ProviderData, bool fromCareTeam)
		{
			InitializeComponent ();
			FromCareTeam = fromCareTeam;
			// Resets the shared slot list, so a tap before any schedule loads finds no slots and
			// shows the no-appointments alert.
			MyWellness.VMPatientStatic.ProviderAppointmentDateSlots = new List<AppointmentDateSlots> ();
			ColorResources = new List<ColorResource> ();
			ColorResources.Add (new ColorResource { ColorCode = "#D5503F" });
			ColorResources.Add (new ColorResource { ColorCode = "#F6931E" });
			SpanProviderFullName.Text = ProviderFullName;
			SpanClinicalInterest.Text = ClinicalInterest;
			// When the provider has no location list the list view stays empty.
			if (_ProviderData.Practice.PracticeLocations != null) {
				IEnumerable<PracticeLocation> locations = _ProviderData.Practice.PracticeLocations.Where (en => en.LocationTypeID == 1 || en.LocationTypeID == 2);
				List<string> locationNames = new List<string> ();
				foreach (PracticeLocation location in locations) {
					locationNames.Add (location.LocationName);
				}
				PracticeLocations.ItemsSource = locations.ToList ();
			}
			ProviderProfileDetails.Content = new Prisalin.WellnessPortal.MyViews.ProviderDetails.ProviderCompleteProfile (_ProviderData);
			// Handlers below cast this back to Provider, so it must stay a Provider.
			BindingContext = _ProviderData;
			cal.OnCalendarTapped += Cal_OnCalendarTapped;
			cal.InlineToggled += Cal_InlineToggled;
		}

		private void SegmentedControl_SelectionChanged (object sender, Syncfusion.XForms.Buttons.SelectionChangedEventArgs e)
		{
			// Index 0 shows the profile panel and index 1 the appointments panel; any other index
			// leaves both as they are.
			if (SegmentedControl.SelectedIndex == 0) {
				ProviderProfileDetails.IsVisible = true;
				ProviderAppointments.IsVisible = false;
				return;
			}
			if (SegmentedControl.SelectedIndex == 1) {
				ProviderProfileDetails.IsVisible = false;
				ProviderAppointments.IsVisible = true;
			}
		}

		private void Cal_InlineToggled (object sender, InlineToggledEventArgs args)
		{
		}

		private void Cal_OnCalendarTapped (object sender, CalendarTappedEventArgs args)
		{
			try {
				// Matches stored slots by calendar day only, so a slot at any time on the tapped
				// date counts; any exception in this handler ends it silently.
				IEnumerable<AppointmentDateSlots> slotsOnDate = MyWellness.VMPatientStatic.ProviderAppointmentDateSlots.Where (en => en.DateTime.Value.Date == args.datetime.Date);
				if (slotsOnDate.Any ()) {
					AppointmentDateSlots selectedSlots = MyWellness.VMPatientStatic.ProviderAppointmentDateSlots.Where (en => en.AppointmentSettingDaysID == SelectedAppointmentID).SingleOrDefault ();
					// Not awaited; passes the collection cached by the last LoadSchedule rather
					// than loading again.
					Application.Current.MainPage.Navigation.PushAsync (new AddVirtualVisit ((Provider)BindingContext, _calendarEventCollection));
				} else {
					Application.Current.MainPage.DisplayAlert (MyWellness.AppName, "No Appointments available on this date", "OK");
				}
			} catch (Exception) {
			}
		}

		private async void OnLike (object sender, EventArgs args)
		{
			(sender as Image).Source = "FilledHeart";
			ProviderPropertiesDetail detail = new ProviderPropertiesDetail {
				ProviderID = MyWellness.VMProviderStatic.SelectedProvider.ProviderId,
				operation = "like",
				PatientDemographicsID = MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID
			};
			string json = JsonConvert.SerializeObject (detail);
		}

		private async void OnWeb (object sender, EventArgs args)
		{
		}

		private async void OnCarePlan (object sender, EventArgs args)
		{
			string option = await Application.Current.MainPage.DisplayActionSheet ("Select Option:", "Cancel", null, "Primary Care Provider", "Member Care Provider");
			if (option == "Primary Care Provider") {
				ProviderPropertiesDetail detail = new ProviderPropertiesDetail {
					ProviderID = MyWellness.VMProviderStatic.SelectedProvider.ProviderId,
					operation = "primary",
					PatientDemographicsID = MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID
				};
				string json = JsonConvert.SerializeObject (detail);
			}
		}

		private async void OnClinicVisit (object sender, EventArgs args)
		{
			// Clinic visits load a fresh schedule and navigate straight away, without caching it
			// or updating the calendar.
			Provider Ctx = (Provider)BindingContext;
			PracticeLocation location = PracticeLocations.SelectedItem as PracticeLocation;
			if (location == null)
				return;
			CalendarEventCollection events = await LoadSchedule (Ctx, location.PracticeLocationId);
			await Application.Current.MainPage.Navigation.PushAsync (new AddVirtualVisit (Ctx, events));
		}

		private async void OnVirtualVisit (object sender, EventArgs args)
		{
			Provider provider = (Provider)BindingContext;
			// Shown before the location check, so both the early return and the normal path hide
			// it again.
			BusyAppoinmentLoad.IsVisible = true;
			PracticeLocation location = PracticeLocations.SelectedItem as PracticeLocation;
			if (location == null) {
				BusyAppoinmentLoad.IsVisible = false;
				return;
			}
			CalendarEventCollection events = await LoadSchedule (provider, location.PracticeLocationId);
			_calendarEventCollection = events;
			cal.DataSource = _calendarEventCollection;
			BusyAppoinmentLoad.IsVisible = false;
		}

		private async Task<CalendarEventCollection> LoadSchedule (Provider selectedProviderProfile, long LocationID = 0L)
		{
			try {
				// These shared values are written before the request and stay set even if the
				// request later fails.
				MyWellness.VMPracticeUserStatic.ActiveVirtualAppointment.ScheduleAppointment.PracticeLocationId = LocationID;
				MyWellness.VMPracticeUserStatic.ActiveVirtualAppointment.ScheduleAppointment.PracticeId = selectedProviderProfile.PracticeId.Value;
				MyWellness.VMPracticeUserStatic.ActiveVirtualAppointment.ScheduleAppointment.AppointmentMode = "e-Follow-up";
				using (HttpClient httpClient = new HttpClient ()) {
					httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue ("Bearer", MyWellness.access_token.access_token);
					httpClient.DefaultRequestHeaders.Accept.Add (new MediaTypeWithQualityHeaderValue ("application/json"));
					httpClient.DefaultRequestHeaders.Accept.Add (new MediaTypeWithQualityHeaderValue ("application/json"));
					// Duration is the SlotDuration of the first provider location whose ID equals
					// LocationID, searched across all locations rather than only type 1 and 2; if
					// none matches, First throws and the method returns null.
					string url = string.Format (MyWellness.SchedulingApiURI + "/api/AppointmentSettingDetails/GetAppointmentSettingDetailid?PracticeLocationID={0}&ProviderID={1}&Duration={2}", LocationID, selectedProviderProfile.ProviderId, selectedProviderProfile.Practice.PracticeLocations.First (en => en.PracticeLocationId == LocationID).SlotDuration);
					HttpResponseMessage response = await httpClient.GetAsync (url);
					string result = await response.Content.ReadAsStringAsync ();
					List<AppointmentDateSlots> data = null;
					// Deserialization runs on a thread-pool thread so the UI thread stays
					// responsive.
					await Task.Run (() => {
						data = JsonConvert.DeserializeObject<List<AppointmentDateSlots>> (result);
					});
					foreach (AppointmentDateSlots dateSlot in data) {
						// Round-trips each value through a string, which yields an
						// unspecified-kind DateTime; ToLocalTime treats that kind as UTC, so 14:00
						// becomes 16:00 on a UTC+2 device. A missing date gives an empty string,
						// and Parse then throws.
						DateTime parsed = DateTime.Parse (dateSlot.DateTime.ToString ());
						dateSlot.DateTime = DateTime.Parse (parsed.ToString ()).ToLocalTime ();
						foreach (AppointmentSlots slot in dateSlot.Slots) {
							parsed = DateTime.Parse (slot.StartTime.ToString ());
							slot.StartTime = DateTime.Parse (parsed.ToString ()).ToLocalTime ();
						}
					}
					// Replaces the shared list so the tap handler checks dates against this
					// result.
					MyWellness.VMPatientStatic.ProviderAppointmentDateSlots = data;
					// An empty reply throws here, and the catch then returns null.
					int firstSettingDaysId = data[0].AppointmentSettingDaysID;
					CalendarEventCollection events = new CalendarEventCollection ();
					// Builds one zero-length event per day at that day's converted time, with the
					// settings-days ID as its subject text.
					foreach (AppointmentDateSlots dateSlot in data) {
						CalendarInlineEvent inlineEvent = new CalendarInlineEvent ();
						inlineEvent.StartTime = dateSlot.DateTime.Value;
						inlineEvent.EndTime = dateSlot.DateTime.Value;
						inlineEvent.Subject = dateSlot.AppointmentSettingDaysID.ToString ();
						inlineEvent.Color = Color.Green;
						inlineEvent.BackgroundColor = Color.Yellow;
						events.Add (inlineEvent);
					}
					return events;
				}
			} catch (Exception) {
				// Network, parse, lookup and empty-result failures all end here; callers set the
				// calendar source to null or pass null on to the visit screen.
				return null;
			}
		}

		private async void PracticeLocations_SelectItem (object sender, EventArgs e)
		{
			Provider provider = (Provider)BindingContext;
			BusyAppoinmentLoad.IsVisible = true;
			PracticeLocation location = PracticeLocations.SelectedItem as PracticeLocation;
			// Changing the selected location reloads the calendar the same way the virtual-visit
			// action does.
			CalendarEventCollection events = await LoadSchedule (provider, location.PracticeLocationId);
			_calendarEventCollection = events;
			cal.DataSource = _calendarEventCollection;
			BusyAppoinmentLoad.IsVisible = false;
		}
	}
}
