/*
 * Shows a popup page that loads its XAML layout and starts the animation declared in it as soon as
 * the page is built.
 */
using System;
using System.Threading.Tasks;
using Plugin.AudioRecorder;
using Plugin.SimpleAudioPlayer;
using Rg.Plugins.Popup.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.MyViews.Chatting
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AudioRecorderView : PopupPage
    {   
        public AudioRecorderView()
        {   
            InitializeComponent();
            // animationView is a field set from the XAML by InitializeComponent, so Play must come
            // after that call or the field is still null.
            animationView.Play();
        }

        async void Current_PlaybackEnded(object sender, EventArgs e)
        {   
        }

        private async Task RecordOn()
        {
        }

        private void PlayClick(object sender, EventArgs e)
        {   
        }

        private void StopRecording()
        {
        }

        private async void StopClick(object sender, EventArgs e)
        {
        }        
    }
}
