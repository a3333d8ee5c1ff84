using System;

using WeltaZo.Core;
using WeltaZo.Core.Rating;
using WeltaZo.Core.Rating.Rates;

using WeltaZo.Integration.DataObjects.Rating;
namespace aOv
{
    /// <summary>
    /// Service surcharge request whose key is built by aWt.SddRoute.GetSortCode from two of its base values.
    /// </summary>
    class DalsalorServiceSurchargeRequest : MK.RouteLookup
    {

        public DalsalorServiceSurchargeRequest(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber,
                                        string shipToCity, string shipToState, string shipToZip, string shipToCountry, string originCountry,
                                        CountryIsoType countryIsoType,
                                        DateTime shipDate)
               : base(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber,
                        shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, shipDate)
        {

        }

        public override string GetZone()
        {
            // The key is built from the ship-to zip and ship date only, so two requests that match on those two values
            // give the same key.
            return aWt.SddRoute.GetSortCode(this.shipToZip, this.shipDate);
        }

    }
}
