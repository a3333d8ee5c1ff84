using System;
using at;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;

namespace bRZ
{
    /// <summary>
    /// Wrapper for the Shipment used to interrogate more info about the shipment.
    /// </summary>
    internal class LsoShipmentWrapper : at.ShippingBindingInformation
    {
        /// <summary>
        /// The lso special service.
        /// </summary>
        private readonly LsoSpecialServiceInfo LsoSpecialService;

        /// <summary>
        /// The LSO zoned info. 
        /// </summary>
        protected readonly LsoZonedInfo ZonedInfo;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="shipment">The shipment to evaluate.</param>
        public LsoShipmentWrapper(Shipment shipment)
            : base(shipment)
        {
            // This assumes the requested service item is a SiteService. If it is not, the cast
            // gives null and the next line fails.
            SiteService siteService = Shipment.RequestedService.Item as SiteService;
            LsoSpecialService = new LsoSpecialServiceInfo(Shipment.ShipmentIdentifier.SiteName, siteService.SiteServiceCode);

            DateTime shipDate = GetDefaultShipDate();
            string destZip = GetZip5WithFiller().Base;
            // The destination is always rated as United States. The same value is passed as both
            // the destination and origin country.
            string destCountry = "United States";

            ZonedInfo = new LsoZonedInfo(shipment.SiteAccount.SiteName, LsoSpecialService.SiteServiceCode, LsoSpecialService.CarrierName, shipment.SiteAccount.SiteAccountName, shipment.SiteAccount.SiteAccountNumber, shipment.ShipToAddress.City, shipment.ShipToAddress.State, destZip, destCountry, destCountry, WeltaZo.Integration.DataObjects.Rating.CountryIsoType.US, shipDate);
        }


        /// <summary>
        /// Gets whether the shipment is within the extended area.
        /// </summary>
        /// <returns>Whether the shipment is within the extended area.</returns>
        /// <summary>
        /// Throws when the service cannot ship the shipment to its destination (as the route code
        /// finds).
        /// </summary>
        public void Validate()
        {
            GetDefaultManifestType();
        }

        /// <summary>Whether the destination's lane offers Saturday delivery.</summary>
        public bool IsSaturdayDeliveryAvailable()
        {
            return ZonedInfo.SupportsSmallEc;
        }

        public bool IsWithinExtendedAreaSurcharge()
        {
            return ZonedInfo.SupportsSmallEc;
        }


        /// <summary>
        /// Gets the CarrierService code that will be used for zone lookup, rate lookup, etc.
        /// </summary>
        /// <returns>Value to use when checking zone information.</returns>
        public override string GetDefaultManifestType()
        {
            // McManus and ValleyStar modes skip zoning entirely and use no service code.
            if (LsoSpecialService.IsMcManusActive)
            {
                return String.Empty;
            }
            if (LsoSpecialService.IsValleyStarActive)
            {
                return string.Empty;
            }
            // Get the service code
            string serviceCode = ZonedInfo.GetZone();
            // An empty code from zoning is treated as unavailable. This also covers the LSOM case,
            // where ZonedInfo returns an empty string.
            if (string.IsNullOrEmpty(serviceCode))
            {
                throw App.Shipping.Support.ShipmentHelpers.CreateException(MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination, LsoSpecialService.SiteServiceCode);
            }

            // Extended-rate mode additionally needs large one-day coverage at the destination.
            if (LsoSpecialService.IsExtendedRateSurchargesActive && !ZonedInfo.HasLarge1Day)
            {
                throw App.Shipping.Support.ShipmentHelpers.CreateException(MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination, LsoSpecialService.SiteServiceCode);
            }
            return serviceCode;
        }
    }
}
