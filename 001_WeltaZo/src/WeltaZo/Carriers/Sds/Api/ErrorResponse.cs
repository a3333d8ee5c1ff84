/*
 * Data contract that wraps the Error object found under the JSON error key.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Sds.Api
{
    [DataContract]
    internal class ErrorResponse
    {
        [DataMember(Name = "error")]
        public Error Error { get; set; }
    }
}
