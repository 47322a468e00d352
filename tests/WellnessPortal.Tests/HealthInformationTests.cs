/*
 * Signs in as the seeded patient and exercises the health-information lists. Each test adds, edits
 * or deletes an entry through the data-entry form, calls Tick, then reads the fixture's server
 * over HTTP to see that the change arrived. Server returns a response body as text, while Get
 * keeps the status code for the not-found checks after deletes. IDs read from the view model after
 * Tick are the keys the server returned, and later edits and deletes must target them.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using LUMISOFT.MyWellnessPortal;
using Prisalin.WellnessPortal.MyViewModels;
using Prisalin.WellnessPortal.MyViews.My_Vitals;
using Xunit;

using static WellnessPortal.Tests.PortalFixture;

namespace WellnessPortal.Tests
{
    // Immunizations, problems/allergies/medications/surgical and family history, social history,
    // implanted devices, written through the data-entry form and the write queue.
    [Collection("App")]
    public class HealthInformationTests : IClassFixture<PortalFixture>
    {
        readonly PortalFixture portal;

        public HealthInformationTests(PortalFixture portal) { this.portal = portal; }

        /// <summary>
        /// Every test signs in afresh as patient1 before opening a menu, so each one starts from
        /// that menu.
        /// </summary>
        Prisalin.Host.Driver SignIn(string menu)
        {
            var app = portal.EnterAs("patient", "patient1", "Patient#123");
            app.Tap(menu);
            return app;
        }

        Prisalin.Host.Driver HealthInformation()
        {
            var app = SignIn("My Dashboard");
            app.Tap("Health Information");
            return app;
        }

        /// <summary>
        /// A new HttpClient per call, blocking on Result; the tests need only the raw reply from
        /// the fixture's server.
        /// </summary>
        HttpResponseMessage Get(string path) => new HttpClient().GetAsync(portal.Server.BaseUrl + path).Result;

        string Server(string path) => Get(path).Content.ReadAsStringAsync().Result;

        /// <summary>
        /// Adds a problem through the shared Enter helper and runs Tick so the queued write reaches
        /// the server before ProblemID is read. Single fails if the description is missing or
        /// appears twice, so descriptions must be unique within a test.
        /// </summary>
        static long AddProblem(Prisalin.Host.Driver app, string description)
        {
            Enter(app, ("Description", description), ("Date Of OnSet", "2021-04-02"));
            app.Tick();
            return MyWellness.VMPatientHealthStatic.PatientHealth.Problem.Single(p => p.Description == description).ProblemID;
        }

        [Fact]
        public void Problems_ComeFromTheServer_AndAnAddedOneReachesItThroughTheQueue()
        {
            var app = HealthInformation();
            Assert.Contains("Essential (primary) hypertension", app.Render());

            var id = AddProblem(app, "Migraine with aura");

            Assert.Contains("Migraine with aura", app.Render());
            // The stored record carries the demographics ID these tests expect for patient1,
            // showing that the queued write was tied to the patient.
            Assert.Contains("\"PatientDemographicsID\":1001", Server("/api/Problems/" + id));
        }

        [Fact]
        public void Problem_EditedAfterTheQueueRan_IsPutToTheKeyTheServerGave()
        {
            var app = HealthInformation();
            var id = AddProblem(app, "Gout");
            // A zero ID would mean the row still had no server key; the later update must go to
            // the key given after Tick.
            Assert.NotEqual(0, id);

            app.Tap("Gout");
            Assert.IsType<VitalDataEntry>(app.Page);
            // Tapping an existing row opens the same form in Edit mode rather than Add.
            Assert.Equal(TransactionMode.Edit, MyWellness.VMPatientObservationStatic.ActiveTransactionMode);
            app.Type("Description", "Gout, right foot");
            app.Tap("Update");
            app.Tick();

            Assert.Contains("Gout, right foot", Server("/api/Problems/" + id));
        }

        [Fact]
        public void Problem_DeletedBySwipe_LeavesTheListAndTheServer()
        {
            var app = HealthInformation();
            var id = AddProblem(app, "Acute sinusitis");

            app.Swipe("Acute sinusitis");
            app.Tap("SfButton"); // the swipe view's first button: delete
            // A delete still goes through the data-entry form and needs Update to confirm it.
            Assert.IsType<VitalDataEntry>(app.Page);
            app.Tap("Update");

            // The row leaves the list before Tick, while the server delete waits for the queue.
            Assert.DoesNotContain("Acute sinusitis", app.Render());
            app.Tick();
            // After Tick the local database holds no items, so the delete was not left pending.
            Assert.Empty(MyWellness.Database.ReadAllItems());
            Assert.Equal(HttpStatusCode.NotFound, Get("/api/Problems/" + id).StatusCode);
        }

        [Fact]
        public void Allergy_AddedThenDeleted_CarriesThePatientAndTheServerKey()
        {
            var app = HealthInformation();
            app.Tap("My Allergies");
            Assert.Contains("Penicillin", app.Render());
            Assert.Contains("Hives", app.Render());
            Enter(app, ("Name", "Latex"), ("Reaction", "Rash"));
            app.Tick();
            // After Tick, AllergyID holds the server's key; the final not-found check reuses it
            // after the delete.
            var allergy = MyWellness.VMPatientHealthStatic.PatientHealth.Allergy.Single(a => a.AllergyName == "Latex");
            Assert.Contains("\"PatientDemographicsID\":1001", Server("/api/Allergies/" + allergy.AllergyID));

            app.Tap("Latex");
            app.Type("Reaction", "Hives");
            app.Tap("Update");
            Assert.Contains("Hives", app.Render()); // the edited row
            app.Tick();

            app.Swipe("Latex");
            app.Tap("SfButton");
            app.Tap("Update");
            app.Tick();

            Assert.Equal(HttpStatusCode.NotFound, Get("/api/Allergies/" + allergy.AllergyID).StatusCode);
        }

        [Fact]
        public void SurgicalHistory_IsSaved()
        {
            var app = HealthInformation();
            app.Tap("My Surgical");
            Assert.Contains("Laparoscopic appendectomy", app.Render());

            Enter(app, ("Description", "Tonsillectomy"), ("Surgeon", "Dr. Ruth Kim"));
            Assert.Contains("Tonsillectomy", app.Render());
            app.Tick();

            Assert.Contains("Tonsillectomy", Server("/api/PatientSurgicals?PatientDemographicsID=1001"));
        }

        [Fact]
        public void Immunization_ManualEntryIsPosted_AndUploadHandsOnToTheDocumentUploader()
        {
            var app = SignIn("My Preventive Care");
            Assert.Contains("Influenza", app.Render());

            // The plus button asks how to add; Answer picks one choice from that prompt.
            app.Tap("plus");
            app.Answer("Manual Entry");
            app.Type("VaccineName", "Hepatitis B");
            app.Type("DateOfOnSet", "2025-09-01");
            app.Tap("Update");
            app.Tick();
            Assert.Contains("Hepatitis B", Server("/api/ImmunizationPatients?PatientDemographicsID=1001"));

            app.Tap("plus");
            app.Answer("Upload Document");
            Assert.IsType<DocumentUploader>(app.Page);
        }

        [Fact]
        public void SocialHistory_AddsWhenEmpty_ShowsTheStatus_AndEditsAfterwards()
        {
            var app = HealthInformation();
            app.Tap("My Social History");
            Assert.Contains("Smoking status not recorded", app.Render());

            // With no smoking record, the button opens Add mode; once a record exists, the same
            // button opens Edit, as checked below.
            app.Tap("SfButton");
            Assert.Equal(TransactionMode.Add, MyWellness.VMPatientObservationStatic.ActiveTransactionMode);
            app.Type("Status", "Current smoker");
            app.Type("Qty", "1");
            app.Type("QtyUnit", "pack(s)/day");
            app.Type("Duration", "20");
            app.Type("DurationUnit", "years");
            app.Tap("Update");
            // The tile sentence is built from the status, the quantity with its unit and the
            // duration with its unit.
            Assert.Contains("Current smoker, 1 pack(s)/day for 20 years", app.Render());
            app.Tick();
            Assert.Contains("Current smoker", Server("/api/PatientObservations?PatientDemographicsID=1001"));

            app.Tap("SfButton");
            Assert.Equal(TransactionMode.Edit, MyWellness.VMPatientObservationStatic.ActiveTransactionMode);
            app.Type("Status", "Never smoked");
            app.Tap("Update");
            // Changing to a non-smoking status drops the quantity from the tile text.
            Assert.DoesNotContain("pack(s)/day", app.Render());

            // alcohol: "Never consumed" sends no drinking habit
            app.Swipe();
            app.Tap("SfButton");
            app.Type("Status", "Current consumer");
            app.Type("Usage", "socially");
            app.Type("Duration", "15");
            app.Type("Units", "years");
            app.Tap("Update");
            Assert.Contains("Current consumer, drinks socially for 15 years", app.Render());
            app.Tap("SfButton");
            app.Type("Status", "Never consumed");
            app.Tap("Update");
            app.Tick();
            // The server keeps the observation as a JSON string inside its own JSON, hence the
            // escaped quotes; Usage arrives as null.
            Assert.Contains("\\\"AlcoholStatus\\\":\\\"Never consumed\\\",\\\"Usage\\\":null", Server("/api/PatientObservations?PatientDemographicsID=1001"));

            // drug use: the edit is saved as well
            app.Swipe();
            app.Tap("SfButton");
            app.Type("Status", "Current user");
            app.Tap("Update");
            // Tick between the add and the edit, so the edit applies to a record the server
            // already holds.
            app.Tick();
            app.Tap("SfButton");
            Assert.Equal(TransactionMode.Edit, MyWellness.VMPatientObservationStatic.ActiveTransactionMode);
            app.Type("Status", "Past user");
            app.Tap("Update");
            app.Tick();
            Assert.Contains("\\\"DrugStatus\\\":\\\"Past user\\\"", Server("/api/PatientObservations?PatientDemographicsID=1001"));
        }

        [Fact]
        public void ImplantedDevice_PickedNameIsSavedThroughTheQueue()
        {
            var app = HealthInformation();
            app.Tap("My Implanted Devices");
            app.Tap("plus");
            app.Tap("Select device name");
            app.Tap("Coronary Stents");
            Assert.Contains("Coronary Stents", app.Render());
            app.Tap("Save");
            app.Tap("Save");
            app.Tick();

            Assert.Contains("Coronary Stents", Server("/api/PatientImplantedDevices?PatientDemographicsID=1001"));
        }
    }
}
