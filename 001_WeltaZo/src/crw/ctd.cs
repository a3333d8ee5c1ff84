using System;
using WeltaZo.Carriers.Rating.Calculators;
using WeltaZo.Integration.DataObjects.Rating;

namespace crw
{
    /// <summary>
    /// The FedEx (FDX) rating module: a package is rated by the carrier's rate service
    /// (cwp.FdxApiFactory.CreateRateRequest); freight class, company, discount and weight are not
    /// passed on, and the ship-to country stands for the origin country, which the rate request
    /// does not read.
    /// </summary>
    internal class ctd : Fz.DefaultRatingModule
    {
        public override IPackageRateCalculator CreateFreightPackageRateCalculator(string siteName, string carrierAbbreviation, string siteServiceCode,
                    string siteAccountName, string siteAccountNumber, string shipToStreetAddress,
                    string shipToCity, string shipToState, string shipToZip, string shipToCountry,
                    CountryIsoType countryIsoType,
                    decimal actualWeight, int length, int width, int height, DateTime shipDate,
                    string freightClass, string freightCompany, decimal freightDiscount, decimal freightTotalWeight,
                    decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            return cwp.FdxApiFactory.CreateRateRequest(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber,
                shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, shipToCountry, countryIsoType,
                actualWeight, length, width, height, shipDate, declaredValue, isResidential, isSaturdayDelivery);
        }
    }
}
