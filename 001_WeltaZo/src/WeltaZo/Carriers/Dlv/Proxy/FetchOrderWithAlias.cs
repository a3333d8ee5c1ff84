/*
 * A FetchOrder that also carries store_id_alias, built by copying each readable and writable
 * FetchOrder property.
 */
namespace WeltaZo.Carriers.Dlv.Proxy
{
    using System.Runtime.Serialization;
    using Services;

    [DataContract]
    internal class FetchOrderWithAlias : FetchOrder
    {
        public FetchOrderWithAlias(FetchOrder order)
        {
            // Copy reads only FetchOrder's properties, so the alias starts null.
            ReflectionHelper.Copy<FetchOrder>(this, order);
        }

        [DataMember]
        public string store_id_alias { get; set; }
    }
}
