using Newtonsoft.Json;
using System.Collections.Generic;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// Provider Education Detail class
    /// </Detail>
    public class ProviderEducationDetail
    {
        /// <Detail>
        /// Member constructor
        /// </Detail>
        public ProviderEducationDetail()
        {
            // Starts with empty arrays so code can iterate without a null check when the JSON
            // omits the key. If the key is present with a null value, Json.NET replaces the array
            // with null.
            this.BoardCertification = new BoardCertification[0];
            // Json.NET assigns a new array instead of filling this one. Education gets no default,
            // so it stays null when that key is missing.
            HospitalsAffiliations = new HospitalsAffiliation[0];
        }
        /// <Detail>
        /// Education Details
        /// </Detail>
        [JsonProperty("Education")]
        public Dictionary<string, Education> Education { get; set; }
        /// <Detail>
        /// Professional Statement about provider
        /// </Detail>
        [JsonProperty("ProfessionalStatement")]
        public string ProfessionalStatement { get; set; }
        /// <Detail>
        /// Board Certification detail
        /// </Detail>
        [JsonProperty("BoardCertification")]
        public BoardCertification[] BoardCertification { get; set; }
        /// <Detail>
        /// Hospital Affiliations detail
        /// </Detail>
        [JsonProperty("HospitalsAffiliations")]
        public HospitalsAffiliation[] HospitalsAffiliations { get; set; }
    }

    /// <Detail>
    /// Board Certification class
    /// </Detail>
    public class BoardCertification
    {
        /// <Detail>
        /// Institute name strin
        /// </Detail>
        [JsonProperty("institutionName")]
        public string InstitutionName { get; set; }

        /// <Detail>
        /// Hask key string
        /// </Detail>
        [JsonProperty("$$hashKey")]
        public string HashKey { get; set; }
    }

    /// <Detail>
    /// Education class
    /// </Detail>
    public class Education
    {
        /// <Detail>
        /// Institution Name
        /// </Detail>
        [JsonProperty("institutionName")]
        public string InstitutionName { get; set; }

        /// <Detail>
        /// Degree string
        /// </Detail>
        [JsonProperty("degree")]
        public string Degree { get; set; }

        /// <Detail>
        /// Year Graduated property
        /// </Detail>
        [JsonProperty("yearGraduated")]
        public long YearGraduated { get; set; }
    }

    /// <Detail>
    /// Hospital Affiliation class
    /// </Detail>
    public class HospitalsAffiliation
    {
        /// <Detail>
        /// Hospital Name property
        /// </Detail>
        [JsonProperty("hospitalName")]
        public string HospitalName { get; set; }
    }
}
