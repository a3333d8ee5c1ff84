/*
 * Rating module hook for this carrier: the framework asks it for calculators, and each override
 * builds the carrier-specific one from the arguments it receives.
 */
using System;

using WeltaZo.Carriers.Fsd;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Carriers.Rating.Calculators;
using WeltaZo.Carriers.Dalsalor.Services.RatingWorkers;

namespace WeltaZo.Carriers.Fsd
{
    internal class FsdActivator : Fz.DefaultRatingModule
    {
        /// <summary>
        /// Freight class, freight company, freight discount and freight total weight are not
        /// forwarded, so the returned FsdRate rates a single package from its own weight,
        /// dimensions and address. Constructing it also logs the rate request.
        /// </summary>
        public override IPackageRateCalculator CreateFreightPackageRateCalculator(string siteName, string carrierAbbreviation, string siteServiceCode,
                    string siteAccountName, string siteAccountNumber, string shipToStreetAddress,
                    string shipToCity, string shipToState, string shipToZip, string shipToCountry,
                    CountryIsoType countryIsoType,
                    decimal actualWeight, int length, int width, int height, DateTime shipDate,
                    string freightClass, string freightCompany, decimal freightDiscount, decimal freightTotalWeight,
                    decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            return new FsdRate(siteName, carrierAbbreviation, siteServiceCode, siteAccountName, siteAccountNumber,
                shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry,
                countryIsoType,
                actualWeight, length, width, height, shipDate, declaredValue,
                isResidential, isSaturdayDelivery);
        }

        public override ISpecialServiceRateCalculator CreateSpecialServiceRateCalculator(ServiceInfo serviceInfo,
                                                SpecialServiceInfo specialServiceInfo,
                                                PackageRate rate,
                                                System.Collections.Generic.List<SpecialServiceInfo> specialServiceInfoList)
        {
            // All four arguments are passed on unchanged to the returned special-service
            // calculator.
            return new ceC.FsdRateResponseJob(serviceInfo, specialServiceInfo, rate, specialServiceInfoList);
        }
    }
}
