/*
 * Declares the data contracts that map an order record to and from JSON through
 * DataContractJsonSerializer, which JsonHelper builds for a given type. OrderDetail is the root
 * type. It nests pickup and dropoff addresses, coordinates, contact details and time windows, and
 * it holds a list of Charge entries, while ExtraFee and Item stand on their own. Every type is a
 * plain holder whose properties only read and write a backing field, with no validation, parsing
 * or unit conversion, so values pass through exactly as the serializer produces them. Only members
 * marked DataMember reach the JSON; the private fields behind them do not.
 */
namespace WeltaZo.Carriers.Del.Api
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// The serializer uses each property name as its JSON key, so these lowercase names are the
    /// wire format, and renaming a property changes the key it matches. With no Order set, members
    /// are written in alphabetical order of name (isValid, latitude, longitude), not in declaration
    /// order.
    /// </summary>
    [DataContract]
    internal class PickupLocation
    {
        /// <summary>
        /// Coordinates are plain doubles with no range check. A key absent from the JSON leaves the
        /// default 0 or false, so a missing coordinate reads the same as a real 0.
        /// </summary>
        private double _latitude;
        private double _longitude;
        private bool _isValid;

        /// <summary>
        /// A DataMember property needs both get and set: the serializer reads through get when
        /// writing JSON and assigns through set when reading it.
        /// </summary>
        [DataMember]
        public double latitude
        {
            get => _latitude;
            set => _latitude = value;
        }

        [DataMember]
        public double longitude
        {
            get => _longitude;
            set => _longitude = value;
        }

        [DataMember]
        public bool isValid
        {
            get => _isValid;
            set => _isValid = value;
        }
    }

    /// <summary>
    /// Has the same shape and keys as PickupLocation but is a separate type, so a change to one
    /// does not carry over to the other.
    /// </summary>
    [DataContract]
    internal class DropoffLocation
    {
        private double _latitude;
        private double _longitude;
        private bool _isValid;

        [DataMember]
        public double latitude
        {
            get => _latitude;
            set => _latitude = value;
        }

        [DataMember]
        public double longitude
        {
            get => _longitude;
            set => _longitude = value;
        }

        [DataMember]
        public bool isValid
        {
            get => _isValid;
            set => _isValid = value;
        }
    }

    /// <summary>
    /// start and end stay strings because no date parsing happens here. Their format is whatever
    /// the JSON carries, and any caller that compares or orders windows must parse them itself.
    /// </summary>
    [DataContract]
    internal class PickupWindow
    {
        private string _start;
        private string _end;

        [DataMember]
        public string start
        {
            get => _start;
            set => _start = value;
        }
        [DataMember]
        public string end
        {
            get => _end;
            set => _end = value;
        }
    }

    /// <summary>
    /// Mirrors PickupWindow key for key as a separate type.
    /// </summary>
    [DataContract]
    internal class DropoffWindow
    {
        private string _start;
        private string _end;

        [DataMember]
        public string start
        {
            get => _start;
            set => _start = value;
        }
        [DataMember]
        public string end
        {
            get => _end;
            set => _end = value;
        }
    }

    /// <summary>
    /// fromZone and toZone are typed object, so this contract fixes no shape for them. A JSON null
    /// comes back as null, and code that reads them has to check the runtime type before use.
    /// </summary>
    [DataContract]
    internal class Charge
    {
        private string _type;
        private double _price;
        private object _fromZone;
        private object _toZone;

        [DataMember]
        public string type
        {
            get => _type;
            set => _type = value;
        }

        /// <summary>
        /// price is a double, so adding charges can carry binary rounding: 0.1 + 0.2 gives
        /// 0.30000000000000004.
        /// </summary>
        [DataMember]
        public double price
        {
            get => _price;
            set => _price = value;
        }

        [DataMember]
        public object fromZone
        {
            get => _fromZone;
            set => _fromZone = value;
        }

        [DataMember]
        public object toZone
        {
            get => _toZone;
            set => _toZone = value;
        }
    }

    /// <summary>
    /// Root contract. No member is marked IsRequired, so members missing from the JSON keep their
    /// defaults: null for references, 0 for numbers and false for bools. Reading charges, the
    /// windows or any nested address therefore needs a null check.
    /// </summary>
    [DataContract]
    internal class OrderDetail
    {
        private string _orderId;
        private int _status;
        private PickupAddress _pickupAddress;
        private PickupLocation _pickupLocation;
        private PickupContactInfo _pickupContactInfo;
        private string _pickupNotes;
        private DropoffAddress _dropoffAddress;
        private DropoffLocation _dropoffLocation;
        private DropoffContactInfo _dropoffContactInfo;
        private string _dropoffNotes;
        private PickupWindow _pickupWindow;
        private DropoffWindow _dropoffWindow;
        private double _distance;
        private string _serviceLevelId;
        private string _notes;
        private string _webhookUrl;
        private object _metadata;
        private int _numberOfPieces;
        private double _weight;
        private string _weightUnits;
        private double _volume;
        private string _volumeUnits;
        private string _readyAt;
        private object _receivedBy;
        private string _vehicleTypeId;
        private object _collectOnDelivery;
        private bool _allowPartialCollectOnDelivery;
        private bool _requireIdentityValidation;
        private string _referenceNumber1;
        private object _referenceNumber2;
        private List<Charge> _charges;

        [DataMember]
        public string orderId
        {
            get => _orderId;
            set => _orderId = value;
        }

        /// <summary>
        /// The int code is not interpreted here. A JSON value that doesn't fit an int makes
        /// ReadObject throw, which JsonHelper.TryDeserialize turns into a false return.
        /// </summary>
        [DataMember]
        public int status
        {
            get => _status;
            set => _status = value;
        }

        [DataMember]
        public PickupAddress pickupAddress
        {
            get => _pickupAddress;
            set => _pickupAddress = value;
        }

        [DataMember]
        public PickupLocation pickupLocation
        {
            get => _pickupLocation;
            set => _pickupLocation = value;
        }

        [DataMember]
        public PickupContactInfo pickupContactInfo
        {
            get => _pickupContactInfo;
            set => _pickupContactInfo = value;
        }

        [DataMember]
        public string pickupNotes
        {
            get => _pickupNotes;
            set => _pickupNotes = value;
        }

        [DataMember]
        public DropoffAddress dropoffAddress
        {
            get => _dropoffAddress;
            set => _dropoffAddress = value;
        }

        [DataMember]
        public DropoffLocation dropoffLocation
        {
            get => _dropoffLocation;
            set => _dropoffLocation = value;
        }

        [DataMember]
        public DropoffContactInfo dropoffContactInfo
        {
            get => _dropoffContactInfo;
            set => _dropoffContactInfo = value;
        }

        [DataMember]
        public string dropoffNotes
        {
            get => _dropoffNotes;
            set => _dropoffNotes = value;
        }

        [DataMember]
        public PickupWindow pickupWindow
        {
            get => _pickupWindow;
            set => _pickupWindow = value;
        }

        [DataMember]
        public DropoffWindow dropoffWindow
        {
            get => _dropoffWindow;
            set => _dropoffWindow = value;
        }

        [DataMember]
        public double distance
        {
            get => _distance;
            set => _distance = value;
        }

        [DataMember]
        public string serviceLevelId
        {
            get => _serviceLevelId;
            set => _serviceLevelId = value;
        }

        [DataMember]
        public string notes
        {
            get => _notes;
            set => _notes = value;
        }

        [DataMember]
        public string webhookUrl
        {
            get => _webhookUrl;
            set => _webhookUrl = value;
        }

        /// <summary>
        /// metadata, receivedBy, collectOnDelivery and referenceNumber2 are typed object like the
        /// Charge zones. Their content is not checked here, so code reading them must test the
        /// runtime type first.
        /// </summary>
        [DataMember]
        public object metadata
        {
            get => _metadata;
            set => _metadata = value;
        }

        /// <summary>
        /// numberOfPieces, weight and volume carry no unit conversion. weightUnits and volumeUnits
        /// are separate strings, so a weight or volume only has meaning together with its unit
        /// field.
        /// </summary>
        [DataMember]
        public int numberOfPieces
        {
            get => _numberOfPieces;
            set => _numberOfPieces = value;
        }

        [DataMember]
        public double weight
        {
            get => _weight;
            set => _weight = value;
        }

        [DataMember]
        public string weightUnits
        {
            get => _weightUnits;
            set => _weightUnits = value;
        }

        [DataMember]
        public double volume
        {
            get => _volume;
            set => _volume = value;
        }

        [DataMember]
        public string volumeUnits
        {
            get => _volumeUnits;
            set => _volumeUnits = value;
        }

        /// <summary>
        /// readyAt is kept as text like the window bounds and is never parsed here.
        /// </summary>
        [DataMember]
        public string readyAt
        {
            get => _readyAt;
            set => _readyAt = value;
        }

        [DataMember]
        public object receivedBy
        {
            get => _receivedBy;
            set => _receivedBy = value;
        }

        [DataMember]
        public string vehicleTypeId
        {
            get => _vehicleTypeId;
            set => _vehicleTypeId = value;
        }

        [DataMember]
        public object collectOnDelivery
        {
            get => _collectOnDelivery;
            set => _collectOnDelivery = value;
        }

        [DataMember]
        public bool allowPartialCollectOnDelivery
        {
            get => _allowPartialCollectOnDelivery;
            set => _allowPartialCollectOnDelivery = value;
        }

        [DataMember]
        public bool requireIdentityValidation
        {
            get => _requireIdentityValidation;
            set => _requireIdentityValidation = value;
        }

        /// <summary>
        /// referenceNumber1 is a string while referenceNumber2 is object, so copying between them
        /// needs a conversion.
        /// </summary>
        [DataMember]
        public string referenceNumber1
        {
            get => _referenceNumber1;
            set => _referenceNumber1 = value;
        }

        [DataMember]
        public object referenceNumber2
        {
            get => _referenceNumber2;
            set => _referenceNumber2 = value;
        }

        /// <summary>
        /// The list is serialized as a JSON array. A null list is written as null rather than [],
        /// and a missing key on read leaves the list null.
        /// </summary>
        [DataMember]
        public List<Charge> charges
        {
            get => _charges;
            set => _charges = value;
        }
    }

    /// <summary>
    /// Address parts are free text with no format check. EmitDefaultValue stays at its default of
    /// true, so an unset part is written as null instead of being dropped.
    /// </summary>
    [DataContract]
    internal class PickupAddress
    {
        private string _addressLine1;
        private string _addressLine2;
        private string _company;
        private string _city;
        private string _postalCode;
        private string _stateProvince;

        [DataMember]
        public string addressLine1
        {
            get => _addressLine1;
            set => _addressLine1 = value;
        }

        [DataMember]
        public string addressLine2
        {
            get => _addressLine2;
            set => _addressLine2 = value;
        }

        [DataMember]
        public string company
        {
            get => _company;
            set => _company = value;
        }

        [DataMember]
        public string city
        {
            get => _city;
            set => _city = value;
        }

        [DataMember]
        public string postalCode
        {
            get => _postalCode;
            set => _postalCode = value;
        }

        [DataMember]
        public string stateProvince
        {
            get => _stateProvince;
            set => _stateProvince = value;
        }
    }

    /// <summary>
    /// Name, phone and email are passed through as given, with no format check on the phone number
    /// or the email.
    /// </summary>
    [DataContract]
    internal class PickupContactInfo
    {
        private string _name;
        private string _phoneNumber;
        private string _email;

        [DataMember]
        public string name
        {
            get => _name;
            set => _name = value;
        }

        [DataMember]
        public string phoneNumber
        {
            get => _phoneNumber;
            set => _phoneNumber = value;
        }

        [DataMember]
        public string email
        {
            get => _email;
            set => _email = value;
        }
    }

    /// <summary>
    /// Uses the same keys as PickupAddress, kept as a separate type.
    /// </summary>
    [DataContract]
    internal class DropoffAddress
    {
        private string _addressLine1;
        private string _addressLine2;
        private string _company;
        private string _city;
        private string _postalCode;
        private string _stateProvince;

        [DataMember]
        public string addressLine1
        {
            get => _addressLine1;
            set => _addressLine1 = value;
        }

        [DataMember]
        public string addressLine2
        {
            get => _addressLine2;
            set => _addressLine2 = value;
        }

        [DataMember]
        public string company
        {
            get => _company;
            set => _company = value;
        }

        [DataMember]
        public string city
        {
            get => _city;
            set => _city = value;
        }

        [DataMember]
        public string postalCode
        {
            get => _postalCode;
            set => _postalCode = value;
        }

        [DataMember]
        public string stateProvince
        {
            get => _stateProvince;
            set => _stateProvince = value;
        }
    }

    [DataContract]
    internal class DropoffContactInfo
    {
        private string _name;
        private string _phoneNumber;
        private string _email;

        [DataMember]
        public string name
        {
            get => _name;
            set => _name = value;
        }

        [DataMember]
        public string phoneNumber
        {
            get => _phoneNumber;
            set => _phoneNumber = value;
        }

        [DataMember]
        public string email
        {
            get => _email;
            set => _email = value;
        }
    }

    /// <summary>
    /// quantity is always emitted, so an unset quantity is sent as 0 rather than left out.
    /// </summary>
    [DataContract]
    internal class ExtraFee
    {
        private string _extraFeeId;
        private int _quantity;

        [DataMember]
        public string extraFeeId
        {
            get => _extraFeeId;
            set => _extraFeeId = value;
        }

        [DataMember]
        public int quantity
        {
            get => _quantity;
            set => _quantity = value;
        }
    }

    [DataContract]
    internal class Item
    {
        private string _parcelTypeId;
        private string _description;
        private double _weight;
        /// <summary>
        /// Dimensions are ints while weight is a double, so a JSON dimension such as 10.5 does not
        /// fit and fails to read.
        /// </summary>
        private int _height;
        private int _length;
        private int _width;
        private string _barcodeTemplate;

        [DataMember]
        public string parcelTypeId
        {
            get => _parcelTypeId;
            set => _parcelTypeId = value;
        }

        [DataMember]
        public string description
        {
            get => _description;
            set => _description = value;
        }

        /// <summary>
        /// EmitDefaultValue = false drops the key when the value is 0. For example, an item with
        /// weight 0 and height 10 writes height but no weight key, so the receiver sees an absent
        /// key instead of 0. parcelTypeId, description and barcodeTemplate are still written when
        /// null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public double weight
        {
            get => _weight;
            set => _weight = value;
        }

        [DataMember(EmitDefaultValue = false)]
        public int height
        {
            get => _height;
            set => _height = value;
        }

        [DataMember(EmitDefaultValue = false)]
        public int length
        {
            get => _length;
            set => _length = value;
        }

        [DataMember(EmitDefaultValue = false)]
        public int width
        {
            get => _width;
            set => _width = value;
        }

        [DataMember]
        public string barcodeTemplate
        {
            get => _barcodeTemplate;
            set => _barcodeTemplate = value;
        }
    }
}
