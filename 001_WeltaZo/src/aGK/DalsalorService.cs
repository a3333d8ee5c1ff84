namespace aGK
{
    using WeltaZo.Integration.Exceptions;

    /// <summary>
    /// DalsalorService is an encapsulated version of DigitalSiteService,
    /// that is tasked the knowledge of DALSALOR services.
    /// </summary>
    internal class DalsalorService : at.ShippingService
    {
        /// <summary>
        /// Instantiate a new instance of the DALSALORService.
        /// </summary>
        /// <param name="siteName">The configured site name for the service.</param>
        /// <param name="service">A service that is associated
        /// with the digitalsiteservice</param>
        public DalsalorService(string siteName, WeltaZo.Integration.DataObjects.Shipping.SiteService service)
            : base(siteName, "UHS", service.SiteServiceCode)
        { }
        /// <summary>
        /// Instantiate a new instance of the DALSALORService.
        /// </summary>
        /// <param name="siteName">The configured site name for the service.</param>
        /// <param name="siteServiceCode">The code of a service that is associated
        /// with the digitalsiteservice</param>
        public DalsalorService(string siteName, string siteServiceCode)
            : base(siteName, "UHS", siteServiceCode)
        { }

        #region DALSALOR Services

        /// <summary>
        /// Each Premier family is matched by an exact service code in three variants (base, A and
        /// P). A new variant must be added here, or CheckForPremier sends no Premier category.
        /// </summary>
        public virtual bool IsDalsalorPremierPriorityAir()
        {
            // Comparison is ordinal and case-sensitive on Abbreviation.
            return Abbreviation == "UHSPP1" || Abbreviation == "UHSPP1A" || Abbreviation == "UHSPP1P";
        }

        public virtual bool IsDalsalorPremierStandard()
        {
            return Abbreviation == "UHSPS1" || Abbreviation == "UHSPS1A" || Abbreviation == "UHSPS1P";
        }

        public virtual bool IsDalsalorPremierPriority()
        {
            return Abbreviation == "UHSPG1" || Abbreviation == "UHSPG1A" || Abbreviation == "UHSPG1P";
        }

        #endregion
    }
}
