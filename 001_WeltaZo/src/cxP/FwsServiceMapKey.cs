using WeltaZo.Integration;


namespace cxP
{
    internal class FwsServiceMapKey : App.Shipping.Support.CacheKey
    {
        // The carrier service code
        private readonly string carrierServiceCode;

        public FwsServiceMapKey( string carrierServiceCode )
            : base( new[] { carrierServiceCode, "fws.servicemap.V21" }  )
        {
            // Stored as given, including null, with no check.
            this.carrierServiceCode = carrierServiceCode;
        }

        // The carrier service code for the service
        public string CarrierServiceCode
        {
            get { return carrierServiceCode; }
        }
    }
}
