namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// Provider Profile class
    /// </Detail>
    public class ProviderProfile
    {
        /// <Detail>
        /// Provider Id
        /// </Detail>
        public int Providerid { get; set; }
        /// <Detail>
        /// Profile Picture
        /// </Detail>
        public object Picture { get; set; }
        /// <Detail>
        /// Description about provider
        /// </Detail>
        public object BriefDescription { get; set; }
        /// <Detail>
        /// Detail about provider
        /// </Detail>
        public string Details { get; set; }
        /// <Detail>
        /// Time of account creation
        /// </Detail>
        public object CreationDate { get; set; }
        /// <Detail>
        /// Identification Number
        /// </Detail>
        public object Userid { get; set; }
        /// <Detail>
        /// Most Recent update in the time of modification
        /// </Detail>
        public object LastModify { get; set; }
        /// <Detail>
        /// Fee for consultation
        /// </Detail>
        public object ConsultationCharges { get; set; }
        /// <Detail>
        /// JSON model of a provider
        /// </Detail>
        public string ProfileJSON { get; set; }
        /// <Detail>
        /// Picture URL
        /// </Detail>
        public object picurl { get; set; }
        /// <Detail>
        /// File extensino type like jpeg, png etc
        /// </Detail>
        public string Ext { get; set; }
        /// <Detail>
        /// Provider slot duration in min
        /// </Detail>
        public object SlotDuration { get; set; }
        /// <Detail>
        /// Initial consulation duration in minutes
        /// </Detail>
        public object InitialConsultationSlots { get; set; }
        /// <Detail>
        /// followup duration in minutes
        /// </Detail>
        public object FollowupSlots { get; set; }
    }
}
