/*
 * Supplies the DALSALOR zone for a shipment by looking up a route code from the destination
 * country, ZIP code and ship date. All other state sits in the RouteLookup base, which the
 * constructor fills with its arguments exactly as given.
 */
using System;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using Uz = MK;

namespace Zd
{
    /// <summary>
    /// Carrier entry for DALSALOR; all state is held by the base class, which receives every constructor
    /// argument unchanged.
    /// </summary>
    internal class DalsalorCarrier : Uz.RouteLookup
    {
        #region Init
        public DalsalorCarrier(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, string shipToCity, string shipToState, string shipToZip, string shipToCountry, string originCountry, CountryIsoType countryIsoType, DateTime shipDate)
            : base(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, shipDate)
        {
        }
        #endregion

        #region Methods
        public override string GetZone()
        {
            // The ship-to country is resolved using the ISO type derived from countryIsoCode, and
            // only the resolved country's name goes to the route lookup. The route code string
            // that comes back is returned as the zone.
            return WeltaZo.Carriers.Dalsalor.Routing.DalsalorRoutes.GetDalsalorRouteCode(RatingLookups.CountryLookup.ResolveCountry(shipToCountry, RatingLookups.CountryLookup.CodeToIsoType(countryIsoCode)).CountryName, shipToZip, shipDate);
        }
        #endregion
    }
}
