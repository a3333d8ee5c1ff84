/*
 * Defines two pieces of a scan request body as data contracts: a reduced sender address and a
 * generic name/value parameter. Each property is a plain wrapper around a private field. The
 * DataMember Name fixes the key used on the wire, so a C# property can be renamed without changing
 * the payload.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Pbi.Api.Scan.Request
{
    /// <summary>
    /// This sender shape carries only address lines, postal code and country code, with no name,
    /// city or state members.
    /// </summary>
    [DataContract]
    public class FromAddress
    {
        /// <summary>
        /// The lines are sent in list order, and the list stays null until it is assigned.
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

        /// <summary>
        /// This is the backing field for the "value" key. It is named itemValue because the
        /// setter's implicit parameter is already called value.
        /// </summary>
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
}
