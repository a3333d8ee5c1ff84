using System;
using WeltaZo.Data;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Resources;
using WeltaZo.Tests.Database;
using Xunit;

namespace WeltaZo.Tests.Core.Gso
{
    /// <summary>
    /// The GSO lane: its route code and zone from the GSO route table (MariaDB, this test's own row).
    /// </summary>
    public class GsoRouteTests : IDisposable
    {
        readonly string origin = new Random().Next(10000, 99999).ToString();

        public GsoRouteTests()
        {
            // The zone lookups cache through the web runtime, which takes the configuration over once started.
            System.Web.HttpRuntime.Cache.Get(string.Empty);
            ClientConfiguration.Restore();
            WeltaZo.Data.Database.ExecuteNonQuery(DataSources.WeltaZo, "insert into rstRouteGso (Zone, Transit, RouteCode, OriginZip, DeliveryZip) values (4, '2', 'LAX12', ?, '90210')",
                new StatementParameters().Add("@o", origin));
        }

        public void Dispose()
        {
            WeltaZo.Data.Database.ExecuteNonQuery(DataSources.WeltaZo, "delete from rstRouteGso where OriginZip = ?", new StatementParameters().Add("@o", origin));
        }

        static int Zone(string originZip)
        {
            var info = new Fz.CarrierServiceInfo { CarrierAbbreviation = "GSO", ServiceCode = "CPS" };
            return Jd.KJ.KK(info, new Fz.OriginAddress { IA = originZip }, null, null, "90210-1234", "US", CountryIsoType.Iso3166_1Alpha2, null).GetZone(null).ZoneNumber;
        }

        [Fact]
        public void TheLaneGivesTheRouteCodeAndZone()
        {
            Assert.Equal("LAX12", WeltaZo.Carriers.Gso.Rating.Rater.DeriveCarrierRouteCode(origin + "-0001", "90210-1234"));
            Assert.Equal(4, Zone(origin));

            // A lane the table does not hold has no route and zone 0 (GSO then quotes the rate).
            Assert.Equal(string.Empty, WeltaZo.Carriers.Gso.Rating.Rater.DeriveCarrierRouteCode("00000", "90210"));
            Assert.Equal(0, Zone("00000"));
        }
    }
}
