/*
 * Registers a location card template and handles the card's directions, call and website actions.
 * Each handler gets its LocationPoint from the BindingContext of the tapped SfButton or Label, so
 * those controls must be bound to a LocationPoint. Every handler catches and drops exceptions, so
 * a failed action gives the user nothing to see. ShowDirections also writes the chosen location
 * into the static selected patient before opening maps.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static LUMISOFT.MyWellnessPortal.MyWellness;
using Syncfusion.XForms.Buttons;
using Prisalin.WellnessPortal.MyModels;

namespace Prisalin.WellnessPortal.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppControlStyle : ResourceDictionary
    {
        public AppControlStyle()
        {
            // Loads the XAML-defined resources first; the code-built template is then added under
            // the key "LocationTemplate".
            InitializeComponent();
            // the pharmacy/clinic card (LocationFinder), built in code by the template's loader
            Add("LocationTemplate", new DataTemplate(new ParentValueScope { root = this, parentValues = new object[] { this } }.LoadDataTemplate));
        }

        private async void ShowDirections(object sender, EventArgs e)
        {
            try
            {
                var selectedP = (sender as SfButton).BindingContext as LocationPoint;

                // The name and vicinity are stored before the map opens, so they are kept even if
                // the launch fails.
                VMPatientStatic.SelectedPatient.PharmacyName = selectedP.Name;
                VMPatientStatic.SelectedPatient.PharmacyAddress = selectedP.Vicinity;

                var options = new MapLaunchOptions
                {
                    NavigationMode = NavigationMode.Driving
                };


                Location location = new Location(selectedP.geometry.Location.Lat, selectedP.geometry.Location.Lng);

                // Only Android receives the Driving navigation options; other platforms open the
                // plain location.
                if (DeviceInfo.Platform == DevicePlatform.Android)
                {
                    await Map.OpenAsync(location, options);
                }
                else
                {
                    await Map.OpenAsync(location);
                }
            }
            catch (Exception p)
            {

            }
        }

        /// <summary>
        /// A null or blank number, a missing dialer and any other error are each caught, so callers
        /// never see a failure.
        /// </summary>
        public void PlacePhoneCall(string number)
        {
            try
            {
                PhoneDialer.Open(number);
            }
            catch (ArgumentNullException anEx)
            {
                // Number was null or white space
            }
            catch (FeatureNotSupportedException ex)
            {
                // Phone Dialer is not supported on this device.
            }
            catch (Exception ex)
            {
                // Other error has occurred.
            }
        }

        private void CallPharmacy(object sender, EventArgs e)
        {
            try
            {
                var selectedP = (sender as SfButton).BindingContext as LocationPoint;
                // A sender that is not an SfButton or a context that is not a LocationPoint throws
                // here and ends in the catch below.
                PlacePhoneCall(selectedP.PhoneNumber);
            }
            catch (Exception ex)
            {

            }
        }

        private async void OnTapWebSite(object sender, EventArgs e)
        {
            try
            {
                Uri uri = ((sender as Label).BindingContext as LocationPoint).WebsiteComplete;
                // A null WebsiteComplete means there is no site, so the tap does nothing.
                if (uri != null)
                {
                    await Browser.OpenAsync(uri);
                }
            }
            catch (Exception ex)
            {

            }
        }
    }
}
