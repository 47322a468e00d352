/*
 * These tests drive the nurse side of the app through the host driver, while a hub client signed
 * in as a provider sends call notifications to it. Every notification the app sends back is
 * collected in a blocking collection, which Next reads in arrival order. Each test follows the
 * same steps: connect the provider, send a Type 3 "Calling" notification, wait for the ringing
 * VirtualCall popup, then accept, decline, go back or end. Context.Instance, the popup stack and
 * NursingViewModelStatic are shared statics, so the tests depend on the "App" collection not
 * running them in parallel.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using Xunit;

namespace WellnessPortal.Tests
{
    // The video visit. The nurse is the app; the provider is the app's own hub client (ElvoTra.ChatService) and
    // video context (Chat.WebSync4.Context) on the replacement server: two apps in one process would share MyWellness.
    [Collection("App")]
    public class VideoVisitTests : IClassFixture<PortalFixture>
    {
        /// <summary>
        /// xUnit builds one fixture per class and shares it across these tests; it supplies EnterAs
        /// and the server store.
        /// </summary>
        readonly PortalFixture portal;

        public VideoVisitTests(PortalFixture portal) { this.portal = portal; }

        (Prisalin.Host.Driver App, ElvoTra.ChatService Provider, BlockingCollection<Notification> Received) NurseAndProvider()
        {
            // Signs in as the nurse, then opens that facility's dashboard by tapping its name.
            var app = portal.EnterAs("nhc247", "nurse1", "Nurse#123", "Nurse");
            app.Tap("Sunrise Nursing Home - Maple Wing");
            var provider = new ElvoTra.ChatService();
            // 501 and 11 match the ProviderId and PracticeId that Call puts into each
            // notification.
            provider.Init(portal.Server.Store.NewSession("drhale", "provider", 0, 501, 11).Token, portal.Server.BaseUrl);
            // Blocks until connected, so no test sends over a client that is still connecting.
            provider.ConnectAsync().Wait();
            var received = new BlockingCollection<Notification>();
            // Next drains this collection, so a notification it skips is gone for later calls.
            provider.OnRecieveNotification += (s, e) => received.Add(e.Notifications);
            return (app, provider, received);
        }

        /// <summary>
        /// The meeting id travels in ExtensionData; the app's Join reply is expected to echo it.
        /// </summary>
        static Notification Call(string meeting) => new Notification
        {
            Type = 3, Message = "Calling", RequestStatus = "In Progress", SendTime = DateTime.Now, PatientId = 1001, PatientName = "Maria Lopez",
            ProviderId = 501, ProviderName = "Daniel Hale", PracticeId = 11, PracticeLocationId = 21, RequestBy = 502, ExtensionData = meeting
        };

        static Notification Next(BlockingCollection<Notification> received, string message)
        {
            // Each take waits up to 10 s and discards non-matching messages; null means nothing
            // matching arrived.
            while (received.TryTake(out var n, 10000))
                if (n.Message == message)
                    return n;
            return null;
        }

        static void WaitFor(Prisalin.Host.Driver app, Func<bool> done)
        {
            // At most 100 rounds of a 50 ms sleep run through the driver, about 5 s. It returns
            // silently on timeout, so the caller's assertion reports the failure.
            for (var i = 0; i < 100 && !done(); i++)
                app.Do(() => System.Threading.Thread.Sleep(50));
        }

        [Fact]
        public void ProvidersCall_RingsTheNurse_JoinPutsBothInTheMeeting_EndClosesIt()
        {
            var (app, provider, received) = NurseAndProvider();
            var meeting = Guid.NewGuid().ToString();
            provider.SendNotificationAsync(Call(meeting)).Wait();
            WaitFor(app, () => app.Page is VirtualCare247.Controls.VirtualCall);
            Assert.IsType<VirtualCare247.Controls.VirtualCall>(app.Page);
            Assert.True(Plugin.SimpleAudioPlayer.CrossSimpleAudioPlayer.Current.IsPlaying);

            // the provider's side of the meeting, and what the nurse's device is told
            var providerVideo = new Chat.WebSync4.Context { SessionId = meeting, Name = "Daniel Hale" };
            var providerSees = new BlockingCollection<string>();
            providerVideo.PeerJoined += name => providerSees.Add("joined");
            providerVideo.PeerLeft += name => providerSees.Add("left");
            var nurseSees = new BlockingCollection<string>();
            Action<string> joined = name => nurseSees.Add("joined");
            // The handler is attached to a process-wide instance, so the finally block removes it;
            // otherwise later tests would keep adding to this collection.
            Chat.WebSync4.Context.Instance.PeerJoined += joined;
            try
            {
                // Not awaited, so the provider joins while the nurse accepts.
                providerVideo.JoinAsync();
                // Accepting must send Join, open the conference room and stop the ringtone.
                app.Tap("SfButton [2]"); // Accept
                Assert.Equal(meeting, Next(received, "Join").ExtensionData);
                WaitFor(app, () => app.Page is Prisalin.WellnessPortal.Video_Conference.PatientConferenceRoom);
                Assert.IsType<Prisalin.WellnessPortal.Video_Conference.PatientConferenceRoom>(app.Page);
                Assert.False(Plugin.SimpleAudioPlayer.CrossSimpleAudioPlayer.Current.IsPlaying);
                // Each side must see the other join within 10 s.
                Assert.True(nurseSees.TryTake(out _, 10000));
                Assert.True(providerSees.TryTake(out var seen, 10000) && seen == "joined");

                app.Tap("BtnMic");
                Assert.True(Chat.WebSync4.Context.Instance.IsAudioMuted);
                // Ending sends End, returns to the dashboard, tells the provider the nurse left
                // and clears the consult flag.
                app.Tap("SfButton [2]"); // End
                Assert.NotNull(Next(received, "End"));
                WaitFor(app, () => app.Page is VirtualCare247.Views.NursingHomeDashboard);
                Assert.IsType<VirtualCare247.Views.NursingHomeDashboard>(app.Page);
                Assert.True(providerSees.TryTake(out seen, 10000) && seen == "left");
                Assert.False(ZenbeNix.App.NursingViewModelStatic.IsConsultInProgress);
            }
            finally
            {
                // Runs even when an assertion fails, so the shared context and hub connection are
                // released.
                Chat.WebSync4.Context.Instance.PeerJoined -= joined;
                providerVideo.LeaveAsync();
                provider.DisconnectAsync().Wait();
            }
        }

        [Fact]
        public void ACallWhileTheNurseIsRinging_OpensNoSecondPopup_AndCancelClosesIt()
        {
            var (app, provider, received) = NurseAndProvider();
            provider.SendNotificationAsync(Call(Guid.NewGuid().ToString())).Wait();
            WaitFor(app, () => app.Page is VirtualCare247.Controls.VirtualCall);
            // The flag is already set while the popup is still ringing, before any accept.
            Assert.True(ZenbeNix.App.NursingViewModelStatic.IsConsultInProgress);

            provider.SendNotificationAsync(Call(Guid.NewGuid().ToString())).Wait();
            // Waits until two notifications have reached the provider; the empty Do then gives the
            // driver one more turn before the popup stack is counted.
            WaitFor(app, () => received.Count >= 2);
            app.Do(() => { });
            Assert.Single(Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack);

            // Declining must send Cancel, close the single popup and clear the flag.
            app.Tap("SfButton [1]"); // Decline
            WaitFor(app, () => !Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Any());
            Assert.Empty(Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack);
            Assert.NotNull(Next(received, "Cancel"));
            Assert.False(ZenbeNix.App.NursingViewModelStatic.IsConsultInProgress);
            provider.DisconnectAsync().Wait();
        }

        [Fact]
        public void ARingingCallClosedWithBack_StopsRinging()
        {
            var (app, provider, _) = NurseAndProvider();
            provider.SendNotificationAsync(Call(Guid.NewGuid().ToString())).Wait();
            WaitFor(app, () => app.Page is VirtualCare247.Controls.VirtualCall);
            // Back dismisses the ringing popup, and the ringtone must stop with it.
            app.Back();
            Assert.False(Plugin.SimpleAudioPlayer.CrossSimpleAudioPlayer.Current.IsPlaying);
            provider.DisconnectAsync().Wait();
        }

        [Fact]
        public void AnEndWhileRinging_ClosesThePopupOnly()
        {
            var (app, provider, _) = NurseAndProvider();
            var call = Call(Guid.NewGuid().ToString());
            provider.SendNotificationAsync(call).Wait();
            WaitFor(app, () => app.Page is VirtualCare247.Controls.VirtualCall);
            // Resends the same call with Message "End", which should close only the popup and
            // leave the dashboard underneath.
            call.Message = "End";
            provider.SendNotificationAsync(call).Wait();
            WaitFor(app, () => !Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Any());
            app.Do(() => { });
            Assert.IsType<VirtualCare247.Views.NursingHomeDashboard>(app.Page);
            provider.DisconnectAsync().Wait();
        }

        [Fact]
        public void ADashboardOpenedAgain_JoinsTheCallOnce()
        {
            var (app, provider, _) = NurseAndProvider();
            // Leaving and reopening the dashboard creates a second instance; accepting must still
            // push exactly one conference room.
            app.Back();
            app.Tap("Sunrise Nursing Home - Maple Wing");
            provider.SendNotificationAsync(Call(Guid.NewGuid().ToString())).Wait();
            WaitFor(app, () => app.Page is VirtualCare247.Controls.VirtualCall);
            app.Tap("SfButton [2]"); // Accept
            WaitFor(app, () => app.Page is Prisalin.WellnessPortal.Video_Conference.PatientConferenceRoom);
            app.Do(() => { });
            Assert.Single(Xamarin.Forms.Application.Current.MainPage.Navigation.NavigationStack.OfType<Prisalin.WellnessPortal.Video_Conference.PatientConferenceRoom>());
            app.Back();
            provider.DisconnectAsync().Wait();
        }
    }
}
