using System;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using Xunit;
using Sh = WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo.Tests.Core.Ggi
{
    /// <summary>
    /// The GGI carrier: its account properties as its module keeps them (MariaDB, a site of the test's
    /// own) and the ABOL quote and shipment requests its client builds.
    /// </summary>
    public class GgiTests
    {
        private static readonly GgiAccountProperties Account = new GgiAccountProperties { GgiLoginName = "ship", GgiPassword = "pw", GgiApiKey = "K1", BillingAccountNumber = "B7", BillingAccountZipCode = "43215", BillType = "Prepaid" };

        [Fact]
        public void ThePropertiesAreKept()
        {
            var site = new CarrierSite(8851, "GGI");
            var module = new caM.cbd();
            module.GetAccountRepository().ModifyAccount(new Account { SiteName = site.Site, CarrierAbbreviation = "GGI", AccountName = "Main", AccountNumber = "A1", AccountProperties = new AccountProperties { Item = Account } });

            var read = Assert.IsType<GgiAccountProperties>(module.GetAccountRepository().GetProperties(new Account { SiteName = site.Site, CarrierAbbreviation = "GGI", AccountName = "Main", AccountNumber = "A1" }));
            Assert.Equal("K1", read.GgiApiKey);
            Assert.Equal("43215", read.BillingAccountZipCode);
            Assert.Equal(GgiTransactionMode.Production, read.TransactionMode);
        }

        [Fact]
        public void RequestsCarryTheAccountServiceLaneAndPackage()
        {
            var service = new SiteService { CarrierServiceCode = "LTL" };
            var origin = new Sh.Address { PostalCode = "43215", CountryName = "United States" };
            using (var client = new WeltaZo.Business.Shipping.GroundFreightManager(Account))
            {
                var rate = client.CreateRateRequest(service, origin, new AddressInfo { Zip = "10001", Country = "US", IsResidential = true }, new DateTime(2024, 3, 1, 15, 0, 0), new PackageInfo { ActualWeight = 120m, DimLength = 40, DimWidth = 40, DimHeight = 30 });
                Assert.Equal("K1", rate.ApiKey);
                Assert.Equal("LTL", rate.ServiceCode);
                Assert.Equal("US", rate.OriginCountry);
                Assert.Equal("10001", rate.DestinationZip);
                Assert.True(rate.Residential);
                Assert.Equal(new DateTime(2024, 3, 1), rate.ShipDate);
                Assert.Equal(0m, rate.DeclaredValue);

                var shipment = new Sh.Shipment
                {
                    ShipmentIdentifier = new Sh.ShipmentIdentifier { OrderNumber = "O1" },
                    ShipFromAddress = origin,
                    ShipToAddress = new Sh.Address { ContactName = "Pat Doe", City = "New York", PostalCode = "10001", CountryName = "US" },
                };
                var ship = client.CreateShipmentRequest(service, shipment, new Sh.Package { ActualWeight = 120m, Length = 40 }, Sh.LabelType.Pdf);
                Assert.Equal("B7", ship.AccountNumber);
                Assert.Equal("Prepaid", ship.BillType);
                Assert.Equal("PDF", ship.LabelFormat);
                Assert.Equal("O1", ship.Reference);
                Assert.Equal("Pat Doe", ship.Consignee.Name);
                Assert.Equal("US", ship.Consignee.Country);
                Assert.Equal("EPL", client.CreateShipmentRequest(service, shipment, new Sh.Package(), Sh.LabelType.ZPL).LabelFormat);
            }
        }
    }
}
