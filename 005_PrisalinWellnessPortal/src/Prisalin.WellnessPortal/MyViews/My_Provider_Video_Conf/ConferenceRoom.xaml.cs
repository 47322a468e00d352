/*
 * Runs a video conference view on Android through the shared Chat.WebSync4.Context instance, which
 * every handler here reads or changes. The constructor sets the meeting id, display name and all
 * four audio and video send and receive flags. It then starts local media into the Container
 * element, and joins the session only once that start succeeds. The mic button toggles mute and
 * swaps its icon. Exit asks for confirmation, leaves the session and pops the page.
 */
using Android.Content;


using FM.IceLink;

using System;


using Xamarin.Forms;

using Xamarin.Forms.Xaml;

using static Android.App.ActivityManager;



namespace Prisalin.WellnessPortal.MyViews.My_Provider_Video_Conf

{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class ConferenceRoom : ContentView

    {

        private async void OnSwitchVideo(object sender, EventArgs args)

        {

        }

        private async void OnSwitchMic(object sender, EventArgs args)

        {



            Button obj = sender as Button;

            if (Chat.WebSync4.Context.Instance.ToggleAudioMute(null))

            {

                obj.Image = "micoff";

            }

            else

            {

                obj.Image = "micon";

            }



        }

        private async void OnExit(object sender, EventArgs args)

        {

            bool result = await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(

                      "Confirmation",

                      "Do you want to end the session.",

                      "Yes",

                      "No");

            if (result)

            {

                try

                {

                    // Any exception thrown while starting the leave is swallowed, so the page is
                    // still popped.
                    Chat.WebSync4.Context.Instance.LeaveAsync();

                }

                catch (Exception)

                {

                }



                await Application.Current.MainPage.Navigation.PopAsync();

            }

        }

        public ConferenceRoom(string MeetingID, string Name)

        {

            InitializeComponent();

            Chat.WebSync4.Context.Instance.SessionId = MeetingID;

            Chat.WebSync4.Context.Instance.Name = Name;

            Chat.WebSync4.Context.Instance.EnableAudioReceive = true;

            Chat.WebSync4.Context.Instance.EnableAudioSend = true;

            Chat.WebSync4.Context.Instance.EnableVideoReceive = true;

            Chat.WebSync4.Context.Instance.EnableVideoSend = true;



            // Errors from starting media or from joining end in empty callbacks, so the view stays
            // open with no message.
            Chat.WebSync4.Context.Instance.StartLocalMedia(global::Android.App.Application.Context, Container).Then<object>(ret =>

            {

                return Chat.WebSync4.Context.Instance.JoinAsync();

            }, startEx =>

            {

                return;

            }).Fail(joinEx =>

            {

                return;

            });



        }

    }

}
