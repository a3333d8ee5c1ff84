/*
 * Abstract base for the region resolvers. It stores the service, origin and destination values
 * once, and each subclass builds its own rstZonesRegion query from them in GetZoneRegionId.
 */
using WeltaZo.Integration.Resources;
using RatingLookups;
using Bx;
using CarrierIntegration = WeltaZo.Integration;
using CarrierData = WeltaZo.Integration.DataObjects;
using Fz;

namespace App.ZoneRegionLookup
{
    internal abstract class RegionZoneBase
    {
        protected readonly CarrierServiceInfo CarrierService;
        protected readonly OriginAddress Origin;
        protected readonly string ShipToCity;
        protected readonly string ShipToState;
        protected readonly string ShipToPostalCode;
        protected readonly string ShipToCountry;
        /// <summary>
        /// Kept as the enum; subclasses bind it directly to the SQL test parameters.
        /// </summary>
        protected readonly CarrierIntegration.DataObjects.Rating.CountryIsoType CountryIsoType;

        public RegionZoneBase(CarrierServiceInfo info, OriginAddress origin, string shipToCity, string shipToState, string shipToPostalCode, string shipToCountry, CarrierIntegration.DataObjects.Rating.CountryIsoType countryIsoType)
        {
            CarrierService = info;
            Origin = origin;
            ShipToCity = shipToCity;
            ShipToState = shipToState;
            ShipToPostalCode = shipToPostalCode;
            ShipToCountry = shipToCountry;
            CountryIsoType = countryIsoType;
        }

        /// <summary>
        /// Returns the zone region id or throws when no row matches, as each subclass shown here
        /// does.
        /// </summary>
        public abstract int GetZoneRegionId();
    }
}
