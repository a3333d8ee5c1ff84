using System;
using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Rating;

namespace bNP
{
    /// <summary>
    /// The PBI rating module the rating factory names: a package is priced by bOv, a rate quote by
    /// PbiRateCalculator.
    /// </summary>
    internal class bPN : Fz.DefaultRatingModule
    {
        public override WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator CreateFreightPackageRateCalculator(string siteName, string carrierAbbreviation, string siteServiceCode, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, string freightClass, string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            return new bOv(siteName, carrierAbbreviation, siteServiceCode, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, countryIsoType, actualWeight, length, width, height, shipDate, declaredValue, isResidential, isSaturdayDelivery);
        }

        public override NE.WrappedRateManager CreatePackageSurchargeRate(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, DateTime shipDate, AddressInfo shipTo, IEnumerable<PackageInfo> items, string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal freightShipmentMinimumRate)
        {
            return new PbiRateCalculator(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipDate, shipTo, items, freightCompany, freightDiscount, freightTotalWeight, freightShipmentMinimumRate);
        }
    }
}
