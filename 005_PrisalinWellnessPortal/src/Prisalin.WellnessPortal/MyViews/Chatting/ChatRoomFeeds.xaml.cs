/*
 * Binds the page to one shared static chat view model, shows messages grouped by calendar day and
 * sorted oldest first, and turns a choice in the popup list into the view model's selected option
 * before closing the popup.
 */
using Prisalin.WellnessPortal.MyViews.Chatting.Selectors;
using Syncfusion.DataSource;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.PopupLayout;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prisalin.WellnessPortal.MyModels;

namespace Prisalin.WellnessPortal.MyViews.Chatting
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatRoomFeeds : ContentPage
    {
        /// <summary>
        /// Takes the first newly selected item as the chosen option, runs the view model's select
        /// handler with a null argument, then closes the popup.
        /// </summary>
        private void SfListView_SelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
            LUMISOFT.MyWellnessPortal.MyWellness.ChatVMStatic.SelectedChatOption
                = e.AddedItems[0] as ChatOption;

            LUMISOFT.MyWellnessPortal.MyWellness.ChatVMStatic.SelectOptionClicked(null);
            popUp.IsOpen = false;
        }
        public ChatRoomFeeds()
        {
            InitializeComponent();

            BindingContext = LUMISOFT.MyWellnessPortal.MyWellness.ChatVMStatic;
            // MoveDownBar is bound explicitly to the same shared view model.
            MoveDownBar.BindingContext = LUMISOFT.MyWellnessPortal.MyWellness.ChatVMStatic;

            this.TitleViewer.Children.Add(new Prisalin.WellnessPortal.Templates.MessagingTemplates.ChatRoom.PatientChatBarProfile());
            listView.DataSource.GroupDescriptors.Add(new GroupDescriptor()
            {
                PropertyName = "Dated",
                KeySelector = (object obj) =>
                {
                    var item = (obj as TeleMessenger);
                    // Using only the date part puts messages from 09:00 and 17:30 on the same day
                    // into one group.
                    return item.Dated.Date;
                }
            });
            // Ascending order on Dated places the oldest messages first.
            listView.DataSource.SortDescriptors.Add(new SortDescriptor()
            {
                PropertyName = "Dated",
                Direction = ListSortDirection.Ascending
            });
        }
    }
}
