namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// Providers Profile Class
    /// </Detail>
    public class ProvidersProfile
    {
        /// <Detail>
        /// Provider ID property
        /// </Detail>
        public string Providerid { get; set; }
        /// <Detail>
        /// Image property
        /// </Detail>
        public string Picture { get; set; }
        /// <Detail>
        /// String property
        /// </Detail>
        public string BriefDescription { get; set; }
        /// <Detail>
        /// Detail property
        /// </Detail>
        public string Details { get; set; }
        /// <Detail>
        /// String time of creation date String type
        /// </Detail>
        public string CreationDate { get; set; }
        /// <Detail>
        /// Identification number, str
        /// </Detail>
        public string Userid { get; set; }
        /// <Detail>
        /// Time of last modification
        /// </Detail>
        public string LastModify { get; set; }
        /// <Detail>
        /// Consulation Charges Amount
        /// </Detail>
        public string ConsultationCharges { get; set; }
        /// <Detail>
        /// Profile Of Json Data JsonProperty
        /// </Detail>
        public string ProfileJSON { get; set; }
        /// <Detail>
        /// Picture URL
        /// </Detail>
        public object picurl { get; set; }
        /// <Detail>
        /// Extension of image, like jpg,jpeg,png etc
        /// </Detail>
        public string Ext { get; set; }
        /// <Detail>
        /// Slot detail
        /// </Detail>
        public object SlotDuration { get; set; }
        /// <Detail>
        /// Initial cosultation detail
        /// </Detail>
        public object InitialConsultationSlots { get; set; }
        /// <Detail>
        /// Followup slots
        /// </Detail>
        public object FollowupSlots { get; set; }
    }
}
