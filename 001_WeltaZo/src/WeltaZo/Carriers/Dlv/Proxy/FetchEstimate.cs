/*
 * Describes a fetch estimate: the offered fetch_windows and the unavailable_windows, the store,
 * the distance and the packages. It also has the customer_zipcode and deliver_by fields that
 * FetchEstimateOrder carries.
 */
namespace WeltaZo.Carriers.Dlv.Proxy
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    internal class FetchEstimate
    {
        [DataMember]
        public string id { get; set; }

        [DataMember]
        public string @object { get; set; }

        [DataMember]
        public string deliver_by { get; set; }

        [DataMember]
        public List<TimeWindow> fetch_windows { get; set; }

        [DataMember]
        public List<UnavailableWindow> unavailable_windows { get; set; }

        [DataMember]
        public string customer_zipcode { get; set; }

        [DataMember]
        public Store store { get; set; }

        /// <summary>
        /// The float is not nullable, so an estimate whose distance was never set reads as 0.
        /// </summary>
        [DataMember]
        public float distance { get; set; }

        [DataMember]
        public List<Package> packages { get; set; }
    }
}
