using System.Text;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using Xunit;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;

namespace WeltaZo.Tests.Core.Pmd
{
    /// <summary>
    /// The PMD carrier's label as its module prints it (MariaDB, a site of the test's own with an account with PMD
    /// properties): the service, the options chosen, the delivery note wrapped and the account's references.
    /// </summary>
    public class PmdTests
    {
        [Fact]
        public void TheTestLabelPrintsTheServiceTheOptionsTheWrappedDeliveryNoteAndTheReferences()
        {
            var site = new CarrierSite(8805, "PMD").SetProperties(new blO.PmdServiceFactory(), "PMD", new PmdAccountProperties { LabelRef1Text = "PO:", LabelRef1Field = "OrderNumber" });
            var shipment = site.NewShipment("PMD", "SD", CarrierSite.Option("Saturday Delivery"), CarrierSite.Option("Signature Required"),
                CarrierSite.Option("Collect On Delivery", amount: "25"),
                CarrierSite.Option("Delivery Note", value3: "Leave the parcel at the side door, behind the blue gate, then ring the bell twice and wait."));
            shipment.ShipmentInfo.ShipResult.ShippingService = new SiteService { ServiceTypeCode = "SD" };
            shipment.ShipmentInfo.ShipResult.RouteCode = "Z4";
            var package = shipment.ShipmentInfo.Packages[0];
            package.ShipResult.TrackingNumber = "PMD0001";
            var module = new blO.PmdServiceFactory { SiteName = site.Site, CarrierName = "PMD" };

            string zpl = Encoding.ASCII.GetString(module.GetPackageLabel(shipment, package, LabelType.TestLabel).Label);

            Assert.StartsWith("^XA", zpl);
            Assert.Contains("^FDSATURDAY^FS", zpl);
            Assert.Contains("^FDCOD: ", zpl);
            Assert.Contains("25.00^FS", zpl);
            Assert.Contains("^FDPieces: 1 of 1^FS", zpl);
            Assert.Contains("^FDWeight: 4.20^FS", zpl);
            Assert.Contains("^FDReceiver, Lee Ann Park^FS", zpl);
            Assert.Contains("^FDChicago, IL 60601-1234^FS", zpl);
            Assert.Contains("^FDZone: Z4^FS", zpl);
            Assert.Contains("^FD** Signature Required **^FS", zpl);
            Assert.Contains("^FDLeave the parcel at the side door, behind the blue gate, then^FS", zpl);
            Assert.Contains("^FDring the bell twice and wait.^FS", zpl);
            Assert.Contains("^BCN,140,N,N^FDPMD0001^FS", zpl);
            Assert.Contains("^FDPO: O1^FS", zpl);
            Assert.Empty(module.GetPackageLabel(shipment, package, LabelType.ZPLII).Label);
        }
    }
}
