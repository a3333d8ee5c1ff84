/*
 * Data contract for a tracking query that identifies a shipment by account number, tracking
 * number, reference number and ship date.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Gso.Requests
{
    [DataContract]
    public class GsoTrackingRequest
    {
        [DataMember]
        public int AccountNumber;

        [DataMember]
        public string TrackingNumber;

        [DataMember]
        public string ReferenceNumber;

        [DataMember]
        public DateTime ShipDate;
    }
}
