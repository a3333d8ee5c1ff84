/*
 * Builds the body of a shipment request as data contracts whose DataMember names become the
 * payload keys. ShipmentRequest is the root. It nests sender and recipient addresses, one Parcel
 * holding a Weight and a Dimension, and a list of Rate entries, each with SpecialService items
 * that carry InputParameter pairs. It also holds requested Document settings, name/value
 * ShipmentOption and Reference lists, and a Customs block. A caller fills this object graph from
 * the root downward and hands the root to a serializer. Nothing here checks that required parts
 * are present or that strings hold allowed values, so unset reference members are written as null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Pbi.Api.Ship.Request
{
    /// <summary>
    /// A requested document: it carries only format settings such as size, file format, content
    /// type and type. Unlike the response Document there is no contents member.
    /// </summary>
    [DataContract]
    public class Document
    {
        private string size;
        [DataMember(Name = "size")]
        public string Size
        {
            get {
                return size;
            }
            set {
                size = value;
            }
        }

        private string fileFormat;
        [DataMember(Name = "fileFormat")]
        public string FileFormat
        {
            get {
                return fileFormat;
            }
            set {
                fileFormat = value;
            }
        }

        private string contentType;
        [DataMember(Name = "contentType")]
        public string ContentType
        {
            get {
                return contentType;
            }
            set {
                contentType = value;
            }
        }

        private string documentType;
        [DataMember(Name = "type")]
        public string Type
        {
            get {
                return documentType;
            }
            set {
                documentType = value;
            }
        }
    }

    /// <summary>
    /// Sender address, identical to ToAddress except for the extra phone member. The two are
    /// distinct types and cannot be substituted for one another.
    /// </summary>
    [DataContract]
    public class FromAddress
    {
        private string company;
        [DataMember(Name = "company")]
        public string Company
        {
            get {
                return company;
            }
            set {
                company = value;
            }
        }

        private string name;
        [DataMember(Name = "name")]
        public string Name
        {
            get {
                return name;
            }
            set {
                name = value;
            }
        }

        /// <summary>
        /// Lines are emitted in list order. A null list is written as null rather than an empty
        /// array, under DataMember's default EmitDefaultValue.
        /// </summary>
        private List<string> addressLines;
        [DataMember(Name = "addressLines")]
        public List<string> AddressLines
        {
            get {
                return addressLines;
            }
            set {
                addressLines = value;
            }
        }

        private string cityTown;
        [DataMember(Name = "cityTown")]
        public string CityTown
        {
            get {
                return cityTown;
            }
            set {
                cityTown = value;
            }
        }

        private string stateProvince;
        [DataMember(Name = "stateProvince")]
        public string StateProvince
        {
            get {
                return stateProvince;
            }
            set {
                stateProvince = value;
            }
        }

        private string postalCode;
        [DataMember(Name = "postalCode")]
        public string PostalCode
        {
            get {
                return postalCode;
            }
            set {
                postalCode = value;
            }
        }

        private string countryCode;
        [DataMember(Name = "countryCode")]
        public string CountryCode
        {
            get {
                return countryCode;
            }
            set {
                countryCode = value;
            }
        }

        /// <summary>
        /// Phone is a free string, with no format or length check here.
        /// </summary>
        private string phone;
        [DataMember(Name = "phone")]
        public string Phone
        {
            get {
                return phone;
            }
            set {
                phone = value;
            }
        }
    }

    /// <summary>
    /// InputParameter, ShipmentOption and Reference all share a name/value shape but are separate
    /// types. A list declared for one cannot hold the others.
    /// </summary>
    [DataContract]
    public class InputParameter
    {
        private string name;
        [DataMember(Name = "name")]
        public string Name
        {
            get {
                return name;
            }
            set {
                name = value;
            }
        }

        private string itemValue;
        [DataMember(Name = "value")]
        public string Value
        {
            get {
                return itemValue;
            }
            set {
                itemValue = value;
            }
        }
    }

    /// <summary>
    /// Pairs exactly one Weight with one Dimension. Either one left unset is serialized as null,
    /// not omitted.
    /// </summary>
    [DataContract]
    public class Parcel
    {
        private Weight weight;
        [DataMember(Name = "weight")]
        public Weight Weight
        {
            get {
                return weight;
            }
            set {
                weight = value;
            }
        }

        private Dimension dimension;
        [DataMember(Name = "dimension")]
        public Dimension Dimension
        {
            get {
                return dimension;
            }
            set {
                dimension = value;
            }
        }
    }

    /// <summary>
    /// One rate entry. Carrier, service id, parcel type and induction postal code are plain strings
    /// with no validation. SpecialServices may be null or empty.
    /// </summary>
    [DataContract]
    public class Rate
    {
        private string carrier;
        [DataMember(Name = "carrier")]
        public string Carrier
        {
            get {
                return carrier;
            }
            set {
                carrier = value;
            }
        }

        private string serviceId;
        [DataMember(Name = "serviceId")]
        public string ServiceId
        {
            get {
                return serviceId;
            }
            set {
                serviceId = value;
            }
        }

        private string parcelType;
        [DataMember(Name = "parcelType")]
        public string ParcelType
        {
            get {
                return parcelType;
            }
            set {
                parcelType = value;
            }
        }

        private List<SpecialService> specialServices;
        [DataMember(Name = "specialServices")]
        public List<SpecialService> SpecialServices
        {
            get {
                return specialServices;
            }
            set {
                specialServices = value;
            }
        }

        /// <summary>
        /// This is a plain string, so the postal code's format is not checked before sending.
        /// </summary>
        private string inductionPostalCode;
        [DataMember(Name = "inductionPostalCode")]
        public string InductionPostalCode
        {
            get {
                return inductionPostalCode;
            }
            set {
                inductionPostalCode = value;
            }
        }
    }

    [DataContract]
    public class Reference
    {
        private string name;
        [DataMember(Name = "name")]
        public string Name
        {
            get {
                return name;
            }
            set {
                name = value;
            }
        }

        private string itemValue;
        [DataMember(Name = "value")]
        public string Value
        {
            get {
                return itemValue;
            }
            set {
                itemValue = value;
            }
        }
    }

    /// <summary>
    /// Root of the request. Rates, Documents, ShipmentOptions and References are lists with no
    /// count limit or duplicate check. Each list entry is serialized in the order it was added.
    /// </summary>
    [DataContract]
    public class ShipmentRequest
    {
        private FromAddress fromAddress;
        [DataMember(Name = "fromAddress")]
        public FromAddress FromAddress
        {
            get {
                return fromAddress;
            }
            set {
                fromAddress = value;
            }
        }

        /// <summary>
        /// Recipient address. It has no phone member, unlike FromAddress.
        /// </summary>
        private ToAddress toAddress;
        [DataMember(Name = "toAddress")]
        public ToAddress ToAddress
        {
            get {
                return toAddress;
            }
            set {
                toAddress = value;
            }
        }

        private Parcel parcel;
        [DataMember(Name = "parcel")]
        public Parcel Parcel
        {
            get {
                return parcel;
            }
            set {
                parcel = value;
            }
        }

        private List<Rate> rates;
        [DataMember(Name = "rates")]
        public List<Rate> Rates
        {
            get {
                return rates;
            }
            set {
                rates = value;
            }
        }

        private List<Document> documents;
        [DataMember(Name = "documents")]
        public List<Document> Documents
        {
            get {
                return documents;
            }
            set {
                documents = value;
            }
        }

        private List<ShipmentOption> shipmentOptions;
        [DataMember(Name = "shipmentOptions")]
        public List<ShipmentOption> ShipmentOptions
        {
            get {
                return shipmentOptions;
            }
            set {
                shipmentOptions = value;
            }
        }

        /// <summary>
        /// Reference pairs go out as given, and duplicate names are kept as separate entries.
        /// </summary>
        private List<Reference> references;
        [DataMember(Name = "references")]
        public List<Reference> References
        {
            get {
                return references;
            }
            set {
                references = value;
            }
        }

        private Customs customs;
        [DataMember(Name = "customs")]
        public Customs Customs
        {
            get {
                return customs;
            }
            set {
                customs = value;
            }
        }
    }

    /// <summary>
    /// A shipment option as a free name/value pair. Both parts are strings, so numeric or boolean
    /// settings must be formatted by the caller.
    /// </summary>
    [DataContract]
    public class ShipmentOption
    {
        private string name;
        [DataMember(Name = "name")]
        public string Name
        {
            get {
                return name;
            }
            set {
                name = value;
            }
        }

        private string itemValue;
        [DataMember(Name = "value")]
        public string Value
        {
            get {
                return itemValue;
            }
            set {
                itemValue = value;
            }
        }
    }

    /// <summary>
    /// Identifies a special service by a string id and attaches its settings as InputParameter
    /// pairs. The settings list may be left null.
    /// </summary>
    [DataContract]
    public class SpecialService
    {
        private string specialServiceId;
        [DataMember(Name = "specialServiceId")]
        public string SpecialServiceId
        {
            get {
                return specialServiceId;
            }
            set {
                specialServiceId = value;
            }
        }

        /// <summary>
        /// Each pair applies only to the special service that owns this list, not to the whole
        /// rate.
        /// </summary>
        private List<InputParameter> inputParameters;
        [DataMember(Name = "inputParameters")]
        public List<InputParameter> InputParameters
        {
            get {
                return inputParameters;
            }
            set {
                inputParameters = value;
            }
        }
    }

    /// <summary>
    /// Recipient address with the same keys as the sender address minus "phone". Every member is
    /// optional as far as this class is concerned.
    /// </summary>
    [DataContract]
    public class ToAddress
    {
        private string company;
        [DataMember(Name = "company")]
        public string Company
        {
            get {
                return company;
            }
            set {
                company = value;
            }
        }

        private string name;
        [DataMember(Name = "name")]
        public string Name
        {
            get {
                return name;
            }
            set {
                name = value;
            }
        }

        private List<string> addressLines;
        [DataMember(Name = "addressLines")]
        public List<string> AddressLines
        {
            get {
                return addressLines;
            }
            set {
                addressLines = value;
            }
        }

        private string cityTown;
        [DataMember(Name = "cityTown")]
        public string CityTown
        {
            get {
                return cityTown;
            }
            set {
                cityTown = value;
            }
        }

        private string stateProvince;
        [DataMember(Name = "stateProvince")]
        public string StateProvince
        {
            get {
                return stateProvince;
            }
            set {
                stateProvince = value;
            }
        }

        private string postalCode;
        [DataMember(Name = "postalCode")]
        public string PostalCode
        {
            get {
                return postalCode;
            }
            set {
                postalCode = value;
            }
        }

        private string countryCode;
        [DataMember(Name = "countryCode")]
        public string CountryCode
        {
            get {
                return countryCode;
            }
            set {
                countryCode = value;
            }
        }
    }

    /// <summary>
    /// Parcel weight. The number lives in Amount but is serialized under the key "weight", so the
    /// parcel emits a "weight" object that itself contains a "weight" number. UnitOfMeasurement is
    /// a free string and is not checked against Amount.
    /// </summary>
    [DataContract]
    public class Weight
    {
        private string unitOfMeasurement;
        [DataMember(Name = "unitOfMeasurement")]
        public string UnitOfMeasurement
        {
            get {
                return unitOfMeasurement;
            }
            set {
                unitOfMeasurement = value;
            }
        }

        /// <summary>
        /// A decimal keeps the number exact: for example, 2.5 stays 2.5 rather than a binary
        /// approximation. As a value type it defaults to 0 and is written as 0 when never set.
        /// </summary>
        private decimal amount;
        [DataMember(Name = "weight")]
        public decimal Amount
        {
            get {
                return amount;
            }
            set {
                amount = value;
            }
        }
    }
}
