/*
 * A FetchEstimateOrder that also carries store_id.
 */
namespace WeltaZo.Carriers.Dlv.Proxy
{
    using System.Runtime.Serialization;
    using Services;

    [DataContract]
    internal class FetchEstimateOrderWithId : FetchEstimateOrder
    {
        public FetchEstimateOrderWithId(FetchEstimateOrder order)
        {
            // The copy is shallow, so the packages list is shared with the source order.
            ReflectionHelper.Copy<FetchEstimateOrder>(this, order);
        }

        [DataMember]
        public string store_id { get; set; }
    }
}
