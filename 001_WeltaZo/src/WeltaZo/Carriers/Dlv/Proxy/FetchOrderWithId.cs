/*
 * A FetchOrder that also carries store_id, filled by a copy of the FetchOrder properties.
 */
namespace WeltaZo.Carriers.Dlv.Proxy
{
    using System.Runtime.Serialization;
    using Services;

    [DataContract]
    internal class FetchOrderWithId : FetchOrder
    {
        public FetchOrderWithId(FetchOrder order)
        {
            // The copy is shallow, so customer and packages are shared with the source.
            ReflectionHelper.Copy<FetchOrder>(this, order);
        }

        [DataMember]
        public string store_id { get; set; }
    }
}
