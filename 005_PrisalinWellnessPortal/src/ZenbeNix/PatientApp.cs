using LUMISOFT.MyWellnessPortal;
using Prisalin.WellnessPortal.MyInterfaces;
using Prisalin.WellnessPortal.MyModels;
using Xamarin.Forms;

namespace ZenbeNix
{
    /// <summary>
    /// The start of the ALDANIX (patient) flavour: the same resources, login page and start as App, in patient mode.
    /// </summary>
    public class PatientApp : Application
    {
        /// <summary>
        /// No XAML is loaded here. Resources come from App.AddResourceDictionary, and
        /// NursingViewModelStatic is not created, so the nursing pages are not usable from this
        /// flavour.
        /// </summary>
        public PatientApp(IMultiMediaPickerService _multiMediaPickerService)
        {
            App.AddResourceDictionary();

            MyWellness myWellness = new MyWellness(_multiMediaPickerService, new Mode("Prisalin Wellness Portal", AppModeType.ALDANIX), "Patient");

            MainPage = new NavigationPage(new CtrlMyLogin("LNHBackground"));
        }

        protected override void OnStart()
        {
            MyWellness.StartBackgroundService();
            Microsoft.AppCenter.AppCenter.Start("ios={ios-app-secret};" +
             "android={android-app-secret}", typeof(Microsoft.AppCenter.Analytics.Analytics), typeof(Microsoft.AppCenter.Crashes.Crashes));
        }
    }
}
