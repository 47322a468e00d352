using Newtonsoft.Json;
using System;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// TokenStatus class
    /// </Detail>
    public class TokenStatus
    {
        /// <Detail>
        /// Successful boolean variable
        /// </Detail>
        [JsonProperty("successful")]
        public bool Successful { get; set; }

        /// <Detail>
        /// Erro of message property
        /// </Detail>
        [JsonProperty("errorMessage")]
        public string ErrorMessage { get; set; }

        /// <Detail>
        /// Response property
        /// </Detail>
        [JsonProperty("response")]
        public OAuthTokenDetail Response { get; set; }
    }

    /// <Detail>
    /// OAuth Token Detail class
    /// </Detail>
    public class OAuthTokenDetail
    {
        /// <Detail>
        /// Access token property
        /// </Detail>
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        /// <Detail>
        /// Token type property
        /// </Detail>
        [JsonProperty("token_type")]
        public object TokenType { get; set; }

        /// <Detail>
        /// Expiration time of token in seconds, int property
        /// </Detail>
        public int expires_in { get; set; }

        /// <Detail>
        /// Identification of token
        /// </Detail>
        public string client_id { get; set; }

        /// <Detail>
        /// Username associated with token property
        /// </Detail>
        [JsonProperty("userName")]
        public string UserName { get; set; }

        /// <Detail>
        /// Identification of token typ string
        /// </Detail>
        [JsonProperty("id")]
        public string Id { get; set; }

        /// <Detail>
        /// ME with data
        /// </Detail>
        public string me { get; set; }

        /// <Detail>
        /// ID2 property
        /// </Detail>
        [JsonProperty("iD2")]
        public long ID2 { get; set; }

        /// <Detail>
        /// Issued string
        /// </Detail>
        [JsonProperty("issued")]
        public object Issued { get; set; }

        /// <Detail>
        /// DateTimeOffset of token
        /// </Detail>
        [JsonProperty("expires")]
        public DateTimeOffset Expires { get; set; }
    }
}
