/*
 * Holds one practice location as the server's JSON gives it. Newtonsoft maps each key named in a
 * JsonProperty attribute to its property, so renaming a property keeps the mapping, while changing
 * a key string changes it.
 */
using Newtonsoft.Json;

namespace Prisalin.WellnessPortal.MyModels.ProviderToken
{
    public class PracticeLocation
    {
        [JsonProperty("practiceLocationId")]
        public long PracticeLocationId { get; set; }

        [JsonProperty("practiceId")]
        public long PracticeId { get; set; }

        [JsonProperty("locationTypeID")]
        public int LocationTypeID { get; set; }

        [JsonProperty("locationName")]
        public string LocationName { get; set; }

        /// <summary>
        /// These two are nullable, so a missing or null slotDuration or charges stays null instead
        /// of becoming 0.
        /// </summary>
        [JsonProperty("slotDuration")]
        public int? SlotDuration { get; set; }

        [JsonProperty("charges")]
        public decimal? Charges { get; set; }

        [JsonProperty("addressLine1")]
        public string AddressLine1 { get; set; }

        [JsonProperty("addressLine2")]
        public string AddressLine2 { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("zip")]
        public string Zip { get; set; }
    }
}
