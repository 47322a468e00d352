namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// FindADoctor class
    /// </Detail>
    public class FindADoctor
    {
        /// <Detail>
        /// All boolean variable
        /// </Detail>
        public bool All { get; set; }
        /// <Detail>
        /// Speciality string
        /// </Detail>
        public string Speciality { get; set; }
        /// <Detail>
        /// ClinincalInterest string
        /// </Detail>
        public string ClinincalInterest { get; set; }
        /// <Detail>
        /// Gender string
        /// </Detail>
        public string Gender { get; set; }
        /// <Detail>
        /// Name string
        /// </Detail>
        public string Name { get; set; }
    }
}
