/*
 * Reply to a GSO tracking call. It holds the status and errors, the matched shipments as
 * ShipmentInfo entries, the shipper references, the Delivery record, dated TransitNotes and the
 * charges. The request and response timestamps are raw strings parsed on every read, and they
 * throw if missing.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Gso.Responses
{
    [DataContract]
    public class GsoTrackingResponse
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

        /// <summary>
        /// Matched shipments. The field stays null when the reply omits it, so check for null
        /// before iterating.
        /// </summary>
        [DataMember]
        public ShipmentInfo[] ShipmentsInfo;

        [DataMember]
        public string AddnShipperReference1;


        [DataMember]
        public string AddnShipperReference2;

        [DataMember]
        public Delivery Delivery;

        [DataMember]
        public TransitNote[] TransitNotes;

        [DataMember]
        public ShipmentCharges ShipmentCharges;
    }
}
