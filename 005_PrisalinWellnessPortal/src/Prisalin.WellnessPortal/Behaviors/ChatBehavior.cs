/*
 * Listens for "Refresh" messages only while the page is shown: it subscribes on Appearing and
 * unsubscribes on Disappearing and on detach. A "Reply" message pushes the chat editor popup,
 * bound to the shared chat view model.
 */
using System;
using LUMISOFT.MyWellnessPortal;
using Prisalin.WellnessPortal.Templates.MessagingTemplates.Chatting;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Behaviors
{
    /// <summary>
    /// The chat page's part of the swipe options: "Reply" opens the editor dialog (it shows the message replied to).
    /// Listens while the page is shown.
    /// </summary>
    public class ChatBehavior : Behavior<ContentPage>
    {
        ContentPage page;

        protected override void OnAttachedTo(ContentPage bindable)
        {
            base.OnAttachedTo(bindable);
            page = bindable;
            page.Appearing += Page_Appearing;
            page.Disappearing += Page_Disappearing;
        }

        protected override void OnDetachingFrom(ContentPage bindable)
        {
            page.Appearing -= Page_Appearing;
            page.Disappearing -= Page_Disappearing;
            // Detaching while the page is still shown would otherwise leave the subscription
            // alive.
            MessagingCenter.Unsubscribe<string>(this, "Refresh");
            base.OnDetachingFrom(bindable);
        }

        void Page_Appearing(object sender, EventArgs e)
        {
            // MessagingCenter allows the same subscriber to subscribe twice, so unsubscribing
            // first keeps a second Appearing from making the handler run twice.
            MessagingCenter.Unsubscribe<string>(this, "Refresh");
            MessagingCenter.Subscribe<string>(this, "Refresh", OnRefresh);
        }

        void Page_Disappearing(object sender, EventArgs e)
        {
            MessagingCenter.Unsubscribe<string>(this, "Refresh");
        }

        void OnRefresh(string sender)
        {
            // Every other message ("RefreshList", "Copy" and so on) is ignored here; the popup is
            // pushed on the main thread.
            if (sender == "Reply")
                Device.BeginInvokeOnMainThread(async () =>
                    await page.Navigation.PushPopupAsync(new ChatEditorDialog { BindingContext = MyWellness.ChatVMStatic }, true));
        }
    }
}
