/*
 * Defines the JSON body of a delivery request. Every property is a DataMember with no explicit
 * name, so each property name, underscores included, becomes the serialized key.
 * DeliveryOrderWithAlias and DeliveryOrderWithId copy these values and add one store field each.
 */
namespace WeltaZo.Carriers.Dlv.Proxy
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    internal class DeliveryOrder
    {
        [DataMember]
        public string order_reference { get; set; }

        [DataMember]
        public Customer customer { get; set; }

        [DataMember]
        public string ready_by { get; set; }

        [DataMember]
        public string delivery_window_id { get; set; }

        [DataMember]
        public List<Package> packages { get; set; }

        [DataMember]
        public string origin_comments { get; set; }

        [DataMember]
        public string destination_comments { get; set; }

        /// <summary>
        /// Nullable, so an age or a signature flag that was never set stays null rather than
        /// becoming 0 or false.
        /// </summary>
        [DataMember]
        public int? age_required { get; set; }

        [DataMember]
        public bool? store_signature_required { get; set; }

        [DataMember]
        public string customer_signature_type { get; set; }

        [DataMember]
        public string webhook_url { get; set; }
    }
}
