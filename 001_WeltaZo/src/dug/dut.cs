/*
 * Rating module for ASC that points the rating factories at this carrier's classes. Ship weights
 * come from LN.WeightCalculator and freight package rates from duq, which makes a live ASC rate
 * call. Package surcharge rating comes from dup, which uses NE.So per package and duq for the
 * aggregate. Each factory only forwards its arguments. duq's constructor takes carrierAbbreviation
 * before siteServiceCode, while dup takes siteServiceCode first, so the orders differ on purpose.
 */
using Bx;

namespace dug
{
    internal class dut : Fz.DefaultRatingModule
    {
        /// <summary>
        /// Ship weight uses the same calculator type that dup shares across its package calls.
        /// </summary>
        public override WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator CreateShipWeightCalculator(
          string siteName,
          string siteServiceCode,
          string siteAccountNumber)
        {
            return new LN.WeightCalculator(siteName, siteServiceCode, siteAccountNumber);
        }

        public override WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator CreateFreightPackageRateCalculator(
          string siteName,
          string carrierAbbreviation,
          string siteServiceCode,
          string siteAccountName,
          string siteAccountNumber,
          string shipToStreetAddress,
          string shipToCity,
          string shipToState,
          string shipToZip,
          string shipToCountry,
          WeltaZo.Integration.DataObjects.Rating.CountryIsoType countryIsoType,
          decimal actualWeight,
          int length,
          int width,
          int height,
          System.DateTime shipDate,
          string freightClass,
          string freightCompany,
          decimal freightDiscount,
          decimal freightTotalWeight,
          decimal declaredValue,
          bool isResidential,
          bool isSaturdayDelivery
        )
        {
            // Forwards in duq's order: site name, then carrier abbreviation, then service code.
            return new duq(siteName, carrierAbbreviation, siteServiceCode, siteAccountName, siteAccountNumber,
                shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, countryIsoType, actualWeight,
                length, width, height, shipDate, declaredValue, isResidential, isSaturdayDelivery);
        }

        public override NE.WrappedRateManager CreatePackageSurchargeRate(
          string siteName,
          string siteServiceCode,
          string carrierAbbreviation,
          string siteAccountName,
          string siteAccountNumber,
          System.DateTime shipDate,
          WeltaZo.Integration.DataObjects.Rating.AddressInfo shipTo,
          System.Collections.Generic.IEnumerable<WeltaZo.Integration.DataObjects.Rating.PackageInfo> items,
          string freightCompany,
          decimal freightDiscount,
          decimal freightTotalWeight,
          decimal freightShipmentMinimumRate)
        {
            // Forwards in dup's order: site name, then service code, then carrier abbreviation.
            return new dup(siteName, siteServiceCode, carrierAbbreviation, siteAccountName,
                siteAccountNumber, shipDate, shipTo, items, freightCompany, freightDiscount, freightTotalWeight,
                freightShipmentMinimumRate);
        }
    }
}
