/*
 * Chat list cell for an incoming video message; a tap on its view either opens the video in a
 * player page or, when no path comes back for it, starts a download for that message.
 */
using Prisalin.WellnessPortal.MyControls;
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prisalin.WellnessPortal.MyHelper;
using Prisalin.WellnessPortal.Extensions;
using Newtonsoft.Json;
using Prisalin.WellnessPortal.MyViewModels;
using ZenbeNix;

namespace Prisalin.WellnessPortal.Templates.MessagingTemplates.Video
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VideoDataIncoming : ViewCell
    {
        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // The tapped view's binding context is the message this cell shows.
            var context = (sender as View).BindingContext;
            TeleMessenger msg = context as TeleMessenger;
            // Messages without a document extension ignore the tap.
            if (msg.DocumentExtension != null)
            {
                var ext = JsonConvert.DeserializeObject<DataExtension>(msg.DocumentExtension);
                var ResourcePath = Utilities.LoadFile(msg, false);
                // An empty path from LoadFile sends the tap to the download branch instead of the
                // player.
                if (ResourcePath != string.Empty)
                {
                    App.Current.MainPage.Navigation.PushAsync(new ChatVideoPlayer(ResourcePath));
                }
                else
                {
                    DownloadHelper helper = new DownloadHelper(msg);
                    helper.DownloadFile();
                }
            }
        }
        public VideoDataIncoming()
        {
            InitializeComponent();
        }
    }
}
