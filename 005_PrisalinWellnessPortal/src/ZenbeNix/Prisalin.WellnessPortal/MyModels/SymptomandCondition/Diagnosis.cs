namespace Prisalin.WellnessPortal.MyHelper
{
    /// <Detail>
    /// A diagnosis of the symptom checker's reply
    /// </Detail>
    public class Diagnosis
    {
        public bool CommonDiag { get; set; }
        public bool RedFlag { get; set; }
        public int diagnoses_id { get; set; }
        public string DiagnoseName { get; set; }
    }
}
