/*
 * Runs the nursing-home flows with two parties in one process. The app under test signs in as one
 * party, and an ElvoTra.ChatService hub client, on a session created directly in the server store,
 * plays the other. The client's notifications land in a BlockingCollection so a test can wait for
 * them with a timeout, and Rows polls a list view until rows appear. Each test that creates a hub
 * client disconnects it at the end.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using LUMISOFT.MyWellnessPortal;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xunit;

namespace WellnessPortal.Tests
{
    // The nursing home. One side is the app; the other is the app's own hub client
    // (ElvoTra.ChatService) on its own token: two apps in one process would share MyWellness.
    [Collection("App")]
    public class NursingTests : IClassFixture<PortalFixture>
    {
        readonly PortalFixture portal;

        public NursingTests(PortalFixture portal) { this.portal = portal; }

        (ElvoTra.ChatService Hub, BlockingCollection<Notification> Received) Client(string user, string role, long providerId)
        {
            // The hub is initialised with a token from a session made straight in the server store
            // and connected before the handler is attached, so a notification arriving before that
            // point would not be collected.
            var hub = new ElvoTra.ChatService();
            hub.Init(portal.Server.Store.NewSession(user, role, 0, providerId, 11).Token, portal.Server.BaseUrl);
            hub.ConnectAsync().Wait();
            var received = new BlockingCollection<Notification>();
            hub.OnRecieveNotification += (s, e) => received.Add(e.Notifications);
            return (hub, received);
        }

        static int Rows(Prisalin.Host.Driver app, string list)
        {
            // Polls up to 50 times at 100 ms, about five seconds, going through app.Do before each
            // read of ItemViews; returns 0 if the list never fills.
            for (var i = 0; i < 50; i++)
            {
                app.Do(() => { });
                var rows = ((SfListView)app.Find(list)).ItemViews.Count;
                if (rows > 0)
                    return rows;
                Thread.Sleep(100);
            }
            return 0;
        }

        [Fact]
        public void Nurse_RequestsAVirtualVisit_ThroughTheWizard_AndTheProviderIsNotified()
        {
            var (provider, received) = Client("drhale", "provider", 501);
            // The provider joins the group before the nurse acts, so the request can be received.
            provider.JoinChannelAsync(new ChatGroupMember { GroupName = "11", PracticeID = 11, ProviderID = 501, UserName = "Daniel Hale" }).Wait();

            var app = portal.EnterAs("nhc247", "nurse1", "Nurse#123", "Nurse");
            app.Tap("Sunrise Nursing Home - Maple Wing");
            app.Tap("Request Virtual Visit");
            app.Tap("Next");
            // Next with no patient chosen is refused with an alert, and the wizard stays on that
            // step.
            Assert.Equal("Please select a patient", HostBridge.Dialogs.Last().Message);
            app.Tap("Maria Lopez");
            Assert.True(((Syncfusion.XForms.Buttons.SfRadioButton)app.Find("SfRadioButton")).IsChecked); // her row is ticked
            app.Tap("Next");
            app.Tap("Daniel Hale");
            app.Tap("Next");
            Assert.Equal("Send Request", ZenbeNix.App.NursingViewModelStatic.WizardLabel);
            app.Tap("Send Request");

            // Waits up to ten seconds. The tuple checks the type, patient, provider, requesting
            // nurse and location together.
            Assert.True(received.TryTake(out var request, 10000));
            Assert.Equal((1L, 1001L, 501L, 502L, 21L), (request.Type, request.PatientId, request.ProviderId, request.RequestBy, request.PracticeLocationId));
            Assert.IsType<VirtualCare247.Views.NursingHomeDashboard>(app.Page);
            Assert.True(Rows(app, "PatientScheduleList") > 0); // today's requests of the location
            Assert.Contains(ZenbeNix.App.NursingViewModelStatic.Notifications, n => n.NotificationID == request.NotificationID);

            var left = new BlockingCollection<string>();
            provider.OnEnteredOrExited += (s, e) => left.Add(e.ChatGroupMember.UserName);
            // Leaving passes the hub connection's own ID; the exit event must come back with the
            // member's user name.
            provider.LeaveChannelAsync("11", "Daniel Hale", provider.hubConnection.ConnectionId).Wait();
            Assert.True(left.TryTake(out var member, 10000));   // the hub's LeftChatRoom
            Assert.Equal("Daniel Hale", member);
            provider.DisconnectAsync().Wait();
        }

        [Fact]
        public void Provider_SeesTheRequestPending_AcceptingItSchedulesIt()
        {
            var app = portal.EnterAs("nhc247", "drhale", "Provider#123");
            var (nurse, received) = Client("nurse1", "nurse", 502);
            nurse.SendNotificationAsync(new Notification
            {
                Type = 1, Message = "Request", RequestStatus = "Pending", SendTime = DateTime.Now, PatientId = 1001, PatientName = "Maria Lopez",
                ProviderId = 501, ProviderName = "Daniel Hale", PracticeId = 11, PracticeLocationId = 21, RequestBy = 502
            }).Wait();
            Assert.Equal(1, Rows(app, "PendingRequestList"));
            // Drains the echo of the nurse's own request so the next TryTake gets the scheduled
            // reply.
            received.TryTake(out _, 5000); // her own request comes back to her

            app.Tap("Accept");
            var picker = (Syncfusion.SfPicker.XForms.SfPicker)app.Find("date");
            Assert.True(picker.IsOpen);
            // Picking 10 30 PM must come back as 22:30 in the time of the scheduled notification's
            // SendTime.
            app.Pick("date", "10 30 PM");
            app.Tap("OK");

            Assert.Equal(1, Rows(app, "ScheduledList"));
            Assert.Empty(((SfListView)app.Find("PendingRequestList")).ItemViews);
            Assert.True(received.TryTake(out var scheduled, 10000));
            Assert.Equal((2L, "Scheduled", new TimeSpan(22, 30, 0)), (scheduled.Type, scheduled.RequestStatus, scheduled.SendTime.TimeOfDay));
            nurse.DisconnectAsync().Wait();
        }

        [Fact]
        public void PatientSearch_QueriesFromThreeLetters_AndATapOpensTheChart()
        {
            var app = portal.EnterAs("nhc247", "drhale", "Provider#123");
            app.Tap("Prisalin Wellness Portal");
            var list = (SfListView)app.Find("GCPatientList");
            var all = list.ItemsSource;

            app.Type("SBFilterPatient", "Ma");
            // Two letters leave the same ItemsSource object; the third letter makes the search
            // replace it.
            Assert.Same(all, list.ItemsSource);
            app.Type("SBFilterPatient", "Mar");
            Assert.NotSame(all, list.ItemsSource);
            Assert.Equal(1, Rows(app, "GCPatientList"));

            app.Tap("Maria Lopez");
            Assert.IsType<MainDashboard>(app.Page);
            Assert.Equal(1001, MyWellness.VMPatientStatic.SelectedPatient.PatientDemographicsID);
            app.Back();
            app.Tap("Maria Lopez"); // a second chart lists its menu once
            Assert.Equal(6, MyWellness.VMPracticeUserStatic.DashboardItems.Count);
        }

        [Fact]
        public void PatientChart_OpenedTwice_ListsEachScreeningOnce()
        {
            var app = portal.EnterAs("nhc247", "drhale", "Provider#123");
            app.Tap("Prisalin Wellness Portal");
            app.Tap("Maria Lopez");
            app.Back();
            app.Tap("Maria Lopez");

            Assert.Single(MyWellness.VmObservationStatic.PatientTestList.Where(t => t.ResourceTypeID == 13));
        }
    }
}
