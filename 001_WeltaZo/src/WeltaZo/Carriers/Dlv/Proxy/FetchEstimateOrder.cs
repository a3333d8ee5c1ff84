/*
 * Holds the input for a fetch estimate: the customer_zipcode, a deliver_by string and the packages
 * to move.
 */
namespace WeltaZo.Carriers.Dlv.Proxy
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    internal class FetchEstimateOrder
    {
        [DataMember]
        public string customer_zipcode { get; set; }

        [DataMember]
        public string deliver_by { get; set; }

        [DataMember]
        public List<Package> packages { get; set; }
    }
}
