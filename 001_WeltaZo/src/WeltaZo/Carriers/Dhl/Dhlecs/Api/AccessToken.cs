/*
 * Holds the reply from the carrier's auth endpoint, mapping its snake_case JSON fields onto
 * properties through the DataContract member names.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Dhl.Dhlecs.Api {
  [DataContract]
  internal class AccessToken {
    [DataMember(Name = "access_token")] public string Access_Token { get; set; }
    [DataMember(Name = "token_type")] public string Token_Type { get; set; }
    [DataMember(Name = "expires_in")] public int Expires_In { get; set; }
    [DataMember(Name = "client_id")] public string Client_Id { get; set; }
  }
}
