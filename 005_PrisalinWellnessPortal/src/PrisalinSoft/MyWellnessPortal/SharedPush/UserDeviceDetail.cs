namespace PrisalinSoft.MyWellnessPortal.SharedPush
{
    /// <summary>
    /// The user's device, registered with the portal for push notifications (api/UserDeviceDetails).
    /// </summary>
    public class UserDeviceDetail
    {
        /// <summary>
        /// A 64-bit value, so ids beyond the int range fit.
        /// </summary>
        public long ExternalID { get; set; }
    }
}
