using System.Linq;
using WeltaZo.Integration.DataObjects.Shipping;
using Xunit;
using Rate = WeltaZo.Carriers.Uhs.Proxy.Rate;
using Ship = WeltaZo.Carriers.Uhs.Proxy.Ship;

namespace WeltaZo.Tests.Uhs
{
    /// <summary>
    /// The UHS carrier's reading of its services' answers: a rate from the one rated shipment, and
    /// the packages of a ship confirmation paired with the requested packages in order.
    /// </summary>
    public class UhsResponseTests
    {
        [Fact]
        public void TheRateIsReadFromASingleRatedShipmentOnly()
        {
            var rated = new Rate.RatedShipmentType
            {
                TotalCharges = new Rate.ChargesType { MonetaryValue = "12.50" },
                NegotiatedRateCharges = new Rate.TotalChargeType { TotalCharge = new Rate.ChargesType { MonetaryValue = "9.75" } },
                BillingWeight = new Rate.BillingWeightType { Weight = "3.0" }
            };

            var one = new aGK.DalsalorRateResult(new[] { rated }, null, null);
            var two = new aGK.DalsalorRateResult(new[] { rated, rated }, null, null);

            Assert.Equal(new[] { 12.50m, 9.75m, 3.0m }, new[] { one.Total, one.Negotiated, one.BillingWeight });
            Assert.Equal(0m, two.Total);
        }

        [Fact]
        public void ShippedPackagesArePairedWithTheRequestedPackagesInOrder()
        {
            var requested = new[] { new PackageIdentifier { PackageNumber = 1 }, new PackageIdentifier { PackageNumber = 2 } }.OrderBy(x => x.PackageNumber);
            var results = new Ship.ShipmentResultsType
            {
                ShipmentIdentificationNumber = "1Z999",
                PackageResults = new[]
                {
                    new Ship.PackageResultsType { TrackingNumber = "1Z001", ShippingLabel = new Ship.LabelType { GraphicImage = "TEFCRUw=" } },
                    new Ship.PackageResultsType { TrackingNumber = "1Z002", ShippingLabel = new Ship.LabelType { GraphicImage = "" } }
                }
            };

            var shipped = new aGK.DalsalorShipResult(results, new Shipment(), new aGK.UhsShipRequestResult(new Ship.ShipmentRequest(), requested));

            Assert.Equal("1Z999", shipped.ShipmentGuid);
            Assert.Equal(new[] { "1Z001:1", "1Z002:2" }, shipped.PackageConfirmations.Select(x => x.PackageTrackingNum + ":" + x.Identifier.PackageNumber));
            Assert.Equal("TEFCRUw=", shipped.PackageConfirmations[0].ImageData);
            Assert.Null(shipped.PackageConfirmations[1].ImageData);
        }
    }
}
