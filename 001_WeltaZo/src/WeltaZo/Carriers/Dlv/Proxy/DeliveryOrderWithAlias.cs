/*
 * A DeliveryOrder that also carries store_id_alias, built from an existing order.
 */
namespace WeltaZo.Carriers.Dlv.Proxy
{
    using System.Runtime.Serialization;
    using Services;

    [DataContract]
    internal class DeliveryOrderWithAlias : DeliveryOrder
    {
        public DeliveryOrderWithAlias(DeliveryOrder order)
        {
            // Copy reads only DeliveryOrder's properties, so store_id_alias stays null until the
            // caller assigns it.
            ReflectionHelper.Copy<DeliveryOrder>(this, order);
        }

        [DataMember]
        public string store_id_alias { get; set; }
    }
}
