namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// Query Result Details class
    /// </Detail>
    public class QueryResultDetails
    {
        /// <Detail>
        /// Age group property
        /// </Detail>
        public string age_group { get; set; }
        /// <Detail>
        /// Gender property
        /// </Detail>
        public string gender { get; set; }
        /// <Detail>
        /// pregnancy property
        /// </Detail>
        public string pregnancy { get; set; }
        /// <Detail>
        /// region property
        /// </Detail>
        public string region { get; set; }
        /// <Detail>
        /// speciality property
        /// </Detail>
        public string specialty_type { get; set; }
        /// <Detail>
        /// query entered property
        /// </Detail>
        public string query_entered { get; set; }
        /// <Detail>
        /// sorting property
        /// </Detail>
        public string sorting { get; set; }
        /// <Detail>
        /// total results property
        /// </Detail>
        public string total_results_returned { get; set; }
    }
}
