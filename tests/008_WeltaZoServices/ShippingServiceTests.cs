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
                Assert.Equal(12.5m, shipped.Packages.Single().ShipResult.ShipPubRate);
                var labels = service.GetShipmentLabels(new GetShipmentLabelsRequest { ShipmentIdentifier = fixture.Identifier("O2"), LabelType = LabelType.Zebra });
                Assert.StartsWith("^XA", System.Text.Encoding.ASCII.GetString(labels.PackageLabel.Single().Label));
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
    }
}