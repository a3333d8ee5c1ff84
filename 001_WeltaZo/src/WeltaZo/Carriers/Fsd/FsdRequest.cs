/*
 * Declares JSON data contracts for request and rate payloads. Each class keeps a private field
 * behind a [DataMember] property, and because no Name is given, the lowercase property name is the
 * JSON member name. Renaming a property therefore changes the wire format. Rate nests Service,
 * CurrencyAmount and a list of ChargeDetail, so a rate reply deserializes into a tree of these
 * objects. Vendor departs from plain storage: its vcid reads Constants.VendorId on every access
 * and discards what is assigned.
 */
namespace WeltaZo.Carriers.Fsd
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    ////////////////////////////////////////////////////////////////////////////////
    // Contains element 'visibilityReleases'
    // 
    [DataContract]
    internal class VisibilityReleases
    {
        /// <summary>
        /// A 64-bit number rather than a date type, so it is written to JSON as a plain integer;
        /// its unit is whatever the caller puts in.
        /// </summary>
        long releaseTimestamp_field;
        /// <summary>
        /// The display flags default to false, and data members emit default values, so an object
        /// built without setting them sends every flag as false rather than leaving it out.
        /// </summary>
        bool showShipperDisplayName_field;
        bool showShipperDisplayImage_field;
        bool showShipmentDisplayName_field;
        bool showShipmentDisplayImage_field;
        bool showPickupLocation_field;

        /// <summary>
        /// DataMember with no Name, so the JSON key is exactly releaseTimestamp; the same holds for
        /// every property in this file.
        /// </summary>
        [DataMember]
        public long releaseTimestamp
        {
            get
            {
                return this.releaseTimestamp_field;
            }
            set
            {
                this.releaseTimestamp_field = value;
            }
        }

        [DataMember]
        public bool showShipperDisplayName
        {
            get
            {
                return this.showShipperDisplayName_field;
            }
            set
            {
                this.showShipperDisplayName_field = value;
            }
        }

        [DataMember]
        public bool showShipperDisplayImage
        {
            get
            {
                return this.showShipperDisplayImage_field;
            }
            set
            {
                this.showShipperDisplayImage_field = value;
            }
        }

        [DataMember]
        public bool showShipmentDisplayName
        {
            get
            {
                return this.showShipmentDisplayName_field;
            }
            set
            {
                this.showShipmentDisplayName_field = value;
            }
        }

        [DataMember]
        public bool showShipmentDisplayImage
        {
            get
            {
                return this.showShipmentDisplayImage_field;
            }
            set
            {
                this.showShipmentDisplayImage_field = value;
            }
        }

        [DataMember]
        public bool showPickupLocation
        {
            get
            {
                return this.showPickupLocation_field;
            }
            set
            {
                this.showPickupLocation_field = value;
            }
        }
    }

    ////////////////////////////////////////////////////////////////////////////////
    // Contains element 'vendor'
    // 
    [DataContract]
    internal class Vendor
    {
        /// <summary>
        /// The getter returns the static Constants.VendorId each time, so a serialized Vendor
        /// always carries the configured id. The empty setter exists because the serializer needs a
        /// setter on a data member property, and any value read back is dropped.
        /// </summary>
        [DataMember]
        public string vcid
        {
            get { return Constants.VendorId; }
            set { }
        }
    }

    ////////////////////////////////////////////////////////////////////////////////
    // Contains element 'declaredValue'
    // 
    [DataContract]
    internal class DeclaredValue
    {
        string currency_field;
        /// <summary>
        /// An int, so only whole amounts fit here, unlike CurrencyAmount.amount, which is decimal;
        /// a fractional value must be converted before it is assigned.
        /// </summary>
        int amount_field;

        [DataMember]
        public string currency
        {
            get
            {
                return this.currency_field;
            }
            set
            {
                this.currency_field = value;
            }
        }

        [DataMember]
        public int amount
        {
            get
            {
                return this.amount_field;
            }
            set
            {
                this.amount_field = value;
            }
        }
    }


    /// <summary>
    /// Weight as a number plus a free-text unit; nothing here checks that units holds a recognised
    /// value or that it agrees with value.
    /// </summary>
    [DataContract]
    internal class PackageWeight
    {
        string units_field;
        /// <summary>
        /// Decimal, so fractional weights such as 2.5 pass through unrounded.
        /// </summary>
        decimal value_field;

        [DataMember]
        public string units
        {
            get { return this.units_field; }
            set { this.units_field = value; }
        }

        [DataMember]
        public decimal value
        {
            get { return this.value_field; }
            set { this.value_field = value; }
        }
    }

    ////////////////////////////////////////////////////////////////////////////////
    // Contains element 'shipmentReferences'
    // 
    [DataContract]
    internal class ShipmentReferences
    {
        /// <summary>
        /// Every reference is an optional string; unset ones are sent as null members rather than
        /// omitted.
        /// </summary>
        string poNumber_field;
        string deptNumber_field;
        string rmaNumber_field;
        string invoiceNumber_field;
        string url_field;
        string other_field;

        [DataMember]
        public string poNumber
        {
            get
            {
                return this.poNumber_field;
            }
            set
            {
                this.poNumber_field = value;
            }
        }

        [DataMember]
        public string deptNumber
        {
            get
            {
                return this.deptNumber_field;
            }
            set
            {
                this.deptNumber_field = value;
            }
        }

        [DataMember]
        public string rmaNumber
        {
            get
            {
                return this.rmaNumber_field;
            }
            set
            {
                this.rmaNumber_field = value;
            }
        }

        [DataMember]
        public string invoiceNumber
        {
            get
            {
                return this.invoiceNumber_field;
            }
            set
            {
                this.invoiceNumber_field = value;
            }
        }

        [DataMember]
        public string url
        {
            get
            {
                return this.url_field;
            }
            set
            {
                this.url_field = value;
            }
        }

        [DataMember]
        public string other
        {
            get
            {
                return this.other_field;
            }
            set
            {
                this.other_field = value;
            }
        }
    }

    ////////////////////////////////////////////////////////////////////////////////
    // Contains element 'currencyAmount'
    // 
    [DataContract]
    internal class CurrencyAmount
    {
        string currencyCode_field;
        /// <summary>
        /// Decimal keeps cent amounts such as 12.34 exact on deserialization, where a double could
        /// drift.
        /// </summary>
        decimal amount_field;

        [DataMember]
        public string currencyCode
        {
            get { return this.currencyCode_field; }
            set { this.currencyCode_field = value; }
        }

        [DataMember]
        public decimal amount
        {
            get { return this.amount_field; }
            set { this.amount_field = value; }
        }
    }

    ////////////////////////////////////////////////////////////////////////////////
    // Contains element 'chargeDetails'
    // 
    [DataContract]
    internal class ChargeDetail
    {
        string name_field;
        /// <summary>
        /// Null when the JSON has no currencyAmount member, so reading its amount needs a null
        /// check first.
        /// </summary>
        CurrencyAmount currencyAmount_field;

        [DataMember]
        public string name
        {
            get { return this.name_field; }
            set { this.name_field = value; }
        }

        [DataMember]
        public CurrencyAmount currencyAmount
        {
            get { return this.currencyAmount_field; }
            set { this.currencyAmount_field = value; }
        }
    }

    ////////////////////////////////////////////////////////////////////////////////
    // Contains element 'rates'
    // 
    [DataContract]
    internal class Rate
    {
        /// <summary>
        /// Service is serialized through its own contract; it is null when the reply omits it.
        /// </summary>
        Service service_field;
        /// <summary>
        /// Pickup and delivery estimates stay as the strings received; nothing here parses them
        /// into dates, so any format handling is left to the reader.
        /// </summary>
        string estPickupTime_field;
        string estDeliveryTime_field;
        /// <summary>
        /// Held apart from chargeDetails; nothing here checks that the detail amounts add up to
        /// this total.
        /// </summary>
        CurrencyAmount chargeAmount_field;
        /// <summary>
        /// Null, not an empty list, when the reply has no chargeDetails, since no initializer
        /// creates one.
        /// </summary>
        List<ChargeDetail> chargeDetails_field;

        [DataMember]
        public Service service
        {
            get { return this.service_field; }
            set { this.service_field = value; }
        }

        [DataMember]
        public string estPickupTime
        {
            get { return this.estPickupTime_field; }
            set { this.estPickupTime_field = value; }
        }

        [DataMember]
        public string estDeliveryTime
        {
            get { return this.estDeliveryTime_field; }
            set { this.estDeliveryTime_field = value; }
        }

        [DataMember]
        public CurrencyAmount chargeAmount
        {
            get { return this.chargeAmount_field; }
            set { this.chargeAmount_field = value; }
        }

        [DataMember]
        public List<ChargeDetail> chargeDetails
        {
            get { return this.chargeDetails_field; }
            set { this.chargeDetails_field = value; }
        }
    }
}
