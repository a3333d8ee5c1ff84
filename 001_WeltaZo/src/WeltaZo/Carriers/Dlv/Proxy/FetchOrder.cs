/*
 * Defines the body of a fetch request: the reference, the customer, a deliver_by string, the
 * chosen fetch_window_id, the packages, comments and a webhook_url.
 */
namespace WeltaZo.Carriers.Dlv.Proxy
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    internal class FetchOrder
    {
        [DataMember]
        public string order_reference { get; set; }

        [DataMember]
        public Customer customer { get; set; }

        /// <summary>
        /// Kept as a string, so whatever date text the caller sets is serialized unparsed.
        /// </summary>
        [DataMember]
        public string deliver_by { get; set; }

        [DataMember]
        public string fetch_window_id { get; set; }

        [DataMember]
        public List<Package> packages { get; set; }

        [DataMember]
        public string origin_comments { get; set; }

        [DataMember]
        public string destination_comments { get; set; }

        [DataMember]
        public string webhook_url { get; set; }
    }
}
