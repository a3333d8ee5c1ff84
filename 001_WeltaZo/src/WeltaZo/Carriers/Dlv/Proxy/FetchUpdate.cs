/*
 * Defines the body that changes an existing fetch, identified by id. It carries the customer, the
 * comments and the packages, and unlike DeliveryUpdate it has no time window field.
 */
namespace WeltaZo.Carriers.Dlv.Proxy
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    internal class FetchUpdate
    {
        [DataMember]
        public string id { get; set; }

        [DataMember]
        public string order_reference { get; set; }

        [DataMember]
        public Customer customer { get; set; }

        [DataMember]
        public string origin_commectns { get; set; }

        [DataMember]
        public string destination_comments { get; set; }

        [DataMember]
        public List<Package> packages { get; set; }
    }
}
