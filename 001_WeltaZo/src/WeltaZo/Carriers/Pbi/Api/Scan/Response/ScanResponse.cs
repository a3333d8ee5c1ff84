/*
 * Models the body returned for a scan. ScanResponse is the root and holds the carrier, manifest
 * identifiers, a submission date, a list of Document entries, one sender address and a list of
 * name/value parameters. The classes only carry data: nothing here validates, converts or parses
 * values, so callers must interpret the strings themselves. FromAddress and Parameter here are
 * distinct types from the same-named request classes in the other namespace. Values must therefore
 * be copied member by member between them, and this FromAddress has extra members that the request
 * one lacks.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Pbi.Api.Scan.Response
{
    /// <summary>
    /// One returned document. Contents is held as a single string exactly as deserialized, so any
    /// decoding it needs happens elsewhere, and ContentType and Type are free strings.
    /// </summary>
    [DataContract]
    public class Document
    {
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

        private string contents;
        [DataMember(Name = "contents")]
        public string Contents
        {
            get {
                return contents;
            }
            set {
                contents = value;
            }
        }

        /// <summary>
        /// The field is named documentType while the wire key is "type", so searches for the key
        /// will not find the field name.
        /// </summary>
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
    /// This sender address is richer than the request-side FromAddress: it adds company, name, the
    /// residential flag, city/town and state/province.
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
        /// As a bool this member cannot be null. If the key is absent on input it stays false, and
        /// because DataMember defaults to EmitDefaultValue true, false is written on output.
        /// </summary>
        private bool residential;
        [DataMember(Name = "residential")]
        public bool Residential
        {
            get {
                return residential;
            }
            set {
                residential = value;
            }
        }

        /// <summary>
        /// Lines keep the order received, and the list is null when the key is missing.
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
    }

    /// <summary>
    /// This has the same name/value shape as the request Parameter, but it is a separate type, so
    /// instances cannot be passed across.
    /// </summary>
    [DataContract]
    public class Parameter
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
    /// This is the root of the deserialized response. Any reference member, list or nested object
    /// is left null when its key is missing, so check before dereferencing, for example Documents
    /// before iterating.
    /// </summary>
    [DataContract]
    public class ScanResponse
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

        /// <summary>
        /// This is a single nested object rather than a list, and it is null if the response omits
        /// it.
        /// </summary>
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
        /// The manifest id and the manifest tracking number are two unrelated string keys here, and
        /// nothing in this class links or checks them against each other.
        /// </summary>
        private string manifestId;
        [DataMember(Name = "manifestId")]
        public string ManifestId
        {
            get {
                return manifestId;
            }
            set {
                manifestId = value;
            }
        }

        private string manifestTrackingNumber;
        [DataMember(Name = "manifestTrackingNumber")]
        public string ManifestTrackingNumber
        {
            get {
                return manifestTrackingNumber;
            }
            set {
                manifestTrackingNumber = value;
            }
        }

        /// <summary>
        /// Pairs stay in the order received, and repeated names become separate entries rather than
        /// being merged.
        /// </summary>
        private List<Parameter> parameters;
        [DataMember(Name = "parameters")]
        public List<Parameter> Parameters
        {
            get {
                return parameters;
            }
            set {
                parameters = value;
            }
        }

        /// <summary>
        /// The date is kept as text rather than DateTime, so the serializer never parses it and a
        /// malformed value cannot fail deserialization. Callers that need a date must parse the
        /// string.
        /// </summary>
        private string submissionDate;
        [DataMember(Name = "submissionDate")]
        public string SubmissionDate
        {
            get {
                return submissionDate;
            }
            set {
                submissionDate = value;
            }
        }
    }
}
