/*
 * Envelope for a provider login reply: a success flag, an error, and a payload that extends the
 * OAuth token detail with the provider and its practice locations.
 */
using LUMISOFT.MyWellnessPortal.Model;
using Newtonsoft.Json;

namespace Prisalin.WellnessPortal.MyModels.ProviderToken
{
    public class ProviderToken
    {
        [JsonProperty("successful")]
        public bool Successful { get; set; }

        /// <summary>
        /// Typed object so that any JSON error shape deserializes.
        /// </summary>
        [JsonProperty("errorMessage")]
        public object ErrorMessage { get; set; }

        [JsonProperty("response")]
        public ProviderAuthTokenDetail ProviderAuthTokenDetail { get; set; }
    }

    public class ProviderAuthTokenDetail : OAuthTokenDetail
    {
        [JsonProperty("provider")]
        public Provider Provider { get; set; }

        [JsonProperty("practiceLocations")]
        public PracticeLocation[] PracticeLocations { get; set; }
    }
}
