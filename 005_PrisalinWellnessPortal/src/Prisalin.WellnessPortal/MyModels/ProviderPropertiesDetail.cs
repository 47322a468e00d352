namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// Provider Properties Detail class
    /// </Detail>
    public class ProviderPropertiesDetail
    {
        /// <Detail>
        /// Patient Demogrphics ID
        /// </Detail>
        public long PatientDemographicsID { get; set; }
        /// <Detail>
        /// Provider Id
        /// </Detail>
        public long ProviderID { get; set; }
        /// <Detail>
        /// operation for doing something with provider
        /// </Detail>
        public string operation { get; set; }
    }
}
