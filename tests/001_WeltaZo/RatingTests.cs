using System;
using System.Runtime.Serialization;
using App.Shipping.Support;
using Fz;
using LN;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Exceptions;
using Xunit;

namespace WeltaZo.Tests.Core
{
    public class RatingTests
    {
        /// <summary>
        /// A weight calculator of a GEN service whose settings (the row of pelreto_SelectServiceConfig)
        /// are already in the settings cache, where SiteRateSettingsFactory reads them.
        /// </summary>
        private static WeightCalculator Calculator(string serviceCode, int dimWeightFactor, string dimWeightExpr, int dimMinVolume)
        {
            var settings = (ServiceConfiguration)FormatterServices.GetUninitializedObject(typeof(ServiceConfiguration));
            settings.ServiceType = "PKG";
            settings.MaxWeight = 150;
            settings.MaxLength = 108;
            settings.MaxWidth = -1;
            settings.MaxHeight = -1;
            settings.MaxLengthGirth = 165;
            settings.DimWeightFactor = dimWeightFactor;
            settings.DimWeightExpr = dimWeightExpr;
            settings.DimMinVolume = dimMinVolume;
            settings.DimMinWeight = -1;
            var service = new CarrierServiceInfo { CarrierAbbreviation = "GEN", ServiceCode = serviceCode };
            CacheAccessor.Set(new ServiceInfoCacheKey(service), settings, DateTime.Now.AddMinutes(5));
            return new WeightCalculator(service);
        }

        [Fact]
        public void ShipWeightIsTheRoundedActualWeightOrTheLargerDimensionalWeight()
        {
            var calculator = Calculator("GEN1", 139, string.Empty, -1);

            // 12 x 12 x 12 = 1728 by 139 gives 12.43..., kept to a tenth upward (12.5) and billed
            // as 13; the actual 4.2 alone would bill 5.
            PackageWeight light = calculator.CalculateShipWeight(DateTime.Today, 4.2m, 12, 12, 12, 2, false);
            Assert.Equal(12.5m, light.DimWeight);
            Assert.Equal(13m, light.ShipWeight);

            PackageWeight heavy = calculator.CalculateShipWeight(DateTime.Today, 20.1m, 12, 12, 12, 2, false);
            Assert.Equal(21m, heavy.ShipWeight);

            // Without dimensions there is no dimensional weight.
            Assert.Equal(0m, calculator.CalculateShipWeight(DateTime.Today, 4.2m, 0, 0, 0, 2, false).DimWeight);
        }

        [Fact]
        public void DimensionalWeightFollowsItsFactorExpressionAndMinimumVolume()
        {
            // "<166<1728>139": up to 1728 cubic the factor is 166, above it 139.
            var calculator = Calculator("GEN2", 139, "<166<1728>139", -1);
            PackageWeight atThreshold = calculator.CalculateShipWeight(DateTime.Today, 1m, 12, 12, 12, 2, false);
            Assert.Equal(166, atThreshold.DimWeightFactor);
            Assert.Equal(11m, atThreshold.ShipWeight);
            PackageWeight above = calculator.CalculateShipWeight(DateTime.Today, 1m, 13, 12, 12, 2, false);
            Assert.Equal(139, above.DimWeightFactor);
            Assert.Equal(14m, above.ShipWeight);

            // A package no larger than the minimum volume reports its dimensional weight but is
            // billed on its actual weight.
            PackageWeight small = Calculator("GEN3", 139, string.Empty, 1728).CalculateShipWeight(DateTime.Today, 4.2m, 12, 12, 12, 2, false);
            Assert.Equal(12.5m, small.DimWeight);
            Assert.Equal(5m, small.ShipWeight);
        }

        [Fact]
        public void PackagesOutsideTheServiceLimitsAreRefused()
        {
            var calculator = Calculator("GEN4", 139, string.Empty, -1);

            // The length must be the longest side, and the weight and length plus girth (here
            // 60 + 2 * 30 + 2 * 30 = 180) stay within the service's maximums.
            Assert.Throws<WeltaZoException>(() => calculator.CalculateShipWeight(DateTime.Today, 5m, 10, 20, 5, 2, false));
            Assert.Throws<WeltaZoException>(() => calculator.CalculateShipWeight(DateTime.Today, 150.5m, 10, 10, 10, 2, false));
            Assert.Throws<WeltaZoException>(() => calculator.CalculateShipWeight(DateTime.Today, 5m, 60, 30, 30, 2, false));
            Assert.Throws<WeltaZoException>(() => calculator.CalculateShipWeight(DateTime.Today, 0m, 10, 10, 10, 2, false));
        }

        [Fact]
        public void LsoMexicoShipmentsOfTheLsomServiceRateInZoneZero()
        {
            // The zone calculator of an LSO service answers LSOM to Mexico without its zone table.
            CacheAccessor.Set(new CountryRatingCacheKey("MX"), new Country { CountryName = "Mexico", IsoAlpha2 = "MX", IsoAlpha3 = "MEX", IsoNumeric3 = "484" }, DateTime.Now.AddMinutes(5));
            var service = new CarrierServiceInfo { CarrierAbbreviation = "LSO", ServiceCode = "LSOM" };
            var origin = new OriginAddress { cq = "United States", IA = "75201", Iu = "Dallas", Ix = "TX" };

            Zone zone = Jd.KJ.KK(service, origin, "Monterrey", "NL", "64000", "MX", CountryIsoType.Alpha2, string.Empty).GetZone(DateTime.Today);

            Assert.Equal(0, zone.ZoneNumber);
        }

        [Fact]
        public void ServiceSettingsAndSpecialServiceRatesAreCachedUnderOneKeyForLikeRequests()
        {
            // The settings of a site service without an account, whether null or empty, are one
            // cache entry, apart from those of an account.
            Assert.Equal("SiteAccountNumberCacheKey.Main.GND.*", new SiteAccountNumberCacheKey("Main", "GND", null).ToString());
            Assert.Equal(new SiteAccountNumberCacheKey("Main", "GND", null).ToString(), new SiteAccountNumberCacheKey("Main", "GND", string.Empty).ToString());
            Assert.NotEqual(new SiteAccountNumberCacheKey("Main", "GND", null).ToString(), new SiteAccountNumberCacheKey("Main", "GND", "1234").ToString());

            // Special service rates are cached by the minute of the effective date.
            Assert.Equal(new SiteSpecialServiceCacheKey("Main", "GND", "COD", null, new DateTime(2024, 1, 15, 2, 5, 10)).ToString(),
                new SiteSpecialServiceCacheKey("Main", "GND", "COD", string.Empty, new DateTime(2024, 1, 15, 2, 5, 59)).ToString());
            Assert.NotEqual(new SiteSpecialServiceCacheKey("Main", "GND", "COD", null, new DateTime(2024, 1, 15, 2, 5, 10)).ToString(),
                new SiteSpecialServiceCacheKey("Main", "GND", "COD", null, new DateTime(2024, 1, 15, 2, 6, 0)).ToString());

            // Site service entries and site service settings entries of the same service differ.
            Assert.NotEqual(new Fz.SiteServiceCacheKey("Main", "GND").ToString(), new SiteServiceSettingsCacheKey("Main", "GND").ToString());
        }
    }
}
