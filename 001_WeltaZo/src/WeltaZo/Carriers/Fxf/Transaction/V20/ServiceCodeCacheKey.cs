namespace WeltaZo.Carriers.Fxf.Transaction.V20
{
    /// <summary>
    /// cache key for singleton objects that provide data matching FXF service codes
    /// with the corresponding proxy data objects and enum values
    /// </summary>
    internal class ServiceCodeCacheKey : WeltaZo.Caching.CacheKey
    {
        private readonly string carrierServiceCode;
        /// <summary>
        /// The key combines the code with a fixed "fws.servicemap" part so it cannot collide with
        /// other cached entries using the same code text.
        /// </summary>
        public ServiceCodeCacheKey(string carrierServiceCode)
            : base(new string[] { carrierServiceCode, "fws.servicemap" })
        {
            this.carrierServiceCode = carrierServiceCode;
        }

        public string CarrierServiceCode
        {
            get { return this.carrierServiceCode; }
        }
    }
}
