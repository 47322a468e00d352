/*
 * Popup for an incoming virtual consult call that loops a ringing sound and runs a calling
 * animation, and sets the shared nursing view model's consult flag while it is on screen.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Animations;
using ZenbeNix;
using Xamarin.Essentials;
using Plugin.SimpleAudioPlayer;
using Rg.Plugins.Popup.Pages;

namespace VirtualCare247.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VirtualCall : PopupPage
    {
		protected override void OnAppearing()
        {
            base.OnAppearing();
            App.NursingViewModelStatic.IsConsultInProgress = true;
            // Audio already started in the constructor is not restarted when the page appears.
            if (!player.IsPlaying)
                player.Play();
        }
		protected override void OnDisappearing()
        {
            base.OnDisappearing();
            App.NursingViewModelStatic.IsConsultInProgress = false;
            // Stopping ends the looped sound when the popup closes.
            player.Stop();
        }
        ISimpleAudioPlayer player = CrossSimpleAudioPlayer.Current;
        public VirtualCall()
        {
            InitializeComponent();
            BindingContext = App.NursingViewModelStatic;
            CallingAnimationView.Play();
            player.Load("DoctorCall.mp3");
            // Looping keeps the sound going until OnDisappearing stops it.
            player.Loop = true;
            player.Play();
        }
    }
}
