/*
 * One error entry from a GSO reply: an error code and its description.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Gso.Responses
{
    [DataContract]
    public class Error
    {
        [DataMember]
        public string ErrorCode;

        [DataMember]
        public string ErrorDescription;
    }
}
