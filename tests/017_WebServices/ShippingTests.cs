using System;
using System.Linq;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources.Proxies;
using WeltaZo.Tests.Services;
using Xunit;

namespace WeltaZo.Tests.WebServices
{
    /// <summary>
    /// The shipping and closing jobs through 003's proxies against the running web services, on the rows of
    /// ShippingFixture (a site with GEN ground, its rate table and the rate shop group Cheapest).
    /// </summary>
    public class ShippingTests : IDisposable
    {
        readonly ShippingFixture fixture = new ShippingFixture();
        readonly ShippingService service = Host.Shipping();

        public void Dispose()
        {
            service.Dispose();
        }

        static void Ok(ShippingResponse response)
        {
            Assert.True(response.Result, string.Join(" | ", (response.Messages ?? new Message[0]).Select(x => x.Number + " " + x.Description)));
        }

        static string Fault(ShippingResponse response)
        {
            Assert.False(response.Result);
            return response.Messages.First().Description;
        }

        [Fact]
        public void AShipmentIsBuiltFromItsParts()
        {
            var shipment = fixture.NewShipment("B1");
            shipment.Packages = null;
            Ok(service.CreateShipment(new CreateShipmentRequest { Shipment = shipment, CreateShipmentBehavior = new CreateShipmentBehavior() }));
            var package = fixture.NewPackage("B1", 1);
            Ok(service.AddPackage(new PackageRequest { Package = package }));

            Ok(service.AddPackageCommodity(new PackageCommodityRequest { PackageIdentifier = package.PackageIdentifier, PackageCommodity = new PackageCommodity { PartNumber = "P-1", CommodityDesc = "Gears", CommodityQuantity = 2, CommodityValue = 40, CountryOfManufacture = "US" } }));
            Ok(service.SetShipmentExport(new ShipmentExportRequest { ShipmentIdentifier = fixture.Identifier("B1"), ShipmentExport = new ShipmentExport { DescriptionOfGoods = "Gears", UltimateDestinationCountryName = "Canada", CommercialInvoice = new ShipmentExportCommercialInvoice { FreightCharge = 5 } } }));
            Ok(service.AddPackageHazmat(new PackageHazmatRequest { PackageIdentifier = package.PackageIdentifier, PackageHazmat = new PackageHazmat { ProperShippingName = "Dry ice", UNIDNumber = "UN1845", ClassDivisionNumber = "9", Quantity = 2 } }));
            Ok(service.AddReferenceAddress(new ReferenceAddressRequest { ShipmentIdentifier = fixture.Identifier("B1"), Address = new Address { AddressType = AddressType.ShipTo, CompanyName = "Reference", City = "Dayton", CountryName = "United States" } }));
            Ok(service.AddShipmentSpecialService(new ShipmentSpecialServiceRequest { ShipmentIdentifier = fixture.Identifier("B1"), SpecialService = new SpecialService { SpecialServiceName = "Liftgate", SpecialServiceType = SpecialServiceType.Shipment, SpecialServiceOptions = new[] { new SpecialServiceOption { Name = "Liftgate" } } } }));
            Ok(service.AddSwog(new SwogRequest { PackageIdentifier = package.PackageIdentifier, SwogOrder = new SwogOrder { OrderNumber = "SW-1", ProductCode = "PC", PackageNumber = 1 } }));

            // The stored shipment comes back with every part.
            var built = service.GetShipment(new GetShipmentRequest { ShipmentIdentifier = fixture.Identifier("B1") }).Shipment;
            var parts = built.Packages.Single();
            Assert.Equal("Reference", built.ReferenceAddresses.Single().CompanyName);
            Assert.Equal("Liftgate", built.SpecialServices.Single().SpecialServiceName);
            Assert.Equal(2, parts.PackageCommodityList.Single().CommodityQuantity);
            Assert.Equal("UN1845", parts.PackageHazmatList.Single().UNIDNumber);
            Assert.Equal("SW-1", parts.SwogOrders.Single().OrderNumber);
            Assert.Equal("Canada", built.ShipmentExport.UltimateDestinationCountryName);
            Assert.Equal(5m, built.ShipmentExport.CommercialInvoice.FreightCharge);
        }

        [Fact]
        public void AShipmentShipsWithGenItsLabelsAreGotAndItIsVoided()
        {
            Ok(service.CreateShipment(new CreateShipmentRequest { Shipment = fixture.NewShipment("S1"), CreateShipmentBehavior = new CreateShipmentBehavior() }));

            var shipped = service.ShipShipment(new ShipShipmentRequest { ShipmentIdentifier = fixture.Identifier("S1"), ShipShipmentBehavior = new ShipShipmentBehavior() }).Shipment;
            var result = shipped.Packages.Single().ShipResult;
            Assert.Equal(ShipmentStatus.Shipped, shipped.ShipmentStatus);
            Assert.Equal(12.5m, result.ShipPubRate);

            var label = service.GetShipmentLabels(new GetShipmentLabelsRequest { ShipmentIdentifier = fixture.Identifier("S1"), LabelType = LabelType.Zebra }).PackageLabel.Single();
            Assert.StartsWith("^XA", System.Text.Encoding.ASCII.GetString(label.Label));
            Assert.Equal(result.TrackingNumber, label.Package.ShipResult.TrackingNumber);

            Ok(service.VoidShipment(new VoidShipmentRequest { ShipmentIdentifier = fixture.Identifier("S1") }));
            Assert.Equal(ShipmentStatus.Voided, service.GetShipment(new GetShipmentRequest { ShipmentIdentifier = fixture.Identifier("S1") }).Shipment.ShipmentStatus);
        }

        [Fact]
        public void ARateShoppedShipmentShipsWithTheCheapestServiceIsHeldReleasedAndListed()
        {
            var shipment = fixture.NewShipment("R1");
            shipment.RequestedService = new RequestedService { Item = "Cheapest" };

            var shop = service.RateShopShipment(new RateShopShipmentRequest { Shipment = shipment, RateShopShipmentOptions = new RateShopShipmentOptions { ShipDateTime = new PackageShipDateTime { Date = DateTime.Today } } });
            Ok(shop.ShippingResponse);
            Assert.Equal("GND", shop.ShippingService.SiteServiceCode);

            Ok(service.HoldShipment(new HoldShipmentRequest { ShipmentIdentifier = fixture.Identifier("R1") }));
            Assert.Equal(ShipmentStatus.Held, service.GetShipment(new GetShipmentRequest { ShipmentIdentifier = fixture.Identifier("R1") }).Shipment.ShipmentStatus);
            Ok(service.ReleaseShipment(new ReleaseShipmentRequest { ShipmentIdentifier = fixture.Identifier("R1") }));
            var released = service.GetShipment(new GetShipmentRequest { ShipmentIdentifier = fixture.Identifier("R1") }).Shipment;
            Assert.Equal(ShipmentStatus.Shipped, released.ShipmentStatus);
            Assert.Equal(10m, released.Packages.Single().ShipResult.ShipNegRate);

            var listed = service.ListShipmentSummariesByDate(new ListShipmentSummariesByDateRequest { SiteName = fixture.Site, CarrierAbbreviation = "GEN", ShippingDay = DateTime.Today, StartPage = 1, MaxRows = 10 }).ShipmentSummaryResult;
            Assert.Equal("R1", listed.ShipmentSummaries.Single().OrderNumber);
        }

        [Fact]
        public void TheSpecialServicesOfTheSiteAreListedAndGot()
        {
            var filter = new[] { new SpecialServiceFilterParameter { SpecialServiceFilterAttribute = SpecialServiceFilterAttribute.SiteName, SpecialServiceFilterValue = fixture.Site } };

            var listed = service.ListSpecialServices(new ListSpecialServicesRequest { SpecialServiceFilter = filter }).SpecialServices.Single();
            var got = service.GetSpecialService(new GetSpecialServiceRequest { SiteName = fixture.Site, CarrierAbbreviation = "GEN", SiteServiceCode = "GND", SpecialServiceName = "Liftgate" }).SpecialService;

            Assert.Equal("GND", listed.SiteService.SiteServiceCode);
            Assert.Equal(SpecialServiceType.Shipment, got.SpecialServiceType);
        }

        [Fact]
        public void AClosedCarrierGivesItsCloseSummaryDocumentsAndShipments()
        {
            using (var closing = Host.Closing())
            {
                service.CreateShipment(new CreateShipmentRequest { Shipment = fixture.NewShipment("C1"), CreateShipmentBehavior = new CreateShipmentBehavior() });
                service.ShipShipment(new ShipShipmentRequest { ShipmentIdentifier = fixture.Identifier("C1") });

                var close = closing.CloseCarrier(new CloseCarrierRequest { SiteName = fixture.Site, CarrierAbbreviation = "GEN" }).CloseAccountResponses.Single();
                Ok(close.AccountResponse.ShippingResponse);

                Assert.Equal("1", closing.GetCloseSummary(new CloseSummaryRequest { SiteName = fixture.Site, CarrierAbbreviation = "GEN", CloseNumber = close.CloseNumber }).CloseSummaries.Single().PackageCount);
                Ok(closing.GetCloseDocuments(new GetCloseDocumentsRequest { SiteName = fixture.Site, CarrierAbbreviation = "GEN", AccountNumber = "A1", CloseNumber = close.CloseNumber, CloseDocumentType = CloseDocumentType.CloseReport }).ShippingResponse);
                Assert.Equal("C1", service.ListShipments(new ListShipmentsRequest { SiteName = fixture.Site, CloseNumber = close.CloseNumber }).Shipments.Single().ShipmentIdentifier.OrderNumber);
            }
        }

        [Fact]
        public void AFaultComesBackAsTheTypedResponse()
        {
            var shipment = fixture.NewShipment("F1");
            shipment.ShipmentIdentifier.SiteName = "No " + fixture.Site;

            Assert.Equal("Shipment not found. Order: NONE Shipment: 1", Fault(service.GetShipment(new GetShipmentRequest { ShipmentIdentifier = fixture.Identifier("NONE") }).ShippingResponse));
            Assert.Equal("Site: No " + fixture.Site + " not found.", Fault(service.CreateShipment(new CreateShipmentRequest { Shipment = shipment, CreateShipmentBehavior = new CreateShipmentBehavior() })));
            using (var closing = Host.Closing())
                Assert.Contains("Site Name", Fault(closing.GetCloseSummary(new CloseSummaryRequest { SiteName = "", CarrierAbbreviation = "GEN" }).ShippingResponse));
        }
    }
}
