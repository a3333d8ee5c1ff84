using System;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;

namespace bRZ
{
    /// <summary>
    /// LSO Zoned Info
    /// </summary>
    internal class LsoZonedInfo : MK.RouteLookup
    {
        /// <summary>
        /// Lso Zone Finder
        /// </summary>
        protected MK.ZoneLookupResult LsoZoneFinder;

        /// <summary>
        /// Lso Zoned info.
        /// </summary>
        /// <param name="siteName"></param>
        /// <param name="siteServiceCode"></param>
        /// <param name="carrierAbbreviation"></param>
        /// <param name="siteAccountName"></param>
        /// <param name="siteAccountNumber"></param>
        /// <param name="shipToCity"></param>
        /// <param name="shipToState"></param>
        /// <param name="shipToZip"></param>
        /// <param name="shipToCountry"></param>
        /// <param name="originCountry"></param>
        /// <param name="countryIsoType"></param>
        /// <param name="shipDate"></param>
        public LsoZonedInfo(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, string shipToCity, string shipToState, string shipToZip, string shipToCountry, string originCountry, WeltaZo.Integration.DataObjects.Rating.CountryIsoType countryIsoType, DateTime shipDate)
            : base(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, shipDate)
        {
            // If the located object is not a App.ZoneRating.LsoZoneResolver, the cast gives null, and construction fails
            // with the exception below.
            App.ZoneRating.LsoZoneResolver zoneFinder = Jd.KJ.KK(siteName, siteServiceCode, siteAccountNumber, siteAccountName, shipToCity, shipToState, shipToZip, shipToCountry, countryIsoType) as App.ZoneRating.LsoZoneResolver;
            if (zoneFinder == null)
            {
                throw new Exception("Unable to load zone finder for LSO");
            }
            // Only a WeltaZoException is caught here. Any other exception from Jh still ends
            // construction.
            try
            {
                LsoZoneFinder = zoneFinder.LookupZone();
            }
            catch (WeltaZoException)
            {   // Lso zoning is optional
                // A null finder is allowed from here on. Every property below returns false or
                // null in that case, and gZ reports the service as unavailable.
                LsoZoneFinder = null;
            }
        }


        /// <summary>
        /// Get the appropriate service code for the rate request to use.
        /// </summary>
        /// <returns>Service code</returns>
        public override string GetZone()
        {
            // Service code LSOM is checked first, so it never needs a zone finder and never fails
            // on zoning.
            if (service.ServiceCode.Equals("LSOM", StringComparison.InvariantCultureIgnoreCase))
            {   // In LSOM mode, we don't need zoning
                return string.Empty;
            }
            if (LsoZoneFinder == null)
            {
                throw App.Shipping.Support.ShipmentHelpers.CreateException(MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination, service.ServiceCode);
            }
            // LSO1E needs large one-day coverage and LSOEC needs large two-day coverage at the
            // destination. Otherwise the request fails as not available to the destination.
            if (service.ServiceCode.Equals("LSO1E", StringComparison.InvariantCultureIgnoreCase) && !HasLarge1Day)
            {
                throw App.Shipping.Support.ShipmentHelpers.CreateException(MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination, siteServiceCode);
            }
            if (service.ServiceCode.Equals("LSOEC", StringComparison.InvariantCultureIgnoreCase) && !HasLarge2Day)
            {
                throw App.Shipping.Support.ShipmentHelpers.CreateException(MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination, siteServiceCode);
            }
            return LsoZoneFinder.Ns;
        }


        /// <summary>
        /// Get whether large two day is supported.
        /// </summary>
        public bool HasLarge2Day
        {
            get
            {
                if (LsoZoneFinder == null)
                {
                    return false;
                }
                // Large two-day holds only when the finder value equals "EC", ignoring case.
                return String.Compare(LsoZoneFinder.NB, "EC", true) == 0;
            }
        }


        /// <summary>
        /// Get whether large one day is supported.
        /// </summary>
        public bool HasLarge1Day
        {
            get
            {
                if (LsoZoneFinder == null)
                {
                    return false;
                }
                return LsoZoneFinder.Ny;
            }
        }


        /// <summary>
        /// Get whether EC is supported for small packages.
        /// </summary>
        public bool SupportsSmallEc
        {
            get
            {
                if (LsoZoneFinder == null)
                {
                    return false;
                }
                return LsoZoneFinder.Nv;
            }
        }


        /// <summary>
        /// Returns the ground delivery time for this zone and service level
        /// </summary>
        public int? GroundDeliveryTime
        {
            get
            {
                if (LsoZoneFinder == null)
                {
                    return null;
                }
                return LsoZoneFinder.Np;
            }
        }
    }
}
