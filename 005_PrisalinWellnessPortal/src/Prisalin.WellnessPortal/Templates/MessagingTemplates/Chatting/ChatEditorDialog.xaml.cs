/*
 * A popup page that puts its chat editor in focus each time it appears.
 */
using Rg.Plugins.Popup.Animations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.Templates.MessagingTemplates.Chatting
{
    //This Screen used for Chat Editor Dialog
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatEditorDialog : Rg.Plugins.Popup.Pages.PopupPage
    {
        //Constructor in Chat Editor Dialog
        public ChatEditorDialog()
        {
            // Builds the XAML-defined elements, including ChattingEditor, which must exist before
            // the Appearing handler uses it.
            InitializeComponent();
            // Appearing fires on every display, so focus is requested each time the popup opens.
            this.Appearing += ChatEditorDialog_Appearing;
        }
        void ChatEditorDialog_Appearing(object sender, System.EventArgs e)
        {
            ChattingEditor.SetFocus();
        }
    }
}
