/*
 * Enters vital readings through the biometrics tiles and checks where they land: the tile's
 * rendered text, the static view models, the device database of pending records and the fixture
 * server's observations. A reading goes into the local queue first. app.Tick runs that queue,
 * sending pending records and removing those the server accepts. The first test closes the app
 * with a reading still queued and restarts on the same device folder, showing the queue outlives
 * the session. Enter and SignIn come from PortalFixture through the static using.
 */
using System;
using System.Linq;
using System.Net.Http;
using LUMISOFT.MyWellnessPortal;
using LUMISOFT.MyWellnessPortal.DataModel;
using Prisalin.WellnessPortal.MyViews.My_Vitals;
using Xamarin.Forms;
using Xunit;

using static WellnessPortal.Tests.PortalFixture;

namespace WellnessPortal.Tests
{
    // Readings entered on the data-entry form, the offline write queue to the server.
    [Collection("App")]
    public class VitalsTests : IClassFixture<PortalFixture>
    {
        /// <summary>
        /// Fixture shared by all tests of this class, passed in by xUnit.
        /// </summary>
        readonly PortalFixture portal;

        public VitalsTests(PortalFixture portal) { this.portal = portal; }

        /// <summary>
        /// Signs in afresh and opens one tile under My Biometrics.
        /// </summary>
        Prisalin.Host.Driver Biometrics(string tile)
        {
            var app = portal.EnterAs("patient", "patient1", "Patient#123");
            app.Tap("My Biometrics");
            app.Tap(tile);
            return app;
        }

        [Fact]
        public void BloodPressure_ShowsOnTheTile_AndReachesTheServerWhenTheQueueRuns_AfterTheAppWasClosed()
        {
            // the reading is entered and the app closed before its queue runs
            var device = NewFolder();
            // Runs the scripted steps on that device folder and returns the rendered output; the
            // reading is entered but the queue is never ticked.
            var shown = portal.RunHost("patient", device, "type EntryUserId patient1", "type EntryPassword Patient#123", "tap BtnLogin", "tap Please Enter",
                "tap My Biometrics", "tap My Blood Pressure", "tap plus", "type Systolic 131", "type Diastolic 86", "tap Update");
            Assert.Contains("#SysReading 131", shown);
            // Nothing has been sent yet.
            Assert.DoesNotContain("\"Value1\":131", portal.ServerObservations());

            // started again on the same device, the queue sends it
            var app = SignIn(portal.StartApp("patient", device), "patient1", "Patient#123");
            // The one queued record was kept on the device across the restart.
            Assert.Single(MyWellness.Database.ReadAllItems());
            app.Tick();

            Assert.Empty(MyWellness.Database.ReadAllItems());
            Assert.Contains("\"Value1\":131", portal.ServerObservations());
            // The server's event log also mentions the value.
            Assert.Contains("131", new HttpClient().GetStringAsync(portal.Server.BaseUrl + "/api/EventLoggers").Result);
        }

        [Fact]
        public void Temperature_HasATileAndItsHistoryList()
        {
            var app = Biometrics("My Temperature");
            Enter(app, ("Body Temperature", "99.1"));

            Assert.Contains("99.1", app.Render());
            // List opens the reading history page.
            app.Tap("List");
            var history = Assert.IsType<Prisalin.WellnessPortal.MyViews.My_Vitals.ReadingTemplate.ReadingDetails>(app.Page);
            Assert.Contains("99.1", app.Render());
        }

        [Fact]
        public void BodyWeight_GivesBmiAndActivityIsAddedFromItsTile()
        {
            var app = Biometrics("My Body Weight");
            Enter(app, ("Body Weight", "172"));
            // Matches the imperial formula with the 64 in height: 703 × 172 / 64² = 120916 / 4096
            // ≈ 29.52.
            Assert.Equal("29.52 Kg/m²", MyWellness.VMBodyWeightStatic.BMI);
            // A second reading 5 lb lower, which yields the "lost since" header and the 5 lbs
            // label below.
            Enter(app, ("Body Weight", "167"));
            var tile = app.Render();
            Assert.Contains("#InnerLabel 55 Lbs", tile); // ideal body weight of 64 in, female
            Assert.Contains("#InnerHeader I lost since " + DateTime.Today.ToString("MMM dd,yyyy"), tile);
            Assert.Contains("#InnerLabel 5 lbs", tile);

            // Three swipes reach the activity tile.
            app.Swipe();
            app.Swipe();
            app.Swipe();
            Enter(app, ("Body Activity", "350"));
            Assert.Equal(350m, MyWellness.VmObservationStatic.CurrentPatientActivity.Value1);
            // Two more swipes reach the calorie tile.
            for (var i = 0; i < 2; i++)
                app.Swipe();
            Assert.Contains("#InnerHeaderReading [Header] 1635 Kcal/day", app.Render()); // the calorie tile opened before the weight

            // Reopening the tile rebuilds its pages; four swipes reach the chart.
            app.Back();
            app.Tap("My Biometrics");
            app.Tap("My Body Weight");
            for (var i = 0; i < 4; i++)
                app.Swipe();
            Assert.Single(((Syncfusion.SfChart.XForms.SplineSeries)app.Find("Chart")).ItemsSource);
        }

        [Fact]
        public void ShareButton_SharesTheCurrentReading()
        {
            var app = Biometrics("My Pulse");
            Enter(app, ("Heart Rate", "72"));

            app.Tap("ShareButton");

            Assert.EndsWith(": My current Heart Rate is 72 " + MyWellness.VmObservationStatic.CurrentHeartRate.Unit, Xamarin.Essentials.EssentialsHost.Requests.Last()); // the shared text
        }

        [Fact]
        public void Pulse_IsRecordedAtTheDateAndTimeEntered()
        {
            var app = Biometrics("My Pulse");
            // Yesterday in yyyy-MM-dd plus 06:15 must give a ReadingDate of yesterday plus 6.25
            // hours.
            Enter(app, ("ReadingDate", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd")), ("ReadingTime", "06:15"), ("Heart Rate", "77"));

            Assert.Equal(DateTime.Today.AddDays(-1).AddHours(6.25), MyWellness.VmObservationStatic.CurrentHeartRate.ReadingDate);
        }

        [Fact]
        public void Form_WithAnEmptyRequiredValue_DoesNotSave()
        {
            var app = Biometrics("My Pulse");
            // No values entered, so the required heart rate is empty.
            Enter(app);

            // The form stays open and nothing was queued.
            Assert.IsType<VitalDataEntry>(app.Page);
            Assert.Empty(MyWellness.Database.ReadAllItems());
        }

        [Fact]
        public void Queue_KeepsARecordTheServerRefuses_AndDropsTheOnesItTakes()
        {
            var app = Biometrics("My Pulse");
            Enter(app, ("Heart Rate", "70"));
            // A pending record whose Data is not JSON, for the server to refuse.
            var refused = new PatientRecordPendingRecords { AppID = Guid.NewGuid(), EntryMode = "PUT", EntityName = "PatientObservations", ExternalID = 1, Data = "not json" };
            MyWellness.Database.CreateItem(refused);

            app.Tick();

            // Only the refused record remains, matched by AppID; the heart-rate record was sent
            // and removed.
            Assert.Equal(refused.AppID, Assert.Single(MyWellness.Database.ReadAllItems()).AppID);
            Assert.Contains("\"Value1\":70", portal.ServerObservations());
        }
    }
}
