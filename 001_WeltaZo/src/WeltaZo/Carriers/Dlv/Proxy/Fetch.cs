/*
 * Describes one fetch as a whole: its identifiers, status, driver, timing, fetch window, customer,
 * store, comments, webhook, packages and any exception. It groups the nested contracts Driver,
 * TimeWindow, Customer, Store, Package and ExceptionMessage in a single object.
 */
namespace WeltaZo.Carriers.Dlv.Proxy
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    internal class Fetch
    {
        [DataMember]
        public string id { get; set; }

        /// <summary>
        /// The @ prefix lets the C# keyword be used as a name, so the member is named object and
        /// serialized under that key.
        /// </summary>
        [DataMember]
        public string @object { get; set; }

        [DataMember]
        public string tracking_code { get; set; }

        [DataMember]
        public string order_reference { get; set; }

        [DataMember]
        public string status { get; set; }

        [DataMember]
        public Driver driver { get; set; }

        [DataMember]
        public string deliver_by { get; set; }

        [DataMember]
        public string estimated_fetch_at { get; set; }

        [DataMember]
        public TimeWindow fetch_window { get; set; }

        [DataMember]
        public Customer customer { get; set; }

        [DataMember]
        public Store store { get; set; }

        /// <summary>
        /// These three members are declared as object, unlike the string members of the same names
        /// in FetchOrder, so callers must cast or convert them before using them as text.
        /// </summary>
        [DataMember]
        public object origin_comments { get; set; }

        [DataMember]
        public object destination_comments { get; set; }

        [DataMember]
        public object webhook_url { get; set; }

        [DataMember]
        public List<Package> packages { get; set; }

        [DataMember]
        public ExceptionMessage exception { get; set; }
    }
}
