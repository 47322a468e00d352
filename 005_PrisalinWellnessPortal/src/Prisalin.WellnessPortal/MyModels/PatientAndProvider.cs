namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// PatientAndProvider class
    /// </Detail>
    public class PatientAndProvider
    {
        /// <Detail>
        /// PatientProviderID property
        /// </Detail>
        public string PatientProviderID { get; set; }
        /// <Detail>
        /// PatientDemographicsID property
        /// </Detail>
        public int PatientDemographicsID { get; set; }
        /// <Detail>
        /// ProviderID property
        /// </Detail>
        public int ProviderID { get; set; }
        /// <Detail>
        /// IsLiked property
        /// </Detail>
        public bool? IsLiked { get; set; }
        /// <Detail>
        /// IsPrimaryProvider property
        /// </Detail>
        public bool? IsPrimaryProvider { get; set; }
        /// <Detail>
        /// IsCareTeamMember property
        /// </Detail>
        public object IsCareTeamMember { get; set; }
        /// <Detail>
        /// HasConsulted property
        /// </Detail>
        public bool? HasConsulted { get; set; }
        /// <Detail>
        /// dateTime string of modification
        /// </Detail>
        public string DateOfModify { get; set; }
        /// <Detail>
        /// date time of creation
        /// </Detail>
        public string CreationDate { get; set; }
        /// <Detail>
        /// identification of Application
        /// </Detail>
        public string AppID { get; set; }
    }
}
