/*
 * Shows a chat room page that lists members from the shared chat view model, keeping only members
 * whose role equals the role given to the constructor. That match counts only in provider or nurse
 * mode.
 */
using LUMISOFT.MyWellnessPortal;
using Prisalin.WellnessPortal.Templates.MessagingTemplates.ChatRoom;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.ListView.XForms;
using Xamarin.Essentials;
using Plugin.Media.Abstractions;
using Plugin.Media;
using LiteDB;
using MvvmHelpers.Commands;

namespace Prisalin.WellnessPortal.MyViews.Chatting
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatingRoom : ContentPage
    {
        public string RoleName { get; set; }

        bool FilterRoomDetails(object obj)
        {
            var user = obj as View_ChatMember;
            if (MyWellness.ActiveUserMode==UserMode.Provider)
            {
                if (user.RoleName == RoleName)
                {
                    return true;
                }
            }
            else  if (MyWellness.ActiveUserMode == UserMode.Nurse)
            {
                if (user.RoleName == RoleName)
                {
                    return true;
                }
            }
            
            // In any other user mode every member is hidden, whatever its role.
            return false;
        }


        public ChatingRoom(string _RoleName)
        {
            InitializeComponent();
            // Set before the filter is attached, because the filter compares against this value.
            RoleName = _RoleName;
            BindingContext = MyWellness.ChatVMStatic;
            ListView.ItemTemplate = new DataTemplate(typeof(ChatProfileCard));
            // If no data source exists yet, no filter is attached and all members stay listed.
            if (ListView.DataSource != null)
            {
                ListView.DataSource.Filter = FilterRoomDetails;
                // Reapplies the new filter to items already loaded.
                ListView.DataSource.RefreshFilter();
            }
        }
    }
}
