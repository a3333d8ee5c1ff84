using System.Linq;
using App.Shipping.Support;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Tests.Database;
using Xunit;
using Quote = WeltaZo.Carriers.Dhl.Proxy.ValidateResponse;
using Ship = WeltaZo.Carriers.Dhl.Proxy.Ship.Response;

namespace WeltaZo.Tests.Dhl
{
    /// <summary>
    /// The DHL carrier: the XML services' replies read as the client reads them, the declared value
    /// of a shipment request, the eCommerce package id (its tracking number), the label type of a
    /// printer, the eCommerce API mode and the module the carrier factory creates.
    /// </summary>
    public class DhlTests
    {
        public DhlTests()
        {
            ClientConfiguration.Restore();
        }

        [Fact]
        public void AShipmentReplyIsReadAsAShipmentAndNotAsAnError()
        {
            var reply = new dfx.DhlResponse(
                "<res:ShipmentResponse xmlns:res=\"http://www.dhl.com\"><Note><ActionNote>Success</ActionNote></Note>" +
                "<AirwayBillNumber>1234567890</AirwayBillNumber><ShippingCharge>45.10</ShippingCharge><ChargeableWeight>3.0</ChargeableWeight>" +
                "<Pieces><Piece><LicensePlate>JD01</LicensePlate></Piece><Piece><LicensePlate>JD02</LicensePlate></Piece></Pieces>" +
                "<LabelImage><OutputImage>TEFCRUw=</OutputImage></LabelImage></res:ShipmentResponse>");

            Assert.False(reply.CanDeserialize<WeltaZo.Carriers.Dhl.Proxy.ErrorResponse>());
            var shipment = reply.Deserialize<Ship.ShipmentResponse>();
            Assert.Equal(new object[] { "Success", "1234567890", 45.10m, 3.0m }, new object[] { shipment.Note.ActionNote, shipment.AirwayBillNumber, shipment.ShippingCharge, shipment.ChargeableWeight });
            Assert.Equal(new[] { "JD01", "JD02" }, shipment.Pieces.Select(x => x.LicensePlate));
            Assert.Equal("LABEL", System.Text.Encoding.ASCII.GetString(shipment.LabelImage[0].OutputImage));
        }

        [Fact]
        public void AServiceIsAvailableWhenAnyBookingOfTheQuoteOffersItsProduct()
        {
            var quote = new dfx.DhlResponse(
                "<res:DCTResponse xmlns:res=\"http://www.dhl.com\"><GetQuoteResponse>" +
                "<BkgDetails><QtdShp><GlobalProductCode>N</GlobalProductCode><TotalTransitDays>2</TotalTransitDays><ShippingCharge>20.5</ShippingCharge></QtdShp></BkgDetails>" +
                "<BkgDetails><QtdShp><GlobalProductCode>P</GlobalProductCode><ShippingCharge>31</ShippingCharge></QtdShp></BkgDetails>" +
                "</GetQuoteResponse></res:DCTResponse>").Deserialize<Quote.DCTResponse>().Item as Quote.DCTResponseGetQuoteResponse;

            Assert.True(dfx.DhlQuoteValidator.IsServiceAvailable(quote, "P"));
            Assert.False(dfx.DhlQuoteValidator.IsServiceAvailable(quote, "D"));
            Assert.True(quote.BkgDetails[0].QtdShp[0].TotalTransitDaysSpecified);
            Assert.False(quote.BkgDetails[1].QtdShp[0].TotalTransitDaysSpecified);
        }

        [Fact]
        public void TheDeclaredValueIsTheCommoditiesValueUnlessACustomsOrDeclaredValueServiceGivesIt()
        {
            var service = new dfx.DhlShipmentService(new DhlAccountProperties { UserName = "u", Password = "p" });
            var commodities = new[] { new PackageCommodity { CommodityValue = 4.255m, CommodityQuantity = 3 }, new PackageCommodity { CommodityValue = 1.10m, CommodityQuantity = 2 } };
            var declared = new SpecialService
            {
                SpecialServiceName = "Declared Value",
                SpecialServiceOptions = new[] { new SpecialServiceOption { SpecialServiceParameters = new[] { new SpecialServiceParameter { Name = "Amount", Value = "99.999" } } } }
            };

            Assert.Equal(14.97m, service.GetDeclaredValue(commodities, new ShipmentReferenceLookup(new Shipment())));
            Assert.Equal(100.00m, service.GetDeclaredValue(commodities, new ShipmentReferenceLookup(new Shipment { SpecialServices = new[] { declared } })));
        }

        [Fact]
        public void AnEcommercePackageIdIsAnUpperCaseShortGuidThatStartsAndEndsWithALetterOrDigit()
        {
            string id = dmL.DhlEcsCarrierConnectAdapter.RandomAlphaNumericGenerator();

            Assert.Matches("^[A-Z0-9][A-Z0-9_-]{20}[A-Z0-9]$", id);
            Assert.NotEqual(id, dmL.DhlEcsCarrierConnectAdapter.RandomAlphaNumericGenerator());
        }

        [Fact]
        public void ThePrinterNameGivesTheLabelType()
        {
            Assert.Equal(LabelType.Eltron200dpiTxt, dfx.DhlHelpers.GetLabelType("zebra200dpi epl"));
            Assert.Equal(LabelType.Png, dfx.DhlHelpers.GetLabelType("Pdf"));
            Assert.Equal(LabelType.Zebra200dpiTxt, dfx.DhlHelpers.GetLabelType(null));
        }

        [Fact]
        public void AProductionAccountCallsTheProductionEcommerceApi()
        {
            Assert.Equal(AccountType.Prod, new Client(DhlTransactionMode.Production).Mode);
            Assert.Equal(AccountType.Test, new Client(DhlTransactionMode.Test).Mode);
        }

        [Fact]
        public void TheCarrierFactoryCreatesTheDhlModule()
        {
            Assert.IsType<WeltaZo.Carrier.Dhl.DhlAccountManager>(CarrierServiceFactory.CreateCarrier("S", "DHL").GetAccountRepository());
        }

        private class Client : dnI.DhlEcsClient
        {
            public Client(DhlTransactionMode mode) : base(mode)
            {
            }

            public AccountType Mode => AccountMode;
        }
    }
}
