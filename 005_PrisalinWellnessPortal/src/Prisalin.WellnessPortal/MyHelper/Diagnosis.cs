using Newtonsoft.Json;

namespace Prisalin.WellnessPortal.MyHelper
{
    /// <Detail>
    /// A diagnosis of the symptom checker's reply
    /// </Detail>
    public class Diagnosis
    {
        /// <summary>
        /// The JSON keys of the symptom checker are mapped onto these names. diagnoses_id has no
        /// mapping, so its name matches the key itself.
        /// </summary>
        [JsonProperty("common_diagnoses")]
        public bool CommonDiag { get; set; }
        [JsonProperty("red_flag")]
        public bool RedFlag { get; set; }
        public int diagnoses_id { get; set; }
        [JsonProperty("diagnoses_name")]
        public string DiagnoseName { get; set; }
    }
}
