/*
 * Data contracts for a shipment request. GsoShipRequest wraps one Shipment together with the
 * account number, extra shipper references, notifications and the requested label type. Shipment
 * carries the tracking number, shipper and pickup details, ship-to and delivery details, dates,
 * service, values, weight, dimensions, signature and reference. Only fields marked DataMember take
 * part in serialization, and all of them are public fields rather than properties.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Gso.Requests
{
    [DataContract]
    public class Shipment
    {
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
        public string PickupAddressType;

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
        public string DeliveryAddressType;

        /// <summary>
        /// ShipDate is a plain DateTime and always holds a value, while DeliveryDate is nullable,
        /// so a shipment may carry no delivery date.
        /// </summary>
        [DataMember]
        public DateTime ShipDate;

        [DataMember]
        public DateTime? DeliveryDate;

        [DataMember]
        public string ServiceCode;

        /// <summary>
        /// The decimal fields are zero when they are not set.
        /// </summary>
        [DataMember]
        public decimal DeclaredValue;

        [DataMember]
        public decimal CODValue;

        [DataMember]
        public string SpecialInstructions;

        [DataMember]
        public decimal Weight;

        [DataMember]
        public Dimensions Dimensions;

        [DataMember]
        public string SignatureCode;

        [DataMember]
        public string ShipmentReference;
    }
    [DataContract]
    public class GsoShipRequest
    {
        /// <summary>
        /// Held as an int, unlike the string account numbers used in the management code, so the
        /// value must be numeric to fit here.
        /// </summary>
        [DataMember]
        public int AccountNumber;

        [DataMember]
        public Shipment Shipment;

        [DataMember]
        public string AddnShipperReference1;

        [DataMember]
        public string AddnShipperReference2;

        [DataMember]
        public Notification[] Notification;

        [DataMember]
        public string ShipmentLabelType;

    }

}
