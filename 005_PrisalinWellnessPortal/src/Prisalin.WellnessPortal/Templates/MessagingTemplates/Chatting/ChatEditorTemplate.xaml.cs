/*
 * Shows a chat input that swaps a read-only editor for an editable one on request, and opens a
 * popup editor dialog on tap.
 */
using System;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.Templates.MessagingTemplates.Chatting
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatEditorTemplate : ContentView
    {
        private ChatEditorDialog chatEditorDialog;

        public ChatEditorTemplate()
        {
            InitializeComponent();
        }

        public async Task SetFocus()
        {
            await Task.Run(async () =>
            {
                // The 300 ms wait runs on a background thread, so the visibility and focus changes
                // are sent back to the main thread.
                await Task.Delay(300);
                Device.BeginInvokeOnMainThread(() =>
                {
                    ChatEditor.IsVisible = true;
                    ReadonlyEditor.IsVisible = false;
                    Focus();
                    ChatEditor.Focus();
                });
            });
        }

        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Each tap builds a new dialog that shares this view's binding context, so both edit
            // the same bound data.
            chatEditorDialog = new ChatEditorDialog { BindingContext = BindingContext };
            await Navigation.PushPopupAsync(chatEditorDialog, true);
        }
    }
}
