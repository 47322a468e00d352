/*
 * Shows an outgoing video message as a chat list cell. Tapping it either opens the video in a
 * player page or, when no file path comes back, starts a download through a helper built from the
 * tapped message.
 */
using System;
using Prisalin.WellnessPortal.Extensions;
using Prisalin.WellnessPortal.MyHelper;
using Prisalin.WellnessPortal.MyViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prisalin.WellnessPortal.MyControls;
using Newtonsoft.Json;


namespace Prisalin.WellnessPortal.Templates.MessagingTemplates.Video
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VideoDataOutGoing : ViewCell
    {
        public VideoDataOutGoing()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            TeleMessenger chatMessage = this.BindingContext as TeleMessenger;
        }

        async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // The message comes from the tapped view's binding context, which the cell receives
            // from its bound item.
            var message = (sender as View).BindingContext as TeleMessenger;
            // A message without extension data ignores the tap.
            if (message.DocumentExtension != null)
            {
                var DataExtension = JsonConvert.DeserializeObject<DataExtension>(message.DocumentExtension);
                var filepath = message.LoadFile(false);
                // An empty path sends control to the download branch instead of the player.
                if (filepath != string.Empty)
                {
                   await Application.Current.MainPage.Navigation.PushAsync(new ChatVideoPlayer(filepath));
                }
                else
                {
                    var _helper = new DownloadHelper(message);
                    _helper.DownloadFile();
                }
            }
        }
    }
}
