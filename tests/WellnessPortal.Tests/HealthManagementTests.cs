/*
 * Exercises the health-management, health-risk and preventive-care tiles of the signed-in patient.
 * A reading is entered, then the tests check the current value on VmObservationStatic, the
 * rendered tile text, the reading list and, after Tick, the server's observations. Swipe moves
 * between tiles, so the number of swipes in a test decides which tile Enter writes to. Some rules
 * are also checked directly: the waist-to-hip calculation of VitalCalculationManager and the
 * KidenyRiskConverter.
 */
using System;
using System.Linq;
using LUMISOFT.MyWellnessPortal;
using LUMISOFT.MyWellnessPortal.Model;
using LUMISOFT.VitalCalculater;
using Prisalin.WellnessPortal;
using Prisalin.WellnessPortal.Converters;
using Prisalin.WellnessPortal.MyViews.My_Vitals;
using Prisalin.WellnessPortal.MyViews.My_Vitals.ReadingTemplate;
using Xunit;

using static WellnessPortal.Tests.PortalFixture;

namespace WellnessPortal.Tests
{
    // Health management (hypertension, diabetes), health risks, preventive screenings.
    [Collection("App")]
    public class HealthManagementTests : IClassFixture<PortalFixture>
    {
        readonly PortalFixture portal;

        public HealthManagementTests(PortalFixture portal) { this.portal = portal; }

        /// <summary>
        /// Signs in as patient1 and opens one menu, so each test starts from that menu.
        /// </summary>
        Prisalin.Host.Driver Open(string menu)
        {
            var app = portal.EnterAs("patient", "patient1", "Patient#123");
            app.Tap(menu);
            return app;
        }

        [Fact]
        public void Hypertension_AddsAReadingOnTheTile_AndTheChartsPlusOpensTheMedications()
        {
            var app = Open("Health Management");
            app.Tap("My Hypertension");
            // 142 over 92 is entered; the tile then states hypertension and the reading list shows
            // the systolic value.
            Enter(app, ("Systolic", "142"), ("Diastolic", "92"));
            Assert.Equal(142m, MyWellness.VmObservationStatic.CurrentBloodPressure.Value1);
            Assert.Contains("I have hypertension", app.Render());
            app.Tap("List");
            Assert.IsType<ReadingDetails>(app.Page);
            Assert.Contains("142", app.Render());
            app.Back();

            app.Swipe();
            app.Tap("plus");

            Assert.IsType<AddDiseaseMedicine>(app.Page);
            Assert.Contains("Lisinopril 10 mg tablet", app.Render());
            app.Tap("Switch");
            // Tapping Switch turns off the hypertension flag of the only medication; Single fails
            // if there are none or several.
            Assert.False(MyWellness.VMPatientHealthStatic.PatientHealth.Medication.Single().IsHypertensionMedicine);
        }

        [Fact]
        public void Diabetes_AddsTheReadingOfTheShownTile_AndListsItsHistory()
        {
            var app = Open("Health Management");
            Enter(app, ("Blood Glucose", "132"));
            // Only the date part is compared, because the reading's time of day is not fixed.
            Assert.Equal(DateTime.Today, MyWellness.VmObservationStatic.CurrentBloodGlucose.ReadingDate.Date);

            // Two swipes from the glucose tile reach the A1C tile; after List, three more swipes
            // reach the urine albumin tile.
            app.Swipe();
            app.Swipe();
            Enter(app, ("Hemoglobin A1C", "6.8"));
            Assert.Contains("My estimated average blood glucose is 148 mg/dL", app.Render());
            app.Tap("List");
            Assert.Equal("My Sugar Control", app.Page.Title);
            Assert.Contains("6.8", app.Render());
            app.Back();

            app.Swipe();
            app.Swipe();
            app.Swipe();
            Enter(app, ("Microalbumin Urine", "25"), ("Urine Creatinine", "100"));
            var tile = app.Render();
            Assert.Contains("My urine albumin is normal. My risk of kidney disease is low", tile);
            // Once both urine values are stored, the tile must not fall back to its empty text.
            Assert.DoesNotContain("No data available", tile);
        }

        [Fact]
        public void Diabetes_AReadingEnteredWestOfUtc_IsShownOnItsDay()
        {
            // TZ is saved and restored in finally because environment variables are process-wide
            // and would affect every later test.
            var zone = Environment.GetEnvironmentVariable("TZ");
            Environment.SetEnvironmentVariable("TZ", "America/New_York");   // the host's device, an Android phone in New York
            string shown;
            // RunHost takes a fresh folder and a script of taps and typing, and returns the text
            // that was shown.
            try { shown = portal.RunHost("patient", PortalFixture.NewFolder(), "type EntryUserId patient1", "type EntryPassword Patient#123", "tap BtnLogin", "tap Please Enter", "tap My Health Management", "tap plus", "type Blood Glucose 132", "tap Update"); }
            finally { Environment.SetEnvironmentVariable("TZ", zone); }

            // The expected day is today in New York, not in UTC. At 02:00 UTC it is still the
            // previous evening there, so a date taken in UTC would be a day late. The invariant
            // culture keeps the month name in English on any machine.
            var today = TimeZoneInfo.ConvertTime(DateTime.UtcNow, TimeZoneInfo.FindSystemTimeZoneById("America/New_York"));
            Assert.Contains("Recorded On: " + today.ToString("MMM,dd yyyy", System.Globalization.CultureInfo.InvariantCulture) + " 00:00", shown);
        }

        [Fact]
        public void CardiacRisk_GivesTheWaistToHipRatioAndItsRisk()
        {
            var app = Open("Health Risk");
            // 44 over 40 gives 1.1, shown in the header, and that ratio falls in High Risk.
            Enter(app, ("Waist Circumference", "44"), ("Hip Circumference", "40"));

            var tile = app.Render();
            Assert.Contains("[Header] 1.1", tile);
            Assert.Contains("High Risk", tile);
        }

        [Fact]
        public void CardiacRisk_WithoutTheHip_KeepsTheReading()
        {
            var app = Open("Health Risk");
            Enter(app, ("Waist Circumference", "44"));

            // Without a hip value no ratio can be computed, yet the waist reading is kept and the
            // form closes.
            Assert.Equal(44m, MyWellness.VmObservationStatic.CurrentCardiacRisk.Value1);
            Assert.IsNotType<VitalDataEntry>(app.Page);
        }

        [Fact]
        public void DiabeticRisk_QuestionnaireGivesTheStatement_AndReachesTheServer()
        {
            var app = Open("Health Risk");
            app.Tap("My Diabetic Risk");
            app.Tap("plus");
            Assert.IsType<AddDiabeticRisk>(app.Page);
            // The checkboxes are picked by index; the first two post SisterBrotherDiabetes and
            // BloodPressure as true, which is checked on the server below.
            app.Tap("SfCheckBox [1]");
            app.Tap("SfCheckBox [2]");
            app.Tap("Update");

            // family, blood pressure and not active 3, age over 60 3, no weight on record: six points
            Assert.Contains("You are at increased risk for having type 2 diabetes", app.Render());
            Assert.Equal(6, MyWellness.VmObservationStatic.CurrentDiabeticRisk.DiabeticRiskScore);
            app.Tick();
            // As with social history, the observation arrives as an escaped JSON string.
            Assert.Contains("\\\"SisterBrotherDiabetes\\\":true,\\\"BloodPressure\\\":true", portal.ServerObservations());
        }

        [Fact]
        public void Preventive_ShowsTheScreeningOnRecord_AndAddsOneWithItsNextDueDate()
        {
            var app = Open("Preventive Care");
            app.Tap("Mammography");
            Assert.Contains("Mar 14,2035", app.Render());
            app.Tap("List");
            Assert.Contains("Normal", app.Render());
            app.Back();

            app.Tap("Colonoscopy");
            Enter(app, ("Done By", "Dr Ray"), ("Findings", "Normal"));

            var test = MyWellness.VmObservationStatic.CurrentColonoscopy;
            Assert.Equal(DateTime.Today, test.ReadingDate.Date);
            // Normal colonoscopy findings set the next due date ten years after today's reading.
            Assert.Equal(DateTime.Today.AddYears(10), test.NextDue.Value.Date);
            app.Tap("List");
            Assert.Contains("Normal", app.Render());
            app.Tick();
            Assert.Contains("\"ResourceTypeID\":14", portal.ServerObservations());
        }

        [Fact]
        public void EyeExam_DoneByWithAnApostrophe_IsSaved()
        {
            var app = Open("Health Management");
            for (var i = 0; i < 3; i++)
                app.Swipe();
            // The apostrophe checks that the name reaches the current exam unchanged.
            Enter(app, ("Done By", "Dr O'Neil"), ("Findings", "Normal"));

            Assert.Equal("Dr O'Neil", MyWellness.VmObservationStatic.CurrentEyeExam.DoneBy);
        }

        [Theory]
        [InlineData("Negative", 3)]
        [InlineData("Abnormal", 0)]
        public void NextDue_FollowsTheFindings(string findings, int years)
        {
            var app = Open("Preventive Care");
            app.Tap("Pap Smear");
            Enter(app, ("Findings", findings));

            // Negative findings add three years; Abnormal adds none, so the test is due again
            // today.
            Assert.Equal(DateTime.Today.AddYears(years), MyWellness.VmObservationStatic.CurrentPapSmear.NextDue.Value.Date);
        }

        [Fact]
        public void DiabeticRisk_FewerPointsGiveTheLowerStatements()
        {
            var app = Open("Health Risk");
            app.Tap("My Diabetic Risk");
            app.Tap("plus");
            app.Tap("Update");
            // No box ticked gives the "not at increased risk" wording; ticking box 3 alone gives
            // the "low" wording instead.
            Assert.Contains("You are not at increased risk for having type 2 diabetes", app.Render());

            app.Tap("plus");
            app.Tap("SfCheckBox [3]");
            app.Tap("Update");
            Assert.Contains("Right now your risk for having type 2 Diabetes is low", app.Render());
        }

        [Theory]
        [InlineData(32, 40, "0.8", "Low Risk")]
        [InlineData(39, 40, "1", "Moderate Risk")]
        public void WaistToHipRatio_Thresholds(decimal waist, decimal hip, string whr, string statement)
        {
            // Worked rows: 32/40 = 0.8 is Low Risk, and 39/40 = 0.975 is shown as 1 and rated
            // Moderate Risk, next to 1.1 as High Risk in the tile test.
            var result = new VitalCalculationManager().CalculateWHR(waist, "inch", hip);

            Assert.Equal(whr, result.WHR);
            Assert.Equal(statement, result.WHRStatement);
        }

        [Theory]
        [InlineData(null, 25, "normal")]
        [InlineData(150, 25, "moderately increased")]
        [InlineData(null, 400, "severely increased")]
        public void KidneyRisk_FromTheRatioOrElseTheMicroalbumin(int? ratio, int microalbumin, string expected)
        {
            Open("Health Management");
            // Row two shows the ratio wins: 150 gives "moderately increased" even though
            // microalbumin 25 alone gives "normal" in row one. With no ratio, 400 alone gives
            // "severely increased".
            var statement = (string)new KidenyRiskConverter().Convert(new KidneyDisease { MicroalbCreatRatio = ratio, MicroalbuminUrine = microalbumin }, typeof(string), null, null);

            Assert.Contains(expected, statement);
        }
    }
}
