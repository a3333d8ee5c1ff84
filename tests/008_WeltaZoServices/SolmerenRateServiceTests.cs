using System;
using System.Linq;
using WeltaZo.Integration.DataObjects.Rating.SolmerenRating;
using WeltaZo.Services;
using WeltaZo.Tests.Database;
using Xunit;

namespace WeltaZo.Tests.Services
{
    /// <summary>
    /// SOLMEREN rating (rating by rate table between any two addresses) through its facade against the database, with the rows of
    /// RatingFixture and a licence of the test's own for the SOLMEREN Rating product.
    /// </summary>
    public class SolmerenRateServiceTests : IDisposable
    {
        readonly RatingFixture rows = new RatingFixture();
        readonly TestLicense license;
        readonly ISolmerenRating service = new SolmerenRateServiceFacade();

        public SolmerenRateServiceTests()
        {
            rows.AddSolmerenSite();
            license = new TestLicense(rows.Site, "GEN", DateTime.Today.AddYears(1), "SOLMEREN Rating");
        }

        public void Dispose()
        {
            license.Dispose();
        }

        static AddressInfo Minneapolis { get { return new AddressInfo { City = "Minneapolis", State = "MN", Zip = "55401", Country = "US" }; } }

        static AddressInfo Chicago { get { return new AddressInfo { City = "Chicago", State = "IL", Zip = "60601", Country = "US" }; } }

        static void Succeeded(RatingResponse response)
        {
            Assert.True(response.Result, response.Messages == null ? null : string.Join(" | ", response.Messages.Select(x => x.Number + " " + x.Description)));
        }

        [Fact]
        public void TheRequestedServicesAreRatedAndAnUnknownOneIsUnavailable()
        {
            var response = service.Rate(new SolmerenRateRequest
            {
                ShipFrom = Minneapolis,
                ShipTo = Chicago,
                ServiceInfo = new[] { new ServiceInfo { CarrierAbbreviation = "GEN", RequestedService = rows.CarrierService }, new ServiceInfo { CarrierAbbreviation = "GEN", RequestedService = "NO" + rows.Id } },
                PackageInfo = new[] { new PackageInfo { ActualWeight = 400m, FreightClass = "50" } },
            });

            Succeeded(response.RatingResponse);
            Assert.Equal(100.00m, Assert.Single(response.Rates).PubRate);
            Assert.Equal("NO" + rows.Id, Assert.Single(response.UnavailableRates).RequestedService);
        }

        [Fact]
        public void EveryServiceThatCanCarryThePackagesIsRated()
        {
            var response = service.RateAvailable(new SolmerenRateAvailableRequest { ShipFrom = Minneapolis, ShipTo = Chicago, PackageInfo = new[] { new PackageInfo { ActualWeight = 4m, FreightClass = "50" } } });

            Succeeded(response.RatingResponse);
            Assert.Equal(1.00m, response.Rates.Single(x => x.CarrierServiceCode == rows.CarrierService).PubRate);
        }

        [Fact]
        public void TheServicesOfTheRatingSiteAreListed()
        {
            var response = service.ListServiceInfo(new ListServiceInfoRequest());

            Succeeded(response.RatingResponse);
            Assert.Contains(response.ServiceInfo, x => x.CarrierAbbreviation == "GEN" && x.RequestedService == rows.CarrierService);
        }

        [Fact]
        public void NothingIsRatedWithoutTheSolmerenProductInTheLicence()
        {
            license.Dispose();
            using (new TestLicense(rows.Site, "GEN", DateTime.Today.AddYears(1)))
            {
                var response = service.ListServiceInfo(new ListServiceInfoRequest());

                Assert.False(response.RatingResponse.Result);
                Assert.Equal("License not valid for SOLMEREN Rating", response.RatingResponse.Messages[0].Description);
            }
        }
    }
}
