/*
 * Profile tile bound to the currently selected patient; tapping it opens a nearby-pharmacy search,
 * first asking for the device position if location is not yet enabled.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prisalin.WellnessPortal.MyControls;
using Prisalin.WellnessPortal.MyControls.Visual;

namespace Prisalin.WellnessPortal.MyViews.My_Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PatientPharmacy : TileContentView
    {
        public PatientPharmacy()
        {
            InitializeComponent();
            // The patient reference is read once here, so later replacing SelectedPatient with
            // another object does not rebind this view.
            this.BindingContext = LUMISOFT.MyWellnessPortal.MyWellness.VMPatientStatic.SelectedPatient;
        }

        private async void Pharmacy_Tapped(object sender, EventArgs e)
        {
            try
            {
                if (!Extensions.CurrentLocation.LocationEnabled)
                {
                    // Returns after requesting the position, so a second tap is needed to open the
                    // search.
                    await Extensions.CurrentLocation.GetCurrentPosition();
                    return;
                }

                var search = new Prisalin.WellnessPortal.MyControls.Visual.LocationFinder("Nearby Pharmacies",LocationSearchType.Pharmacies);
                await Application.Current.MainPage.Navigation.PushAsync(search);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
