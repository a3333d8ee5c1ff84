using System.IO;
using System.Linq;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Services;
using Xunit;

namespace WeltaZo.Tests.Dalsalor
{
    /// <summary>
    /// The DALSALOR jobs through the facades as the web services (017) join them, against the database:
    /// a shipment is rated, shipped with a 1Z tracking number and labelled, and its account's close is
    /// uploaded through the link component's stand-in.
    /// </summary>
    public class DalsalorShippingTests
    {
        readonly DalsalorFixture fixture = new DalsalorFixture();

        [Fact]
        public void AShipmentShipsWithItsRateATrackingNumberAndALabelWithItsMaxiCode()
        {
            using (var service = new ShippingServiceFacade())
            {
                service.CreateShipment(new CreateShipmentRequest { Shipment = fixture.NewShipment("O1"), CreateShipmentBehavior = new CreateShipmentBehavior() });
                var shipped = service.ShipShipment(new ShipShipmentRequest { ShipmentIdentifier = fixture.Identifier("O1"), ShipShipmentBehavior = new ShipShipmentBehavior() });

                Assert.True(shipped.ShippingResponse.Result, string.Join(" | ", (shipped.ShippingResponse.Messages ?? new Message[0]).Select(x => x.Description)));
                var result = shipped.Shipment.Packages.Single().ShipResult;
                Assert.Equal(9m, result.ShipPubRate);
                Assert.Equal(7m, result.ShipNegRate);
                Assert.Matches("^1Z12345E03[0-9]{8}$", result.TrackingNumber);
                string label = System.Text.Encoding.ASCII.GetString(service.GetShipmentLabels(new GetShipmentLabelsRequest { ShipmentIdentifier = fixture.Identifier("O1"), LabelType = LabelType.Gif }).PackageLabel.Single().Label);
                Assert.Contains("^FDIL 606 9-01^FS", label);
                Assert.Contains("^FDDALSALOR GROUND^FS", label);
                Assert.Contains("^BD2,1,1^FH^FD[)>\u001e01\u001d96606010000\u001d840\u001d003\u001d" + result.TrackingNumber + "\u001dDALSALOR\u001d12345E\u001d", label);
            }
        }

        [Fact]
        public void AClosedAccountsPackageLevelDetailIsUploadedThroughTheLinkAndItsSummaryBarcodeGot()
        {
            DalsalorFixture.Execute(@"delete from DALSALOR_MAILBOX_SYSTEM where Prop_Name in ('mailboxID', 'mailboxPassword');
                insert into DALSALOR_MAILBOX_SYSTEM (Prop_Name, PROP_VALUE) values ('mailboxID', 'MB0001'), ('mailboxPassword', 'secret');");
            using (var shipping = new ShippingServiceFacade())
            using (var closing = new ClosingServiceFacade())
            {
                shipping.CreateShipment(new CreateShipmentRequest { Shipment = fixture.NewShipment("C1"), CreateShipmentBehavior = new CreateShipmentBehavior() });
                shipping.ShipShipment(new ShipShipmentRequest { ShipmentIdentifier = fixture.Identifier("C1") });

                var close = closing.CloseCarrier(new CloseCarrierRequest { SiteName = fixture.Site, CarrierAbbreviation = "DALSALOR" }).CloseAccountResponses.Single();
                var account = new AccountIdentifier { SiteName = fixture.Site, CarrierAbbreviation = "DALSALOR", SiteAccountNumber = "12345E", SiteAccountName = "Main" };
                var transmitted = closing.CreateCloseEdi(new CreateCloseEdiRequest { ClosedAccount = new ClosedAccount { AccountIdentifier = account, CloseNumber = close.CloseNumber }, SendEdiToCarrier = true });

                Assert.True(transmitted.Result, string.Join(" | ", (transmitted.Messages ?? new Message[0]).Select(x => x.Description)));
                string uploaded = Directory.GetFiles(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Carrier", "EDI"), "UPLOAD_*.dalsalor", SearchOption.AllDirectories)
                    .Select(File.ReadAllText).Single(x => x.Contains(fixture.Site));
                Assert.StartsWith("*PLD0200  12345E", uploaded);
                var documents = closing.GetCloseDocuments(new GetCloseDocumentsRequest { SiteName = fixture.Site, CarrierAbbreviation = "DALSALOR", AccountNumber = "12345E", CloseNumber = close.CloseNumber, CloseDocumentType = CloseDocumentType.DalsalorPickupDropOff });
                Assert.Equal("DALSALOR Summary Barcode", documents.Documents.Single().DocumentName);
                Assert.Contains("TOTAL NUMBER OF PACKAGES =  1", System.Text.Encoding.ASCII.GetString(documents.Documents.Single().Document));
            }
        }
    }
}
