/*
 * Data contract for a GSO rates-and-transit query. It carries the account, origin and destination
 * ZIPs, ship date, delivery window, integer weight, a PackageDimension, declared value, COD flag
 * and signature code. Each public field becomes a JSON key with the same name.
 */
using System.Runtime.Serialization;
using System;
namespace WeltaZo.Carriers.Gso.Requests
{
    [DataContract]
    public class GsoRatesAndTransitRequest
    {
        [DataMember]
        public int AccountNumber;

        [DataMember]
        public string OriginZip;

        [DataMember]
        public string DestinationZip;

        [DataMember]
        public DateTime ShipDate;

        [DataMember]
        public string DeliveryTimeWindow;

        [DataMember]
        public int PackageWeight;

        [DataMember]
        public PackageDimension PackageDimension;

        [DataMember]
        public decimal DeclaredValue;

        [DataMember]
        public bool CODValue;

        [DataMember]
        public string SignatureCode;
    }
}
