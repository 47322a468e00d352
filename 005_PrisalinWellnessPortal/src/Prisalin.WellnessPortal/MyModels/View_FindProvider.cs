using MvvmHelpers;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// View_FindProvider class
    /// </Detail>
    public class View_FindProvider : BaseViewModel
    {
        /// <Detail>
        /// View_FindProvider full name 
        /// </Detail>
        public string ProviderFullName { get; set; }
        /// <Detail>
        /// Name in initials
        /// </Detail>
        public string NameInitials { get; set; }
        /// <Detail>
        /// Last Name property
        /// </Detail>
        public string LastName { get; set; }
        /// <Detail>
        /// Providers Degree property
        /// </Detail>
        public string DegreeDetails { get; set; }
        /// <Detail>
        /// Frist name property
        /// </Detail>
        public string FirstName { get; set; }
        /// <Detail>
        /// Gender Code property
        /// </Detail>
        public string GenderCode { get; set; }
        /// <Detail>
        /// Provider ID property
        /// </Detail>
        public long ProviderID { get; set; }
        /// <Detail>
        /// ClinicalInterest property
        /// </Detail>
        public string ClinicalInterest { get; set; }
        /// <Detail>
        /// Speciality property
        /// </Detail>
        public string SpecialityName { get; set; }
        /// <Detail>
        /// Practice name property
        /// </Detail>
        public string PracticeName { get; set; }
        /// <Detail>
        /// Get and set Picture URL
        /// </Detail>
        public string PictureUrl { get; internal set; }
    }
}
