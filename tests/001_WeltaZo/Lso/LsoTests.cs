using System;
using WeltaZo.Data;
using WeltaZo.Integration.DataObjects.Shipping;
using Xunit;

namespace WeltaZo.Tests.Core.Lso
{
    /// <summary>
    /// The LSO tracking numbers (MariaDB, a site of the test's own) and the LSO label.
    /// </summary>
    public class LsoTests
    {
        [Fact]
        public void TrackingNumbersAreTheCustomerNumberAndAnAllocatedSequence()
        {
            var site = new CarrierSite(8808, "LSO");
            CarrierSite.Execute("insert into rstSiteAccountLSO (SiteAccount_ID, CustomerNumber, LsoMode) values (?, 'Z9', 'Shipment')", new StatementParameters().Add("@id", site.SiteAccountId));
            var shipment = new WeltaZo.Core.Shipment(new Shipment
            {
                ShipmentIdentifier = new ShipmentIdentifier { SiteName = site.Site, OrderNumber = "O1", ShipmentNumber = "1" },
                SiteAccount = site.Account("LSO"),
            }, 1);
            var package = new Package { ShipDateTime = new PackageShipDateTime { Date = DateTime.Today } };

            string first = new bRZ.LsoPackageShipper(shipment, package).BuildProNumber();
            string second = new bRZ.LsoPackageShipper(shipment, package).BuildProNumber();

            Assert.Matches("^Z9[A-Z0-9]{6}$", first);
            Assert.NotEqual(first, second);
        }

        [Fact]
        public void TheLabelPrintsTheTrackingNumberRouteAndDeliveryOptions()
        {
            var label = new bRZ.LoneStarDeliverLabel
            {
                azK = "Acme",
                aSK = "Widgets",
                aSU = "Austin", aSW = "TX", aSY = "78701",
                VZ = "Z9ABC123",
                aTe = "AUS",
                ig = new SiteService { CarrierServiceCode = "LSO1E", ServiceTypeCode = "E" },
                Hj = new DateTime(2024, 3, 1),
                aYG = true,
                aHT = true,
                bSA = "LEAVE AT DOCK",
            };

            string zpl = label.aUf();

            Assert.StartsWith("^XA", zpl);
            Assert.Contains("^FDZ9ABC123^FS", zpl);
            Assert.Contains("SHIP DATE: 03/01/2024", zpl);
            Assert.Contains("AUS", zpl);
            Assert.Contains("SPECIAL INSTRUCTIONS: LEAVE AT DOCK", zpl);
            Assert.Contains("ADULT SIGNATURE REQUIRED SATURDAY DELIVERY", zpl);
        }
    }
}
