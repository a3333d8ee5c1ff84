/*
 * Data contract for a drop-off address that binds JSON keys such as address_2 and zip_code to
 * properties. Every member is a string, latitude and longitude included, so no numeric conversion
 * happens here.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Sds.Api
{
    [DataContract]
    internal class DropoffAddress
    {
        [DataMember(Name = "address")]
        public string Address { get; set; }

        [DataMember(Name = "address_2")]
        public string Address2 { get; set; }

        [DataMember(Name = "city")]
        public string City { get; set; }

        [DataMember(Name = "state")]
        public string State { get; set; }

        [DataMember(Name = "zip_code")]
        public string ZipCode { get; set; }

        [DataMember(Name = "latitude")]
        public string Latitude { get; set; }

        [DataMember(Name = "longitude")]
        public string Longitude { get; set; }
    }
}
