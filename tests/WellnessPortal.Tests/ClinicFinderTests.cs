/*
 * Drives the signed-in patient app to the triage gauge and checks that its urgent-care and
 * emergency-room buttons open the location finder with clinics, ordered from the device position
 * set on the Essentials host. SignIn fixes the position before sign-in, and Clinics reads the
 * names bound to the finder's list. The first test reaches the gauge through the full symptom
 * questionnaire. The second pushes a gauge directly and shows the emergency-room button stays on
 * the gauge until the host reports a position.
 */
using System.Linq;
using LUMISOFT.MyWellnessPortal;
using Prisalin.WellnessPortal;
using Prisalin.WellnessPortal.MyControls.Visual;
using Prisalin.WellnessPortal.MyModels;
using Syncfusion.ListView.XForms;
using Xamarin.Essentials;
using Xunit;

namespace WellnessPortal.Tests
{
    // The triage's last step: the urgent-care and emergency-room advice of the triage gauge opens the clinics near the device.
    [Collection("App")]
    public class ClinicFinderTests : IClassFixture<PortalFixture>
    {
        readonly PortalFixture portal;

        public ClinicFinderTests(PortalFixture portal) { this.portal = portal; }

        /// <summary>
        /// Clearing the static MyWellness.MyLocation before setting the host location means no
        /// position remembered from an earlier test in the collection is carried in. A null `at`
        /// models a device with no position.
        /// </summary>
        Prisalin.Host.Driver SignIn(Location at)
        {
            // a fresh device: no position known yet
            MyWellness.MyLocation = null;
            EssentialsHost.CurrentLocation = at;
            var app = portal.EnterAs("patient", "patient1", "Patient#123");
            return app;
        }

        /// <summary>
        /// The finder's list keeps the name "PharmacyDetails" while showing clinics. Its
        /// ItemsSource is projected to names in list order, so assertions compare order as well as
        /// content.
        /// </summary>
        static string[] Clinics(Prisalin.Host.Driver app) =>
            ((SfListView)app.Find("PharmacyDetails")).ItemsSource.Cast<LocationPoint>().Select(p => p.Name).ToArray();

        [Fact]
        public void Triage_UrgentCareOpensTheNearbyClinicsNearestFirst()
        {
            var app = SignIn(new Location(39.7817, -89.6501));
            app.Tap("My Symptom Advisor");
            foreach (var symptom in new[] { "fever", "cough", "shortness of breath" })
                app.Pick("SymptomList", symptom);
            app.Tap("Search");
            app.Tap("What to do now ?");
            // The answers are tapped in questionnaire order. A bracketed suffix such as "[1]"
            // picks one of several elements that share the same text.
            foreach (var answer in new[] { "Over hours", "Months", "Worse", "Unbearable", "Unable to carry out usual activities", "No [1]", "Yes [2]" })
                app.Tap(answer);
            app.Tap("Where to go?");
            Assert.IsType<TriageGauge>(app.Page);

            app.Tap("Urgent Care unit");

            Assert.Equal("Clinics/Hospitals", Assert.IsType<LocationFinder>(app.Page).Title);
            // the pharmacies nearby are not clinics
            Assert.Equal(new[] { "Prairie Urgent Care Clinic", "Springfield Memorial Hospital", "Eastside Walk-In Clinic" }, Clinics(app));
        }

        [Fact]
        public void EmergencyRoom_OpensTheClinics_OnlyWhereTheDeviceKnowsItsPlace()
        {
            var app = SignIn(null);
            TriageGauge gauge = null;
            // The gauge is pushed directly, skipping the questionnaire, and kept in `gauge` so the
            // next assertion can prove the tap left the same page on screen.
            app.Do(() => app.App.MainPage.Navigation.PushAsync(gauge = new TriageGauge(90)));
            app.Tap("BtnEmergencyRoom");
            Assert.Same(gauge, app.Page);

            // Once the host reports a position, the same button navigates. The nearest clinic now
            // follows from this second position.
            EssentialsHost.CurrentLocation = new Location(39.8227, -89.6195);
            app.Tap("BtnEmergencyRoom");

            Assert.IsType<LocationFinder>(app.Page);
            Assert.Equal("Eastside Walk-In Clinic", Clinics(app).First());
        }
    }
}
