/*
 * Moves a consult request through numbered notification types sent over the chat service. The
 * nurse's three-step wizard sends type 1 (Pending). A provider's chosen time turns it into type 2
 * (Scheduled), and starting it gives type 3 (In Progress). Cancel or End set type 4, while Join
 * keeps the type. Each step changes the Notification object it was handed and sends that same
 * instance. The patient list, the selected provider, the practice location, the chat service and
 * the HTTP client are all read from MyWellness statics, so those must be set before any command or
 * load runs.
 */
using LUMISOFT.MyWellnessPortal;
using MvvmHelpers;
using Prisalin.WellnessPortal.MyModels;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZenbeNix.ViewModels
{
    /// <summary>
    /// The nursing-home screens' state: the consult notifications of the practice (through the chat hub), the
    /// providers online in the practice's group, and the call in progress. Created by the App before MyWellness.
    /// </summary>
    public class NursingViewModel : BaseViewModel
    {
        public NursingViewModel()
        {
            // Command parameters arrive as object; anything that is not a Notification becomes
            // null, which ScheduleConsult and StartConsult treat as nothing to do.
            SendNotificationCommand = new Command<object>(async notification => await ScheduleConsult(notification as Notification));
            StartConfNotificationCommand = new Command<object>(async notification => await StartConsult(notification as Notification));
            // All three call buttons share Answer; the message text alone decides whether the
            // notification's type changes.
            JoinCommand = new Command(async () => await Answer("Join"));
            CancelCallCommand = new Command(async () => await Answer("Cancel"));
            EndCommand = new Command(async () => await Answer("End"));
            SelectedPatientCommand = new Command<object>(SelectPatient);
            SelectedProviderCommand = new Command<object>(SelectProvider);
            NextCommand = new Command(async () => await Next());
        }

        public bool IsConsultInProgress { get; set; }
        /// <summary>
        /// In this class only StartConsult sets it; Answer does nothing while it is null.
        /// </summary>
        public Notification ActiveNotification { get; set; }

        bool _IsLoading, _IsOpenTimePicker;
        public bool IsLoading { get => _IsLoading; set { _IsLoading = value; OnPropertyChanged(nameof(IsLoading)); } }
        public bool IsOpenTimePicker { get => _IsOpenTimePicker; set { _IsOpenTimePicker = value; OnPropertyChanged(nameof(IsOpenTimePicker)); } }

        /// <summary>
        /// Bound to the time picker; ScheduleConsult reads it as three items joined into "h:m x"
        /// and parsed.
        /// </summary>
        object _SelectedTime;
        public object SelectedTime { get => _SelectedTime; set { _SelectedTime = value; OnPropertyChanged(nameof(SelectedTime)); } }

        public ObservableCollection<Notification> Notifications { get; } = new ObservableCollection<Notification>();
        /// <summary>
        /// Filled by LoadOnlineDoctors with one entry per provider.
        /// </summary>
        public ObservableCollection<ChatGroupMember> OnlineChatGroupMember { get; } = new ObservableCollection<ChatGroupMember>();

        public ICommand SendNotificationCommand { get; }
        public ICommand StartConfNotificationCommand { get; }
        public ICommand JoinCommand { get; }
        public ICommand CancelCallCommand { get; }
        public ICommand EndCommand { get; }
        public ICommand SelectedPatientCommand { get; }
        public ICommand SelectedProviderCommand { get; }
        public ICommand NextCommand { get; }

        // ---- the nurse's request wizard: patient, provider, send ----
        int _SelectedIndex;
        bool _IsPatientSelected, _IsProviderSelected, _IsRequestSent;
        ProviderPatientList _SelectedPatient;
        ChatGroupMember _SelectedProvider;
        /// <summary>
        /// Step 0 picks the patient, 1 the provider, 2 sends; the setter also raises WizardLabel so
        /// the button text follows the step.
        /// </summary>
        public int SelectedIndex { get => _SelectedIndex; set { _SelectedIndex = value; OnPropertyChanged(nameof(SelectedIndex)); OnPropertyChanged(nameof(WizardLabel)); } }
        public string WizardLabel => SelectedIndex < 2 ? "Next" : "Send Request";
        public bool IsPatientSelected { get => _IsPatientSelected; set { _IsPatientSelected = value; OnPropertyChanged(nameof(IsPatientSelected)); OnPropertyChanged(nameof(SelectedPatientStyle)); } }
        public FontAttributes SelectedPatientStyle => IsPatientSelected ? FontAttributes.Bold : FontAttributes.None;
        public bool IsProviderSelected { get => _IsProviderSelected; set { _IsProviderSelected = value; OnPropertyChanged(nameof(IsProviderSelected)); } }
        public bool IsRequestSent { get => _IsRequestSent; set { _IsRequestSent = value; OnPropertyChanged(nameof(IsRequestSent)); } }
        public ProviderPatientList SelectedPatient { get => _SelectedPatient; set { _SelectedPatient = value; OnPropertyChanged(nameof(SelectedPatient)); } }
        public ChatGroupMember SelectedProvider { get => _SelectedProvider; set { _SelectedProvider = value; OnPropertyChanged(nameof(SelectedProvider)); } }

        void SelectPatient(object args)
        {
            // Only a Syncfusion ListView tap whose item is a ProviderPatientList counts; any other
            // argument, null included, is ignored.
            if (!((args as Syncfusion.ListView.XForms.ItemTappedEventArgs)?.ItemData is ProviderPatientList patient))
                return;
            // The selection is kept on the items of the shared list: every patient but the tapped
            // one (compared by reference) is cleared.
            foreach (var other in MyWellness.VMProviderStatic.ProvidersPatientList)
                other.IsSelected = other == patient;
            SelectedPatient = patient;
            IsPatientSelected = true;
        }

        void SelectProvider(object args)
        {
            if (!((args as Syncfusion.ListView.XForms.ItemTappedEventArgs)?.ItemData is ChatGroupMember member))
                return;
            foreach (var other in OnlineChatGroupMember)
                other.IsSelected = other == member;
            SelectedProvider = member;
            IsProviderSelected = true;
        }

        /// <summary>Next: patient → provider → send the request to that provider through the hub.</summary>
        async Task Next()
        {
            // && binds tighter than ||, so this reads: on step 0 without a patient, or on step 1
            // without a provider. Step 2 needs no check, since steps 0 and 1 already required
            // both.
            if (SelectedIndex == 0 && !IsPatientSelected || SelectedIndex == 1 && !IsProviderSelected)
            {
                await Application.Current.MainPage.DisplayAlert(MyWellness.AppName, SelectedIndex == 0 ? "Please select a patient" : "Please select a provider", "OK");
                return;
            }
            if (SelectedIndex < 2)
            {
                SelectedIndex++;
                return;
            }
            // RequestBy takes the ProviderId of VMProviderStatic's SelectedProvider, while the
            // notification's ProviderId is the provider picked in step 1.
            var nurse = MyWellness.VMProviderStatic.SelectedProvider;
            var location = MyWellness.VMProviderStatic.ActivePracticeLocation;
            // With no active practice location, the location id falls back to 0 and the practice
            // name to null; PracticeId follows the user mode.
            await MyWellness.VMPracticeUserStatic.ChatService.SendNotificationAsync(new Notification
            {
                Type = 1,
                Message = "Request",
                RequestStatus = "Pending",
                SendTime = DateTime.Now,
                PatientId = SelectedPatient.PatientDemographicsID,
                PatientName = SelectedPatient.PatientFullName,
                ProviderId = SelectedProvider.ProviderID,
                ProviderName = SelectedProvider.UserName,
                PracticeId = PracticeId,
                PracticeLocationId = location?.PracticeLocationId ?? 0,
                PracticeName = location?.LocationName,
                RequestBy = nurse.ProviderId
            });
            // The request is marked sent before the alert, and the page is popped only after the
            // alert is dismissed.
            IsRequestSent = true;
            await Application.Current.MainPage.DisplayAlert(MyWellness.AppName, "Your request has been sent to " + SelectedProvider.UserName, "OK");
            await Application.Current.MainPage.Navigation.PopAsync();
        }

        // ---- the call ----

        /// <summary>The provider starts a scheduled consult: the requesting nurse is called into a new meeting.</summary>
        async Task StartConsult(Notification notification)
        {
            if (notification == null)
                return;
            // Each start writes a new Guid into ExtensionData, so a consult that is started again
            // carries a different value.
            notification.Type = 3;
            notification.RequestStatus = "In Progress";
            notification.Message = "Calling";
            notification.ExtensionData = Guid.NewGuid().ToString();
            // Set before sending, so the Join, Cancel and End buttons act on this instance even if
            // the send fails.
            ActiveNotification = notification;
            await MyWellness.VMPracticeUserStatic.ChatService.SendNotificationAsync(notification);
        }

        /// <summary>Join, Cancel or End of the active call: both sides act on it when it comes back from the hub.</summary>
        async Task Answer(string message)
        {
            var call = ActiveNotification;
            if (call == null)
                return;
            call.Message = message;
            // Only Cancel and End move the call to type 4; Join resends the current type (3 after
            // StartConsult) with the message "Join".
            if (message != "Join")
                call.Type = 4;
            await MyWellness.VMPracticeUserStatic.ChatService.SendNotificationAsync(call);
        }

        static bool IsNurse => MyWellness.ActiveUserMode == UserMode.Nurse;

        /// <summary>The practice whose hub group this user joins: the nurse's chosen location's, else the provider's.</summary>
        static long PracticeId => IsNurse ? MyWellness.VMProviderStatic.ActivePracticeLocation?.PracticeId ?? 0 : MyWellness.VMProviderStatic.SelectedProvider?.PracticeId ?? 0;

        /// <summary>
        /// GroupName is PracticeId as text (42 gives "42"), the same value LoadOnlineDoctors
        /// queries with. A nurse joins with ProviderID 0, which LoadOnlineDoctors filters out, so
        /// only providers are listed online. SelectedProvider supplies the user name in both modes.
        /// </summary>
        public async Task JoingGroup()
        {
            var provider = MyWellness.VMProviderStatic.SelectedProvider;
            await MyWellness.VMPracticeUserStatic.ChatService.JoinChannelAsync(new ChatGroupMember
            {
                GroupName = PracticeId.ToString(),
                PracticeID = PracticeId,
                ProviderID = IsNurse ? 0 : provider.ProviderId,
                UserName = provider.FirstName + " " + provider.LastName,
                UserID = MyWellness._ProviderAuthTokenDetail.Id,
                ConnectionDateTime = DateTime.Now
            });
        }

        public async Task LoadNotifications()
        {
            IsLoading = true;
            // A nurse gets every notification of the practice, for example "PracticeID=42"; a
            // provider gets only those addressed to its ProviderID.
            var filter = IsNurse ? "PracticeID=" + PracticeId : "ProviderID=" + MyWellness.VMProviderStatic.SelectedProvider.ProviderId;
            var notifications = await Get<Notification>("/api/Notifications?" + filter);
            // A failed request leaves the shown list as it was; only a successful reply replaces
            // it.
            if (notifications != null)
            {
                Notifications.Clear();
                foreach (var notification in notifications)
                    Notifications.Add(notification);
            }
            IsLoading = false;
        }

        public async Task LoadOnlineDoctors()
        {
            var members = await Get<ChatGroupMember>("/api/ChatGroupMembers?GroupName=" + PracticeId);
            if (members == null)
                return;
            OnlineChatGroupMember.Clear();
            // Members with ProviderID 0 are dropped, and several connections of one provider
            // collapse to the first one returned: rows for providers 5, 5, 0 and 7 give 5 and 7.
            foreach (var member in members.Where(m => m.ProviderID != 0).GroupBy(m => m.ProviderID).Select(g => g.First()))
                OnlineChatGroupMember.Add(member);
        }

        /// <summary>
        /// Clears the provider marks here; the patients' marks on the shared list stay until
        /// SelectPatient sets them again.
        /// </summary>
        public void Resetwizard()
        {
            foreach (var member in OnlineChatGroupMember)
                member.IsSelected = false;
            SelectedIndex = 0;
            SelectedPatient = null;
            SelectedProvider = null;
            IsPatientSelected = IsProviderSelected = IsRequestSent = false;
        }

        /// <summary>The provider gives a pending request a time: it becomes a scheduled consult for the practice.</summary>
        async Task ScheduleConsult(Notification notification)
        {
            // The picker is closed first, even when there is no notification to schedule.
            IsOpenTimePicker = false;
            if (notification == null)
                return;
            // The parsed time of day is put on today's date: 10, 30 and PM give today at 22:30,
            // even if that time has passed. If SelectedTime is not a three-item list or does not
            // parse, SendTime keeps its old value and the notification is still scheduled.
            if (SelectedTime is IList time && time.Count == 3 &&
                DateTime.TryParse($"{time[0]}:{time[1]} {time[2]}", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var at))
                notification.SendTime = DateTime.Today.Add(at.TimeOfDay);
            notification.Type = 2;
            notification.RequestStatus = "Scheduled";
            await MyWellness.VMPracticeUserStatic.ChatService.SendNotificationAsync(notification);
            // Reloads so the list shows the status as the server now holds it.
            await LoadNotifications();
        }

        /// <summary>
        /// Gives null for a null or unsuccessful response, which the loaders treat as keeping what
        /// is shown; a body that is not a JSON list throws.
        /// </summary>
        static async Task<List<T>> Get<T>(string uri)
        {
            var response = await MyWellness.apiClient.GetAsync(uri);
            if (response == null || !response.IsSuccessStatusCode)
                return null;
            return JsonConvert.DeserializeObject<List<T>>(await response.Content.ReadAsStringAsync());
        }
    }
}
