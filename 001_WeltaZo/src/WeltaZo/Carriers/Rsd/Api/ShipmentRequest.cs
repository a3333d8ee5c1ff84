/*
 * Data contracts for a shipment request and the pieces it is built from: items, addresses,
 * contacts, pickup and delivery locations, a delivery window and option flags. ShipmentRequest
 * nests these into one object graph whose keys are fixed by each DataMember Name, so renaming a
 * property is harmless but changing a Name changes the wire key. Item, the two location types,
 * DeliverBetween and Options are also used by EstimateRequest or ShipmentResponse in the same
 * namespace, so a change here alters those payloads too.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Rsd.Api
{
    /// <summary>
    /// One line of goods; a request carries a list of these, and the same type is read back in a
    /// shipment response.
    /// </summary>
    [DataContract]
    public class Item
    {
        private string _description;

        [DataMember(Name = "description")]
        public string Description
        {
            get => _description;
            set => _description = value;
        }

        private string _referenceId;

        [DataMember(Name = "reference_id")]
        public string ReferenceId
        {
            get => _referenceId;
            set => _referenceId = value;
        }

        /// <summary>
        /// Length, width, height, weight and value are plain doubles with no unit or range check
        /// here, so whatever the caller sets, zero or negative included, is sent as is.
        /// </summary>
        private double _length;

        [DataMember(Name = "length")]
        public double Length
        {
            get => _length;
            set => _length = value;
        }

        private double _width;

        [DataMember(Name = "width")]
        public double Width
        {
            get => _width;
            set => _width = value;
        }

        private double _height;

        [DataMember(Name = "height")]
        public double Height
        {
            get => _height;
            set => _height = value;
        }

        private double _weight;

        [DataMember(Name = "weight")]
        public double Weight
        {
            get => _weight;
            set => _weight = value;
        }

        private double _value;

        [DataMember(Name = "value")]
        public double Value
        {
            get => _value;
            set => _value = value;
        }

        /// <summary>
        /// An int, unlike the other numeric members, so a fractional quantity cannot be expressed.
        /// </summary>
        private int _quantity;

        [DataMember(Name = "quantity")]
        public int Quantity
        {
            get => _quantity;
            set => _quantity = value;
        }
    }

    /// <summary>
    /// Postal address shared by both location types; every member is a string, the coordinates
    /// included.
    /// </summary>
    [DataContract]
    public class Address
    {
        private string _name;

        [DataMember(Name = "name")]
        public string Name
        {
            get => _name;
            set => _name = value;
        }

        private string _storeNumber;

        [DataMember(Name = "store_number")]
        public string StoreNumber
        {
            get => _storeNumber;
            set => _storeNumber = value;
        }

        private string _street1;

        [DataMember(Name = "street1")]
        public string Street1
        {
            get => _street1;
            set => _street1 = value;
        }

        private string _street2;

        [DataMember(Name = "street2")]
        public string Street2
        {
            get => _street2;
            set => _street2 = value;
        }

        private string _city;

        [DataMember(Name = "city")]
        public string City
        {
            get => _city;
            set => _city = value;
        }

        private string _state;

        [DataMember(Name = "state")]
        public string State
        {
            get => _state;
            set => _state = value;
        }

        /// <summary>
        /// Kept as a string, so leading zeros survive; EstimateRequest.ZipToZipString pads this
        /// value to five characters for display.
        /// </summary>
        private string _zip;

        [DataMember(Name = "zip")]
        public string Zip
        {
            get => _zip;
            set => _zip = value;
        }

        /// <summary>
        /// Latitude and longitude are strings, so no numeric parsing or range check happens on them
        /// in this type.
        /// </summary>
        private string _latitude;

        [DataMember(Name = "latitude")]
        public string Latitude
        {
            get => _latitude;
            set => _latitude = value;
        }

        private string _longitude;

        [DataMember(Name = "longitude")]
        public string Longitude
        {
            get => _longitude;
            set => _longitude = value;
        }
    }

    /// <summary>
    /// Name and phone pair, used for the pickup and delivery contacts here and for the driver in
    /// ShipmentResponse.
    /// </summary>
    [DataContract]
    public class Contact
    {
        private string _name;

        [DataMember(Name = "name")]
        public string Name
        {
            get => _name;
            set => _name = value;
        }

        private string _phone;

        [DataMember(Name = "phone")]
        public string Phone
        {
            get => _phone;
            set => _phone = value;
        }
    }

    /// <summary>
    /// PickupLocation and DeliveryLocation have the same three members but are separate types, so a
    /// change to one is not picked up by the other.
    /// </summary>
    [DataContract]
    public class PickupLocation
    {
        private Address _address;

        [DataMember(Name = "address")]
        public Address Address
        {
            get => _address;
            set => _address = value;
        }

        private Contact _contact;

        [DataMember(Name = "contact")]
        public Contact Contact
        {
            get => _contact;
            set => _contact = value;
        }

        /// <summary>
        /// Free-text notes are passed on without any length or content limit in this class.
        /// </summary>
        private string _notes;

        [DataMember(Name = "notes")]
        public string Notes
        {
            get => _notes;
            set => _notes = value;
        }
    }

    [DataContract]
    public class DeliveryLocation
    {
        private Address _address;

        [DataMember(Name = "address")]
        public Address Address
        {
            get => _address;
            set => _address = value;
        }

        private Contact _contact;

        [DataMember(Name = "contact")]
        public Contact Contact
        {
            get => _contact;
            set => _contact = value;
        }

        private string _notes;

        [DataMember(Name = "notes")]
        public string Notes
        {
            get => _notes;
            set => _notes = value;
        }
    }

    /// <summary>
    /// Start and end of the delivery window as strings; no format and no ordering between them is
    /// checked here, so the caller must supply values the receiving side accepts.
    /// </summary>
    [DataContract]
    public class DeliverBetween
    {
        private string _start;

        [DataMember(Name = "start")]
        public string Start
        {
            get => _start;
            set => _start = value;
        }

        private string _end;

        [DataMember(Name = "end")]
        public string End
        {
            get => _end;
            set => _end = value;
        }
    }

    [DataContract]
    public class Options
    {
        /// <summary>
        /// The three flags have no EmitDefaultValue setting, so a serializer following these
        /// attributes writes them even when false.
        /// </summary>
        private bool _signatureRequired;

        [DataMember(Name = "signature_required")]
        public bool SignatureRequired
        {
            get => _signatureRequired;
            set => _signatureRequired = value;
        }

        private bool _notificationsEnabled;

        [DataMember(Name = "notifications_enabled")]
        public bool NotificationsEnabled
        {
            get => _notificationsEnabled;
            set => _notificationsEnabled = value;
        }

        private bool _over21Required;

        [DataMember(Name = "over_21_required")]
        public bool Over21Required
        {
            get => _over21Required;
            set => _over21Required = value;
        }

        /// <summary>
        /// Nullable with EmitDefaultValue false, so leaving it null drops the extra_compensation
        /// key from the output instead of sending zero or null.
        /// </summary>
        private double? _extraCompensation;

        [DataMember(Name = "extra_compensation", EmitDefaultValue = false)]
        public double? ExtraCompensation
        {
            get => _extraCompensation;
            set => _extraCompensation = value;
        }
    }

    /// <summary>
    /// Full shipment request: the estimate fields plus reference ids, a description and options.
    /// </summary>
    [DataContract]
    public class ShipmentRequest
    {
        private string _referenceId;

        [DataMember(Name = "reference_id")]
        public string ReferenceId
        {
            get => _referenceId;
            set => _referenceId = value;
        }

        /// <summary>
        /// Two secondary identifiers carried alongside the reference id; ShipmentResponse reads
        /// them under the same keys.
        /// </summary>
        private string _alternateId1;

        [DataMember(Name = "alternate_id_1")]
        public string AlternateId1
        {
            get => _alternateId1;
            set => _alternateId1 = value;
        }

        private string _alternateId2;

        [DataMember(Name = "alternate_id_2")]
        public string AlternateId2
        {
            get => _alternateId2;
            set => _alternateId2 = value;
        }

        private string _description;

        [DataMember(Name = "description")]
        public string Description
        {
            get => _description;
            set => _description = value;
        }

        /// <summary>
        /// Null unless the caller assigns a list; nothing in this type creates an empty one.
        /// </summary>
        private IList<Item> _items;

        [DataMember(Name = "items")]
        public IList<Item> Items
        {
            get => _items;
            set => _items = value;
        }

        private PickupLocation _pickupLocation;

        [DataMember(Name = "pickup_location")]
        public PickupLocation PickupLocation
        {
            get => _pickupLocation;
            set => _pickupLocation = value;
        }

        private DeliveryLocation _deliveryLocation;

        [DataMember(Name = "delivery_location")]
        public DeliveryLocation DeliveryLocation
        {
            get => _deliveryLocation;
            set => _deliveryLocation = value;
        }

        /// <summary>
        /// Pickup time as a string, passed through without parsing.
        /// </summary>
        private string _pickupAfter;

        [DataMember(Name = "pickup_after")]
        public string PickupAfter
        {
            get => _pickupAfter;
            set => _pickupAfter = value;
        }

        private DeliverBetween _deliverBetween;

        [DataMember(Name = "deliver_between")]
        public DeliverBetween DeliverBetween
        {
            get => _deliverBetween;
            set => _deliverBetween = value;
        }

        /// <summary>
        /// A serializer following these attributes writes a null Options as a null value rather
        /// than omitting the key, unlike ExtraCompensation inside it.
        /// </summary>
        private Options _options;

        [DataMember(Name = "options")]
        public Options Options
        {
            get => _options;
            set => _options = value;
        }
    }
}
