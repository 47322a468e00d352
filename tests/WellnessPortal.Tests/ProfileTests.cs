/*
 * Drives the patient side of the app through a PortalFixture: each test signs in with EnterAs or
 * SignIn, moves through pages with Tap, Swipe and Type on the returned Driver, then checks what
 * Render shows or what reached the fixture server's store. Changes that go through the write queue
 * are read back only after Tick has run. The pharmacy tests first clear the static location state
 * and give EssentialsHost a fixed position, so the finder's result depends only on the coordinates
 * passed in. xUnit gives all tests of the class one shared fixture, and the App collection keeps
 * them from running alongside the other classes in it.
 */
using System;
using System.IO;
using System.Linq;
using LUMISOFT.MyWellnessPortal;
using Prisalin.Host;
using Prisalin.WellnessPortal.MyControls.Visual;
using Prisalin.WellnessPortal.MyModels;
using Syncfusion.ListView.XForms;
using Xamarin.Essentials;
using Xunit;

namespace WellnessPortal.Tests
{
    // The patient dashboard, my profile and its edits, the pending profile, the pharmacy finder.
    [Collection("App")]
    public class ProfileTests : IClassFixture<PortalFixture>
    {
        /// <summary>
        /// One fixture instance is shared by every test of the class, though xUnit builds a new
        /// class instance per test, so server data written by one test stays visible to later ones.
        /// </summary>
        readonly PortalFixture portal;

        public ProfileTests(PortalFixture portal) { this.portal = portal; }

        /// <summary>
        /// Signs in as the seeded patient and opens My Dashboard, where the profile cards are
        /// swiped through; the profile and pharmacy tests start from here.
        /// </summary>
        Driver MyDashboard()
        {
            var app = portal.EnterAs("patient", "patient1", "Patient#123");
            app.Tap("My Dashboard");
            return app;
        }

        /// <summary>
        /// Each tile is tapped from the main page and checked by its page type name. Back returns
        /// to the main page after every tile except My Dashboard, which stays open because the
        /// second loop's buttons are tapped from it. Messaging Center is expected as a plain
        /// ContentPage.
        /// </summary>
        [Fact]
        public void J09_EveryDashboardTileAndMenuButtonOpensItsPage()
        {
            var app = portal.EnterAs("patient", "patient1", "Patient#123");
            foreach (var (tile, page) in new[] { ("My Biometrics", "MyBiometrics"), ("My Preventive Care", "MyPreventiveCare"),
                ("My Health Risk", "MyHealthRisks"), ("My Health Management", "MyHealthManagement"), ("My Chart", "MyHealthChart"),
                ("My Symptom Advisor", "MySymptomAdvisor"), ("My Care Team", "MyCareTeam"), ("Find a Doctor", "FindDoctor"), ("My Dashboard", "MyDashboard") })
            {
                app.Tap(tile);
                Assert.Equal(page, app.Page.GetType().Name);
                if (page != "MyDashboard")
                    app.Back();
            }
            foreach (var (button, page) in new[] { ("My Appointment", "MyAppointments"), ("My Health Information", "MyHealthInformation"),
                ("My Health Education", "MyHealthEducation"), ("Labs", "MyLabResult"), ("Imaging", "MyDiagnosticResult"), ("Messaging Center", "ContentPage") })
            {
                app.Tap(button);
                Assert.Equal(page, app.Page.GetType().Name);
                app.Back();
            }
        }

        /// <summary>
        /// Each Swipe moves on one card, so the checks follow the card order: name, phone,
        /// insurance, address, pharmacy. The insurance card is also checked for text, and the
        /// static surgical list for an entry, that must not appear.
        /// </summary>
        [Fact]
        public void J10_MyProfileShowsThePatientsOwnRecordFromTheServer()
        {
            var app = MyDashboard();

            Assert.Contains("Lopez Maria", app.Render());
            app.Swipe();
            Assert.Contains("(217) 555-0139", app.Render());
            app.Swipe();
            var insurance = app.Render();
            Assert.Contains("Medicare Part B", insurance);
            Assert.DoesNotContain("Aitana", insurance);
            Assert.DoesNotContain(MyWellness.VMPatientHealthStatic.PatientHealth.PatientSurgical, s => s.Description == "Head");
            app.Swipe();
            Assert.Contains("1423 S Walnut St Apt 2B, Springfield, IL 62704", app.Render());
            app.Swipe();
            Assert.Contains("Walnut Street Pharmacy", app.Render());
        }

        /// <summary>
        /// Update alone does not reach the server: the change waits in the write queue until Tick
        /// runs it, and only then is record 1001 read back.
        /// </summary>
        [Fact]
        public void J11_EditedDemographicsReachTheServerThroughTheWriteQueue()
        {
            var app = MyDashboard();
            app.Tap("Edit");
            app.Type("MobilePhone", "(217) 555-0199");
            app.Tap("Update");
            app.Tick();

            Assert.Equal("(217) 555-0199", PortalServer.J.Str(portal.Server.Store.Get("PatientDemographics", "1001"), "MobilePhone"));
        }

        /// <summary>
        /// The new insurance must render straight after Update, before Tick; after Tick, Single
        /// demands exactly one stored row with that name, and that row must be linked to patient
        /// 1001.
        /// </summary>
        [Fact]
        public void J11_AddedInsuranceIsSavedForThePatient()
        {
            var app = MyDashboard();
            app.Swipe();
            app.Swipe();
            app.Tap("Add Insurance");
            app.Type("InsuranceName", "Blue Cross IL");
            app.Type("PhoneNo", "1-800-555-0111");
            app.Tap("Update");

            Assert.Contains("Blue Cross IL", app.Render());
            app.Tick();
            var stored = portal.Server.Store.Where("PatientInsurances", o => PortalServer.J.Str(o, "InsuranceName") == "Blue Cross IL").Single();
            Assert.Equal(1001, PortalServer.J.Long(stored, "PatientDemographicsID"));
        }

        /// <summary>
        /// NextFilePath makes the next camera capture return this file, so tapping the picture
        /// uploads it; the test then fetches the profile image over HTTP from the fixture server
        /// and compares it byte for byte with the file.
        /// </summary>
        [Fact]
        public async System.Threading.Tasks.Task J11_APhotoFromTheCameraIsUploadedAsTheProfilePicture()
        {
            var app = MyDashboard();
            var photo = Path.Combine(PortalFixture.NewFolder(), "me.jpg");
            File.WriteAllBytes(photo, new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3, 0xFF, 0xD9 });
            Plugin.Media.MediaHost.NextFilePath = photo;

            app.Tap("PatientImage");

            using var http = new System.Net.Http.HttpClient();
            var stored = await http.GetByteArrayAsync(portal.Server.BaseUrl + "/api/PatientDemographics/GetProfileImage?PatientDemographicsID=1001");
            Assert.Equal(File.ReadAllBytes(photo), stored);
        }

        /// <summary>
        /// The newpatient account has only a placeholder record, so sign-in lands on
        /// PendingUserProfile. Save returns to the login page, the server's record 1002 is checked,
        /// and only a fresh sign-in shows the new name on the dashboard.
        /// </summary>
        [Fact]
        public void J08_APendingProfileIsCompletedAndThenShows()
        {
            var app = PortalFixture.SignIn(portal.StartApp("patient"), "newpatient", "Patient#123");
            Assert.IsType<PendingUserProfile>(app.Page);
            app.Type("FirstName", "Sam");
            app.Type("LastName", "Patel");
            app.Type("Gender", "M");
            app.Type("DOB", "1980-05-02");
            app.Type("Height", "70");
            app.Tap("Save");

            Assert.IsType<CtrlMyLogin>(app.Page);
            var stored = portal.Server.Store.Get("PatientDemographics", "1002");
            Assert.Equal("Sam", PortalServer.J.Str(stored, "FirstName"));
            Assert.Equal("M", PortalServer.J.Str(stored, "Gender"));

            PortalFixture.SignIn(app, "newpatient", "Patient#123");
            app.Tap("Please Enter");
            app.Tap("My Dashboard");
            Assert.Contains("Patel Sam", app.Render());
        }

        /// <summary>
        /// Only a first name is typed, so the birth date is missing; the page stays, and the server
        /// still holds the placeholder first name, which shows nothing was written.
        /// </summary>
        [Fact]
        public void J08_AProfileWithoutBirthDateIsNotSaved()
        {
            var app = PortalFixture.SignIn(portal.StartApp("patient"), "newpatient", "Patient#123");
            app.Type("FirstName", "Sam");
            app.Tap("Save");

            Assert.IsType<PendingUserProfile>(app.Page);
            Assert.Equal("Pending", PortalServer.J.Str(portal.Server.Store.Get("PatientDemographics", "1002"), "FirstName"));
        }

        /// <summary>
        /// Clears the stored location and the app's location flag, then gives EssentialsHost a
        /// fixed position, so the finder has to look the position up afresh and gets exactly these
        /// coordinates. Four swipes reach the pharmacy card.
        /// </summary>
        Driver PharmacyFinder(double latitude, double longitude)
        {
            // a fresh device: no position known yet
            MyWellness.MyLocation = null;
            Prisalin.WellnessPortal.Extensions.CurrentLocation.LocationEnabled = false;
            EssentialsHost.CurrentLocation = new Location(latitude, longitude);
            var app = MyDashboard();
            for (int i = 0; i < 4; i++)
                app.Swipe();
            app.Tap("Search Nearby Pharmacies");
            // If the first tap did not open LocationFinder, a second one is made; callers rely on
            // being on that page.
            if (!(app.Page is LocationFinder))
                app.Tap("Search Nearby Pharmacies");
            return app;
        }

        /// <summary>
        /// The position lies near both seeded pharmacies, so both are listed, in this order. The
        /// phone and web taps are only recorded in EssentialsHost.Requests, and typing into
        /// filterText narrows DisplayItems to the one match.
        /// </summary>
        [Fact]
        public void J12_NearbyPharmaciesCanBeSearchedCalledAndVisited()
        {
            var app = PharmacyFinder(39.7817, -89.6501);
            var list = (SfListView)app.Find("PharmacyDetails");
            Assert.Equal(new[] { "Walnut Street Pharmacy", "Lakeside Drug & Wellness" }, list.ItemsSource.Cast<LocationPoint>().Select(p => p.Name));

            app.Tap("Walnut Street Pharmacy");
            app.Tap("(217) 555-0150");
            app.Tap("https://walnutstreetpharmacy.example/");
            app.Tap("Show Direction");
            Assert.Contains("dial: (217) 555-0150", EssentialsHost.Requests);
            Assert.Contains("browser: https://walnutstreetpharmacy.example/", EssentialsHost.Requests);

            app.Type("filterText", "lakeside");
            Assert.Equal(new[] { "Lakeside Drug & Wellness" }, list.DataSource.DisplayItems.Cast<LocationPoint>().Select(p => p.Name));
        }

        /// <summary>
        /// A far-away position returns none of the seeded pharmacies, so the list is empty and no
        /// seeded name is rendered.
        /// </summary>
        [Fact]
        public void J12_NoPharmacyNearbyShowsAnEmptyList()
        {
            var app = PharmacyFinder(47.6062, -122.3321);

            var list = (SfListView)app.Find("PharmacyDetails");
            Assert.Empty(list.ItemsSource.Cast<LocationPoint>());
            Assert.DoesNotContain("Walnut", app.Render());
        }
    }
}
