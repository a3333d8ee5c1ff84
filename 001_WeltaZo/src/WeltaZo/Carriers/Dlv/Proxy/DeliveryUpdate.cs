/*
 * Defines the body that changes an existing delivery, identified by id, with customer, comments,
 * packages and window fields.
 */
namespace WeltaZo.Carriers.Dlv.Proxy
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    internal class DeliveryUpdate
    {
        [DataMember]
        public string id { get; set; }

        [DataMember]
        public string order_reference { get; set; }

        [DataMember]
        public Customer customer { get; set; }

        [DataMember]
        public string origin_comments { get; set; }

        [DataMember]
        public string destination_comments { get; set; }

        [DataMember]
        public List<Package> packages { get; set; }

        /// <summary>
        /// Serialized under the key time_window_id, unlike delivery_window_id in DeliveryOrder, so
        /// mapping between the two types has to rename this field.
        /// </summary>
        [DataMember]
        public string time_window_id { get; set; }
    }
}
