/*
 * Checks the health-education screens of a signed-in patient against what the test server holds:
 * the summary per problem, the internet and multimedia resources, the HTML detail page and the
 * native-language tab. OpenHealthEducation signs in and walks from the dashboard. The tests then
 * read the static MyWellness.VMPatientEducationalResourceStatic that the navigation filled. The
 * Spanish test changes the patient's stored language in the server store before opening the page,
 * and restores English in a finally block. Other tests sharing the fixture therefore still meet an
 * English reader even when an assertion fails.
 */
using System.Linq;
using LUMISOFT.MyWellnessPortal;
using Xamarin.Forms;
using Xunit;

namespace WellnessPortal.Tests
{
    // Health education (summary per problem with NLM topics and translation, internet and multimedia resources).
    [Collection("App")]
    public class HealthEducationTests : IClassFixture<PortalFixture>
    {
        readonly PortalFixture portal;

        public HealthEducationTests(PortalFixture portal) { this.portal = portal; }

        Prisalin.Host.Driver OpenHealthEducation()
        {
            var app = portal.EnterAs("patient", "patient1", "Patient#123");
            app.Tap("My Dashboard");
            app.Tap("My Health Education");
            Assert.IsType<MyHealthEducation>(app.Page);
            return app;
        }

        [Fact]
        public void Summary_ShowsTheTopicsTheServerHoldsForEachProblem_AndThePatientsResourcesLoad()
        {
            var app = OpenHealthEducation();

            // This is read only after OpenHealthEducation has navigated, so the lists hold the
            // server data for the signed-in patient.
            var education = MyWellness.VMPatientEducationalResourceStatic;
            Assert.Equal(new[] { "Essential (primary) hypertension" }, education.MySummary.Select(s => s.Description));
            Assert.Equal(new[] { "High Blood Pressure (MedlinePlus)", "DASH Eating Plan" }, education.MyInternetResourcesList.Select(r => r.Description));
            // The patient has exactly one multimedia item, which the later tap opens.
            Assert.Single(education.MyMultimediaList);

            app.Tap("Essential (primary) hypertension");
            var details = Assert.IsType<SummaryDetails>(app.Page.Parent);
            Assert.Single(details.Children);   // the patient reads English: no translation tab
            // The detail page's WebView is fed an HtmlWebViewSource, so the assertion inspects the
            // raw HTML rather than rendered text.
            Assert.Contains("<p>High Blood Pressure</p>", ((HtmlWebViewSource)((WebView)((ContentPage)app.Page).Content).Source).Html);

            app.Back();
            app.Tap("My Multimedia");
            app.Tap("Measuring your blood pressure at home");
            Assert.Equal("Measuring your blood pressure at home", Assert.IsType<ViewInternetOrMultimediaResource>(app.Page).Title);
            // Render returns a text dump of the page, and a video resource appears as an arrow
            // line carrying its URL.
            Assert.Contains("-> video: https://medlineplus.gov/videos/blood-pressure-at-home.mp4", app.Render());
        }

        [Fact]
        public async System.Threading.Tasks.Task APatientReadingSpanish_GetsTheStoredTranslationInASecondTab()
        {
            // The row is matched by PatientDemographicsID 1001, the signed-in patient, and its
            // language is set before sign-in so the app loads Spanish from the start.
            portal.Server.Store.Update("PatientDemographics", p => PortalServer.J.Long(p, "PatientDemographicsID") == 1001, p => p["LanguageName"] = "Spanish");
            try
            {
                var app = OpenHealthEducation();
                app.Tap("Essential (primary) hypertension");
                // The second tab is titled with the language name. Tapping it shows the
                // native-language page.
                app.Tap("Spanish");

                var native = Assert.IsType<ViewSummaryResourceNativeLanguage>(app.Page);
                Assert.Equal(2, ((SummaryDetails)native.Parent).Children.Count);
                Assert.StartsWith("Hipertensión esencial (primaria)", ((Label)((ScrollView)native.Content).Content).Text);

                // a text with no stored translation
                var missing = await MyWellness.VMPatientEducationalResourceStatic.GetNativeLanguageResource("es", "Migraine");
                // A missing translation comes back as this literal text rather than null or an
                // exception.
                Assert.Equal("No Resource Found", missing.Translation);
            }
            finally
            {
                // The store is shared by every test using the fixture, so English is put back
                // whatever happened above.
                portal.Server.Store.Update("PatientDemographics", p => PortalServer.J.Long(p, "PatientDemographicsID") == 1001, p => p["LanguageName"] = "English");
            }
        }
    }
}
