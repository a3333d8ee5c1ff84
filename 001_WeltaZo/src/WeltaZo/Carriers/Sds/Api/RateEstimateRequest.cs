using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Sds.Api
{
    /// <summary>
    /// Asks the partner API what a delivery would cost.
    /// </summary>
    [DataContract]
    internal class RateEstimateRequest
    {
        [DataMember(Name = "external_reference_id")]
        public string ExternalReferenceId { get; set; }

        [DataMember(Name = "pickup_store_number")]
        public string PickupStoreNumber { get; set; }

        [DataMember(Name = "dropoff_address")]
        public DropoffAddress DropoffAddress { get; set; }

        [DataMember(Name = "deliver_by")]
        public string DeliverBy { get; set; }

        [DataMember(Name = "restrictions")]
        public List<string> Restrictions { get; set; }
    }

    [DataContract]
    internal class RateEstimateResponse
    {
        [DataMember(Name = "estimate_amount")]
        public string EstimateAmount { get; set; }
    }
}
