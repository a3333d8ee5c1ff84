using System.Text;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using Xunit;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;

namespace WeltaZo.Tests.Core.Rrd
{
    /// <summary>
    /// The RRD carrier as its module joins it (MariaDB, a site of the test's own with RRD services and an account
    /// with RRD properties): its tracking numbers and its international (customs) label.
    /// </summary>
    public class RrdTests
    {
        readonly CarrierSite site = new CarrierSite(8804, "RRD")
            .AddService("MI", "RRDMI", "21")
            .AddService("ISAL", "RRDISAL", "22")
            .SetProperties(new bbW.RrdCarrierModule(), "RRD", new RrdAccountProperties { ShipperId = "42" });

        [Fact]
        public void ATrackingNumberIsTheServiceTheShipperAndTheAccountsNextNumberWithItsCheckDigit()
        {
            var shipment = site.NewShipment("RRD", "MI");
            var package = shipment.ShipmentInfo.Packages[0];
            var module = new bbW.RrdCarrierModule { SiteName = site.Site, CarrierName = "RRD" };

            string first = Assert.IsType<bbW.RrdCarrierService>(module.GetPackageShipper(shipment, package)).BuildProNumber();
            string second = Assert.IsType<bbW.RrdCarrierService>(module.GetPackageShipper(shipment, package)).BuildProNumber();

            Assert.Equal("RRD" + "21" + "00042" + "0000001" + "1", first);
            Assert.Equal("RRD" + "21" + "00042" + "0000002" + "2", second);
        }

        [Fact]
        public void AnInternationalLabelIsTheCustomsLabelWithTheServiceNameAndTheContentsInPounds()
        {
            var shipment = site.NewShipment("RRD", "ISAL");
            shipment.ShipmentInfo.ShipToAddress.CountryName = "Canada";
            shipment.ShipmentInfo.ShipmentExport = new ShipmentExport { ReasonForExport = "Sale", DescriptionOfGoods = "Books" };
            shipment.ShipmentInfo.ShipResult.ShippingService = new SiteService { SiteServiceCode = "ISAL", ServiceTypeCode = "22" };
            var package = shipment.ShipmentInfo.Packages[0];
            package.ShipResult.TrackingNumber = "LM123456789US";
            package.PackageCommodityList = new[] { new PackageCommodity { CommodityDesc = "Novel", CommodityQuantity = 2, CommodityValue = 12.5m, CommodityWeight = 2, CommodityUOM = "KG", CountryOfManufacture = "Canada" } };
            var module = new bbW.RrdCarrierModule { SiteName = site.Site, CarrierName = "RRD" };

            string zpl = Encoding.ASCII.GetString(module.GetPackageLabel(shipment, package, LabelType.ZPLII).Label);

            Assert.StartsWith("^XA", zpl);
            Assert.Contains("^FDUSPS International Surface Airlift^FS", zpl);
            Assert.Contains("^FD>:LM>512345678>69US^FS", zpl);
            Assert.Contains("^FDLM123456789US^FS", zpl);
            Assert.Contains("^FDCN22^FS", zpl);
            Assert.Contains("^FH^FDX^FS^FT295,728^ADN,26,12^FH^FDOther:^FS^FT375,728^ADN,26,12^FH^FDBooks^FS", zpl);
            Assert.Contains("^FDNovel^FS", zpl);
            Assert.Contains("^FT440,790^A0N,17,16^FH^FDCA^FS", zpl);
            Assert.Contains("^FT540,790^A0N,17,16^FH^FD4.41^FS", zpl);
            Assert.Throws<WeltaZo.Integration.Exceptions.CarrierModuleException>(() => module.GetPackageLabel(shipment, package, LabelType.Thermal));
        }
    }
}
