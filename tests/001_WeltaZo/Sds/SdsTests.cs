using System.Text;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using Xunit;

namespace WeltaZo.Tests.Core.Sds
{
    /// <summary>
    /// The SDS carrier's label as its module prints it (MariaDB, a site of the test's own with an account with SDS
    /// properties): the delivery contact and date the options give, the tracking number and the references.
    /// </summary>
    public class SdsTests
    {
        [Fact]
        public void TheLabelPrintsTheDeliveryContactAndDateChosenTheGroupedTrackingNumberAndTheReferences()
        {
            var site = new CarrierSite(8806, "SDS").SetProperties(new bwj.bwA(), "SDS", new SdsAccountProperties { StoreNumber = "12", LabelRef1Text = "ORDER:", LabelRef1Field = "OrderNumber" });
            var shipment = site.NewShipment("SDS", "SD", CarrierSite.Option("Signature Required"),
                CarrierSite.Option("Delivery Contact", value2: "Dana", value3: "Lee"), CarrierSite.Option("Delivery By", value1: "2027-03-05"));
            var package = shipment.ShipmentInfo.Packages[0];
            package.ShipResult.TrackingNumber = "abc123456";
            package.ShipResult.ShipWeight = 4.2m;
            var module = new bwj.bwA { SiteName = site.Site, CarrierName = "SDS" };

            string zpl = Encoding.ASCII.GetString(module.GetPackageLabel(shipment, package, LabelType.ZPL).Label);

            Assert.StartsWith("^XA", zpl);
            Assert.Contains("^FO160,360^A0N,28,28^FDDANA LEE^FS", zpl);
            Assert.Contains("^FO160,420^A0N,28,28^FDRECEIVER^FS", zpl);
            Assert.Contains("^FO160,450^A0N,28,28^FD2 LAKE STREET^FS", zpl);
            Assert.Contains("^FDCHICAGO, IL, 60601-1234^FS", zpl);
            Assert.Contains("^FDDELIVERY DATE: 03/05/27^FS", zpl);
            Assert.Contains("^FDSIGNATURE REQUIRED^FS", zpl);
            Assert.Contains("^BCN,150,N,N^FDABC123456^FS", zpl);
            Assert.Contains("^FDABC 123 456^FS", zpl);
            Assert.Contains("^FDORDER: O1^FS", zpl);
            Assert.Throws<CarrierModuleException>(() => module.GetPackageLabel(shipment, package, LabelType.Pdf));
        }
    }
}
