namespace WeltaZo.Carriers.Dalsalor.Gateways
{
    /// <summary>
    /// The answers of the DALSALOR worldwide service verification (DalsalorQueryRepository): whether
    /// a service, a lane of a service or a billing term is allowed between two countries.
    /// </summary>
    internal static class DalsalorWorldwideService
    {
        /// <summary>A service type to a destination country, from the worldwide service catalog.</summary>
        internal class DalsalorWorldwideServiceCatalogResult
        {
            public string OriginIsoAlpha2 { get; set; }
            public string DestinationIsoAlpha2 { get; set; }
            public string ServiceTypeCode { get; set; }
            public bool Allowed { get; set; }
        }

        /// <summary>A service type between two places; a denied lane may still allow letters or packages.</summary>
        internal class DalsalorWorldwideServiceResult
        {
            public string ServiceTypeCode { get; set; }
            public string OriginIsoAlpha2 { get; set; }
            public string OriginCity { get; set; }
            public string OriginPostalCode { get; set; }
            public string DestinationIsoAlpha2 { get; set; }
            public string DestinationCity { get; set; }
            public string DestinationPostalCode { get; set; }
            public bool Allowed { get; set; }
            public bool DenyPackage { get; set; }
            public bool DenyLetter { get; set; }
        }

        /// <summary>A billing term to a destination country.</summary>
        internal class DalsalorWorldwideBillingResult
        {
            public string OriginIsoAlpha2 { get; set; }
            public string DestinationIsoAlpha2 { get; set; }
            public string BillingCode { get; set; }
            public bool Allowed { get; set; }
        }
    }
}
