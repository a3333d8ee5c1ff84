/*
 * Maps the address read into ShipmentResponse.ToAddress: company and name, a residential flag, a
 * list of address lines, city, state or province, postal and country codes, and two further
 * strings, carrierRoute and deliveryPoint. Only AddressLines is a collection and only Residential
 * is a value type. Every other member is a string that stays null when its key is absent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace WeltaZo.Carriers.Pbi.Api.Ship.Response
{
    [DataContract]
    public class ToAddress
    {
        private string company;
        [DataMember(Name = "company")]
        public string Company
        {
            get
            {
                return company;
            }
            set
            {
                company = value;
            }
        }
        private string name;
        [DataMember(Name = "name")]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        /// <summary>
        /// A bool, so a missing residential key deserializes as false and cannot be told apart from
        /// an explicit false.
        /// </summary>
        private bool residential;
        [DataMember(Name = "residential")]
        public bool Residential
        {
            get
            {
                return residential;
            }
            set
            {
                residential = value;
            }
        }
        /// <summary>
        /// Keeps each line as its own string in payload order. It is null when the key is missing,
        /// so joining the lines needs a null check first.
        /// </summary>
        private List<string> addressLines;
        [DataMember(Name = "addressLines")]
        public List<string> AddressLines
        {
            get
            {
                return addressLines;
            }
            set
            {
                addressLines = value;
            }
        }
        private string cityTown;
        [DataMember(Name = "cityTown")]
        public string CityTown
        {
            get
            {
                return cityTown;
            }
            set
            {
                cityTown = value;
            }
        }
        private string stateProvince;
        [DataMember(Name = "stateProvince")]
        public string StateProvince
        {
            get
            {
                return stateProvince;
            }
            set
            {
                stateProvince = value;
            }
        }
        /// <summary>
        /// Kept as a string so leading zeros survive. For example, 02134 stays intact, whereas
        /// parsed as a number it would become 2134.
        /// </summary>
        private string postalCode;
        [DataMember(Name = "postalCode")]
        public string PostalCode
        {
            get
            {
                return postalCode;
            }
            set
            {
                postalCode = value;
            }
        }
        /// <summary>
        /// Stored exactly as received, with no case or length check.
        /// </summary>
        private string countryCode;
        [DataMember(Name = "countryCode")]
        public string CountryCode
        {
            get
            {
                return countryCode;
            }
            set
            {
                countryCode = value;
            }
        }
        /// <summary>
        /// This and DeliveryPoint are opaque strings; nothing here parses or builds them.
        /// </summary>
        private string carrierRoute;
        [DataMember(Name = "carrierRoute")]
        public string CarrierRoute
        {
            get
            {
                return carrierRoute;
            }
            set
            {
                carrierRoute = value;
            }
        }
        private string deliveryPoint;
        [DataMember(Name = "deliveryPoint")]
        public string DeliveryPoint
        {
            get
            {
                return deliveryPoint;
            }
            set
            {
                deliveryPoint = value;
            }
        }
    }
}
