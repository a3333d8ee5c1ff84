using System;
using System.Linq;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Resources.Proxies;
using WeltaZo.Tests.Services;
using Xunit;
using Solmeren = WeltaZo.Integration.DataObjects.Rating.SolmerenRating;

namespace WeltaZo.Tests.WebServices
{
    /// <summary>
    /// The rating jobs through 003's rating proxy, and SOLMEREN rating, against the running web services, on the rows of
    /// RatingFixture (a GEN service rated from the rate tables) under a licence installed through AddLicense.
    /// </summary>
    public class RatingTests : IDisposable
    {
        readonly RatingFixture rows = new RatingFixture();
        readonly RateService service = Host.Rating();

        public RatingTests()
        {
            Host.License();
        }

        public void Dispose()
        {
            service.Dispose();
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

        static void Ok(RatingResponse response)
        {
            Assert.True(response.Result, response.Messages == null ? null : string.Join(" | ", response.Messages.Select(x => x.Number + " " + x.Description)));
        }

        [Fact]
        public void APackageIsRatedItsShipWeightAndZoneAreGivenAndServicesAreRated()
        {
            var rate = service.GetRate(PackageRequest(4.2m));
            Ok(rate.RatingResponse);
            Assert.Equal(12.34m, rate.PackageRate.PubRate);
            Assert.Equal(10.00m, rate.PackageRate.NegRate);

            var weight = service.GetShipWeight(PackageRequest(4.2m, 20, 10, 10));
            Ok(weight.RatingResponse);
            Assert.Equal(13m, weight.ShipWeight.ShipWeight);
            Assert.Equal(rows.Zone, service.GetZone(PackageRequest(1m)).Zone.ZoneNumber);

            var rates = service.Rate(new RateRequest { ServiceInfo = new[] { PackageRequest(4.2m).ServiceInfo }, ShipTo = PackageRequest(4.2m).ShipTo, PackageInfo = new[] { new PackageInfo { ActualWeight = 4.2m }, new PackageInfo { ActualWeight = 7m } } });
            Ok(rates.RatingResponse);
            Assert.Equal(32.34m, rates.Rates.Single().PubRate);
        }

        [Fact]
        public void ARateShopGivesTheCheapestServiceOfItsGroup()
        {
            var request = new RateShopRequest { SiteName = rows.Site, RateShopGroup = rows.Group, ShipTo = PackageRequest(4.2m).ShipTo, PackageInfo = new[] { new PackageInfo { ActualWeight = 4.2m } }, RateShopType = RateShopType.LowestNet };

            var shop = service.RateShop(request);
            Ok(shop.RatingResponse);
            Assert.Equal(rows.Service, shop.RateShopRate.SiteServiceCode);
            Assert.Equal(rows.Account, service.RateShopExtended(request).RateShopRates.Single().AccountIdentifier.SiteAccountNumber);
        }

        [Fact]
        public void TheCountryTransitTimeServicesAndSpecialServiceRatesAreGiven()
        {
            Assert.Equal("CA", service.GetCountry(new GetCountryRequest { Input = "CAN", CountryIsoType = CountryIsoType.Alpha3 }).Country.IsoAlpha2);

            var transit = service.GetTransitTime(new TransitTimeRequest { SiteName = rows.Site, RequestedService = rows.Service, ShipToCity = "Chicago", ShipToState = "IL", ShipToZip = "60601", ShipToCountry = "US" });
            Ok(transit.RatingResponse);
            Assert.Equal(DateTime.Today.AddDays(transit.TransitTime.Days), transit.TransitTime.DeliveryDate);

            var filter = new[] { new ServiceInfoFilterParameter { ServiceInfoFilterAttribute = ServiceInfoFilterAttribute.SiteName, ServiceInfoFilterValue = rows.Site } };
            Assert.Equal(rows.CarrierService, service.ListServiceInfo(new ListServiceInfoRequest { ServiceInfoFilter = filter }).ServiceInfo.Single().RequestedService);

            Assert.Equal("Inside Delivery", service.SpecialServiceRates(new SpecialServiceRateRequest { SiteName = rows.Site, RequestedService = rows.Service }).SpecialServiceRates.Single().SpecialServiceName);
            Assert.Equal(7.50m, service.SpecialServicesRatesByName(new SpecialServiceRateByNameRequest { SiteName = rows.Site, RequestedService = rows.Service, SpecialServiceName = "Inside Delivery" }).SpecialServiceRates.Single().ChargeFee);
        }

        [Fact]
        public void AnUnknownServiceAndACarrierThatTheLicenceDoesNotNameAreRefused()
        {
            var unknown = PackageRequest(1m);
            unknown.ServiceInfo.RequestedService = "NO" + rows.Id;
            var unlicensed = PackageRequest(1m);
            unlicensed.ServiceInfo.RequestedService = rows.OtherService;

            Assert.Equal("Service NO" + rows.Id + " not found.", service.GetRate(unknown).RatingResponse.Messages[0].Description);
            Assert.Equal(rows.OtherCarrier + " is not licensed for " + rows.Site, service.GetRate(unlicensed).RatingResponse.Messages[0].Description);
        }

        [Fact]
        public void SolmerenRatingRatesTheRequestedAndTheAvailableServices()
        {
            rows.AddSolmerenSite();
            var minneapolis = new Solmeren.AddressInfo { City = "Minneapolis", State = "MN", Zip = "55401", Country = "US" };
            var chicago = new Solmeren.AddressInfo { City = "Chicago", State = "IL", Zip = "60601", Country = "US" };

            var rated = Host.Solmeren<Solmeren.SolmerenRateResponse>("Rate", new Solmeren.SolmerenRateRequest
            {
                ShipFrom = minneapolis, ShipTo = chicago,
                ServiceInfo = new[] { new Solmeren.ServiceInfo { CarrierAbbreviation = "GEN", RequestedService = rows.CarrierService } },
                PackageInfo = new[] { new Solmeren.PackageInfo { ActualWeight = 400m, FreightClass = "50" } },
            });
            var available = Host.Solmeren<Solmeren.SolmerenRateResponse>("RateAvailable", new Solmeren.SolmerenRateAvailableRequest { ShipFrom = minneapolis, ShipTo = chicago, PackageInfo = new[] { new Solmeren.PackageInfo { ActualWeight = 4m, FreightClass = "50" } } });
            var listed = Host.Solmeren<Solmeren.ListServiceInfoResponse>("ListServiceInfo", new Solmeren.ListServiceInfoRequest());

            Assert.Equal(100.00m, rated.Rates.Single().PubRate);
            Assert.Equal(1.00m, available.Rates.Single(x => x.CarrierServiceCode == rows.CarrierService).PubRate);
            Assert.Contains(listed.ServiceInfo, x => x.CarrierAbbreviation == "GEN" && x.RequestedService == rows.CarrierService);
        }
    }
}
