/*
 * Provides the default IRateCalculatorFactory that CarrierRatingServiceFactory hands to
 * RatingServiceWrapper for the DLV, MIRETO, RSD and XPO codes, so every wrapper call for those
 * carriers lands here. Each method builds and returns a new calculator object, and the class has
 * no fields, so calls share no state and can come in any order. Most methods pass their arguments
 * straight to a constructor. The freight package path and the CWT surcharge path also build a
 * weight calculator through the virtual CreateShipWeightCalculator, so a subclass that overrides
 * it changes the weigher for both.
 */
using System;
using System.Collections.Generic;
using WeltaZo.Core.Rating.Rates;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Carriers.Dalsalor.Services.RatingWorkers;
using WeltaZo.Carriers.Rating.Calculators;
using WeltaZo.Carriers.Rating.Factories;
using WeltaZo.Carriers.Rating.Weights;
using WeltaZo.Carriers.Rating.Zones;
using App.ServiceCaching;

namespace Fz
{
    /// <summary>
    /// Every member is virtual, so a carrier module can derive from this class and replace single
    /// calculators while keeping the rest.
    /// </summary>
    internal class DefaultRatingModule : IRateCalculatorFactory
    {
        /// <summary>
        /// CreateFreightPackageRateCalculator and CreatePackageSurchargeRate call this through the
        /// virtual slot, so a subclass overriding it also changes
        /// the weigher those methods use.
        /// </summary>
        public virtual IShipWeightCalculator CreateShipWeightCalculator(string siteName,
            string siteServiceCode,
            string siteAccountNumber)
        {

            // The three values go through unchanged, so the weigher is tied to one site, service
            // code and account number. The callers in this class pass an account number they may
            // already have filled in.
            return new LN.WeightCalculator(siteName, siteServiceCode, siteAccountNumber);

        }

        public virtual IPackageRateCalculator CreateFreightPackageRateCalculator(string siteName,
            string carrierAbbreviation,
            string siteServiceCode,
            string siteAccountName,
            string siteAccountNumber,
            string shipToStreetAddress,
            string shipToCity,
            string shipToState,
            string shipToZip,
            string shipToCountry,
            CountryIsoType countryIsoType,
            decimal actualWeight,
            int length,
            int width,
            int height,
            DateTime shipDate,
            string freightClass,
            string freightCompany,
            decimal freightDiscount,
            decimal freightTotalWeight,
            decimal declaredValue,
            bool isResidential,
            bool isSaturdayDelivery)
        {
            // Looked up by site name and service code only. The same object supplies both the site
            // country value and the fallback account number below.
            var serviceData = new NE.PS(siteName, siteServiceCode);

            // The result of Qc for the given country type is later passed to NE.Qd as its
            // siteCountryIsoAlpha2 argument, alongside countryIsoType itself.
            var siteCountryIsoAlpha2 = serviceData.Qc(countryIsoType);

            // A null or empty account number is replaced with the one held in the service data. A
            // caller that knows only the site and service code still gets a weigher and calculator
            // for that service's account.
            if (string.IsNullOrEmpty(siteAccountNumber))
            {
                siteAccountNumber = serviceData.PW.SiteAccountNumber;
            }

            // Created after the fallback, so the weigher receives the filled-in account number
            // rather than the empty one passed in.
            var weigher = CreateShipWeightCalculator(siteName, siteServiceCode, siteAccountNumber);

            // The calculator receives the same account number that the weigher was built with, so
            // the two stay consistent.
            return new NE.Qd(siteName,
                siteServiceCode,
                carrierAbbreviation,
                siteAccountName,
                siteAccountNumber,
                shipToStreetAddress,
                shipToCity,
                shipToState,
                shipToZip,
                shipToCountry,
                siteCountryIsoAlpha2,
                countryIsoType,
                actualWeight,
                length,
                width,
                height,
                shipDate,
                weigher,
                declaredValue,
                isResidential,
                isSaturdayDelivery);
        }

        public virtual NE.WrappedRateManager CreatePackageSurchargeRate(string siteName,
            string siteServiceCode,
            string carrierAbbreviation,
            string siteAccountName,
            string siteAccountNumber,
            DateTime shipDate,
            AddressInfo shipTo,
            IEnumerable<PackageInfo> items,
            string freightCompany,
            decimal freightDiscount,
            decimal freightTotalWeight,
            decimal freightShipmentMinimumRate)
        {
            // The CWT choice is made on each call from the settings for this site, service and
            // account number. Unlike CreateFreightPackageRateCalculator, an empty account number
            // reaches GetService as it came in.
            if (SiteRateSettingsFactory.GetService(siteName, siteServiceCode, siteAccountNumber).CwtActive)
            {
                // Built only on the CWT branch; the plain WrappedRateManager below takes no
                // weigher.
                var weigh = CreateShipWeightCalculator(siteName,
                    siteServiceCode,
                    siteAccountNumber);

                // Returned through the WrappedRateManager return type, so a caller can tell which
                // branch ran only by checking the runtime type.
                return new NE.CwtPriceDeficitWrapper(siteName,
                    siteServiceCode,
                    carrierAbbreviation,
                    siteAccountName,
                    siteAccountNumber,
                    shipDate,
                    shipTo,
                    items,
                    weigh);
            }

            return new NE.WrappedRateManager(siteName,
                siteServiceCode,
                carrierAbbreviation,
                siteAccountName,
                siteAccountNumber,
                shipDate,
                shipTo,
                items,
                freightCompany,
                freightDiscount,
                freightTotalWeight,
                freightShipmentMinimumRate);
        }

 
        public virtual ISpecialServiceRateCalculator CreateSpecialServiceRateCalculator(ServiceInfo serviceInfo,
            SpecialServiceInfo specialServiceInfo,
            PackageRate rate,
            List<SpecialServiceInfo> specialServiceInfoList)
        {

            // All four arguments go to SpecialServiceWorker as received, including the rate and
            // the full special service list.
            return new SpecialServiceWorker(serviceInfo,
                specialServiceInfo,
                rate,
                specialServiceInfoList);

        }
        public virtual IZoneCalculator CreateZoneCalculator(string siteName,
            string siteServiceCode,
            string carrierAbbreviation,
            string siteAccountName,
            string siteAccountNumber,
            string shipToCity,
            string shipToState,
            string shipToZip,
            string shipToCountry,
            string originCountry,
            CountryIsoType countryIsoType,
            DateTime shipDate)
        {
            // Pure pass-through: the zone calculator gets every argument in the same order, and
            // nothing here checks or defaults them.
            return new MK.RouteLookup(siteName,
                siteServiceCode,
                carrierAbbreviation,
                siteAccountName,
                siteAccountNumber,
                shipToCity,
                shipToState,
                shipToZip,
                shipToCountry,
                originCountry,
                countryIsoType,
                shipDate);
        }

        public virtual ISpecialServiceCalculator CreateSpecialServiceCalculator(ServiceInfo serviceInfo,
            PackageInfo packageInfo,
            AddressInfo shipFrom,
            AddressInfo shipTo,
            List<SpecialServiceInfo> specialServiceInfoList,
            PackageSurchargeScope scope)
        {

            // Pass-through in the same argument order; scope decides nothing here and is only
            // handed on.
            return new NE.Qn(serviceInfo,
                packageInfo,
                shipFrom,
                shipTo,
                specialServiceInfoList,
                scope);

        }

        public virtual IPackageRateCalculator CreatePackageRateCalculator(string siteName,
            string carrierAbbreviation,
            string serviceCode,
            AddressInfo shipFrom,
            AddressInfo shipTo,
            PackageInfo package,
            DateTime shipDate,
            IShipWeightCalculator shipWeightCalculator)
        {
            // Unlike the freight path, this method does not call CreateShipWeightCalculator
            // because the caller supplies the weigher. An override of CreateShipWeightCalculator
            // therefore does not reach this calculator.
            return new NE.Oz(siteName,
                carrierAbbreviation,
                serviceCode,
                shipFrom,
                shipTo,
                package,
                shipDate,
                shipWeightCalculator);
        }
    }
}
