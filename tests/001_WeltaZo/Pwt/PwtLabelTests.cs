using System.Text;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using Xunit;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;

namespace WeltaZo.Tests.Pwt
{
    /// <summary>
    /// The PWT label as its module prints it (MariaDB, a site of the test's own with a PWT service and an account with
    /// PWT properties): the mail class layout of the service, filled with the sender, signature banner and
    /// references.
    /// </summary>
    public class PwtLabelTests
    {
        [Fact]
        public void APriorityMailLabelIsItsMailClassLayoutFilledFromTheShipmentAndTheAccount()
        {
            var site = new Core.CarrierSite(8812, "PWT").AddService("PM1", "PM", "PM")
                .SetProperties(new bfo.PwtCarrierModule(), "PWT", new PwtAccountProperties { LabelRef1Text = "PO:", LabelRef1Field = "OrderNumber" });
            var shipment = site.NewShipment("PWT", "PM1", Core.CarrierSite.Option("Signature Confirmation"));
            shipment.ShipmentInfo.ShipResult.ShippingService = new SiteService { SiteServiceCode = "PM1" };
            var package = shipment.ShipmentInfo.Packages[0];
            package.ShipResult.TrackingNumber = "9405511899223197428490";
            var module = new bfo.PwtCarrierModule { SiteName = site.Site, CarrierName = "PWT" };

            string zpl = Encoding.ASCII.GetString(module.GetPackageLabel(shipment, package, LabelType.ZPL).Label);

            Assert.Contains("^FDUSPS PRIORITY MAIL^FS", zpl);
            Assert.Contains("^FDMailed From 43215^FS", zpl);
            Assert.Contains("USPS SIGNATURE TRACKING # EP", zpl);
            Assert.Contains("^FDPO: O1^FS", zpl);
            Assert.DoesNotContain("{", zpl);
            Assert.Throws<CarrierModuleException>(() => module.GetPackageLabel(shipment, package, LabelType.Pdf));
        }
    }
}
