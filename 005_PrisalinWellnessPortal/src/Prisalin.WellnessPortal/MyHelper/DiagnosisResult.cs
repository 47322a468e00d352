/*
 * JSON shapes of the symptom checker's diagnose reply: the root holds a checklist, which holds the
 * diagnoses list and a triage URL.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Prisalin.WellnessPortal.MyHelper
{
    /// <Detail>
    /// Reply of the symptom checker's diagnose call
    /// </Detail>
    public class DiagnosisResult
    {
        [JsonProperty("diagnoses_checklist")]
        public DiagnosisChecklist DiagnosisChecklist { get; set; }
    }

    public class DiagnosisChecklist
    {
        [JsonProperty("diagnoses")]
        public List<Diagnosis> Diagnosis { get; set; }
        [JsonProperty("triage_api_url")]
        public string TriageApiUrl { get; set; }
    }
}
