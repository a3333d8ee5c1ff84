/*
 * Supplies the PMD implementations of the rating module's factory methods. The freight calculator
 * is a PmdPackageRater whose ship weight calculator comes from this factory's own
 * CreateShipWeightCalculator, so overriding that method also changes package rating. Zone lookups
 * go to PmdZoneProvider. Special service charges go to PmdSpecialServiceRater, which returns a
 * zero charge when the package's negotiated rate is zero.
 */
using System;
using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Rating;
using Fz;
using LN;
using MK;
using NE;

namespace blO
{
    /// <summary>
    /// Rating factory for PMD.
    /// </summary>
    internal class PmdRatingFactory : Fz.DefaultRatingModule
    {
        public override WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator CreateFreightPackageRateCalculator(string siteName, string carrierAbbreviation, string siteServiceCode,
            string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity,
            string shipToState, string shipToZip, string shipToCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, string freightClass, string freightCompany,
            decimal freightDiscount, decimal freightTotalWeight, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            // The freight class, company, discount and total weight arguments are not passed on,
            // so PMD rating uses only the address, dimensions, weight, date, declared value and
            // delivery flags.
            return new PmdPackageRater(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber,
                shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, shipToCountry, countryIsoType, actualWeight, length, width, height, shipDate,
                this.CreateShipWeightCalculator(siteName, siteServiceCode, siteAccountNumber), declaredValue,
                isResidential, isSaturdayDelivery);
        }

        public override WeltaZo.Carriers.Rating.Zones.IZoneCalculator CreateZoneCalculator(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName,
            string siteAccountNumber, string shipToCity, string shipToState, string shipToZip, string shipToCountry,
            string originCountry, CountryIsoType countryIsoType, DateTime shipDate)
        {
            return new PmdZoneProvider(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber,
                shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, shipDate);
        }

        public override WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator CreateShipWeightCalculator(string siteName, string siteServiceCode, string siteAccountNumber)
        {
            // Ship weights come from a SiteServiceRate keyed by site name, service code and
            // account number; the freight calculator above gets its weight calculator from this
            // same method.
            return new CalteviaCarrier.SiteServiceRate(siteName, siteServiceCode, siteAccountNumber);
        }

        public override WeltaZo.Carriers.Rating.Calculators.ISpecialServiceRateCalculator CreateSpecialServiceRateCalculator(ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, PackageRate rate,
            List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList)
        {
            // The package rate goes to PmdSpecialServiceRater, which checks its negotiated rate
            // before any base charge calculation.
            return new PmdSpecialServiceRater(serviceInfo, specialServiceInfo, rate, specialServiceInfoList);
        }
    }
}
