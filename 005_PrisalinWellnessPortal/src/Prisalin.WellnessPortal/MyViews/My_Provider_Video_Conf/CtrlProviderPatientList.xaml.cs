/*
 * Shows a provider's dashboard with two grids, a patient list and an appointment list, and a
 * segmented control switches which one is visible. Typing three or more characters in the search
 * bar filters the patient list through the shared practice-user view model. Tapping a row in
 * either list loads that patient and, if the load succeeds, opens the patient's main dashboard. A
 * confirmed log out pops this page.
 */
using System;
using LUMISOFT.MyWellnessPortal;
using Plugin.Hud;
using Xamarin.Forms;
using Prisalin.WellnessPortal.MyControls;
using Prisalin.WellnessPortal.MyModels;

namespace Prisalin.WellnessPortal.MyViews.My_Provider_Video_Conf
{
    public partial class CtrlProviderPatientList : ContentPage
    {
        protected override async void OnAppearing()
        {
            base.OnAppearing();
        }
        /// <summary>
        /// Index 0 shows the patient list and index 1 the appointments; any other index leaves both
        /// grids as they are.
        /// </summary>
        private void SegmentedControl_SelectionChanged(object sender, Syncfusion.XForms.Buttons.SelectionChangedEventArgs e)
        {
            if(SegmentedControl.SelectedIndex == 0)
            {
                PatientListGrid.IsVisible = true;
                AppointmentGrid.IsVisible = false;
            }
            else if(SegmentedControl.SelectedIndex == 1)
            {
                PatientListGrid.IsVisible = false;
                AppointmentGrid.IsVisible = true;
            }
        }
        public CtrlProviderPatientList()
        {
            InitializeComponent();
            // With the back button hidden, the log out item is the page's own way back, and it
            // pops only after the user answers Yes.
            NavigationPage.SetHasBackButton(this, false);

            var logOut = new ToolbarItem
            {
                Text = "Log out",
                Command = new Command(async () =>
                {
                    var answer = await DisplayAlert("Confirmation", "Do you want to Log out.", "Yes", "No");
                    if (answer)
                    {
                        await Navigation.PopAsync();
                    }
                }),
            };
            ToolbarItems.Add(logOut);
            Title = "My Dashboard";
            BackgroundColor = Color.White;
            // The page binds to the same static practice-user view model that later loads and
            // filters patients.
            BindingContext = MyWellness.VMPracticeUserStatic;
            SBFilterPatient.TextChanged += SBFilterPatient_TextChanged;
            GCPatientList.ItemTapped += async (sender, e) =>
            {
                var myOnItemTapped = (ProviderPatientList)e.ItemData;
                GCPatientList.SelectedItem = null;
                // The dashboard is pushed only when the load reports success; otherwise the page
                // stays put.
                var isLoaded = await MyWellness.VMPracticeUserStatic.OnLoadPatient(myOnItemTapped.PatientDemographicsID);
                if (isLoaded)
                {
                    await Navigation.PushAsync(new MainDashboard(false));
                }
            };
            AppointmentPatientList.ItemTapped +=async (sender, e) =>
            {
               // The HUD covers the patient load; on success it is dismissed before the push, and
               // the final dismiss runs in either case.
               CrossHud.Current.Show();
                var myOnItemTapped = (ProviderPatientList)e.ItemData;
                AppointmentPatientList.SelectedItem = null;
                var isLoaded = await MyWellness.VMPracticeUserStatic.OnLoadPatient(myOnItemTapped.PatientDemographicsID);
                if (isLoaded)
                {
                    CrossHud.Current.Dismiss();
                    await Navigation.PushAsync(new MainDashboard(false));
                }
                CrossHud.Current.Dismiss();
            };
        }

        private async void SBFilterPatient_TextChanged(object sender, TextChangedEventArgs e) {          
            // Empty or whitespace text restores the full list from the provider view model. One or
            // two characters keep the current results, so "ab" does nothing while "abc" filters.
            if (string.IsNullOrWhiteSpace(e.NewTextValue)) {
                GCPatientList.ItemsSource = MyWellness.VMProviderStatic.ProvidersPatientList;
                return;
            }
            if (e.NewTextValue.Length < 3) {
                return;
            }
            this.GCPatientList.ItemsSource =
                await MyWellness.VMPracticeUserStatic.FilterPatientList(this.SBFilterPatient.Text);
        }

        /// <summary>
        /// Applies the same rules as the text handler, but reads the search bar's Text directly.
        /// </summary>
        private async void SBFilterPatient_SearchButtonPressed(object sender, EventArgs e) {          
            if (string.IsNullOrWhiteSpace(this.SBFilterPatient.Text)) {
                this.GCPatientList.ItemsSource = MyWellness.VMProviderStatic.ProvidersPatientList;
                return;
            }
            if (this.SBFilterPatient.Text.Length < 3) {
                return;
            }
            this.GCPatientList.ItemsSource =
                await MyWellness.VMPracticeUserStatic.FilterPatientList(this.SBFilterPatient.Text);
        }
    }
}
