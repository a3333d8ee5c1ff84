using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using Xunit;

namespace WeltaZo.Tests.Core.Asc
{
    /// <summary>
    /// The ASC carrier's package request as its shipper builds it from a shipment (MariaDB, a site of the test's own
    /// with an ASC service and an account with ASC properties).
    /// </summary>
    public class AscTests
    {
        [Fact]
        public void ThePackageRequestTakesTheServicesProductTheSplitNamesTheDispatchNumberAndTheCommodities()
        {
            var site = new CarrierSite(8807, "ASC").AddService("EX", "ASCEX", "12")
                .SetProperties(new dug.duu(), "ASC", new AscAccountProperties { ShipperNumber = "SH1", SubaccountNumber = "SUB2", ProcessingLocation = "ORD", DispatchNumRef = "OrderNumber", CustomerRef1Field = "ShipmentNumber" });
            var shipment = site.NewShipment("ASC", "EX", CarrierSite.Option("IOSS/VAT Number", value3: "IM123"));
            shipment.ShipmentInfo.ShipToAddress.CountryName = "Canada";
            shipment.ShipmentInfo.ShipmentExport = new ShipmentExport { ReasonForExport = "Gift", DescriptionOfGoods = "Books", CurrencyType = "CAD" };
            var package = shipment.ShipmentInfo.Packages[0];
            package.PackageCommodityList = new[]
            {
                new PackageCommodity { CommodityDesc = "Novel", CommodityQuantity = 2, CommodityValue = 10.005m, CommodityWeight = 1, CountryOfManufacture = "United States", HarmonizedCode = "490199" },
                new PackageCommodity { CommodityDesc = "Map", CommodityQuantity = 1, CommodityValue = 5.5m, CommodityWeight = 0.2m, CountryOfManufacture = "Canada" }
            };

            var request = new Shipper(shipment, package).Request(shipment, site);

            Assert.Equal("SH1", request.AccountNumber);
            Assert.Equal("SUB2", request.SubAccountNumber);
            Assert.Equal("A12", request.ProductCode);
            Assert.Equal("PKG1", request.PackageID);
            Assert.Equal("O1", request.DispatchNumber);
            Assert.Equal("1", request.CustomerReferenceNumber1);
            Assert.Equal("G", request.ContentType);
            Assert.Equal("CAD", request.CurrencyType);
            Assert.Equal("Books", request.PackageContentDescription);
            Assert.Equal("Lee Ann", request.RecipientFirstName);
            Assert.Equal("Park", request.RecipientLastName);
            Assert.Equal("CA", request.RecipientCountryCode);
            Assert.Equal("Sam", request.ReturnFirstName);
            Assert.Equal("6145550100", request.ReturnPhone);
            Assert.Equal("IM123", request.VatNumber);
            Assert.Equal(25.51m, request.TotalPackageValue);
            Assert.Equal(2, request.Items.Count);
            Assert.Equal("US", request.Items[0].CountryOfOrigin);
            Assert.Equal(10.01m, request.Items[0].UnitPrice);
        }

        class Shipper : AscShipping.AscShipmentProcessor
        {
            public Shipper(WeltaZo.Core.Shipment shipment, Package package) : base(shipment, package) { }

            public WeltaZo.Carriers.Asc.Api.PackageRequest Request(WeltaZo.Core.Shipment shipment, CarrierSite site)
            {
                var account = at.dD.dK.eA(shipment.SiteName).GetAccount(site.Account("ASC"));
                return BuildPackageRequest((AscAccountProperties)account.AccountProperties.Item, "PKG1");
            }
        }
    }
}
