using System;
using WeltaZo.Data;
using WeltaZo.Integration.DataObjects.Shipping;
using Xunit;

namespace WeltaZo.Tests.Core.Cal
{
    /// <summary>
    /// The tracking numbers of a CAL account that ships without the carrier's web service: the next
    /// number of the account's range with its check digit (MariaDB, a site of the test's own).
    /// </summary>
    public class CalTrackingNumberTests
    {
        [Fact]
        public void EachPackageGetsTheNextNumberOfTheAccountRange()
        {
            var site = new CarrierSite(8801, "CAL");
            CarrierSite.Execute("insert into rstSiteAccountCal (SiteAccount_ID, TrackingNumberBegin, TrackingNumberCurrent, TrackingNumberEnd) values (?, '1000', '1000', '9999')",
                new StatementParameters().Add("@id", site.SiteAccountId));
            var shipment = new WeltaZo.Core.Shipment(new Shipment
            {
                ShipmentIdentifier = new ShipmentIdentifier { SiteName = site.Site, OrderNumber = "O1", ShipmentNumber = "1" },
                SiteAccount = site.Account("CAL"),
            }, 1);

            string first = new App.Shipping.TrackingNumberGenerator(shipment, new Package()).BuildProNumber();
            string second = new App.Shipping.TrackingNumberGenerator(shipment, new Package()).BuildProNumber();

            Assert.Equal(8, first.Length);
            Assert.StartsWith("0001001", first);
            Assert.StartsWith("0001002", second);
        }
    }
}
