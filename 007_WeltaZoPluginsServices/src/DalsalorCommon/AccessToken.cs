/*
 * Holds the reply of the OAuth sign-in call, mapped from its snake_case JSON names.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;

namespace WeltaZo.Plugins.Services.DalsalorCommon
{
    internal class AccessToken
    {
        [JsonProperty("access_token")]
        public string Access_Token { get; set; }

        [JsonProperty("token_type")]
        public string Token_Type { get; set; }

        /// <summary>
        /// Lifetime in seconds; AuthenticationManager adds it to the current time to get the
        /// expiry.
        /// </summary>
        [JsonProperty("expires_in")]
        public int Expires_In { get; set; }

        [JsonProperty("client_id")]
        public string Client_Id { get; set; }
    }
}
