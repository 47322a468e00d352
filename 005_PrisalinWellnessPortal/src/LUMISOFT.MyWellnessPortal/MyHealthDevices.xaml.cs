/*
 * Links health devices for the selected patient. One tap handler puts a device choice in shared
 * static view-model state. Others open a vendor login page on the web portal in the system
 * browser. Each login address is the portal base URI plus the selected patient's demographics ID
 * as a query value, so a patient must be selected first.
 */
using static LUMISOFT.MyWellnessPortal.MyWellness;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace LUMISOFT.MyWellnessPortal
{
    public partial class MyHealthDevices : ContentView
    {
        public MyHealthDevices()
        {
            InitializeComponent();
        }


        void OnTapiGlucose(object sender, System.EventArgs args)
        {
            // Replaces the shared SelectedDevice with a new PatientDevice that carries only its
            // name, so any view reading VMMyDevicesStatic sees iGlucose.
            MyWellness.VMMyDevicesStatic.SelectedDevice = new MyWellness.PatientDevice() { DeviceName = "iGlucose" };
        }

        void OnTapOmron(object sender, System.EventArgs args)
        {
        }

        void OnTapiHealth(object sender, System.EventArgs args)
        {

            // OpenAsync is not awaited, so the handler returns at once and launch errors surface
            // nowhere here. SystemPreferred lets the platform choose an in-app browser, with the
            // page title shown.
            Browser.OpenAsync(MyWellness.WebPortalURI + "/iHealth/Login?PatientDemographicsID=" + VMPatientStatic.SelectedPatient.PatientDemographicsID.ToString(), new BrowserLaunchOptions
            {
                LaunchMode = BrowserLaunchMode.SystemPreferred,
                TitleMode = BrowserTitleMode.Show


            });
        }

        void OnTapWithings(object sender, System.EventArgs args)
        {

            Browser.OpenAsync(MyWellness.WebPortalURI + "/Withings/Login?PatientDemographicsID=" + VMPatientStatic.SelectedPatient.PatientDemographicsID.ToString(), new BrowserLaunchOptions
            {
                LaunchMode = BrowserLaunchMode.SystemPreferred,
                TitleMode = BrowserTitleMode.Show


            });
        }

        void OnTapfitbit(object sender, System.EventArgs args)
        {

            Browser.OpenAsync(MyWellness.WebPortalURI + "/Withings/Login?PatientDemographicsID=" + VMPatientStatic.SelectedPatient.PatientDemographicsID.ToString(), new BrowserLaunchOptions
            {
                LaunchMode = BrowserLaunchMode.SystemPreferred,
                TitleMode = BrowserTitleMode.Show


            });
        }


        void OnButtonClick(object sender, System.EventArgs args)
        {
        }
        void OnConnect(object sender, System.EventArgs e)
        {
        }
    }
}
