/*
 * A DeliveryOrder that also carries store_id, built from an existing order.
 */
namespace WeltaZo.Carriers.Dlv.Proxy
{
    using System.Runtime.Serialization;
    using Services;

    [DataContract]
    internal class DeliveryOrderWithId : DeliveryOrder
    {
        public DeliveryOrderWithId(DeliveryOrder order)
        {
            // The copy is shallow, so customer and packages still refer to the source order's
            // objects.
            ReflectionHelper.Copy<DeliveryOrder>(this, order);
        }

        [DataMember]
        public string store_id { get; set; }
    }
}
