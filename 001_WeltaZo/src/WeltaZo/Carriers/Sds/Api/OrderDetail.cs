using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Sds.Api
{
    /// <summary>
    /// The order as the partner API holds it.
    /// </summary>
    [DataContract]
    internal class OrderDetail
    {
        [DataMember(Name = "external_id")]
        public string ExternalId { get; set; }

        [DataMember(Name = "estimated_delivery_distance")]
        public string EstimatedDeliveryDistance { get; set; }

        [DataMember(Name = "dropoff_address")]
        public DropoffAddress DropoffAddress { get; set; }

        [DataMember(Name = "updated_at")]
        public string UpdatedAt { get; set; }

        [DataMember(Name = "packages")]
        public List<Package> Packages { get; set; }
    }
}
