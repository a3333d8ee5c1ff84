using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Carriers.Dalsalor.Services.RatingWorkers;
using WeltaZo.Carriers.Rating.Calculators;
using WeltaZo.Carriers.Rating.Factories;
using WeltaZo.Carriers.Rating.Weights;
using WeltaZo.Carriers.Rating.Zones;

namespace Fz
{

    /// <summary>
    ///     Not directly responsible for caching, however this class, combined with the
    ///     carrier rating service factory will dictate how other calls are cached up
    /// </summary>
   internal class RatingServiceWrapper
    {
        /// <summary>
        /// Every method here forwards its arguments unchanged to this module, so which carrier code
        /// the factory picked decides the behaviour.
        /// </summary>
        private readonly IRateCalculatorFactory ratingModule;

        public RatingServiceWrapper(IRateCalculatorFactory module)
        {
            // The module is not checked for null; a null module fails on the first call, not here.
            ratingModule = module;
        }

        /// <summary>
        ///     Wrapper for finding site account number
        /// </summary>
        /// <remarks>
        ///     The cache item calling this factory method should look more or less
        ///     like a recreation of the original rating service call, this acts as
        ///     the surrogate caching object
        ///     The key will be generated in the cache aware extension method
        /// </remarks>
        public IShipWeightCalculator CreateShipWeightCalculator
            (string siteName,
                string siteServiceCode,
                string siteAccountNumber)
        {
            // Arguments pass through in the same order, so the module sees exactly what the caller
            // gave.
            return ratingModule.CreateShipWeightCalculator
                (siteName,
                    siteServiceCode,
                    siteAccountNumber);
        }

        /// <summary>
        ///     Wrapper for finding site based JSON string
        /// </summary>
        /// <remarks>
        ///     The cache item calling this factory method should look more or less
        ///     like a recreation of the original rating service call, this acts as
        ///     the surrogate caching object
        ///     The key will be generated in the cache aware extension method
        /// </remarks>
        public IPackageRateCalculator CreateSiteRatingService
            (string siteName,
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
                System.DateTime shipDate,
                string freightClass,
                string freightCompany,
                decimal freightDiscount,
                decimal freightTotalWeight,
                decimal declaredValue,
                bool isResidential,
                bool isSaturdayDelivery)
        {
            // The account number is passed through as given; filling in an empty one is up to the
            // module.
            return ratingModule.CreateFreightPackageRateCalculator
                (siteName,
                    carrierAbbreviation,
                    siteServiceCode,
                    siteAccountName,
                    siteAccountNumber,
                    shipToStreetAddress,
                    shipToCity,
                    shipToState,
                    shipToZip,
                    shipToCountry,
                    countryIsoType,
                    actualWeight,
                    length,
                    width,
                    height,
                    shipDate,
                    freightClass,
                    freightCompany,
                    freightDiscount,
                    freightTotalWeight,
                    declaredValue,
                    isResidential,
                    isSaturdayDelivery);
        }



        /// <summary>
        ///     Wrapper for finding site based background rating service
        /// </summary>
        /// <remarks>
        ///     The cache item calling this factory method should look more or less
        ///     like a recreation of the original rating service call, this acts as
        ///     the surrogate caching object
        ///     The key will be generated in the cache aware extension method
        /// </remarks>
        public NE.WrappedRateManager CreateBackgroundRatingService
            (string siteName,
                string siteServiceCode,
                string carrierAbbreviation,
                string siteAccountName,
                string siteAccountNumber,
                System.DateTime shipDate,
                AddressInfo shipTo,
                IEnumerable<PackageInfo> items,
                string freightCompany,
                decimal freightDiscount,
                decimal freightTotalWeight,
                decimal freightShipmentMinimumRate)
        {
            return ratingModule.CreatePackageSurchargeRate
                (siteName,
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

        /// <summary>
        ///     Wrapper for finding site based special service rating service
        /// </summary>
        /// <remarks>
        ///     The cache item calling this factory method should look more or less
        ///     like a recreation of the original rating service call, this acts as
        ///     the surrogate caching object
        ///     The key will be generated in the cache aware extension method
        /// </remarks>
        public ISpecialServiceRateCalculator CreateSpecialServiceRatingService
            (ServiceInfo serviceInfo,
                SpecialServiceInfo specialServiceInfo,
                PackageRate rate,
                List<SpecialServiceInfo> specialServiceInfoList)
        {
            // Passes the single special service and the full list separately, so the module can
            // see the others when rating this one.
            return ratingModule.CreateSpecialServiceRateCalculator
                (serviceInfo,
                    specialServiceInfo,
                    rate,
                    specialServiceInfoList);
        }

        /// <summary>
        ///     Wrapper for finding site based rate shop service dictionary
        /// </summary>
        /// <remarks>
        ///     The cache item calling this factory method should look more or less
        ///     like a recreation of the original rating service call, this acts as
        ///     the surrogate caching object
        ///     The key will be generated in the cache aware extension method
        /// </remarks>
        public virtual IZoneCalculator CreateRateShopService
            (string siteName,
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
                System.DateTime shipDate)
        {
            return ratingModule.CreateZoneCalculator
                (siteName,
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

        /// <summary>
        ///     Wrapper for finding site based flat charge surcharge rating service
        /// </summary>
        /// <remarks>
        ///     The cache item calling this factory method should look more or less
        ///     like a recreation of the original rating service call, this acts as
        ///     the surrogate caching object
        ///     The key will be generated in the cache aware extension method
        /// </remarks>
        public virtual ISpecialServiceCalculator CreateFlatChargeSurchargeService
            (ServiceInfo serviceInfo,
                PackageInfo packageInfo,
                AddressInfo shipFrom,
                AddressInfo shipTo,
                List<SpecialServiceInfo> specialServiceInfoList,
                WeltaZo.Core.Rating.Rates.PackageSurchargeScope scope)
        {
            return ratingModule.CreateSpecialServiceCalculator
                (serviceInfo,
                    packageInfo,
                    shipFrom,
                    shipTo,
                    specialServiceInfoList,
                    scope);
        }

        /// <summary>
        ///     Wrapper for finding site based package rating service
        /// </summary>
        /// <remarks>
        ///     The cache item calling this factory method should look more or less
        ///     like a recreation of the original rating service call, this acts as
        ///     the surrogate caching object
        ///     The key will be generated in the cache aware extension method
        /// </remarks>
        public virtual IPackageRateCalculator CreatePackageRatingService
            (string siteName,
                string carrierAbbreviation,
                string serviceCode,
                AddressInfo shipFrom,
                AddressInfo shipTo,
                PackageInfo package,
                System.DateTime shipDate,
                IShipWeightCalculator shipWeightCalculator)
        {
            // The ship weight calculator comes from the caller, so one weigher can be reused
            // across packages rather than built per call.
            return ratingModule.CreatePackageRateCalculator
                (siteName,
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
