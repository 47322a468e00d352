/*
 * Hosts the main dashboard for a nurse or provider. It builds a side menu that depends on the
 * user's role, loads the starting view, and responds to events from the shared chat service. The
 * constructor fills the menu before binding it. It then moves the chat-service handlers from any
 * earlier dashboard instance to this one, using a static field. The notification handler runs the
 * call flow: "Calling" opens an incoming-call popup, "Join" opens the conference room, and
 * "Cancel" or "End" stop the ringtone and close the popup. Notifications are reloaded after every
 * message. The first time the page appears it joins the group and loads its data, and each menu
 * tap closes the drawer before acting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FFImageLoading.Transformations;
using LUMISOFT.MyWellnessPortal;
using LUMISOFT.MyWellnessPortal.My_Templates.My_Mis;
using Prisalin.WellnessPortal.MyControls;
using Prisalin.WellnessPortal.MyControls.Visual;
using Prisalin.WellnessPortal.MyViews.Chatting;
using Prisalin.WellnessPortal.Video_Conference;
using ElvoTra.EventHandlers;
using Microsoft.AppCenter.Crashes;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.SimpleAudioPlayer;
using Rg.Plugins.Popup.Services;
using VirtualCare247.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prisalin.WellnessPortal.MyModels;

namespace VirtualCare247.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NursingHomeDashboard : ContentPage
    {
        /// <summary>
        /// Holds the dashboard whose handlers are currently attached to the shared chat service, so
        /// a new instance can detach them before attaching its own and events are not handled by
        /// older pages.
        /// </summary>
        private static NursingHomeDashboard subscribedDashboard;

        public NursingHomeDashboard()
        {
            InitializeComponent();
            // Runs before the ItemsSource assignment, so options is already filled when it is
            // bound; a plain List raises no change notifications.
            ProcessUserSettings();
            OptionList.ItemTapped += OptionList_ItemTapped;
            OptionList.ItemsSource = options;
            this.BindingContext = MyWellness.VMProviderStatic;
            // On the first construction this is null, so only the attach step runs.
            if (subscribedDashboard != null)
            {
                MyWellness.VMPracticeUserStatic.ChatService.OnReConnected -= subscribedDashboard.ChatService_OnReConnected;
                MyWellness.VMPracticeUserStatic.ChatService.OnEnteredOrExited -= subscribedDashboard.ChatService_OnEnteredOrExited;
                MyWellness.VMPracticeUserStatic.ChatService.OnRecieveNotification -= subscribedDashboard.ChatService_OnRecieveNotification;
            }
            subscribedDashboard = this;
            MyWellness.VMPracticeUserStatic.ChatService.OnReConnected += ChatService_OnReConnected;
            MyWellness.VMPracticeUserStatic.ChatService.OnEnteredOrExited += ChatService_OnEnteredOrExited;
            MyWellness.VMPracticeUserStatic.ChatService.OnRecieveNotification += ChatService_OnRecieveNotification;
        }

        /// <summary>
        /// Work is sent to the main thread because it pushes popups and pages.
        /// </summary>
        private void ChatService_OnRecieveNotification(object sender, NotificationArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // The non-short-circuit & evaluates all three operands, including the provider
                    // lookup, even when the message is not "Calling". Example: "Calling", no
                    // consult in progress and RequestBy equal to the logged-in provider's id shows
                    // the popup.
                    if (e.Notifications.Message == "Calling" & !ZenbeNix.App.NursingViewModelStatic.IsConsultInProgress & e.Notifications.RequestBy == MyWellness._ProviderAuthTokenDetail.Provider.ProviderId)
                    {
                        // Stored so later Cancel, End and Join messages can be matched against
                        // this sender.
                        ZenbeNix.App.NursingViewModelStatic.ActiveNotification = e.Notifications;
                        await PopupNavigation.Instance.PushAsync(new VirtualCall(), true);
                    }
                    else if (e.Notifications.Message == "Cancel" || e.Notifications.Message == "End")
                    {
                        try
                        {
                            // The popup and ringtone are cleared only when the cancel or end comes
                            // from the same requester. A null ActiveNotification throws here into
                            // the inner catch, which then skips the IsConsultInProgress reset.
                            if (ZenbeNix.App.NursingViewModelStatic.ActiveNotification.RequestBy == e.Notifications.RequestBy)
                            {
                                if (CrossSimpleAudioPlayer.Current.IsPlaying)
                                {
                                    CrossSimpleAudioPlayer.Current.Stop();
                                }
                                if (PopupNavigation.Instance.PopupStack.Any())
                                {
                                    await PopupNavigation.Instance.PopAsync();
                                }
                            }
                            // For "End", the main stack is popped only when the conference room is
                            // its top page, so other pages are left in place.
                            if (e.Notifications.Message == "End" && ZenbeNix.App.NursingViewModelStatic.ActiveNotification.RequestBy == e.Notifications.RequestBy && Application.Current.MainPage.Navigation.NavigationStack.LastOrDefault() is PatientConferenceRoom)
                            {
                                await Application.Current.MainPage.Navigation.PopAsync();
                            }
                            // Reset on both Cancel and End whatever the sender, letting the next
                            // "Calling" open a popup again.
                            ZenbeNix.App.NursingViewModelStatic.IsConsultInProgress = false;
                        }
                        catch (Exception ex)
                        {
                            Crashes.TrackError(ex);
                        }
                    }
                    else if (e.Notifications.Message == "Join")
                    {
                        // There is no null check on ActiveNotification here, so a Join with no
                        // prior call throws into the outer catch and is logged.
                        if (ZenbeNix.App.NursingViewModelStatic.ActiveNotification.RequestBy == e.Notifications.RequestBy)
                        {
                            if (CrossSimpleAudioPlayer.Current.IsPlaying)
                            {
                                CrossSimpleAudioPlayer.Current.Stop();
                            }
                            if (PopupNavigation.Instance.PopupStack.Any())
                            {
                                await PopupNavigation.Instance.PopAsync();
                            }
                            // Opens the conference room with the notification's extension data and
                            // provider name, after the ringtone and popup are cleared.
                            await Application.Current.MainPage.Navigation.PushAsync(new PatientConferenceRoom(e.Notifications.ExtensionData, e.Notifications.ProviderName, ZenbeNix.App.NursingViewModelStatic));
                        }
                    }
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                }
                // This call sits outside the try, so it runs after every notification even when
                // handling failed, and its own exceptions are not caught by that catch.
                await ZenbeNix.App.NursingViewModelStatic.LoadNotifications();
            });
        }

        /// <summary>
        /// Any presence change refreshes the list of online doctors.
        /// </summary>
        private void ChatService_OnEnteredOrExited(object sender, GroupListMessageEventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await ZenbeNix.App.NursingViewModelStatic.LoadOnlineDoctors();
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                }
            });
        }

        /// <summary>
        /// Rejoins the group once the chat connection is restored; failures are logged.
        /// </summary>
        private async void ChatService_OnReConnected(object sender, SingleMessageEventArgs e)
        {
            try
            {
                await ZenbeNix.App.NursingViewModelStatic.JoingGroup();
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }

        }

        /// <summary>
        /// Starts false and becomes true only after all three loads succeed, so later appearances
        /// skip them. If any load fails, it stays false and the next appearance retries all three.
        /// </summary>
        public bool IsFirstTime { get; set; }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                if (!IsFirstTime)
                {
                    // The three calls start together; WhenAll faults if any of them fails, and
                    // that failure is logged below.
                    await Task.WhenAll(ZenbeNix.App.NursingViewModelStatic.JoingGroup(), ZenbeNix.App.NursingViewModelStatic.LoadNotifications(), ZenbeNix.App.NursingViewModelStatic.LoadOnlineDoctors());
                    IsFirstTime = true;
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }
        private void OpenMenuTapped(object sender, EventArgs e)
        {
            navigationDrawer.ToggleDrawer();
        }


        /// <summary>
        /// Chooses the starting content and the menu entries by ActiveUserMode. Any other mode
        /// leaves both empty. The HUD is dismissed in every case.
        /// </summary>
        private void ProcessUserSettings()
        {
            if (MyWellness.ActiveUserMode == UserMode.Nurse)
            {
                NavigationContatiner.Content = new ScheduleConsult();

                options.Add(new MenuOption() { MenuImage = "\ue7f5", Name = "My Basic Profile" });
                options.Add(new MenuOption() { MenuImage = "\ue7fc", Name = "Request Virtual Visit" });
                options.Add(new MenuOption() { MenuImage = "\ue7f4", Name = "Prisalin Wellness Portal" });
                options.Add(new MenuOption() { MenuImage = "\ue756", Name = "Virtual Visit Reports" });
                options.Add(new MenuOption() { MenuImage = "\ue811", Name = "Tele Messenger" });
                options.Add(new MenuOption() { MenuImage = "\ue80b", Name = "Logout" });

            }
            else if (MyWellness.ActiveUserMode == UserMode.Provider)
            {
                NavigationContatiner.Content = new ProviderVirtualVisits();
                options.Add(new MenuOption() { MenuImage = "\ue7f5", Name = "My Basic Profile" });
                options.Add(new MenuOption() { MenuImage = "\ue7f4", Name = "Prisalin Wellness Portal" });
                options.Add(new MenuOption() { MenuImage = "\ue756", Name = "Business Center" });
                options.Add(new MenuOption() { MenuImage = "\ue811", Name = "Tele Messenger" });
                options.Add(new MenuOption() { MenuImage = "\ue80b", Name = "Logout" });
            }
            Plugin.Hud.CrossHud.Current.Dismiss();
        }
        List<MenuOption> options = new List<MenuOption>();

        /// <summary>
        /// Dispatches on the entry's Name, so the names added in ProcessUserSettings must match
        /// these case labels exactly. A tap with no item data is ignored.
        /// </summary>
        async void OptionList_ItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            if (null == e.ItemData) return;
            string option = (e.ItemData as MenuOption).Name;


            switch (option)
            {
                case "Logout":
                    // Every branch closes the drawer before navigating.
                    navigationDrawer.ToggleDrawer();
                    if (MyWellness.ActiveUserMode == UserMode.Nurse) // the nurse's practice-location list stands between
                        await Application.Current.MainPage.Navigation.PopAsync();
                    // Logout pops two pages for every role, plus one more first for a nurse.
                    await Application.Current.MainPage.Navigation.PopAsync();
                    await Application.Current.MainPage.Navigation.PopAsync();
                    break;
                case "Request Virtual Visit":
                    navigationDrawer.ToggleDrawer();
                    await Application.Current.MainPage.Navigation.PushAsync(new ControlContainer(new RequestVirtualVisit(), "Virtual Visit Request"));
                    break;
                case "Prisalin Wellness Portal":
                    navigationDrawer.ToggleDrawer();
                    await Application.Current.MainPage.Navigation.PushAsync(new ControlContainer(new CtrlProviderPatientList(), "My Patients"));
                    break;
                case "My Basic Profile":
                    navigationDrawer.ToggleDrawer();
                    // Only loads the profile through the view model; no page is pushed here.
                    await MyWellness.VMProviderStatic.LoadProviderProfile();
                    break;
                case "Business Center":
                // Both entries open the same placeholder template, titled with the tapped name.
                case "Virtual Visit Reports":
                    navigationDrawer.ToggleDrawer();
                    await Application.Current.MainPage.Navigation.PushAsync(new ControlContainer(new EmptyTemplate() { Title = option }, option));
                    break;
                case "Tele Messenger":
                    navigationDrawer.ToggleDrawer();
                    if (MyWellness.ActiveUserMode == UserMode.Nurse)
                    {
                        // A nurse's chat room is keyed by the active practice location's practice
                        // id and opened with "PROVIDER".
                        MyWellness.ChatVMStatic.LoadChatRoom(MyWellness.VMProviderStatic.ActivePracticeLocation.PracticeId);
                        await Application.Current.MainPage.Navigation.PushAsync(new ChatingRoom("PROVIDER"));
                    }
                    else if (MyWellness.ActiveUserMode == UserMode.Provider)
                    {
                        // A provider uses the selected provider's PracticeId.Value, which throws
                        // if that nullable has no value.
                        MyWellness.ChatVMStatic.LoadChatRoom(MyWellness.VMProviderStatic.SelectedProvider.PracticeId.Value);
                        await Application.Current.MainPage.Navigation.PushAsync(new ChatingRoom("PATIENT"));
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
