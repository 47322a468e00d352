namespace LUMISOFT.MyWellnessPortal
{
    /// <summary>
    /// A chat room the user belongs to (api/View_ChatMember/GetChatRoom).
    /// </summary>
    public class View_ChatMember
    {
        public long ChatRoomID { get; set; }
        /// <summary>
        /// Nullable, so a room may arrive without an external ID.
        /// </summary>
        public long? ExternalID { get; set; }
        public string RoleName { get; set; }
        public long PracticeID { get; set; }
        public string DisplayName { get; set; }
    }
}
