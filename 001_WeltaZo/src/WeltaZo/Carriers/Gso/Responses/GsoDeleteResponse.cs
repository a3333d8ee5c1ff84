/*
 * Reply to a GSO delete call, with status and authentication codes, request and response
 * timestamps, an error count and error details. The timestamps are stored as raw strings and
 * parsed on every read, so reading one that was missing from the reply throws instead of returning
 * a default.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Gso.Responses
{
    [DataContract]
    public class GsoDeleteResponse
    {
        [DataMember]
        public int StatusCode;

        [DataMember]
        public string StatusDescription;

        [DataMember]
        public int AuthenticationResultCode;

        [DataMember(Name = "RequestDateTime")]
        private string requestDateTime;
        public DateTime RequestDateTime
        {
            get { return DateTime.Parse(requestDateTime); }
            set { requestDateTime = value.ToString("o"); }
        }

        [DataMember(Name = "ResponseDateTime")]
        private string responseDateTime;
        public DateTime ResponseDateTime
        {
            get { return DateTime.Parse(responseDateTime); }
            set { responseDateTime = value.ToString("o"); }
        }

        [DataMember]
        public int ErrorCount;

        [DataMember]
        public Error[] ErrorDetail;
    }
}
