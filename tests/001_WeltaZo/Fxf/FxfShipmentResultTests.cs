using System.Linq;
using System.Text;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
using Xunit;
using ShipData = WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo.Tests.Fxf
{
    public class FxfShipmentResultTests
    {
        private static Money Usd(decimal amount) => new Money { Currency = "USD", Amount = amount };

        private static ShipmentRateDetail Rate(ReturnedRateType type, decimal total, decimal surcharges, params Surcharge[] items) => new ShipmentRateDetail
        {
            RateType = type,
            TotalNetCharge = Usd(total),
            TotalSurcharges = Usd(surcharges),
            TotalBillingWeight = new Weight { Units = WeightUnits.LB, Value = 150m },
            Surcharges = items
        };

        private static App.Shipping.Support.ShipmentReferenceLookup Accessorials(params string[] specialServices)
        {
            var shipment = new ShipData.Shipment { SpecialServices = specialServices.Select(x => new ShipData.SpecialService { SpecialServiceName = x, SpecialServiceOptions = new[] { new ShipData.SpecialServiceOption() } }).ToArray() };
            return new App.Shipping.Support.ShipmentReferenceLookup(shipment, new ShipData.Package());
        }

        private static CompletedShipmentDetail Reply() => new CompletedShipmentDetail
        {
            MasterTrackingId = new TrackingId { TrackingNumber = "794600000001" },
            ShipmentRating = new ShipmentRating
            {
                ShipmentRateDetails = new[]
                {
                    Rate(ReturnedRateType.PAYOR_ACCOUNT_SHIPMENT, 100m, 20m, new Surcharge { SurchargeType = SurchargeType.FUEL, Amount = Usd(12m) }),
                    Rate(ReturnedRateType.PAYOR_LIST_SHIPMENT, 130m, 25m)
                }
            },
            CompletedPackageDetails = new[]
            {
                new CompletedPackageDetail { Label = new ShippingDocument { Parts = new[] { new ShippingDocumentPart { Image = Encoding.Default.GetBytes("^XA^FDLABEL^FS^XZ") } } } }
            },
            ShipmentDocuments = new[]
            {
                new ShippingDocument { Type = ReturnedShippingDocumentType.VICS_BILL_OF_LADING, Parts = new[] { new ShippingDocumentPart { Image = new byte[] { 1, 2 } } } },
                new ShippingDocument { Type = ReturnedShippingDocumentType.COMMERCIAL_INVOICE, Parts = new[] { new ShippingDocumentPart { Image = new byte[] { 3 } } } }
            }
        };

        [Fact]
        public void TheReplyGivesTheTrackingNumberRatesWeightLabelAndDocuments()
        {
            var result = new cnr.FxfShipmentResult(Reply(), Accessorials());

            Assert.Equal("794600000001", result.TrackingNumber);
            Assert.Equal(100m, result.NetTotalRate);
            Assert.Equal(80m, result.NetBaseRate);
            Assert.Equal(130m, result.ListTotalRate);
            Assert.Equal(105m, result.ListBaseRate);
            Assert.Equal(150m, result.BillingWeight);
            Assert.Contains("^FDLABEL^FS", result.LabelData);
            Assert.Equal(new byte[] { 1, 2 }, result.BillOfLading);
            Assert.Single(result.CommercialInvoices);
        }

        [Fact]
        public void ASurchargeGoesToTheShipmentsSpecialServiceAndTheRestToAdditionalFees()
        {
            var withFuel = new cnr.FxfShipmentResult(Reply(), Accessorials("Fuel Surcharge"));
            Assert.Equal(12m, withFuel.SpecialServiceCharges.Single(x => x.SpecialServiceName == "Fuel Surcharge").NegCharge);
            Assert.Equal(8m, withFuel.SpecialServiceCharges.Single(x => x.SpecialServiceName == "Additional Fees and Charges").NegCharge);

            // Without the special service on the shipment the whole surcharge is additional fees.
            var withoutFuel = new cnr.FxfShipmentResult(Reply(), Accessorials());
            Assert.Equal(20m, withoutFuel.SpecialServiceCharges.Single().NegCharge);
        }

        [Fact]
        public void TheServiceMapGivesTheFreightServiceAndGuaranteeOfAServiceCode()
        {
            var morning = WeltaZo.Carriers.Fxf.Shared.FxfServiceMap.Get("FXFLTLEA");
            Assert.Equal(ServiceType.FEDEX_FREIGHT_ECONOMY, morning.ShipServiceType);
            Assert.Equal(FreightGuaranteeType.GUARANTEED_MORNING, morning.ShipFreightGuarantee);

            var priority = WeltaZo.Carriers.Fxf.Shared.FxfServiceMap.Get("fxfltlp");
            Assert.Equal(ServiceType.FEDEX_FREIGHT_PRIORITY, priority.ShipServiceType);
            Assert.Null(priority.ShipFreightGuarantee);

            Assert.ThrowsAny<System.Exception>(() => WeltaZo.Carriers.Fxf.Shared.FxfServiceMap.Get("FXFNONE"));
        }
    }
}
