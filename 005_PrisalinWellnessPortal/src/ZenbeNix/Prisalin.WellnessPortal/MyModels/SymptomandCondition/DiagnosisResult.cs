using System.Collections.Generic;

namespace Prisalin.WellnessPortal.MyHelper
{
    /// <Detail>
    /// Reply of the symptom checker's diagnose call
    /// </Detail>
    public class DiagnosisResult
    {
        public DiagnosisChecklist DiagnosisChecklist { get; set; }
    }

    public class DiagnosisChecklist
    {
        public List<Diagnosis> Diagnosis { get; set; }
        public string TriageApiUrl { get; set; }
    }
}
