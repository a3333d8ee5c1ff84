using System.Linq;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Services;
using Xunit;

namespace WeltaZo.Tests.Services
{
    /// <summary>
    /// The closing jobs through the facades as the web services (017) join them, against the database.
    /// </summary>
    public class ClosingServiceTests
    {
        readonly ShippingFixture fixture = new ShippingFixture();

        [Fact]
        public void AClosedCarrierGivesItsCloseSummaryDocumentsAndShipments()
        {
            using (var shipping = new ShippingServiceFacade())
            using (var closing = new ClosingServiceFacade())
            {
                shipping.CreateShipment(new CreateShipmentRequest { Shipment = fixture.NewShipment("C1"), CreateShipmentBehavior = new CreateShipmentBehavior() });
                shipping.ShipShipment(new ShipShipmentRequest { ShipmentIdentifier = fixture.Identifier("C1") });

                var close = closing.CloseCarrier(new CloseCarrierRequest { SiteName = fixture.Site, CarrierAbbreviation = "GEN" }).CloseAccountResponses.Single();
                Assert.True(close.AccountResponse.ShippingResponse.Result);

                var summary = closing.GetCloseSummary(new CloseSummaryRequest { SiteName = fixture.Site, CarrierAbbreviation = "GEN", CloseNumber = close.CloseNumber });
                Assert.Equal("1", summary.CloseSummaries.Single().PackageCount);

                var documents = closing.GetCloseDocuments(new GetCloseDocumentsRequest { SiteName = fixture.Site, CarrierAbbreviation = "GEN", AccountNumber = "A1", CloseNumber = close.CloseNumber, CloseDocumentType = CloseDocumentType.CloseReport });
                Assert.True(documents.ShippingResponse.Result);

                var listed = shipping.ListShipments(new ListShipmentsRequest { SiteName = fixture.Site, CloseNumber = close.CloseNumber });
                Assert.Equal("C1", listed.Shipments.Single().ShipmentIdentifier.OrderNumber);
                var summaries = shipping.ListShipmentSummariesByCloseNumber(new ListShipmentSummariesByCloseRequest { SiteName = fixture.Site, CarrierAbbreviation = "GEN", CloseNumber = close.CloseNumber, StartPage = 1, MaxRows = 10 }).ShipmentSummaryResult;
                Assert.Equal(1, summaries.TotalRecords);
                Assert.Equal("C1", summaries.ShipmentSummaries.Single().OrderNumber);
            }
        }
        [Fact]
        public void ThePackagesOfAReferenceAreClosedAlone()
        {
            using (var shipping = new ShippingServiceFacade())
            using (var closing = new ClosingServiceFacade())
            {
                foreach (var order in new[] { "C2", "C3" })
                {
                    var shipment = fixture.NewShipment(order);
                    shipment.Packages[0].Reference = new PackageReference { ReferenceP1 = "Dock " + order };
                    shipping.Ship(new ShipRequest { Shipment = shipment, ShipBehavior = new ShipShipmentBehavior() });
                }

                var close = closing.CloseCarrierReference(new CloseCarrierReferenceRequest { SiteName = fixture.Site, CarrierAbbreviation = "GEN", ReferenceField = CloseCarrierReferenceField.CloseReference, ReferenceValue = "Dock C2" }).CloseAccountResponses.Single();

                Assert.Equal("C2", shipping.ListShipments(new ListShipmentsRequest { SiteName = fixture.Site, CloseNumber = close.CloseNumber }).Shipments.Single().ShipmentIdentifier.OrderNumber);
                Assert.Equal(PackageStatus.Shipped, shipping.GetShipment(new GetShipmentRequest { ShipmentIdentifier = fixture.Identifier("C3") }).Shipment.Packages.Single().Status);
            }
        }
    }
}