using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Sds.Api
{
    /// <summary>
    /// A delivery order for the partner API.
    /// </summary>
    [DataContract]
    internal class OrderRequest
    {
        [DataMember(Name = "external_reference_id")]
        public string ExternalReferenceId { get; set; }

        [DataMember(Name = "tracking_number")]
        public string TrackingNumber { get; set; }

        [DataMember(Name = "pickup_store_number")]
        public string PickupStoreNumber { get; set; }

        [DataMember(Name = "pickup_special_instructions")]
        public string PickupSpecialInstructions { get; set; }

        [DataMember(Name = "dropoff_address")]
        public DropoffAddress DropoffAddress { get; set; }

        [DataMember(Name = "dropoff_customer")]
        public DropoffCustomer DropoffCustomer { get; set; }

        [DataMember(Name = "dropoff_delivery_instructions")]
        public string DropoffDeliveryInstructions { get; set; }

        [DataMember(Name = "door_dropoff")]
        public bool DoorDropoff { get; set; }

        [DataMember(Name = "capture_signature")]
        public bool CaptureSignature { get; set; }

        [DataMember(Name = "delivery_type")]
        public string DeliveryType { get; set; }

        [DataMember(Name = "deliver_by")]
        public string DeliverBy { get; set; }

        [DataMember(Name = "order_amount")]
        public string OrderAmount { get; set; }

        [DataMember(Name = "tip")]
        public string Tip { get; set; }

        [DataMember(Name = "total_items")]
        public string TotalItems { get; set; }

        [DataMember(Name = "bag_count")]
        public string BagCount { get; set; }

        [DataMember(Name = "restrictions")]
        public List<string> Restrictions { get; set; }

        [DataMember(Name = "is_hazmat")]
        public bool IsHazmat { get; set; }

        [DataMember(Name = "is_lithium")]
        public bool IsLithium { get; set; }

        [DataMember(Name = "packages")]
        public List<Package> Packages { get; set; }
    }
}
