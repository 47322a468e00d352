namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// Provider Educations class
    /// </Detail>
    public class ProviderEducations
    {
        /// <Detail>
        /// Education ID
        /// </Detail>
        public long EducationID { get; set; }
        /// <Detail>
        /// School name where provider study
        /// </Detail>
        public string SchoolName { get; set; }
        /// <Detail>
        /// Degree of education
        /// </Detail>
        public string Degree { get; set; }
        /// <Detail>
        /// Passed year string
        /// </Detail>
        public string PassedYear { get; set; }
    }
}
