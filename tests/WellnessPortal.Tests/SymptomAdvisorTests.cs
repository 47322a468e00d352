/*
 * Drives the symptom advisor from symptom choice through results, resources and triage, checking
 * both the pages and the requests the app sent. OpenAdvisor signs in as the seeded patient and
 * picks symptoms; LastDiagnose reads the body of the latest diagnose call from the server's
 * request log, whose conditions, sex, dob, region and pregnant fields are compared with what the
 * patient's data and choices should give. Shown reads the diagnosis names bound to the results
 * list, so filter changes can be checked. The score-band test builds TriageGauge for a given score
 * inside app.Do.
 */
using System.Linq;
using System.Text.Json.Nodes;
using LUMISOFT.MyWellnessPortal;
using Prisalin.WellnessPortal;
using Prisalin.WellnessPortal.MyHelper;
using Xamarin.Forms;
using Xunit;

namespace WellnessPortal.Tests
{
    // Check symptoms (diagnoses, resources) and the triage (where to go now).
    [Collection("App")]
    public class SymptomAdvisorTests : IClassFixture<PortalFixture>
    {
        readonly PortalFixture portal;

        public SymptomAdvisorTests(PortalFixture portal) { this.portal = portal; }

        /// <summary>
        /// Picks the symptoms one by one in SymptomList; with none given, the advisor is left with
        /// no symptom.
        /// </summary>
        Prisalin.Host.Driver OpenAdvisor(params string[] symptoms)
        {
            var app = portal.EnterAs("patient", "patient1", "Patient#123");
            app.Tap("My Symptom Advisor");
            Assert.IsType<MySymptomAdvisor>(app.Page);
            foreach (var symptom in symptoms)
                app.Pick("SymptomList", symptom);
            return app;
        }

        /// <summary>The body of the last diagnose call the server received.</summary>
        JsonObject LastDiagnose() => (JsonObject)JsonNode.Parse(portal.Server.Store.Requests().OfType<JsonObject>()
            .Last(r => PortalServer.J.Str(r, "path") == "/api/symptomchecker/diagnose")["body"].GetValue<string>());

        /// <summary>
        /// Reads the list's ItemsSource, which picking a segment replaces, so the names reflect the
        /// current filter.
        /// </summary>
        static string[] Shown(SymptonResults results) =>
            ((System.Collections.IEnumerable)results.FindByName<Syncfusion.ListView.XForms.SfListView>("DxListView").ItemsSource).Cast<Diagnosis>().Select(d => d.DiagnoseName).ToArray();

        /// <summary>
        /// The request must carry the symptoms joined by commas, the seeded patient's sex and birth
        /// date as yyyyMMdd, and the code for the chosen travel region. The default segment lists
        /// three diagnoses, and Red Flag narrows them to one.
        /// </summary>
        [Fact]
        public void CheckSymptoms_ShowsTheMatchingDiagnosesAndTheirResources()
        {
            var app = OpenAdvisor("fever", "cough");
            app.Pick("SelftTravelOptions", "East Asia");
            app.Tap("Search");

            var results = Assert.IsType<SymptonResults>(app.Page);
            var sent = LastDiagnose();
            Assert.Equal("fever,cough", PortalServer.J.Str(sent, "conditions"));
            Assert.Equal("F", PortalServer.J.Str(sent, "sex"));
            Assert.Equal("19580314", PortalServer.J.Str(sent, "dob"));
            Assert.Equal("9", PortalServer.J.Str(sent, "region"));
            Assert.Equal(new[] { "Influenza", "Common cold", "Urinary tract infection" }, Shown(results));
            app.Pick("SegmentedControl", "Red Flag");
            Assert.Equal(new[] { "Community-acquired pneumonia" }, Shown(results));

            app.Pick("SegmentedControl", "All");
            app.Tap("Influenza");
            // A National Library of Medicine topic opens inside the app as HTML, while Wikipedia
            // is handed to the browser.
            Assert.Equal("Influenza", Assert.IsType<SymptomResources>(app.Page).FindByName<Label>("DxDescription").Text);
            app.Tap("National Library of Medicine");
            var topic = Assert.IsType<ViewSummaryResource>(app.Page);
            Assert.Contains("<p>Flu</p>", ((HtmlWebViewSource)((WebView)topic.Content).Source).Html);
            app.Back();
            app.Tap("Wikipedia");
            Assert.Equal("browser: https://en.wikipedia.org/wiki/Influenza", Xamarin.Essentials.EssentialsHost.Requests.Last());
        }

        /// <summary>
        /// Where to go? with only the first answer lists the unanswered questions in a dialog; once
        /// all are answered the gauge opens.
        /// </summary>
        [Fact]
        public void Triage_ScoresTheAnswersAndShowsWhereToGo()
        {
            var app = OpenAdvisor("fever", "cough", "shortness of breath");
            app.Tap("Search");
            app.Tap("What to do now ?");
            Assert.IsType<Triage>(app.Page);

            app.Tap("Over hours");
            app.Tap("Where to go?");
            Assert.Equal("Q2,Q3,Q4,Q5,Q6,Q7", HostBridge.Dialogs.Last().Message);

            foreach (var answer in new[] { "Months", "Worse", "Unbearable", "Unable to carry out usual activities", "No [1]", "Yes [2]" })
                app.Tap(answer);
            app.Tap("Where to go?");

            // answers 1,3,3,4,3,3,2 of at most 4,3,3,4,3,3,2 give 1 + 12/15 × 70 = 57; the red-flag pneumonia on top adds 25
            var gauge = Assert.IsType<TriageGauge>(app.Page);
            // 82 is above 81, the top band the score-band test checks, so the emergency-room
            // button shows and the yellow urgent-care one does not.
            Assert.Equal(82, gauge.UnitValue);
            Assert.True(gauge.FindByName<View>("BtnEmergencyRoom").IsVisible);
            Assert.False(gauge.FindByName<View>("BtnYellowUCU").IsVisible);
        }

        /// <summary>
        /// Advice returns the buttons visible for a score: 45 gives the two green ones, 46 and 80
        /// the four yellow ones, 81 the two red ones, and 0 none.
        /// </summary>
        [Fact]
        public void TheScoreBandsChooseTheAdvice()
        {
            var app = portal.StartApp("patient");
            string[] Advice(double score)
            {
                TriageGauge gauge = null;
                app.Do(() => gauge = new TriageGauge(score));
                return new[] { "BtnGreenPrisalinVirtualClinic", "BtnVC247", "BtnYellowPrisalinVirtualClinic", "BtnYelloPrisalinVirtualCare", "BtnPrimaryCarePhysician", "BtnYellowUCU", "BtnRedUrgetCareUnit", "BtnEmergencyRoom" }
                    .Where(name => gauge.FindByName<View>(name).IsVisible).ToArray();
            }

            Assert.Equal(new[] { "BtnGreenPrisalinVirtualClinic", "BtnVC247" }, Advice(45));
            Assert.Equal(new[] { "BtnYellowPrisalinVirtualClinic", "BtnYelloPrisalinVirtualCare", "BtnPrimaryCarePhysician", "BtnYellowUCU" }, Advice(46));
            Assert.Equal(4, Advice(80).Length);
            Assert.Equal(new[] { "BtnRedUrgetCareUnit", "BtnEmergencyRoom" }, Advice(81));
            Assert.Empty(Advice(0));
        }

        [Fact]
        public void NoSymptomSelected_IsTheCheckedMistake()
        {
            var app = OpenAdvisor();
            // The request count is taken before Search, so only later requests are searched for a
            // diagnose call.
            var before = portal.Server.Store.Requests().Count;
            app.Tap("Search");

            Assert.IsType<MySymptomAdvisor>(app.Page);
            Assert.Equal("Please add medical conditions", HostBridge.Dialogs.Last().Message);
            Assert.DoesNotContain(portal.Server.Store.Requests().OfType<JsonObject>().Skip(before), r => PortalServer.J.Str(r, "path") == "/api/symptomchecker/diagnose");
        }

        /// <summary>
        /// With the seeded birth date the answer Yes is sent as "0"; with the stored date moved
        /// into range it is sent as "2". The date is restored in finally, because the store is
        /// shared with the other tests.
        /// </summary>
        [Fact]
        public void ThePregnancyAnswerCountsOnlyForWomenFrom13To64()
        {
            // Maria is in her sixties: "Yes" is sent as not applicable
            var app = OpenAdvisor("painful urination");
            app.Pick("PregnancyList", "Yes");
            app.Tap("Search");
            Assert.Equal("0", PortalServer.J.Str(LastDiagnose(), "pregnant"));

            portal.Server.Store.Update("PatientDemographics", p => PortalServer.J.Long(p, "PatientDemographicsID") == 1001, p => p["DOB"] = "1995-03-14T00:00:00");
            try
            {
                app = OpenAdvisor("painful urination");
                app.Pick("PregnancyList", "Yes");
                app.Tap("Search");
                Assert.Equal("2", PortalServer.J.Str(LastDiagnose(), "pregnant"));
            }
            finally
            {
                portal.Server.Store.Update("PatientDemographics", p => PortalServer.J.Long(p, "PatientDemographicsID") == 1001, p => p["DOB"] = "1958-03-14T00:00:00");
            }
        }

        /// <summary>
        /// Choosing Other sends the picked age group's code as dob instead of the patient's birth
        /// date, and the picked sex also filters the results.
        /// </summary>
        [Fact]
        public void ForSomeoneElse_TheAgeGroupAndSexFilterTheDiagnoses()
        {
            var app = OpenAdvisor("fever", "cough", "painful urination");
            app.Pick("SymptomSegments", "Other");
            app.Pick("AgePickerOptions", "younger child 1-5 yrs");
            app.Pick("SexOptions", "Male");
            app.Tap("Search");

            Assert.Equal("3", PortalServer.J.Str(LastDiagnose(), "dob"));
            var results = Assert.IsType<SymptonResults>(app.Page);
            app.Pick("SegmentedControl", "All");
            // no pneumonia (adults only), no urinary tract infection (women only)
            Assert.Equal(new[] { "Influenza", "Common cold" }, Shown(results));
        }
    }
}
