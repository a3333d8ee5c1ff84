using System;
using System.Data.OleDb;
using System.IO;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Shipping.DE.Destinations.SimpleDispatch.StandardFormat;
using WeltaZo.Tests.Database;
using Xunit;

namespace WeltaZo.Tests.Sdd
{
    /// <summary>
    /// The SDD carrier's rules: the sort code (its zone) of a zip on a ship date, the package size
    /// that counts as oversize, and the close file of an account's closed packages (MariaDB, started by
    /// database/start.sh; each test with its own site rows).
    /// </summary>
    public class SddTests
    {
        readonly string key = Guid.NewGuid().ToString("N").Substring(0, 8);

        public SddTests()
        {
            ClientConfiguration.Restore();
        }

        [Fact]
        public void TheSortCodeIsTheZipsRouteInEffectOnTheShipDate()
        {
            string zip = (10000 + Math.Abs(key.GetHashCode()) % 89999).ToString();
            Execute("delete from rstRouteSDD where ZipCode = ?; insert into rstRouteSDD (SortCode, ZipCode, EffectiveDate, ExpirationDate) values ('OLD', ?, '2000-01-01', '2019-12-31'), ('NEW', ?, '2020-01-01', null);", zip, zip, zip);

            Assert.Equal("NEW", aWt.SddRoute.GetSortCode(zip + "-1234", new DateTime(2024, 5, 1)));
            Assert.Equal("OLD", aWt.SddRoute.GetSortCode(zip, new DateTime(2010, 5, 1)));
            Assert.Equal(string.Empty, aWt.SddRoute.GetSortCode(zip, new DateTime(1990, 5, 1)));
        }

        [Fact]
        public void APackageIsOversizeFromALengthPlusGirthOf130()
        {
            Assert.False(aOv.DalsalorService.OversizeRule.IsOversize(40, 20, 24));
            Assert.True(aOv.DalsalorService.OversizeRule.IsOversize(40, 20, 25));
        }

        [Fact]
        public void TheCloseFileHasALineForEachClosedPackageOfTheAccount()
        {
            string site = "S-" + key, account = key.Substring(0, 6);
            Execute(@"insert into rstSites (SiteName, SiteAlias, SiteContact, SiteAddress1, SiteCity, SiteState, SiteZip, Active) values (?, 'Depot', 'Pat', '1 Main St', 'Fresno', 'CA', '93701', 1);
                insert into rstSiteAccounts (Site_Id, AccountNumber, AccountName) select SiteId, ?, 'SDD' from rstSites where SiteName = ?;
                insert into rstOrders (Site_Id, OrderNumber) select SiteId, 'O1' from rstSites where SiteName = ?;
                insert into rstShipments (Order_Id, ShipmentNumber, CarrierService_ID, SiteAccount_ID, ShipToCompany, ShipToContact, ShipToAddress1, ShipToCity, ShipToState, ShipToZip, ShipToPhone, EmailAddressTo, ReferenceS1, ShipmentHandlingCharge)
                    select OrderId, '1', 901, SiteAccountId, 'Acme', 'Lee', '2 Oak Ave', 'Visalia', 'CA', '93291', '(559) 555-0100', 'lee@acme.test; x@y.test', 'PO-7', 0
                    from rstOrders, rstSiteAccounts where OrderNumber = 'O1' and rstOrders.Site_Id = rstSiteAccounts.Site_Id and AccountNumber = ?;
                insert into rstPackages (Shipment_Id, PackageNumber, Status, CloseNumber, TrackingNumber, ShipWeight, Length, Width, Height, CloseDateTime, PackageHandlingCharge)
                    select ShipmentId, 1, 'CLOSE', 7, 'SP1234567890', 12, 10, 8, 6, '2024-05-01 17:00:00', 0
                    from rstShipments inner join rstSiteAccounts on SiteAccountId = SiteAccount_ID where AccountNumber = ?;",
                site, account, site, site, account, account);
            string file = Path.Combine(Path.GetTempPath(), key + ".csv");
            try
            {
                new StandardFormat().Build(new Account { SiteName = site, AccountNumber = account },
                    new SddAccountProperties { IsInductionAddress = false, EdiRef1Field = "rstShipments.ReferenceS1" }, "7", file);

                string[] lines = File.ReadAllLines(file);
                Assert.Single(lines);
                string[] columns = lines[0].Split(',');
                Assert.Equal(47, columns.Length);
                Assert.Equal(new[] { "1", account.PadLeft(6, '0'), "Depot", "Pat", "1 Main St" }, new[] { columns[0], columns[1], columns[2], columns[3], columns[4] });
                Assert.Equal("Acme", columns[14]);
                Assert.Equal("lee@acme.test", columns[22]);
                Assert.Equal("5595550100", columns[23]);
                Assert.Equal("PO-7", columns[24]);
                Assert.Equal("SP1234567890", columns[32]);
                Assert.Equal("False", columns[37]);
            }
            finally
            {
                File.Delete(file);
            }
        }

        static void Execute(string sql, params object[] values)
        {
            using (var connection = new OleDbConnection(System.Configuration.ConfigurationManager.ConnectionStrings["dsConnection0101"].ConnectionString))
            using (var command = new OleDbCommand(sql, connection))
            {
                foreach (var value in values) command.Parameters.AddWithValue("?", value);
                connection.Open();
                command.ExecuteNonQuery();
            }
        }
    }
}
