/*
 * Supplies LSO-specific rating objects by overriding the factory methods of
 * Fz.DefaultRatingModule, and each override ends in a single constructor call. The package,
 * special-service and surcharge methods pass their arguments on as given. The freight method first
 * derives an origin country through NE.PS and a weight calculator through
 * CreateShipWeightCalculator. It then passes both into NE.Qd along with the caller's values.
 * Because it calls the virtual CreateShipWeightCalculator instead of constructing
 * LN.WeightCalculator directly, an override of that method also changes the weight calculator that
 * freight rating uses.
 */
using System;
using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Core;

namespace bRZ
{
    internal class LsoNetRateCalculatorBasicInfoFactory : Fz.DefaultRatingModule
    {
        public override WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator CreatePackageRateCalculator(string siteName, string carrierAbbreviation, string serviceCode, AddressInfo shipFrom, AddressInfo shipTo, PackageInfo package, DateTime shipDate, WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator shipWeightCalculator)
        {
            // Each call returns a new calculator; shipFrom, shipTo and package are handed over as
            // given, and nothing here checks them for null.
            return new NE.Oz(siteName, carrierAbbreviation, serviceCode, shipFrom, shipTo, package, shipDate, shipWeightCalculator);
        }

        public override WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator CreateFreightPackageRateCalculator(string siteName, string carrierAbbreviation, string siteServiceCode, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, string freightClass, string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            // NE.PS is built only so that its Qc method can turn countryIsoType into the origin
            // country string passed to NE.Qd below.
            NE.PS calc = new NE.PS(siteName, siteServiceCode);
            string originCountry = calc.Qc(countryIsoType);
            // Goes through the virtual method, so freight rating gets the same weight calculator
            // that CreateShipWeightCalculator hands any other caller for this site, service and
            // account.
            WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator weightCalc = CreateShipWeightCalculator(siteName, siteServiceCode, siteAccountNumber);
            // In this call siteServiceCode comes before carrierAbbreviation, which is the reverse
            // of their order in this method's own parameter list.
            return new NE.Qd(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, actualWeight, length, width, height, shipDate, weightCalc, declaredValue, isResidential, isSaturdayDelivery);
        }

        public override WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator CreateShipWeightCalculator(string siteName, string siteServiceCode, string siteAccountNumber)
        {
            return new LN.WeightCalculator(siteName, siteServiceCode, siteAccountNumber);
        }

        public override WeltaZo.Carriers.Rating.Calculators.ISpecialServiceRateCalculator CreateSpecialServiceRateCalculator(ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, PackageRate rate, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList)
        {
            return new LsoSurchargeRateInfo(serviceInfo, specialServiceInfo, rate, specialServiceInfoList);
        }

        public override WeltaZo.Carriers.Rating.Calculators.ISpecialServiceCalculator CreateSpecialServiceCalculator(ServiceInfo serviceInfo, PackageInfo packageInfo, AddressInfo shipFrom, AddressInfo shipTo, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList, WeltaZo.Core.Rating.Rates.PackageSurchargeScope scope)
        {
            return new NE.Qn(serviceInfo, packageInfo, shipFrom, shipTo, specialServiceInfoList, scope);
        }

        public override NE.WrappedRateManager CreatePackageSurchargeRate(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, System.DateTime shipDate, AddressInfo shipTo, System.Collections.Generic.IEnumerable<PackageInfo> items, string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal freightShipmentMinimumRate)
        {
            // A null freightCompany becomes an empty string, so LoneStarRateCalculator always
            // receives a non-null company name; the numeric freight values pass through unchanged.
            return new LoneStarRateCalculator(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipDate, shipTo, items, freightCompany ?? string.Empty, freightDiscount, freightTotalWeight, freightShipmentMinimumRate);
        }
    }
}
