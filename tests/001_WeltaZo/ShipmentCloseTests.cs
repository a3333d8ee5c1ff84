using System;
using System.Data.OleDb;
using WeltaZo.CarrierCoreServices;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Tests.Database;
using Xunit;

namespace WeltaZo.Tests.Core
{
    /// <summary>
    /// The standard close of an account against the database (database/start.sh), each test with its own site,
    /// account, shipment and packages.
    /// </summary>
    public class ShipmentCloseTests
    {
        readonly string site = "C" + Guid.NewGuid().ToString("N").Substring(0, 12);
        readonly Account account;

        public ShipmentCloseTests()
        {
            ClientConfiguration.Restore();
            account = new Account { SiteName = site, CarrierAbbreviation = "GEN", AccountNumber = "A1" };
            Execute(@"insert into rstSites (SiteName) values (?);
                insert into rstSiteAccounts (Site_Id, AccountNumber, AccountName) select SiteId, 'A1', 'A1' from rstSites where SiteName = ?;
                insert into rstOrders (Site_ID, OrderNumber) select SiteId, 'O1' from rstSites where SiteName = ?;
                insert into rstShipments (Order_ID, SiteAccount_ID, ShipmentNumber)
                    select o.OrderId, a.SiteAccountId, 'S1' from rstOrders o, rstSiteAccounts a, rstSites s where s.SiteId = o.Site_ID and a.Site_Id = s.SiteId and s.SiteName = ?;
                insert into rstPackages (Shipment_Id, PackageNumber, STATUS, TrackingNumber, ShipDateTime)
                    select ShipmentId, '1', 'SHIP', 'T1', now() from rstShipments, rstOrders, rstSites where OrderId = Order_ID and SiteId = Site_ID and SiteName = ?
                    union all select ShipmentId, '2', 'VOID', 'T2', now() from rstShipments, rstOrders, rstSites where OrderId = Order_ID and SiteId = Site_ID and SiteName = ?
                    union all select ShipmentId, '3', 'HOLD', 'T3', now() from rstShipments, rstOrders, rstSites where OrderId = Order_ID and SiteId = Site_ID and SiteName = ?;",
                site, site, site, site, site, site, site);
        }

        [Fact]
        public void TheCloseTakesTheShippedAndVoidedPackagesOnce()
        {
            Assert.Equal("1", new ShipmentClose().CloseAccount(account));

            Assert.Equal("CLOSE 1,VOID 1,HOLD ", Packages());
            Assert.Equal("2", Scalar("select PackageCount from rstCloseSummary where SiteName = ?", site));
            Assert.Equal(string.Empty, new ShipmentClose().CloseAccount(account));
        }

        [Fact]
        public void AFailedCloseIsUndone()
        {
            Assert.Throws<InvalidOperationException>(() => new FailingClose().CloseAccount(account));

            Assert.Equal("SHIP ,VOID ,HOLD ", Packages());
            Assert.Equal("0", Scalar("select count(*) from rstCloseSummary where SiteName = ?", site));
        }

        class FailingClose : ShipmentClose
        {
            protected override void Close(Account account, int closeNumber, DateTime closeDateTime)
            {
                throw new InvalidOperationException();
            }
        }

        string Packages()
        {
            return Scalar(@"select group_concat(concat(p.STATUS, ' ', ifnull(p.CloseNumber, '')) order by p.PackageNumber)
                from rstPackages p inner join rstShipments on ShipmentId = p.Shipment_Id inner join rstOrders on OrderId = Order_ID
                inner join rstSites on SiteId = Site_ID where SiteName = ?", site);
        }

        static string Scalar(string sql, params object[] values)
        {
            using (var connection = new OleDbConnection(WeltaZo.Plugins.Connections.WeltaZo))
            {
                connection.Open();
                var command = new OleDbCommand(sql, connection);
                foreach (object value in values) command.Parameters.AddWithValue("p", value);
                return Convert.ToString(command.ExecuteScalar());
            }
        }

        static void Execute(string sql, params object[] values)
        {
            using (var connection = new OleDbConnection(WeltaZo.Plugins.Connections.WeltaZo))
            {
                connection.Open();
                var command = new OleDbCommand(sql, connection);
                foreach (object value in values) command.Parameters.AddWithValue("p", value);
                command.ExecuteNonQuery();
            }
        }
    }
}
