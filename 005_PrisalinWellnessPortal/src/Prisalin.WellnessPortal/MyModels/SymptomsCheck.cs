namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// Symptom Check class
    /// </Detail>
    public class SymptomsCheck
    {
        /// <Detail>
        /// dob property
        /// </Detail>
        public string dob { get; set; }
        /// <Detail>
        /// sex property
        /// </Detail>
        public string sex { get; set; }
        /// <Detail>
        /// pregnant property
        /// </Detail>
        public string pregnant { get; set; }
        /// <Detail>
        /// region property
        /// </Detail>
        public string region { get; set; }
        /// <Detail>
        /// conditions property
        /// </Detail>
        public string conditions { get; set; }
        /// <Detail>
        /// specialities property
        /// </Detail>
        public string specialties { get; set; }
        /// <Detail>
        /// question1 value
        /// </Detail>
        public int q1 { get; set; }
        /// <Detail>
        /// question2 value
        /// </Detail>
        public int q2 { get; set; }
        /// <Detail>
        /// question3 value
        /// </Detail>
        public int q3 { get; set; }
        /// <Detail>
        /// question4 value
        /// </Detail>
        public int q4 { get; set; }
        /// <Detail>
        /// question5 value
        /// </Detail>
        public int q5 { get; set; }
        /// <Detail>
        /// question6 value
        /// </Detail>
        public int q6 { get; set; }
        /// <Detail>
        /// question7 value
        /// </Detail>
        public int q7 { get; set; }
        /// <Detail>
        /// dx
        /// </Detail>
        public string dx { get; set; }
    }
}
