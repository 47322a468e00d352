namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// A provider found by api/View_FindProvider/FindADoctor
    /// </Detail>
    public class ProviderInfo
    {
        /// <summary>
        /// Settable members with no defaults or checks; ProviderID stays 0 and the strings stay
        /// null until set.
        /// </summary>
        public long ProviderID { get; set; }
        public string ProviderFullName { get; set; }
        public string NameInitials { get; set; }
        public string PracticeName { get; set; }
    }
}
