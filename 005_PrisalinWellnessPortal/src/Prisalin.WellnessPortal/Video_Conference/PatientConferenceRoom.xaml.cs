/*
 * Runs a patient video-call page on top of the shared Context.Instance conference singleton. The
 * constructor sets the session id, name, front camera and all four audio/video send and receive
 * flags, and subscribes to peer events. Appearing starts local media in Container and then joins;
 * disappearing leaves.
 */
using System;
using Chat.WebSync4;
using Prisalin.WellnessPortal.Fonts;
using Syncfusion.XForms.TabView;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AbsoluteLayout = Xamarin.Forms.AbsoluteLayout;
using Application = Xamarin.Forms.Application;
using Button = Xamarin.Forms.Button;
using Grid = Xamarin.Forms.Grid;
using Label = Xamarin.Forms.Label;
using Page = Xamarin.Forms.Page;

namespace Prisalin.WellnessPortal.Video_Conference
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PatientConferenceRoom : ContentPage
    {
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Leaving runs on every disappearance, which pairs it with the start-and-join sequence
            // in OnAppearing.
            Context.Instance.LeaveAsync();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            
            // Joining is chained after local media starts and returns its own promise to the
            // chain, so the session is entered only once local media is running.
            Context.Instance.StartLocalMedia(Android.App.Application.Context,Container).Then((f) =>
            {
                return Context.Instance.JoinAsync();
            }, (ex) =>
            {
               
            }).Fail((ex) =>
            {
                
            });
        }
        private void OnTapClosed(object sender, EventArgs e)
        {
          
        }

        public PatientConferenceRoom(string MeetingID, string Name, object bindingContext)
        {
            InitializeComponent();
            BindingContext = bindingContext;
            // This is set before OnAppearing starts media, so the first camera used is the front
            // one.
            Context.Instance.usingFrontVideoDevice = true;
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetHasBackButton(this, false);
            Context.Instance.SessionId = MeetingID;
            Context.Instance.Name = Name;
            Context.Instance.EnableAudioReceive = true;
            Context.Instance.EnableAudioSend = true;
            Context.Instance.EnableVideoReceive = true;
            Context.Instance.EnableVideoSend = true;
            // Both handlers are attached once per page instance, in the constructor.
            Context.Instance.PeerJoined += Instance_PeerJoined;
            Context.Instance.PeerLeft += Instance_PeerLeft;
        }
        void Instance_PeerLeft(string p)
        {
            // Work queued here runs on the UI thread.
            Device.BeginInvokeOnMainThread(() =>
            {
            });
        }
        void Instance_PeerJoined(string p)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
            });
        }
        private async void EndCall_Clicked(object sender, EventArgs e)
        {
          
        }
        private void OnSwitchcamera(object sender, EventArgs e)
        {
            // The flag is flipped first, and SetCamera then reapplies the camera.
            Context.Instance.usingFrontVideoDevice = !Context.Instance.usingFrontVideoDevice;
            Context.Instance.SetCamera();
        }

        private async void OnMicOnOff(object sender, EventArgs e)
        {
            // The returned state picks which of two code points BtnMic shows.
            bool isMuted = Context.Instance.ToggleAudioMute(null);
            if (isMuted)
            {
                BtnMic.Text = "\uE803";
            }
            else
            {
                BtnMic.Text = "\uE806";
            }
        }
    }
}
