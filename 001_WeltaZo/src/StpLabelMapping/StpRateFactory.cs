/*
 * Plugs into the default rating module and only builds carrier calculators, without rating
 * anything itself. A freight request becomes an aLe.StpRateRequest. A special service becomes an
 * StpServiceRate, and a package rate becomes an aLe.StpQuote. The caller then runs these
 * calculators to get prices.
 */
using CwtRating;
using WeltaZo.Integration.DataObjects.Rating;
using System;
using System.Collections.Generic;
using WeltaZo.Carriers.Dalsalor.Services.RatingWorkers;
using WeltaZo.Carriers.Rating.Calculators;
using WeltaZo.Carriers.Rating.Weights;

namespace StpLabelMapping
{
    internal class StpRateFactory : Fz.DefaultRatingModule
    {
        #region Public Methods
        public override IPackageRateCalculator CreateFreightPackageRateCalculator(string siteName,
            string carrierAbbreviation, string siteServiceCode,
            string siteAccountName, string siteAccountNumber,
            string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip,
            string shipToCountry, CountryIsoType countryIsoType, decimal actualWeight,
            int length, int width, int height,
            DateTime shipDate, string freightClass, string freightCompany, decimal freightDiscount, decimal freightTotalWeight,
            decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            // The freight request is built from the address, dimensions, actual weight, ship date,
            // declared value and delivery flags.
            return new aLe.StpRateRequest(siteName, siteServiceCode, carrierAbbreviation, siteAccountName,
                siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry,
                shipToCountry, countryIsoType, actualWeight, length, width, height, shipDate, declaredValue,
                isResidential, isSaturdayDelivery);
        }

        public override ISpecialServiceRateCalculator CreateSpecialServiceRateCalculator(ServiceInfo serviceInfo, SpecialServiceInfo specialServiceInfo,
            PackageRate rate, List<SpecialServiceInfo> specialServiceInfoList)
        {
            // The StpServiceRate built here gives back a zero charge for any special service.
            return new StpServiceRate(serviceInfo, specialServiceInfo, rate, specialServiceInfoList);
        }

        public override IPackageRateCalculator CreatePackageRateCalculator(string siteName, string carrierAbbreviation, string serviceCode, 
            AddressInfo shipFrom, AddressInfo shipTo, PackageInfo package, DateTime shipDate, IShipWeightCalculator shipWeightCalculator)
        {
            // Arguments pass through in the same order as received, including the caller's weight
            // calculator.
            return new aLe.StpQuote(siteName, carrierAbbreviation, serviceCode, shipFrom, shipTo, package, shipDate, shipWeightCalculator);
        }
        #endregion
    }
}
