namespace WeltaZo.Carriers.Dlv.Proxy
{
    using System.Runtime.Serialization;
    using Services;

    [DataContract]
    internal class FetchEstimateOrderWithAlias : FetchEstimateOrder
    {
        public FetchEstimateOrderWithAlias(FetchEstimateOrder order)
        {
            // Copies each readable and writable FetchEstimateOrder property, then leaves
            // store_id_alias null for the caller to set.
            ReflectionHelper.Copy<FetchEstimateOrder>(this, order);
        }

        [DataMember]
        public string store_id_alias { get; set; }
    }
}
