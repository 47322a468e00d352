using System;
using LUMISOFT.MyWellnessPortal;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Behaviors
{
    /// <summary>
    /// The chat feed's list: a swiped message becomes the one the options (reply, copy, delete) act on; "RefreshList"
    /// redraws the cells (a deleted message takes the deleted cell); "Reply"/"Copy" close the swipe; "MoveDown" hides the
    /// move-down button.
    /// </summary>
    public class ChatMessageListViewBehavior : Behavior<SfListView>
    {
        SfListView listView;

        protected override void OnAttachedTo(SfListView bindable)
        {
            base.OnAttachedTo(bindable);
            listView = bindable;
            listView.SwipeEnded += ListView_SwipeEnded;
            // Subscribed for the whole time the behaviour is attached, not only while the page is
            // shown.
            MessagingCenter.Subscribe<string>(this, "Refresh", OnRefresh);
        }

        protected override void OnDetachingFrom(SfListView bindable)
        {
            listView.SwipeEnded -= ListView_SwipeEnded;
            MessagingCenter.Unsubscribe<string>(this, "Refresh");
            base.OnDetachingFrom(bindable);
        }

        void ListView_SwipeEnded(object sender, SwipeEndedEventArgs e)
        {
            // An item that is not a TeleMessenger clears the selection to null.
            MyWellness.ChatVMStatic.SelectedChatModel = e.ItemData as TeleMessenger;
        }

        void OnRefresh(string sender)
        {
            // All reactions touch the list or bound state, so they run on the main thread. Unknown
            // message values are ignored.
            Device.BeginInvokeOnMainThread(() =>
            {
                switch (sender)
                {
                    case "RefreshList":
                        listView.RefreshView();
                        break;
                    case "Reply":
                    case "Copy":
                        listView.ResetSwipe(true);
                        break;
                    case "MoveDown":
                        MyWellness.ChatVMStatic.CanScoll = true;
                        MyWellness.ChatVMStatic.IsAlertShown = false;
                        break;
                }
            });
        }
    }
}
