/*
 * Page for booking a virtual visit with one provider. The user picks a calendar date, then picks a
 * time slot for that date. The constructor keeps the provider, binds the page to it, styles the
 * month view and hooks the date-tap handler. OnAppearing sets the calendar's DataSource to the
 * event collection the caller passed in. A tap looks up that date in the shared static patient
 * state and lists its slots. Confirming a slot writes its times into the shared active appointment
 * and opens a payment popup.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using System.Net.Http.Headers;
using Syncfusion.SfCalendar.XForms;
using Prisalin.WellnessPortal.MyHelper;
using Prisalin.WellnessPortal.MyModels;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddVirtualVisit : ContentPage
    {
        /// <summary>
        /// Set once in the constructor and used as the page's BindingContext;
        /// ScheduleAppointment_Clicked reads the fee from its first practice location.
        /// </summary>
        Model.Provider selectedProviderProfile;
        int LocationID;
        CalendarEventCollection _calendarEventCollection;
        int SelectedAppointmentID;
        protected override async void OnAppearing()
        {
            // Runs on every appearance, so the calendar always shows the collection given to the
            // constructor.
            cal.DataSource = _calendarEventCollection;
            cal.InlineToggled += Cal_InlineToggled;

        }

        private CalendarEventCollection events = new CalendarEventCollection();
        public AddVirtualVisit(Model.Provider _ProviderData, CalendarEventCollection calendarEventCollection)
        {
            InitializeComponent();
            _calendarEventCollection = calendarEventCollection;
            ToolbarItem toolbarItem = new ToolbarItem
            {
                Text = "Close",
                Priority = 1,
                Command = new Command(async () =>
                {
                    // Close removes this page from the navigation stack and returns to the
                    // previous page.
                    await Navigation.PopAsync();
                })
            };
            ToolbarItems.Add(toolbarItem);


            selectedProviderProfile = _ProviderData;

            MonthViewSettings monthViewSettings = new MonthViewSettings();

            monthViewSettings.HeaderBackgroundColor = Color.FromHex("#8ac53e");
            monthViewSettings.HeaderTextColor = Color.White;
            cal.MonthViewSettings = monthViewSettings;
            cal.OnCalendarTapped += Cal_OnCalendarTapped;
            cal.ShowNavigationButtons = true;
            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += (s, e) => { };
            Img.GestureRecognizers.Add(tapGestureRecognizer);


            // XAML bindings on this page resolve against the provider's properties.
            BindingContext = selectedProviderProfile;


        }



        private void Cal_OnCalendarTapped(object sender, CalendarTappedEventArgs args)
        {

            try
            {
                // Slots load only on Android; on other platforms a tap does nothing.
                if (Device.RuntimePlatform == "Android")
                {
                    // Only the date part is compared, so a tap at 3 PM matches an entry for the
                    // same day at any time. A null DateTime throws, and the catch below swallows
                    // it, so the slot list stays as it was.
                    if (MyWellness.VMPatientStatic.ProviderAppointmentDateSlots.Where(en => en.DateTime.Value.Date == args.datetime.Date).Any())
                    {
                        // SingleOrDefault throws if two entries share the date; the catch then
                        // leaves the slot list unchanged.
                        AppointmentDateSlots selectedApmnt = MyWellness.VMPatientStatic.ProviderAppointmentDateSlots.Where(en => en.DateTime.Value.Date == args.datetime.Date).SingleOrDefault();
                        // Items are AppointmentSlots, the type ScheduleAppointment_Clicked reads
                        // from its button's BindingContext.
                        BindableLayout.SetItemsSource(SlotList, selectedApmnt.Slots);
                    }
                    else
                    {

                        // The alert is not awaited, so the handler returns while it is still
                        // showing.
                        Application.Current.MainPage.DisplayAlert(MyWellness.AppName, "No Appointments available on this date", "OK");
                    }
                }

            }
            catch
            {
                // ignored
            }

        }
        private void Cal_InlineToggled(object sender, InlineToggledEventArgs args)
        {




        }

        async void ScheduleAppointment_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                AppointmentSlots selectSlot = (AppointmentSlots)(sender as Button).BindingContext;
                // "hh:mm tt" gives 12-hour time, so a 14:30 start reads "02:30 PM".
                bool respanser = await DisplayAlert("Confirmation", $"Are you sure to reserve {selectSlot.StartTime.Value.ToString("hh:mm tt")} slot for eConsultation. This slot will temporarily be avaliable.", "YES", "NO");

                if (respanser)
                {
                    // The chosen date, start and end go into shared static state, where later
                    // booking steps can read them.
                    MyWellness.VMPracticeUserStatic.ActiveVirtualAppointment.ScheduleAppointment.DateOfAppointment = selectSlot.StartTime.Value.Date;
                    MyWellness.VMPracticeUserStatic.ActiveVirtualAppointment.ScheduleAppointment.StartTime = selectSlot.StartTime.Value;
                    MyWellness.VMPracticeUserStatic.ActiveVirtualAppointment.ScheduleAppointment.EndTime = selectSlot.EndTime.Value;
                    ConsultationDetail objConsultationDetail = new ConsultationDetail();
                    // Charges from the first practice location get a "$" prefix, so 50 becomes
                    // "$50"; an empty location list throws and is swallowed by the catch.
                    objConsultationDetail.ConsultationFee = "$" + selectedProviderProfile.Practice.PracticeLocations[0].Charges;
                    objConsultationDetail.NetPay = "$" + selectedProviderProfile.Practice.PracticeLocations[0].Charges;
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new Prisalin.WellnessPortal.MyViews.My_Appointment.ProcessTranxID(new PaymentsType()));
                }
            }
            catch
            {

            }
        }
    }
}
