/*
 * Lists the provider's patients, filters them as the user searches, and opens a patient's
 * dashboard on tap. The constructor resets the observation tiles, dismisses any loading HUD, binds
 * to the shared provider view model and hooks the search and tap handlers. Empty or whitespace
 * search text restores the provider's full patient list, and shorter text leaves the current list
 * as it is. A tap loads the patient through the practice-user view model, and a MainDashboard is
 * pushed only when that load reports success.
 */
using Prisalin.WellnessPortal.MyModels;
using Plugin.Hud;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.ListView.XForms;

namespace LUMISOFT.MyWellnessPortal.My_Templates.My_Mis
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CtrlProviderPatientList : ContentView
    {
        public CtrlProviderPatientList()
        {
            InitializeComponent();

            MyWellness.VmObservationStatic.ResetAllTiles();
            CrossHud.Current.Dismiss();
            BackgroundColor = Color.White;
            BindingContext = MyWellness.VMProviderStatic;

            SBFilterPatient.TextChanged += SBFilterPatient_TextChanged;
            GCPatientList.ItemTapped += GCPatientList_ItemTapped;
            var pdm = MyWellness.VMProviderStatic.GetPatientList(1);
        }

        private async void GCPatientList_ItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            try
            {
                CrossHud.Current.Show("Load Patient profile...");
                var patient = (View_PatientList_With_Visit)e.ItemData;
                GCPatientList.SelectedItem = null; //Fix navigate back issue

                var suss = await MyWellness.VMPracticeUserStatic.OnLoadPatient(patient.PatientDemographicsID);
                if (suss)
                {
                    await Application.Current.MainPage.Navigation.PushAsync(new MainDashboard(true));
                }

                CrossHud.Current.Dismiss();
            }
            catch (Exception)
            {
                // Any exception is swallowed once the HUD is dismissed, so a failed load or
                // navigation leaves the user on this list without the loading overlay.
                CrossHud.Current.Dismiss();
            }


        }


        // Search patient  
        private async void SBFilterPatient_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(e.NewTextValue))
            {
                GCPatientList.ItemsSource = MyWellness.VMProviderStatic.ProvidersPatientList;
            }
            else
            {
                // For example, typing "ab" returns early and the list keeps its last source, while
                // "abc" runs the filter against the practice-user view model.
                if (e.NewTextValue.Length < 3) return;
                GCPatientList.ItemsSource = await MyWellness.VMPracticeUserStatic.FilterPatientList(SBFilterPatient.Text);
            }
        }


        private async void SBFilterPatient_SearchButtonPressed(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(SBFilterPatient.Text))
            {
                GCPatientList.ItemsSource = MyWellness.VMProviderStatic.ProvidersPatientList;
            }
            else
            {
                if (SBFilterPatient.Text.Length < 3) return;
                GCPatientList.ItemsSource = await MyWellness.VMPracticeUserStatic.FilterPatientList(SBFilterPatient.Text);
            }
        }
    }
}
