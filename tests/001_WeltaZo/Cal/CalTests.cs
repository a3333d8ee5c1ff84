using System;
using WeltaZo.Data;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using WeltaZo.Tests.Database;
using Xunit;

namespace WeltaZo.Tests.Core.Cal
{
    /// <summary>
    /// The CAL zones (MariaDB, this test's own rows of the CAL zone tables) and the CAL label.
    /// </summary>
    public class CalTests : IDisposable
    {
        readonly string origin = new Random().Next(10000, 99999).ToString();
        readonly string sortCode = "S" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public CalTests()
        {
            // The zone lookups cache through the web runtime, which takes the configuration over once started.
            System.Web.HttpRuntime.Cache.Get(string.Empty);
            ClientConfiguration.Restore();
            WeltaZo.Data.Database.ExecuteNonQuery(DataSources.WeltaZo, "insert into Zones_Cal_Origin (ZipCode, SortCode, IsPickup) values (?, ?, 1)",
                new StatementParameters().Add("@z", origin).Add("@s", sortCode));
            WeltaZo.Data.Database.ExecuteNonQuery(DataSources.WeltaZo,
                "insert into Zones_Cal_Destination (SortCode, SunZone, GoldZone, CalZone, SatDelivery, SunGoldTransitDays, CalTransitDays, zipCode, OriginSortCode) values (?, 3, 4, 5, 1, ?, 2, '90210', ?)",
                new StatementParameters().Add("@s", "LAX").Add("@t", 0).Add("@o", sortCode));
        }

        public void Dispose()
        {
            WeltaZo.Data.Database.ExecuteNonQuery(DataSources.WeltaZo, "delete from Zones_Cal_Destination where OriginSortCode = ?", new StatementParameters().Add("@o", sortCode));
            WeltaZo.Data.Database.ExecuteNonQuery(DataSources.WeltaZo, "delete from Zones_Cal_Origin where SortCode = ?", new StatementParameters().Add("@s", sortCode));
        }

        static Jd.Jc ZoneFinder(string serviceCode, string originZip)
        {
            var info = new Fz.CarrierServiceInfo { CarrierAbbreviation = "CAL", ServiceCode = serviceCode };
            return Assert.IsType<Jd.Jc>(Jd.KJ.KK(info, new Fz.OriginAddress { IA = originZip }, null, null, "90210-1234", "US", CountryIsoType.Iso3166_1Alpha2, null));
        }

        [Fact]
        public void EachServiceReadsItsOwnZoneOfTheLane()
        {
            var ground = ZoneFinder("CALG", origin).Jh();
            Assert.Equal(5, ground.Nm);
            Assert.Equal(2, ground.Np);
            Assert.Equal("LAX", ground.Ns);
            Assert.True(ground.Nv);

            // The lane's sunrise transit days are 0: the lane is not served by the sunrise services.
            Assert.Null(ZoneFinder("CAL1", origin).Jh());
            Assert.Equal(99, ZoneFinder("CALG", "00000").GetZone(null).ZoneNumber);
        }

        [Fact]
        public void TheLabelTemplateIsFilledFromTheLabelData()
        {
            var data = new drE.OnTracLabelData
            {
                Service = new SiteService { ServiceTypeCode = "G", ServiceType = "PKG" },
                FromCompany = "Acme",
                ToCompany = "Widgets",
                ToPostalCode = "90210",
                TrackingNumber = "C10000017",
                Weight = 2.5m,
                IsCod = true,
                CodAmount = 12.5m,
                ShipDate = new DateTime(2024, 3, 1),
            };

            string label = at.qc.qd(new drE.OnTracLabelTemplate().BuildTemplate(false, false, true, false, false, false, false, false), data);

            Assert.StartsWith("^XA", label);
            Assert.Contains("^FD>;00390210^FS", label);
            Assert.Contains("ACME", label);
            Assert.Contains("COD-U $12.50", label);
            Assert.DoesNotContain("{", label);
        }
    }
}
