namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// Symptom Education class
    /// </Detail>
    public class SymptonEducation
    {
        /// <Detail>
        /// DisplayName
        /// </Detail>
        public string DisplayName { get; set; }
        /// <Detail>
        /// PictureURL property
        /// </Detail>
        public string PictureURL { get; set; }
    }
}
