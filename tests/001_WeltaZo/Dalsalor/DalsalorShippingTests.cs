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
                var labels = service.GetShipmentLabels(new GetShipmentLabelsRequest { ShipmentIdentifier = fixture.Identifier("O1"), LabelType = LabelType.Gif });
                Assert.True(labels.ShippingResponse == null || labels.ShippingResponse.Result, labels.ShippingResponse == null ? "" : string.Join(" | ", (labels.ShippingResponse.Messages ?? new Message[0]).Select(x => x.Description + x.Number)));
                string label = System.Text.Encoding.ASCII.GetString(labels.PackageLabel.Single().Label);
                Assert.StartsWith("^XA", label);
                Assert.Contains("^FDIL 606 9-01^FS", label);
            }
        }
    }
}
