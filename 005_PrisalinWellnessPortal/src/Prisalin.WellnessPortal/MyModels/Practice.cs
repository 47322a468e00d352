namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// Practices Details
    /// </Detail>
    public class Practices
    {
        /// <Detail>
        /// Practice loccation, List of Prisalin.WellnessPortal.MyModels.ProviderToken 
        /// </Detail>
        public System.Collections.Generic.List<Prisalin.WellnessPortal.MyModels.ProviderToken.PracticeLocation> PracticeLocations { get; set; }
        /// <Detail>
        /// Practice Identification
        /// </Detail>
        public string PracticeID { get; set; }
        /// <Detail>
        /// Pratcice Name
        /// </Detail>
        public string PracticeName { get; set; }
        /// <Detail>
        /// Practice TypeID
        /// </Detail>
        public string PracticeTypeID { get; set; }
        /// <Detail>
        /// No of Physition
        /// </Detail>
        public object NumberOfPhycisian { get; set; }
        /// <Detail>
        /// NPI property
        /// </Detail>
        public object NPI { get; set; }
        /// <Detail>
        /// UPN property
        /// </Detail>
        public object UPN { get; set; }
        /// <Detail>
        /// Logo property
        /// </Detail>
        public object Logo { get; set; }
        /// <Detail>
        /// TPINumber property
        /// </Detail>
        public object TPINumber { get; set; }
        /// <Detail>
        /// Employer Identification Number
        /// </Detail>
        public object EIN { get; set; }
        /// <Detail>
        /// Date time of creation of review
        /// </Detail>
        public string CreationDate { get; set; }
        /// <Detail>
        /// Last time update time, string property
        /// </Detail>
        public string LastUpdateDate { get; set; }
        /// <Detail>
        /// User name of last updated by member
        /// </Detail>
        public object LastUpdatedBy { get; set; }
        /// <Detail>
        /// User name of creator of review
        /// </Detail>
        public object CreatedBy { get; set; }
        /// <Detail>
        /// licence Key
        /// </Detail>
        public object LicenceKey { get; set; }
        /// <Detail>
        /// Address Line 1
        /// </Detail>
        public string AddressLine1 { get; set; }
        /// <Detail>
        /// Address Line 2
        /// </Detail>
        public string AddressLine2 { get; set; }
        /// <Detail>
        /// City name string property
        /// </Detail>
        public string City { get; set; }
        /// <Detail>
        /// State string propety
        /// </Detail>
        public object State { get; set; }
        /// <Detail>
        /// Zip Code
        /// </Detail>
        public object Zip { get; set; }
        /// <Detail>
        /// Rcopia practice ID
        /// </Detail>
        public string RcopiaPracticeID { get; set; }
        /// <Detail>
        /// Identification for Application
        /// </Detail>
        public string AppID { get; set; }
    }
}
