/*
 * Data-contract classes for a pickup. PickupDetail holds a ready time, a time zone string,
 * instructions and a Location. That Location holds an Address, an optional GeoLocation, and values
 * for residential use, hours of operation and address-validation override. Only DataMember
 * properties are serialized, each under its property name exactly as written, so the lower-case
 * names are the wire names and renaming one changes the payload. DeliveryDetail in the same
 * namespace reuses Location.
 */
namespace WeltaZo.Carriers.Fsd
{
    using System.Data.SqlClient;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using Newtonsoft.Json;

    [DataContract]
    class Address
    {
        /// <summary>
        /// Street lines are a list rather than fixed fields, so any number of lines can be carried;
        /// the list stays null until assigned, which is not the same as an empty list.
        /// </summary>
        List<string> _streetLines = null;
        string _city = null;
        string _stateOrProvinceCode = null;
        string _countryCode = null;
        string _county = null;
        string _postalCode = null;

        [DataMember]
        public List<string> streetLines
        {
            get { return _streetLines; }
            set { _streetLines = value; }
        }

        [DataMember]
        public string city
        {
            get { return _city; }
            set { _city = value; }
        }

        [DataMember]
        public string stateOrProvinceCode
        {
            get { return _stateOrProvinceCode; }
            set { _stateOrProvinceCode = value; }
        }

        [DataMember]
        public string countryCode
        {
            get { return _countryCode; }
            set { _countryCode = value; }
        }

        [DataMember]
        public string county
        {
            get { return _county; }
            set { _county = value; }
        }

        [DataMember]
        public string postalCode
        {
            get { return _postalCode; }
            set { _postalCode = value; }
        }
    }

    [DataContract]
    class GeoLocation
    {
        /// <summary>
        /// Coordinates are nullable so an unset point stays null instead of becoming latitude and
        /// longitude 0, which is a real position.
        /// </summary>
        decimal? _lat = null;
        decimal? _lng = null;

        [DataMember]
        public decimal? lat
        {
            get { return _lat; }
            set { _lat = value; }
        }

        [DataMember]
        public decimal? lng
        {
            get { return _lng; }
            set { _lng = value; }
        }
    }

    [DataContract]
    class Location
    {
        Address _address = null;
        GeoLocation _geoLocation = null;
        /// <summary>
        /// Unlike the reference-typed members, these value-typed fields cannot be null: a Location
        /// that never sets them still holds false for residential and overrideAddressValidation and
        /// 0 for both hours.
        /// </summary>
        bool _residential = false;
        long _hoursOfOperationStart = 0;
        long _hoursOfOperationEnd = 0;
        bool _overrideAddressValidation = false;

        [DataMember]
        public Address address
        {
            get { return _address; }
            set { _address = value; }
        }

        [DataMember]
        public GeoLocation geoLocation
        {
            get { return _geoLocation; }
            set { _geoLocation = value; }
        }

        [DataMember]
        public bool residential
        {
            get { return _residential; }
            set { _residential = value; }
        }

        [DataMember]
        public long hoursOfOperationStart
        {
            get { return _hoursOfOperationStart; }
            set { _hoursOfOperationStart = value; }
        }

        [DataMember]
        public long hoursOfOperationEnd
        {
            get { return _hoursOfOperationEnd; }
            set { _hoursOfOperationEnd = value; }
        }

        [DataMember]
        public bool overrideAddressValidation
        {
            get { return _overrideAddressValidation; }
            set { _overrideAddressValidation = value; }
        }
    }

    [DataContract]
    class PickupDetail
    {
        /// <summary>
        /// There are no initializers here: readyTime defaults to 0 and the reference fields to
        /// null, so an unset ready time holds 0, not null.
        /// </summary>
        long _readyTime;
        string _localTimeZone;
        Location _location;
        string _instructions;

        [DataMember]
        public long readyTime
        {
            get { return _readyTime; }
            set { _readyTime = value; }
        }

        [DataMember]
        public string localTimeZone
        {
            get { return _localTimeZone; }
            set { _localTimeZone = value; }
        }

        [DataMember]
        public Location location
        {
            get { return _location; }
            set { _location = value; }
        }

        [DataMember]
        public string instructions
        {
            get { return _instructions; }
            set { _instructions = value; }
        }
    } //Class
}
