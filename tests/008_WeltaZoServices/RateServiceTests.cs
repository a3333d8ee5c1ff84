using System;
using System.Linq;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Services;
using WeltaZo.Tests.Database;
using Xunit;

namespace WeltaZo.Tests.Services
{
    /// <summary>
    /// The rating service through its facade, as the web service joins it, against the database (MariaDB, started by
    /// database/start.sh) with rows and a licence of the test's own.
    /// </summary>
    public class RateServiceTests : IDisposable
    {
        readonly RatingFixture rows = new RatingFixture();
        readonly TestLicense license;
        readonly IRateService service = new RateServiceFacade();

        public RateServiceTests()
        {
            license = new TestLicense(rows.Site, "GEN", DateTime.Today.AddYears(1));
        }

        public void Dispose()
        {
            license.Dispose();
        }

        PackageRateRequest PackageRequest(decimal weight, int length = 0, int width = 0, int height = 0)
        {
            return new PackageRateRequest
            {
                SiteName = rows.Site,
                ServiceInfo = new ServiceInfo { SiteName = rows.Site, CarrierAbbreviation = "GEN", RequestedService = rows.Service, AccountIdentifier = new AccountIdentifier { SiteAccountNumber = rows.Account } },
                ShipTo = new AddressInfo { City = "Chicago", State = "IL", Zip = "60601", Country = "US", CountryIsoType = CountryIsoType.Alpha2 },
                PackageInfo = new PackageInfo { ActualWeight = weight, DimLength = length, DimWidth = width, DimHeight = height },
            };
        }

        static void Succeeded(RatingResponse response)
        {
            Assert.True(response.Result, response.Messages == null ? null : string.Join(" | ", response.Messages.Select(x => x.Number + " " + x.Description)));
        }

        [Fact]
        public void APackageIsRatedFromTheRateTables()
        {
            var response = service.GetRate(PackageRequest(4.2m));

            Succeeded(response.RatingResponse);
            Assert.Equal(12.34m, response.PackageRate.PubRate);
            Assert.Equal(10.00m, response.PackageRate.NegRate);
            Assert.Equal(rows.Zone, response.PackageRate.Zone.ZoneNumber);
        }

        [Fact]
        public void ServicesAreRatedThroughTheRatingEngine()
        {
            var response = service.Rate(new RateRequest
            {
                ServiceInfo = new[] { PackageRequest(4.2m).ServiceInfo },
                ShipTo = PackageRequest(4.2m).ShipTo,
                PackageInfo = new[] { new PackageInfo { ActualWeight = 4.2m }, new PackageInfo { ActualWeight = 7m } },
            });

            Succeeded(response.RatingResponse);
            Assert.Equal(32.34m, Assert.Single(response.Rates).PubRate);
        }

        [Fact]
        public void ARateShopGivesTheRatesOfItsGroupCheapestFirst()
        {
            var request = new RateShopRequest { SiteName = rows.Site, RateShopGroup = rows.Group, ShipTo = PackageRequest(4.2m).ShipTo, PackageInfo = new[] { new PackageInfo { ActualWeight = 4.2m } }, RateShopType = RateShopType.LowestNet };

            var shop = service.RateShop(request);
            var extended = service.RateShopExtended(request);

            Succeeded(shop.RatingResponse);
            Assert.Equal(rows.Service, shop.RateShopRate.SiteServiceCode);
            Assert.Equal(10.00m, shop.RateShopRate.NegRate);
            Assert.Equal(rows.Account, Assert.Single(extended.RateShopRates).AccountIdentifier.SiteAccountNumber);
        }

        [Fact]
        public void TheShipWeightIsTheDimensionalWeightOfALightBulkyPackage()
        {
            var response = service.GetShipWeight(PackageRequest(4.2m, 20, 10, 10));

            Succeeded(response.RatingResponse);
            Assert.Equal(166, response.ShipWeight.DimWeightFactor);
            Assert.Equal(13m, response.ShipWeight.ShipWeight);
        }

        [Fact]
        public void TheZoneIsTheOneOfTheShipToZip()
        {
            var response = service.GetZone(PackageRequest(1m));

            Succeeded(response.RatingResponse);
            Assert.Equal(rows.Zone, response.Zone.ZoneNumber);
        }

        [Fact]
        public void TheServicesOfASiteAreListed()
        {
            var response = service.ListServiceInfo(new ListServiceInfoRequest { ServiceInfoFilter = new[] { new ServiceInfoFilterParameter { ServiceInfoFilterAttribute = ServiceInfoFilterAttribute.SiteName, ServiceInfoFilterValue = rows.Site } } });

            Succeeded(response.RatingResponse);
            Assert.Equal(rows.CarrierService, Assert.Single(response.ServiceInfo).RequestedService);
        }

        [Fact]
        public void SpecialServiceRatesAreGivenForTheServiceAndByName()
        {
            var all = service.SpecialServiceRates(new SpecialServiceRateRequest { SiteName = rows.Site, RequestedService = rows.Service });
            var named = service.SpecialServicesRatesByName(new SpecialServiceRateByNameRequest { SiteName = rows.Site, RequestedService = rows.Service, SpecialServiceName = "Inside Delivery" });

            Succeeded(all.RatingResponse);
            Assert.Equal("Inside Delivery", Assert.Single(all.SpecialServiceRates).SpecialServiceName);
            Assert.Equal(7.50m, Assert.Single(named.SpecialServiceRates).ChargeFee);
        }

        [Fact]
        public void TheTransitTimeCountsTheServiceLevelInWorkingDays()
        {
            var response = service.GetTransitTime(new TransitTimeRequest { SiteName = rows.Site, RequestedService = rows.Service, ShipToCity = "Chicago", ShipToState = "IL", ShipToZip = "60601", ShipToCountry = "US" });

            Succeeded(response.RatingResponse);
            Assert.Equal(DateTime.Today.AddDays(response.TransitTime.Days), response.TransitTime.DeliveryDate);
            Assert.InRange(response.TransitTime.Days, 2, 4);
            Assert.NotEqual(DayOfWeek.Saturday, response.TransitTime.DeliveryDate.DayOfWeek);
            Assert.NotEqual(DayOfWeek.Sunday, response.TransitTime.DeliveryDate.DayOfWeek);
        }

        static void Failed(RatingResponse response, int number, string description)
        {
            Assert.False(response.Result);
            Assert.Equal(number, response.Messages[0].Number);
            Assert.Equal(description, response.Messages[0].Description);
        }

        [Fact]
        public void UnknownCountriesAndServicesAreNotFound()
        {
            var request = PackageRequest(1m);
            request.ServiceInfo.RequestedService = "NO" + rows.Id;

            Failed(service.GetCountry(new GetCountryRequest { Input = "Atlantis" }).RatingResponse, 2, "Country Atlantis not found.");
            Failed(service.GetRate(request).RatingResponse, 2, "Service NO" + rows.Id + " not found.");
        }

        [Fact]
        public void ACarrierThatTheLicenceDoesNotNameForTheSiteIsNotRated()
        {
            var request = PackageRequest(1m);
            request.ServiceInfo.RequestedService = rows.OtherService;

            Failed(service.GetRate(request).RatingResponse, 108, rows.OtherCarrier + " is not licensed for " + rows.Site);
        }

        [Fact]
        public void NothingIsRatedWithoutAnUnexpiredLicence()
        {
            license.Dispose();
            Failed(service.GetZone(PackageRequest(1m)).RatingResponse, 109, "WeltaZo license is not valid.");

            using (new TestLicense(rows.Site, "GEN", DateTime.Today.AddDays(-1)))
                Failed(service.GetZone(PackageRequest(1m)).RatingResponse, 110, "WeltaZo license has expired.");
        }

        [Fact]
        public void TheCountryIsFoundByAnyOfItsCodes()
        {
            var response = service.GetCountry(new GetCountryRequest { Input = "CAN", CountryIsoType = CountryIsoType.Alpha3 });

            Assert.True(response.RatingResponse.Result);
            Assert.Equal("CA", response.Country.IsoAlpha2);
        }
    }
}
