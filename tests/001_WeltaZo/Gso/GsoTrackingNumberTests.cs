using System;
using WeltaZo.Data;
using WeltaZo.Integration.DataObjects.Shipping;
using Xunit;

namespace WeltaZo.Tests.Core.Gso
{
    /// <summary>
    /// The GSO tracking number of a package: the account's billing number, the ship date's year digit
    /// and day, a random sequence and a check digit, allocated once (MariaDB, a site of the test's own).
    /// </summary>
    public class GsoTrackingNumberTests
    {
        [Fact]
        public void TheNumberStartsWithTheBillingAccountAndShipDay()
        {
            var site = new CarrierSite(8802, "GSO");
            CarrierSite.Execute("insert into rstSiteAccountGSO (SiteAccount_ID, BillingAccountNumber) values (?, '123')", new StatementParameters().Add("@id", site.SiteAccountId));
            var shipment = new WeltaZo.Core.Shipment(new Shipment
            {
                ShipmentIdentifier = new ShipmentIdentifier { SiteName = site.Site, OrderNumber = "O1", ShipmentNumber = "1" },
                SiteAccount = site.Account("GSO"),
            }, 1);
            var package = new Package { ShipDateTime = new PackageShipDateTime { Date = new DateTime(2027, 2, 14) } };

            string number = new GsoAccounts.GsoTrackingNumberProvider(shipment, package).BuildProNumber();

            Assert.Equal(20, number.Length);
            Assert.StartsWith("001237045", number);
            Assert.NotEqual(number, new GsoAccounts.GsoTrackingNumberProvider(shipment, package).BuildProNumber());
        }
    }
}
