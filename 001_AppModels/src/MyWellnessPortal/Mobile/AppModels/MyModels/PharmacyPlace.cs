using Newtonsoft.Json;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <summary>
    /// This Entity Model is part of the application Portal.
    /// </summary>
    public class PharmacyPlace
    {
        
        /// <summary>
        /// Wire keys are fixed by JsonProperty, so the C# names can change freely.
        /// </summary>
        [JsonProperty("html_attributions")]
        public object[] HtmlAttributions { get; set; }

        [JsonProperty("result")]
        public Results Result { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }
}
