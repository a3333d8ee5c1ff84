/*
 * Reply to a rates-and-transit query. It holds the status and errors, the origin and destination
 * ZIPs with their cities, the delivery zone, and an array of DeliveryServiceType entries, each
 * with its own charges and delivery estimate.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Gso.Responses
{
    [DataContract]
    public class GsoRatesAndTransitResponse
    {
        [DataMember]
        public int StatusCode;

        [DataMember]
        public string StatusDescription;

        [DataMember]
        public int AuthenticationResultCode;

        [DataMember(Name = "RequestDateTime")]
        private string requestDateTime;
        /// <summary>
        /// Parsed from the raw string on every read. A missing value throws ArgumentNullException
        /// and a malformed one throws FormatException.
        /// </summary>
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

        [DataMember]
        public string OriginZip;

        [DataMember]
        public string OriginCity;

        [DataMember]
        public string DestinationZip;

        [DataMember]
        public string DestinationCity;

        [DataMember]
        public string DeliveryZone;

        [DataMember]
        public DeliveryServiceType[] DeliveryServiceTypes;
    }
}
