using System;
using WeltaZo.Data;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.Tests.Database;
using Xunit;

namespace WeltaZo.Tests.Core.Pit
{
    /// <summary>
    /// The PIT same-day route code of a shipment, from the route table (MariaDB, with this test's own rows).
    /// </summary>
    public class PitRouteTests : IDisposable
    {
        readonly string route = "R" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public PitRouteTests()
        {
            ClientConfiguration.Restore();
            WeltaZo.Data.Database.ExecuteNonQuery(DataSources.WeltaZo,
                "insert into rstRoutePIT (RouteCode, BeginZip, EndZip, EffectiveDate, ExpirationDate) values (?, '09990', '09991', ?, ?)",
                new StatementParameters().Add("@r", route).Add("@e", new DateTime(2020, 1, 1)).Add("@x", new DateTime(2020, 12, 31)));
        }

        public void Dispose()
        {
            WeltaZo.Data.Database.ExecuteNonQuery(DataSources.WeltaZo, "delete from rstRoutePIT where RouteCode = ?", new StatementParameters().Add("@r", route));
        }

        static Shipment ShipmentTo(string zip, DateTime shipDate)
        {
            return new Shipment
            {
                ShipToAddress = new Address { PostalCode = zip },
                Packages = new[] { new Package { ShipDateTime = new PackageShipDateTime { Date = shipDate } } },
            };
        }

        [Fact]
        public void RouteCodeComesFromTheZipRangeInForceOnTheShipDate()
        {
            // A ZIP+4 is looked up by its five digits.
            Assert.Equal(route, new boy.PittOhioServiceCode(ShipmentTo("09991-1234", new DateTime(2020, 6, 1))).GetDefaultManifestType());
            // After the route expires the destination is not serviced.
            Assert.Throws<WeltaZoException>(() => new boy.PittOhioServiceCode(ShipmentTo("09991", new DateTime(2021, 6, 1))).GetDefaultManifestType());
        }
    }
}
