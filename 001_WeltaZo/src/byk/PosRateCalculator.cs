/*
 * Rates a POS package through the inherited calculator; the constructor forwards every argument
 * unchanged, and the only change is to the zone number of each rate that OI returns.
 */
using System;
using WeltaZo.Core.Rating.Rates;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;

namespace byk
{
    internal class PosRateCalculator : NE.Qd
    {
        public PosRateCalculator(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, string originCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator shipWeightCalculator, decimal declaredValue, bool isResidential, bool isSaturdayDelivery) : base(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, actualWeight, length, width, height, shipDate, shipWeightCalculator, declaredValue, isResidential, isSaturdayDelivery)
        {
        }


        protected override PackageRate OI(decimal pubRate, decimal negRate, decimal shipWeight, string carrierAbbreviation, string siteServiceCode, string siteServiceDescription, string carrierServiceCode, string carrierServiceDescription, string accountNumber, int serviceLevel)
        {
            // The base builds the whole rate first, so only its zone is adjusted afterwards.
            PackageRate packageRate = base.OI(pubRate, negRate, shipWeight, carrierAbbreviation, siteServiceCode, siteServiceDescription, carrierServiceCode, carrierServiceDescription, accountNumber, serviceLevel);
            // Only zones strictly above 1000 are reduced; a zone of exactly 1000 is left as it is.
            if (packageRate.Zone.ZoneNumber > 1000)
            {
                // The remainder keeps the last three digits. For example, zone 1005 becomes 5, and
                // 2000 becomes 0.
                packageRate.Zone.ZoneNumber = packageRate.Zone.ZoneNumber % 1000;
            }
            return packageRate;
        }

    }
}
