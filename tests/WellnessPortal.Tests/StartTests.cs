/*
 * Checks app start and sign-in for each role against a PortalFixture. StartApp takes an optional
 * first argument and an optional device folder; reusing a folder from NewFolder lets a later start
 * see what an earlier one stored, such as the remembered user id. Results are read from the page
 * type, static state in MyWellness and the dialogs HostBridge records.
 */
using System;
using System.Linq;
using LUMISOFT.MyWellnessPortal;
using Matcha.BackgroundService;
using Xamarin.Forms;
using Xunit;

namespace WellnessPortal.Tests
{
    // Launch, login per role, the welcome screen.
    [Collection("App")]
    public class StartTests : IClassFixture<PortalFixture>
    {
        readonly PortalFixture portal;

        public StartTests(PortalFixture portal) { this.portal = portal; }

        [Fact]
        public void Launch_MergesTheResourcesStartsTheBackgroundServiceAndShowsTheLogin()
        {
            var app = portal.StartApp();

            Assert.IsType<CtrlMyLogin>(app.Page);
            // one key from each dictionary App merges: colours, converters, fonts, icons, control styles (XAML and code)
            foreach (var key in new[] { "PrimaryAppColor", "ProfileKey", "MedIcons", "Back", "YogaListViewControl", "TitleBarButtonTheme", "IconLabelStyle" })
                Assert.True(app.App.Resources.ContainsKey(key), key);
            // The background service is checked by its started flag and by a task found through
            // its type name.
            Assert.True(BackgroundAggregatorService.IsStarted);
            Assert.Contains(BackgroundAggregatorService.Tasks, t => t.GetType().Name == "PeriodicWebCall");
        }

        [Fact]
        public void PatientLogin_GoesThroughTheWelcomeToTheMainDashboard_AndTheNextStartShowsTheUserId()
        {
            // A new folder stands for a fresh device, so nothing left by other tests can be
            // prefilled.
            var device = PortalFixture.NewFolder();
            Assert.Null(((Entry)portal.StartApp("patient", device).Find("EntryUserId")).Text);
            var app = PortalFixture.SignIn(portal.StartApp("patient", device), "patient1", "Patient#123");
            Assert.IsType<WelcomeScreen>(app.Page);

            // Please Enter leaves the welcome screen; only after it are the selected patient and
            // the dashboard items checked.
            app.Tap("Please Enter");

            var dashboard = Assert.IsType<MainDashboard>(app.Page);
            Assert.Equal(1001, MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID);
            Assert.Contains(MyWellness.VMPracticeUserStatic.DashboardItems, i => i.DisplayName == "My Symptom Advisor");

            // a second start on the same device: the id is filled in, the password is not
            var again = portal.StartApp("patient", device);
            Assert.Equal("patient1", ((Entry)again.Find("EntryUserId")).Text);
            Assert.Null(((Entry)again.Find("EntryPassword")).Text);
        }

        /// <summary>
        /// The provider goes straight to the nursing-home dashboard, while the nurse passes the
        /// welcome screen and must pick a practice location, which sets the active location id to
        /// 21.
        /// </summary>
        [Fact]
        public void ProviderAndNurseLogins_ReachTheNursingHomeDashboard_AndTheNextStartShowsTheUserId()
        {
            var provider = portal.EnterAs("nhc247", "drhale", "Provider#123");
            Assert.IsType<VirtualCare247.Views.NursingHomeDashboard>(provider.Page);
            Assert.Equal(UserMode.Provider, MyWellness.ActiveUserMode);

            var device = PortalFixture.NewFolder();
            var nurse = PortalFixture.SignIn(portal.StartApp(device: device), "nurse1", "Nurse#123", "Nurse");
            nurse.Tap("Please Enter");
            Assert.IsType<ZenbeNix.Views.PracticeLocationList>(nurse.Page);
            nurse.Tap("Sunrise Nursing Home - Maple Wing");
            Assert.IsType<VirtualCare247.Views.NursingHomeDashboard>(nurse.Page);
            Assert.Equal(21, MyWellness.VMProviderStatic.ActivePracticeLocation.PracticeLocationId);
            Assert.Equal("nurse1", ((Entry)portal.StartApp(device: device).Find("EntryUserId")).Text);
        }

        [Fact]
        public void WelcomeScreen_ShowsTheNameTheDateAndTheWeather()
        {
            var app = PortalFixture.SignIn(portal.StartApp("patient"), "patient1", "Patient#123");

            var shown = app.Render();
            Assert.Contains("Maria Lopez", shown);
            // The date is compared with DateTime.Now in its long form, so the check follows the
            // machine's culture and the day the test runs.
            Assert.Contains(DateTime.Now.ToLongDateString(), shown);
            Assert.Contains("68°F", shown);
            Assert.Contains("clear sky", shown);
        }

        [Fact]
        public void WrongPassword_ShowsTheAppsAlertAndStaysOnTheLogin()
        {
            var app = PortalFixture.SignIn(portal.StartApp(), "drhale", "not-the-password");

            Assert.IsType<CtrlMyLogin>(app.Page);
            // Only the last dialog is checked, so dialogs left by earlier tests do not interfere.
            Assert.Equal("Invalid User Name and Password", HostBridge.Dialogs.Last().Message);
        }
    }
}
