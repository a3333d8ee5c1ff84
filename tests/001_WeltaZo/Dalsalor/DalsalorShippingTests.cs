using System.Linq;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Services;
using Xunit;

namespace WeltaZo.Tests.Dalsalor
{
    public class DalsalorShippingTests
    {
        readonly DalsalorFixture fixture = new DalsalorFixture();

        [Fact]
        public void AShipmentShipsWithAOneZTrackingNumber()
        {
            using (var service = new ShippingServiceFacade())
            {
                var created = service.CreateShipment(new CreateShipmentRequest { Shipment = fixture.NewShipment("O1"), CreateShipmentBehavior = new CreateShipmentBehavior() });
                Assert.True(created.Result, string.Join(" | ", (created.Messages ?? new Message[0]).Select(x => x.Description)));
                var shipped = service.ShipShipment(new ShipShipmentRequest { ShipmentIdentifier = fixture.Identifier("O1"), ShipShipmentBehavior = new ShipShipmentBehavior() });
                Assert.True(shipped.ShippingResponse.Result, string.Join(" | ", (shipped.ShippingResponse.Messages ?? new Message[0]).Select(x => x.Description + x.Number)));
                var result = shipped.Shipment.Packages.Single().ShipResult;
                Assert.Equal(9m, result.ShipPubRate);
                Assert.StartsWith("1Z12345E03", result.TrackingNumber);
            }
        }
    }
}
