/*
 * Popup page that binds to the app's shared nursing view model, starts a calling animation and
 * plays a looping ringing sound as soon as it is constructed.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VirtualCare247.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PhoneDialoger : PopupPage
    {
        /// <summary>
        /// The player is taken from the plugin's static Current property when the page is created.
        /// </summary>
        Plugin.SimpleAudioPlayer.ISimpleAudioPlayer player = Plugin.SimpleAudioPlayer.CrossSimpleAudioPlayer.Current;

        public PhoneDialoger()
        {
            InitializeComponent();
            this.BindingContext = ZenbeNix.App.NursingViewModelStatic;
            CallingAnimationView.Play();
            player.Load("PhoneRinging.mp3");
            // Loop is set before Play so the ringtone repeats from its first pass.
            player.Loop = true;
            player.Play();
        }
    }
}
