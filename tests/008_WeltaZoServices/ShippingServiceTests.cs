using System.Linq;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Services;
using Xunit;

namespace WeltaZo.Tests.Services
{
    /// <summary>
    /// The shipping jobs through the facade as the web services (017) join it, against the database.
    /// </summary>
    public class ShippingServiceTests
    {
        readonly ShippingFixture fixture = new ShippingFixture();

        [Fact]
        public void ACreatedShipmentIsGotWithItsPackage()
        {
            using (var service = new ShippingServiceFacade())
            {
                Assert.True(service.CreateShipment(new CreateShipmentRequest { Shipment = fixture.NewShipment("O1"), CreateShipmentBehavior = new CreateShipmentBehavior() }).Result);

                var shipment = service.GetShipment(new GetShipmentRequest { ShipmentIdentifier = fixture.Identifier("O1") }).Shipment;

                Assert.Equal(ShipmentStatus.New, shipment.ShipmentStatus);
                Assert.Equal(5m, shipment.Packages.Single().ActualWeight);
            }
        }

        [Fact]
        public void AShipmentGivenAPackageShipsWithGenItsLabelsAreGotAndItIsVoided()
        {
            using (var service = new ShippingServiceFacade())
            {
                var shipment = fixture.NewShipment("O2");
                shipment.Packages = null;
                service.CreateShipment(new CreateShipmentRequest { Shipment = shipment, CreateShipmentBehavior = new CreateShipmentBehavior() });
                Assert.True(service.AddPackage(new PackageRequest { Package = fixture.NewPackage("O2", 1) }).Result);

                var shipped = service.ShipShipment(new ShipShipmentRequest { ShipmentIdentifier = fixture.Identifier("O2"), ShipShipmentBehavior = new ShipShipmentBehavior() }).Shipment;

                Assert.Equal(ShipmentStatus.Shipped, shipped.ShipmentStatus);
                var result = shipped.Packages.Single().ShipResult;
                Assert.Equal(12.5m, result.ShipPubRate);
                Assert.False(string.IsNullOrEmpty(result.TrackingNumber));
                var labels = service.GetShipmentLabels(new GetShipmentLabelsRequest { ShipmentIdentifier = fixture.Identifier("O2"), LabelType = LabelType.Zebra });
                var label = labels.PackageLabel.Single();
                Assert.StartsWith("^XA", System.Text.Encoding.ASCII.GetString(label.Label));
                Assert.Equal(result.TrackingNumber, label.Package.ShipResult.TrackingNumber);
                Assert.Equal("GEN", labels.ShippingService.CarrierAbbreviation);

                Assert.True(service.VoidShipment(new VoidShipmentRequest { ShipmentIdentifier = fixture.Identifier("O2") }).Result);
                Assert.Equal(ShipmentStatus.Voided, service.GetShipment(new GetShipmentRequest { ShipmentIdentifier = fixture.Identifier("O2") }).Shipment.ShipmentStatus);
            }
        }

        [Fact]
        public void AShippedShipmentIsHeldAndReleased()
        {
            using (var service = new ShippingServiceFacade())
            {
                service.CreateShipment(new CreateShipmentRequest { Shipment = fixture.NewShipment("O3"), CreateShipmentBehavior = new CreateShipmentBehavior() });
                service.ShipShipment(new ShipShipmentRequest { ShipmentIdentifier = fixture.Identifier("O3") });

                service.HoldShipment(new HoldShipmentRequest { ShipmentIdentifier = fixture.Identifier("O3") });
                Assert.Equal(ShipmentStatus.Held, service.GetShipment(new GetShipmentRequest { ShipmentIdentifier = fixture.Identifier("O3") }).Shipment.ShipmentStatus);

                service.ReleaseShipment(new ReleaseShipmentRequest { ShipmentIdentifier = fixture.Identifier("O3") });
                var released = service.GetShipment(new GetShipmentRequest { ShipmentIdentifier = fixture.Identifier("O3") }).Shipment;
                Assert.Equal(ShipmentStatus.Shipped, released.ShipmentStatus);
                Assert.Equal(PackageStatus.Shipped, released.Packages.Single().Status);
            }
        }
        [Fact]
        public void AShippedShipmentIsListedOnItsShippingDay()
        {
            using (var service = new ShippingServiceFacade())
            {
                service.CreateShipment(new CreateShipmentRequest { Shipment = fixture.NewShipment("O4"), CreateShipmentBehavior = new CreateShipmentBehavior() });
                service.ShipShipment(new ShipShipmentRequest { ShipmentIdentifier = fixture.Identifier("O4") });

                var listed = service.ListShipmentSummariesByDate(new ListShipmentSummariesByDateRequest { SiteName = fixture.Site, CarrierAbbreviation = "GEN", ShippingDay = System.DateTime.Today, StartPage = 1, MaxRows = 10 }).ShipmentSummaryResult;

                Assert.Equal(1, listed.TotalRecords);
                Assert.Equal("O4", listed.ShipmentSummaries.Single().OrderNumber);
                Assert.Equal(12.5m, listed.ShipmentSummaries.Single().TotalPubCost);
            }
        }
        [Fact]
        public void TheSiteServicesSpecialServicesAreListedAndGot()
        {
            using (var service = new ShippingServiceFacade())
            {
                var filter = new[] { new SpecialServiceFilterParameter { SpecialServiceFilterAttribute = SpecialServiceFilterAttribute.SiteName, SpecialServiceFilterValue = fixture.Site } };

                var listed = service.ListSpecialServices(new ListSpecialServicesRequest { SpecialServiceFilter = filter }).SpecialServices.Single();
                var got = service.GetSpecialService(new GetSpecialServiceRequest { SiteName = fixture.Site, CarrierAbbreviation = "GEN", SiteServiceCode = "GND", SpecialServiceName = "Liftgate" }).SpecialService;

                Assert.Equal("Liftgate", listed.SpecialServiceName);
                Assert.Equal("GND", listed.SiteService.SiteServiceCode);
                Assert.Equal(SpecialServiceType.Shipment, got.SpecialServiceType);
                Assert.True(got.IsActive);
            }
        }
        [Fact]
        public void ARateShoppedShipmentIsCreatedAndShippedWithTheCheapestService()
        {
            using (var service = new ShippingServiceFacade())
            {
                var shipment = fixture.NewShipment("O5");
                shipment.RequestedService = new RequestedService { Item = "Cheapest" };

                var response = service.RateShopShipment(new RateShopShipmentRequest { Shipment = shipment, RateShopShipmentOptions = new RateShopShipmentOptions { ShipDateTime = new PackageShipDateTime { Date = System.DateTime.Today } } });

                Assert.True(response.ShippingResponse.Result, string.Join(" | ", (response.ShippingResponse.Messages ?? new Message[0]).Select(x => x.Description)));
                Assert.Equal("GND", response.ShippingService.SiteServiceCode);
                var shipped = service.GetShipment(new GetShipmentRequest { ShipmentIdentifier = fixture.Identifier("O5") }).Shipment;
                Assert.Equal(ShipmentStatus.Shipped, shipped.ShipmentStatus);
                Assert.Equal(10m, shipped.Packages.Single().ShipResult.ShipNegRate);
            }
        }
        static string Fault(ShippingResponse response)
        {
            Assert.False(response.Result);
            return response.Messages.First().Description;
        }

        [Fact]
        public void AnUnknownShipmentIsNotFound()
        {
            using (var service = new ShippingServiceFacade())
            {
                Assert.Equal("Shipment not found. Order: NONE Shipment: 1", Fault(service.GetShipment(new GetShipmentRequest { ShipmentIdentifier = fixture.Identifier("NONE") }).ShippingResponse));
            }
        }

        [Fact]
        public void AShipmentOfAMissingSiteIsRefused()
        {
            using (var service = new ShippingServiceFacade())
            {
                var shipment = fixture.NewShipment("O6");
                shipment.ShipmentIdentifier.SiteName = "No " + fixture.Site;

                Assert.Equal("Site: No " + fixture.Site + " not found.", Fault(service.CreateShipment(new CreateShipmentRequest { Shipment = shipment, CreateShipmentBehavior = new CreateShipmentBehavior() })));
            }
        }

        /// <summary>
        /// The company has the carrier's service, but the licence gave the site no such carrier (no site carrier).
        /// </summary>
        [Fact]
        public void AServiceOfACarrierTheSiteIsNotLicensedForIsRefused()
        {
            ShippingFixture.Execute(@"insert into rstCarriers (CarrierName, CarrierAbbreviation) values ('Unlicensed', 'UNL');
                insert into rstCarrierServices (Carrier_ID, ServiceCode, ServiceName, ServiceType) values (last_insert_id(), 'UNLGND', 'Ground', 'Package');
                insert into rstCompanyServices (CompanyServiceCode, Active, Company_Id, CarrierService_ID) values ('UNLGND', 1, 1, last_insert_id());");
            using (var service = new ShippingServiceFacade())
            {
                var shipment = fixture.NewShipment("O7");
                shipment.RequestedService = new RequestedService { Item = new SiteService { CarrierAbbreviation = "UNL", SiteServiceCode = "UNLGND" } };

                Assert.Equal("Site Service: UNLGND does not exist.", Fault(service.CreateShipment(new CreateShipmentRequest { Shipment = shipment, CreateShipmentBehavior = new CreateShipmentBehavior() })));
            }
        }
        [Fact]
        public void ANewShipmentIsEditedAndAShippedOneRefusesIt()
        {
            using (var service = new ShippingServiceFacade())
            {
                service.CreateShipment(new CreateShipmentRequest { Shipment = fixture.NewShipment("O8"), CreateShipmentBehavior = new CreateShipmentBehavior() });
                var address = new Address { AddressType = AddressType.ShipTo, CompanyName = "Reference", City = "Dayton", CountryName = "United States" };

                Assert.True(service.SetShippingService(new SetShippingServiceRequest { ShipmentIdentifier = fixture.Identifier("O8"), RequestedService = new RequestedService { Item = new SiteService { CarrierAbbreviation = "GEN", SiteServiceCode = "GND" } } }).Result);
                Assert.True(service.AddReferenceAddress(new ReferenceAddressRequest { ShipmentIdentifier = fixture.Identifier("O8"), Address = address }).Result);
                var package = fixture.NewPackage("O8", 1).PackageIdentifier;
                Assert.True(service.AddPackageCommodity(new PackageCommodityRequest { PackageIdentifier = package, PackageCommodity = new PackageCommodity { PartNumber = "P-1", CommodityQuantity = 2, CountryOfManufacture = "US" } }).Result);
                Assert.True(service.AddPackageHazmat(new PackageHazmatRequest { PackageIdentifier = package, PackageHazmat = new PackageHazmat { ProperShippingName = "Dry ice", RegulationIndicator = RegulationIndicator.IATA, Quantity = 2 } }).Result);
                Assert.True(service.AddSwog(new SwogRequest { PackageIdentifier = package, SwogOrder = new SwogOrder { OrderNumber = "SW-1", ProductCode = "PC", PackageNumber = 1 } }).Result);
                Assert.True(service.SetShipmentExport(new ShipmentExportRequest { ShipmentIdentifier = fixture.Identifier("O8"), ShipmentExport = new ShipmentExport { UltimateDestinationCountryName = "Canada", TermsOfShipment = TermsOfShipment.FOB } }).Result);

                var edited = service.GetShipment(new GetShipmentRequest { ShipmentIdentifier = fixture.Identifier("O8") }).Shipment;
                var parts = edited.Packages.Single();
                Assert.Equal("Reference", edited.ReferenceAddresses.Single().CompanyName);
                Assert.Equal("US", parts.PackageCommodityList.Single().CountryOfManufacture);
                Assert.Equal(RegulationIndicator.IATA, parts.PackageHazmatList.Single().RegulationIndicator);
                Assert.Equal("PC", parts.SwogOrders.Single().ProductCode);
                Assert.Equal(TermsOfShipment.FOB, edited.ShipmentExport.TermsOfShipment);

                service.ShipShipment(new ShipShipmentRequest { ShipmentIdentifier = fixture.Identifier("O8") });
                Assert.StartsWith("Shipment cannot be altered.", Fault(service.AddReferenceAddress(new ReferenceAddressRequest { ShipmentIdentifier = fixture.Identifier("O8"), Address = address })));
            }
        }

        [Fact]
        public void ACommodityAddedAgainReplacesItsLineAndASwogOrderAddedAgainIsRefused()
        {
            using (var service = new ShippingServiceFacade())
            {
                service.CreateShipment(new CreateShipmentRequest { Shipment = fixture.NewShipment("O9"), CreateShipmentBehavior = new CreateShipmentBehavior() });
                var package = fixture.NewPackage("O9", 1).PackageIdentifier;
                var swog = new SwogRequest { PackageIdentifier = package, SwogOrder = new SwogOrder { OrderNumber = "SW-1", ProductCode = "PC", PackageNumber = 1 } };

                service.AddPackageCommodity(new PackageCommodityRequest { PackageIdentifier = package, PackageCommodity = new PackageCommodity { PartNumber = "P-1", CommodityQuantity = 1 } });
                service.AddPackageCommodity(new PackageCommodityRequest { PackageIdentifier = package, PackageCommodity = new PackageCommodity { PartNumber = "p-1", CommodityQuantity = 3 } });
                service.AddSwog(swog);

                Assert.Equal("Swog Order: SW-1 already exists.", Fault(service.AddSwog(swog)));
                Assert.Equal(3, service.GetShipment(new GetShipmentRequest { ShipmentIdentifier = fixture.Identifier("O9") }).Shipment.Packages.Single().PackageCommodityList.Single().CommodityQuantity);
            }
        }
    }
}