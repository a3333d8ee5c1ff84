/*
 * Details of one shipment in a tracking reply. It carries the account and tracking number, the
 * shipper and pickup address, the recipient and delivery address, the zone, service code and
 * reference, the declared and COD values, special instructions, weight and signature code.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Gso.Responses
{
    [DataContract]
    public class ShipmentInfo
    {
        [DataMember]
        public int AccountNumber;

        [DataMember]
        public string TrackingNumber;

        [DataMember]
        public string ShipperCompany;

        [DataMember]
        public string ShipperContact;

        [DataMember]
        public string ShipperPhone;

        [DataMember]
        public string ShipperEmail;

        [DataMember]
        public string PickupAddress1;

        [DataMember]
        public string PickupAddress2;

        [DataMember]
        public string PickupCity;

        [DataMember]
        public string PickupState;

        [DataMember]
        public string PickupZip;

        [DataMember]
        public string ShipToCompany;

        [DataMember]
        public string ShipToAttention;

        [DataMember]
        public string ShipToPhone;

        [DataMember]
        public string ShipToEmail;

        [DataMember]
        public string DeliveryAddress1;

        [DataMember]
        public string DeliveryAddress2;

        [DataMember]
        public string DeliveryCity;

        [DataMember]
        public string DeliveryState;

        [DataMember]
        public string DeliveryZip;

        [DataMember]
        public string DeliveryZone;

        [DataMember]
        public string ServiceCode;

        [DataMember]
        public string ShipmentReference;

        /// <summary>
        /// Money amounts are decimal, so a value such as 12.50 keeps its cents exactly.
        /// </summary>
        [DataMember]
        public decimal DeclaredValue;

        [DataMember]
        public decimal CODValue;

        [DataMember]
        public string SpecialInstructions;

        /// <summary>
        /// Weight is held as a whole number.
        /// </summary>
        [DataMember]
        public int Weight;

        /// <summary>
        /// Numeric here, whereas GsoRatesAndTransitRequest sends SignatureCode as a string.
        /// </summary>
        [DataMember]
        public int SignatureCode;
    }
}
