/*
 * Holds one mailbox message with sender, receiver, folder, flags and practice links. It derives
 * from BaseViewModel so it can raise property-change events.
 */
namespace LUMISOFT.MyWellnessPortal.Model
{
    using System;
    using MvvmHelpers;
   

    /// <summary>
    /// MODEL : MessageMaster
    /// DESCRIPTION : MessageMaster Model
    /// </summary>
    public class MessageMaster: BaseViewModel
    {
        /// <summary>
        /// Backing store for ReceiverName, the only property here whose setter notifies listeners.
        /// </summary>
        private string _ReceiverName;

        public long MessageID {get;set;}
        public Guid MsgID {get;set;}
        public Nullable<int> MessageTypeID {get;set;}
        public Nullable<long> MailBoxUserID {get;set;}
        public Nullable<int> MFolderID {get;set;}
        public Nullable<long> Senderid {get;set;}
        public string SenderName {get;set;}
        public string NameInitial {get;set;}
        public Nullable<long> Receiverid {get;set;}
        /// <summary>
        /// Every assignment raises PropertyChanged for "ReceiverName", even when the value is
        /// unchanged. All other members are auto-properties, so a bound view does not refresh when
        /// they change later.
        /// </summary>
        public string ReceiverName
        {
            get
            {
                return _ReceiverName;
            }
            set
            {
                _ReceiverName = value;
                OnPropertyChanged();
                
            }
        }
        public Nullable<int> ForwardTypeID {get;set;}
        public Nullable<System.DateTime> SentOn {get;set;}
        public string Subject {get;set;}
        public string MsgBody {get;set;}
        /// <summary>
        /// The flag properties are nullable, so null is a third state distinct from false.
        /// </summary>
        public Nullable<bool> IsUnread {get;set;}
        public Nullable<bool> IsJunk {get;set;}
        public Nullable<bool> IsStar {get;set;}
        public Nullable<int> Priority {get;set;}
        public Nullable<long> Refid {get;set;}
        public Nullable<bool> IsDeleted {get;set;}
        public string cc {get;set;}
        public Nullable<long> PracticeID {get;set;}
        public Nullable<long> PracticeLocationID {get;set;}
        public Nullable<long> ProviderID {get;set;}
        public Nullable<System.Guid> AppID { get; set; }
    }
}
