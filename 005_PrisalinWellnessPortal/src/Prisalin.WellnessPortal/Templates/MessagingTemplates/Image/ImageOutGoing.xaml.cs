/*
 * Shows an outgoing image message in a chat list. Tapping the image pushes a document viewer page
 * with that image's source and its bound message.
 */
using LUMISOFT.MyWellnessPortal;
using Syncfusion.XForms.ProgressBar;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prisalin.WellnessPortal.MyControls;
using FFImageLoading.Forms;

namespace Prisalin.WellnessPortal.Templates.MessagingTemplates.Image
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageOutGoing : ViewCell
    {
        private async void OpenImage_OnTapped(object sender, EventArgs e)
        {
            try
            {
                // A binding context that is not a TeleMessenger leaves reciver null, and null is
                // still passed on.
                var reciver = (sender as View).BindingContext as TeleMessenger;
                // Only a CustomCachedImage sender opens the viewer; other senders do nothing.
                if ((sender as View) is CustomCachedImage detail)
                {
                    var ocPage = new DocumnetViewer(detail.Source, reciver);
                    await Application.Current.MainPage.Navigation.PushAsync(ocPage);
                }
            }
            catch
            {
            }
        }
        public ImageOutGoing()
        {
            // Builds the XAML-defined layout before the cell is used.
            InitializeComponent();
        }
    }
}
