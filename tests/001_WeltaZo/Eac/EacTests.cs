using System;
using WeltaZo.Integration.DataObjects.Shipping;
using Xunit;

namespace WeltaZo.Tests.Core.Eac
{
    /// <summary>
    /// The EAC (Eastern Connection) rules: package size limits, the EACS flat weight and the label.
    /// </summary>
    public class EacTests
    {
        [Fact]
        public void LargePackagesAndAdditionalHandlingFollowTheSizeLimits()
        {
            // Longer than 96, or length plus girth over 130 (80 + 2 * 15 + 2 * 15 = 140).
            Assert.True(global::Eac.EacSurchargeAvailability.PackageLimits.ExceedsLargePackageLimits(97, 1, 1));
            Assert.True(global::Eac.EacSurchargeAvailability.PackageLimits.ExceedsLargePackageLimits(80, 15, 15));
            Assert.False(global::Eac.EacSurchargeAvailability.PackageLimits.ExceedsLargePackageLimits(60, 10, 10));
            // Over 70 pounds, or a length over 48, or a width or height over 30.
            Assert.True(global::Eac.EacSurchargeAvailability.PackageLimits.NeedsAdditionalHandling(71m, 10, 10, 10, 71m));
            Assert.True(global::Eac.EacSurchargeAvailability.PackageLimits.NeedsAdditionalHandling(5m, 49, 10, 10, 5m));
            Assert.False(global::Eac.EacSurchargeAvailability.PackageLimits.NeedsAdditionalHandling(5m, 48, 30, 30, 5m));
        }

        [Fact]
        public void TheEacsServiceShipsAtWholeActualPoundsAndAtLeastOne()
        {
            var flat = new global::Eac.FlatWeightRouteAccessor();
            Assert.Equal(12m, flat.CalculateShipWeight(DateTime.Today, 12.9m, 30, 20, 10, 0, false).ShipWeight);
            Assert.Equal(1m, flat.CalculateShipWeight(DateTime.Today, 0.4m, 0, 0, 0, 0, false).ShipWeight);
        }

        [Fact]
        public void TheLabelPrintsTheProNumberRouteServiceAndCodAmount()
        {
            var cod = new SpecialService
            {
                SpecialServiceName = "Collect On Delivery",
                SpecialServiceOptions = new[] { new SpecialServiceOption { SpecialServiceParameters = new[] { new SpecialServiceParameter { Name = "Amount", Value = "25" } } } }
            };
            var package = new Package
            {
                PackageIdentifier = new PackageIdentifier { PackageNumber = 1 },
                ActualWeight = 4,
                SpecialServices = new[] { cod },
                ShipResult = new PackageShipResult { TrackingNumber = "EAC00042", ShipDateTime = new PackageShipResultShipDateTime { Date = new DateTime(2024, 3, 1) } },
            };
            var shipment = new WeltaZo.Core.Shipment(new Shipment
            {
                ShipmentIdentifier = new ShipmentIdentifier { SiteName = "S", OrderNumber = "O1", ShipmentNumber = "1" },
                SiteAccount = new AccountIdentifier { SiteAccountNumber = "A1" },
                ShipFromAddress = new Address { CompanyName = "Depot", City = "Boston", State = "MA", PostalCode = "02110" },
                ShipToAddress = new Address { ContactName = "Pat Doe", AddressLine1 = "1 Main St", City = "Albany", State = "NY", PostalCode = "12207" },
                ShipResult = new ShipmentShipResult { RouteCode = "ALB", ShippingService = new SiteService { SiteServiceDescription = "Eastern Connection Ground" } },
                Packages = new[] { package },
            }, 1);

            string zpl = new global::EasternConnection.EasternConnectionShipment(shipment, package, LabelType.Zpl).ToString();

            Assert.StartsWith("^XA", zpl);
            Assert.Contains("EAC00042", zpl);
            Assert.Contains("^FDALB^FS", zpl);
            // A COD ground service prints GCOD, and the amount goes on the second message line.
            Assert.Contains("^FDGCOD^FS", zpl);
            Assert.Contains("COD AMT=$25.00", zpl);
        }
    }
}
