/*
 * Creates the UMI rating pieces: a weight calculator, a freight package rate calculator chosen by
 * whether the UMI service is domestic, and a special service calculator that receives every
 * argument unchanged.
 */
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using Fz;
using LN;
using NE;
using System;
using System.Collections.Generic;

namespace bqc
{
    internal class UmiRatingFactory : Fz.DefaultRatingModule
    {
        public override WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator CreateShipWeightCalculator(string siteName, string siteServiceCode, string siteAccountNumber)
        {
            return new UmiWeightRater(siteName, siteServiceCode, siteAccountNumber);
        }
        public override WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator CreateFreightPackageRateCalculator(string siteName, string carrierAbbreviation, string siteServiceCode, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, string freightClass, string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            // The service is resolved again from site name and service code on each call, the same
            // way UmiPackageLabelData does it.
            var spi = new UmiService(siteName, siteServiceCode);
            // Domestic services get a calculator built with a fresh weight calculator from
            // CreateShipWeightCalculator. Other services get one that takes the literal "UNITED
            // STATES" after the ship-to country and null as its last argument, with no declared
            // value, residential or Saturday delivery arguments.
            if (spi.IsDomestic)
                return new Qd(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, shipToCountry, countryIsoType, actualWeight, length, width, height, shipDate, CreateShipWeightCalculator(siteName, siteServiceCode, siteAccountNumber), declaredValue, isResidential, isSaturdayDelivery);
            else
                return new So(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, "UNITED STATES", countryIsoType, actualWeight, length, width, height, shipDate, null);
        }

        public override WeltaZo.Carriers.Rating.Calculators.ISpecialServiceCalculator CreateSpecialServiceCalculator(ServiceInfo serviceInfo, PackageInfo packageInfo, AddressInfo shipFrom, AddressInfo shipTo, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList, WeltaZo.Core.Rating.Rates.PackageSurchargeScope scope)
        {
            return new UmiSpecialServiceCalculator(serviceInfo, packageInfo, shipFrom, shipTo, specialServiceInfoList, scope);
        }
    }
}
