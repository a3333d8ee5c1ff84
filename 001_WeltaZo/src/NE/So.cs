using System;
using WeltaZo.Carriers.Rating.Weights;
using WeltaZo.Integration.DataObjects.Rating;

namespace NE
{
    /// <summary>
    /// A package rate request answered from the rate tables, with no declared value and neither
    /// residential nor Saturday delivery. Without a ship weight calculator, the carrier module's
    /// own calculator for the service weighs the package.
    /// </summary>
    internal class So : Qd
    {
        public So(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber,
                  string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, string originCountry,
                  CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, IShipWeightCalculator shipWeightCalculator)
            : base(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, originCountry,
                   countryIsoType, actualWeight, length, width, height, shipDate,
                   shipWeightCalculator ?? Fz.CarrierRatingServiceFactory.Create(siteName, carrierAbbreviation).CreateShipWeightCalculator(siteName, siteServiceCode, siteAccountNumber),
                   decimal.Zero, false, false)
        {
        }
    }
}
