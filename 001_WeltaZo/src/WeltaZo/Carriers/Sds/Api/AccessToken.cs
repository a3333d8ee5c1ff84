/*
 * Data contract for the OAuth token response, binding the JSON keys access_token, expires_in and
 * token_type to properties.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Sds.Api
{
    [DataContract]
    internal class AccessToken
    {
        [DataMember(Name = "access_token")]
        public string Access_Token { get; set; }

        [DataMember(Name = "expires_in")]
        public int Expires_In { get; set; }

        [DataMember(Name = "token_type")]
        public string Token_Type { get; set; }
    }
}
