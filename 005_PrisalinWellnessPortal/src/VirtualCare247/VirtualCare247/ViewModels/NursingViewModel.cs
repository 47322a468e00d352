using LUMISOFT.MyWellnessPortal;
using MvvmHelpers;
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
            SendNotificationCommand = new Command<object>(async notification => await ScheduleConsult(notification as Notification));
        }

        public bool IsConsultInProgress { get; set; }
        public Notification ActiveNotification { get; set; }

        bool _IsLoading, _IsOpenTimePicker;
        public bool IsLoading { get => _IsLoading; set { _IsLoading = value; OnPropertyChanged(nameof(IsLoading)); } }
        public bool IsOpenTimePicker { get => _IsOpenTimePicker; set { _IsOpenTimePicker = value; OnPropertyChanged(nameof(IsOpenTimePicker)); } }

        object _SelectedTime;
        public object SelectedTime { get => _SelectedTime; set { _SelectedTime = value; OnPropertyChanged(nameof(SelectedTime)); } }

        public ObservableCollection<Notification> Notifications { get; } = new ObservableCollection<Notification>();
        public ObservableCollection<ChatGroupMember> OnlineChatGroupMember { get; } = new ObservableCollection<ChatGroupMember>();

        public ICommand SendNotificationCommand { get; }

        static bool IsNurse => MyWellness.ActiveUserMode == UserMode.Nurse;

        /// <summary>The practice whose hub group this user joins: the nurse's chosen location's, else the provider's.</summary>
        static long PracticeId => IsNurse ? MyWellness.VMProviderStatic.ActivePracticeLocation?.PracticeId ?? 0 : MyWellness.VMProviderStatic.SelectedProvider?.PracticeId ?? 0;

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
            var filter = IsNurse ? "PracticeID=" + PracticeId : "ProviderID=" + MyWellness.VMProviderStatic.SelectedProvider.ProviderId;
            var notifications = await Get<Notification>("/api/Notifications?" + filter);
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
            foreach (var member in members.Where(m => m.ProviderID != 0).GroupBy(m => m.ProviderID).Select(g => g.First()))
                OnlineChatGroupMember.Add(member);
        }

        public void Resetwizard()
        {
            foreach (var member in OnlineChatGroupMember)
                member.IsSelected = false;
        }

        /// <summary>The provider gives a pending request a time: it becomes a scheduled consult for the practice.</summary>
        async Task ScheduleConsult(Notification notification)
        {
            IsOpenTimePicker = false;
            if (notification == null)
                return;
            if (SelectedTime is IList time && time.Count == 3 &&
                DateTime.TryParse($"{time[0]}:{time[1]} {time[2]}", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var at))
                notification.SendTime = DateTime.Today.Add(at.TimeOfDay);
            notification.Type = 2;
            notification.RequestStatus = "Scheduled";
            await MyWellness.VMPracticeUserStatic.ChatService.SendNotificationAsync(notification);
            await LoadNotifications();
        }

        static async Task<List<T>> Get<T>(string uri)
        {
            var response = await MyWellness.apiClient.GetAsync(uri);
            if (response == null || !response.IsSuccessStatusCode)
                return null;
            return JsonConvert.DeserializeObject<List<T>>(await response.Content.ReadAsStringAsync());
        }
    }
}
