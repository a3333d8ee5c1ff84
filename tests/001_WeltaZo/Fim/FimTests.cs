using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using Xunit;

namespace WeltaZo.Tests.Core.Fim
{
    /// <summary>
    /// The FIM carrier (FedEx International MailService): its account properties as its module keeps
    /// them (MariaDB, a site of the test's own) and the FIMS label request its client builds.
    /// </summary>
    public class FimTests
    {
        [Fact]
        public void ThePropertiesAreKept()
        {
            var site = new CarrierSite(8852, "FIM");
            var module = new cjN.cjT();
            var properties = new FimAccountProperties { CustCode = "C9", ServiceID = "IPA", AWBMode = FimAirWaybillMode.Reference, AWBReferenceField = "rstShipments.ReferenceS1", ShipperReferenceField = "rstOrders.OrderNumber" };
            module.GetAccountRepository().ModifyAccount(new Account { SiteName = site.Site, CarrierAbbreviation = "FIM", AccountName = "Main", AccountNumber = "A1", AccountProperties = new AccountProperties { Item = properties } });

            var read = Assert.IsType<FimAccountProperties>(module.GetAccountRepository().GetProperties(new Account { SiteName = site.Site, CarrierAbbreviation = "FIM", AccountName = "Main", AccountNumber = "A1" }));
            Assert.Equal("C9", read.CustCode);
            Assert.Equal(FimAirWaybillMode.Reference, read.AWBMode);
            Assert.Equal("rstShipments.ReferenceS1", read.AWBReferenceField);
        }

        [Fact]
        public void TheLabelRequestCarriesTheAccountAirWaybillReferenceAddressesAndCommodities()
        {
            var awb = new SpecialService
            {
                SpecialServiceName = "AWB",
                SpecialServiceOptions = new[] { new SpecialServiceOption { SpecialServiceParameters = new[] { new SpecialServiceParameter { Name = "Value2", Value = "AWB-77" } } } }
            };
            var package = new Package
            {
                ActualWeight = 2.5m, Length = 12, Width = 9, Height = 4,
                SpecialServices = new[] { awb },
                PackageCommodityList = new[] { new PackageCommodity { CommodityDesc = "Books", CommodityValue = 30m, CommodityCurrencyType = "USD", CommodityWeight = 2m, HarmonizedCode = "4901", CountryOfManufacture = "US" } },
            };
            var shipment = new Shipment
            {
                ShipmentIdentifier = new ShipmentIdentifier { OrderNumber = "O17", ShipmentNumber = "1" },
                ShipFromAddress = new Address { CompanyName = "Depot", City = "Memphis", PostalCode = "38118", CountryName = "United States" },
                ShipToAddress = new Address { ContactName = "Ann Lee", City = "Toronto", PostalCode = "M5V 2T6", CountryName = "Canada" },
            };

            var request = new cku.FimTrackingClient(new FimAccountProperties { CustCode = "C9", ServiceID = "IPA", ShipperReferenceField = "rstOrders.OrderNumber" }).CreateRequest(shipment, package);

            Assert.Equal("C9", request.custCode);
            Assert.Equal("IPA", request.serviceId);
            Assert.Equal("AWB-77", request.airWaybill);
            Assert.Equal("O17", request.shipperReference);
            Assert.Equal("2.5", request.pkgWeight);
            Assert.Equal("US", request.shipper.country);
            Assert.Equal("CA", request.consignee.country);
            Assert.Equal("Books", request.commodities[0].description);
            Assert.Equal("4901", request.commodities[0].tariffNo);
        }
    }
}
