/*
 * Supplies the DALSALOR objects that the shared rating pipeline asks for: a weight calculator,
 * area and general surcharge processors, rate and package-rate processors, and the rate rule
 * processor. Each method builds a new object from its arguments. CreateRateProcessor chooses a
 * freight processor for two specific service codes, and CreateRateRuleProcessor may first update
 * the weekly fuel surcharge, depending on a carrier setting.
 */
using WeltaZo.Carriers.Dalsalor.Fuel;
using WeltaZo.Configuration;
using WeltaZo.Core.Rating.Rates;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Rating;
using WeltaZo.Rating.Processors;
using WeltaZo.Rating.Surcharges;
using WeltaZo.Rating.Weights;
using System;
using System.Collections.Generic;

namespace WeltaZo.Carriers.Dalsalor
{
    /// <summary>
    /// Rate factory that supplies the DALSALOR weight, surcharge and rate processors.
    /// </summary>
    internal class DalsalorRateFactory : RateFactory
    {
        public override ShipWeightCalculator CreateShipWeightCalculator(string siteName, string siteServiceCode, string siteAccountNumber)
        {
            return new DalsalorShipWeightCalculator(siteName, siteServiceCode, siteAccountNumber);
        }

        public override AreaSurchargeProcessor CreateAreaSurchargeProcessor(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, string shipToCity, string shipToState, string shipToZip, string shipToCountry, string originCountry, CountryIsoType countryIsoType, DateTime shipDate)
        {
            return new DalsalorAreaSurchargeProcessor(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, shipDate);
        }

        public override RateProcessor CreateRateProcessor(string siteName, string carrierAbbreviation, string siteServiceCode, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, string freightClass, string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            SiteServiceInfo siteService = new SiteServiceInfo(siteName, siteServiceCode);
            // The site service is resolved to its service code for the destination's country ISO
            // type, and that code is passed on to whichever processor is chosen.
            string maximumCodeByCountryIso = siteService.GetCountryServiceCode(countryIsoType);
            // These two service codes are rated by FreightRateProcessor with a final argument of
            // 0. Every other code goes to DalsalorRateProcessor, which also receives the declared
            // value and the residential and Saturday flags. Each path gets its own new
            // DalsalorShipWeightCalculator.
            if (siteService.Service.Code == "UPSI1F" || siteService.Service.Code == "UPSI1FM")
            {
                return new FreightRateProcessor(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, maximumCodeByCountryIso, countryIsoType, actualWeight, length, width, height, shipDate, new DalsalorShipWeightCalculator(siteName, siteServiceCode, siteAccountNumber), 0);
            }
            return new DalsalorRateProcessor(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, maximumCodeByCountryIso, countryIsoType, actualWeight, length, width, height, shipDate, new DalsalorShipWeightCalculator(siteName, siteServiceCode, siteAccountNumber), declaredValue, isResidential, isSaturdayDelivery);
        }

        public override RateRuleProcessor CreateRateRuleProcessor(ServiceInfo serviceInfo, SpecialServiceDetail specialServiceInfo, PackageRate rate, List<SpecialServiceDetail> specialServiceInfoList)
        {
            // When the setting is on, the fuel surcharge singleton is updated for the rate's ship
            // date before the rule processor is built. Each rule-processor creation therefore
            // triggers its own Update call.
            if (AutoProcessWeeklyFuelSurcharge)
            {
                FuelSurchargeUpdater.Instance.Update(rate.ShipDate);
            }
            return new DalsalorRateRuleProcessor(serviceInfo, specialServiceInfo, rate, specialServiceInfoList);
        }

        public override SurchargeProcessor CreateSurchargeProcessor(ServiceInfo serviceInfo, PackageInfo packageInfo, AddressInfo shipFrom, AddressInfo shipTo, List<SpecialServiceDetail> specialServiceInfoList, PackageSurchargeScope scope)
        {
            return new DalsalorSurchargeProcessor(serviceInfo, packageInfo, shipFrom, shipTo, specialServiceInfoList, scope);
        }

        public override RateProcessor CreatePackageRateProcessor(string siteName, string carrierAbbreviation, string serviceCode, AddressInfo shipFrom, AddressInfo shipTo, PackageInfo package, DateTime shipDate, ShipWeightCalculator shipWeightCalculator)
        {
            return new DalsalorPackageRateProcessor(siteName, carrierAbbreviation, serviceCode, shipFrom, shipTo, package, shipDate, shipWeightCalculator);
        }

        /// <summary>
        /// Read fresh from the DALSALOR carrier settings on each access. Only a value equal to
        /// "True", ignoring case, enables the update; a missing or null setting compares unequal
        /// and gives false.
        /// </summary>
        private static bool AutoProcessWeeklyFuelSurcharge
        {
            get
            {
                CarrierSettings carrierSettings = new CarrierSettings("DALSALOR");
                string setting = carrierSettings.GetSetting("AutoProcessWeeklyFuelSurcharge");
                if (string.Compare(setting, "True", true) == 0)
                {
                    return true;
                }
                return false;
            }
        }
    }
}
