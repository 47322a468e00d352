/*
 * Shows a list of providers handed in by the caller and, when one is tapped, loads that provider's
 * full details. It then starts a new virtual appointment for the selected patient on shared static
 * view models and opens the provider's profile page. The list is bound in OnAppearing, not the
 * constructor, and any progress HUD still showing is dismissed once the page is built.
 */
using LUMISOFT.MyWellnessPortal.Model;
using Prisalin.WellnessPortal.MyControls.Visual;
using Prisalin.WellnessPortal.MyModels;
using Newtonsoft.Json;
using Plugin.Hud;
using Plugin.Hud.Abstractions;
using Syncfusion.ListView.XForms;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DoctorList : ContentPage
    {
        public List<ProviderInfo> Providers { get; private set; }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Binding runs on every appearance, so coming back from the profile page rebinds the
            // same list.
            DoctorsList.ItemsSource = Providers;

        }
        public DoctorList(List<ProviderInfo> providers)
        {
            InitializeComponent();
            Providers = providers;
            // Close pops this page off the navigation stack it was pushed onto.
            ToolbarItems.Add(new ToolbarItem { Text = "Close", Priority = 1, Command = new Command(async () => { await Navigation.PopAsync(); }) });
            CrossHud.Current.Dismiss();
        }

        private async void DoctorsList_ItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            // The HUD covers the detail load and is dismissed at the end of the handler, whether
            // or not details were found.
            CrossHud.Current.Show(null, -1, MaskType.Clear);
            Prisalin.WellnessPortal.MyModels.ProviderInfo selectedProvider= (e.ItemData as ProviderInfo);
            var providerModel = await MyWellness.VMProviderStatic.LoadProviderCompleteDetails((e.ItemData as ProviderInfo).ProviderID);
            // When the detail load returns null, the page does not navigate and only the HUD is
            // dismissed.
            if (providerModel != null)
            {
                MyWellness.VMProviderStatic.SelectedProvider= providerModel;
                // A fresh appointment replaces any earlier one, with empty Account and Billing
                // objects.
                MyWellness.VMPracticeUserStatic.ActiveVirtualAppointment = new Prisalin.WellnessPortal.MyHelper.VirtualAppointment.VirtualAppointment();
                MyWellness.VMPracticeUserStatic.ActiveVirtualAppointment.Account = new Prisalin.WellnessPortal.MyHelper.VirtualAppointment.Account();
                MyWellness.VMPracticeUserStatic.ActiveVirtualAppointment.Billing = new Prisalin.WellnessPortal.MyHelper.VirtualAppointment.Billing();
                MyWellness.VMPracticeUserStatic.ActiveVirtualAppointment.ScheduleAppointment = new Prisalin.WellnessPortal.MyHelper.VirtualAppointment.ScheduleAppointment();
                MyWellness.VMPracticeUserStatic.ActiveVirtualAppointment.ScheduleAppointment.ProviderId = providerModel.ProviderId;
                MyWellness.VMPracticeUserStatic.ActiveVirtualAppointment.ScheduleAppointment.Complaint = "EC";
                MyWellness.VMPracticeUserStatic.ActiveVirtualAppointment.ScheduleAppointment.EntrySource = "MOBILE";
                MyWellness.VMPracticeUserStatic.ActiveVirtualAppointment.ScheduleAppointment.PatientDemographicsId = MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID;
                // For a patient with last name Smith, first name John and ID 42, the subject is
                // "Smith John(42)".
                MyWellness.VMPracticeUserStatic.ActiveVirtualAppointment.ScheduleAppointment.Subject = string.Format(@"{0}({1})", MyWellness.VMPatientStatic.SelectedPatient.LastName + " " + MyWellness.VMPatientStatic.SelectedPatient.FirstName, MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID);

                // The profile takes its name from the tapped list item and its remaining data from
                // the loaded model.
                await Application.Current.MainPage.Navigation.PushAsync(new Prisalin.WellnessPortal.MyControls.Visual.ControlContainer(new DoctorProfile(selectedProvider.ProviderFullName, providerModel.ProviderInterest, providerModel, false), "My Profile"));
            }
            CrossHud.Current.Dismiss();
        }
    }
}
