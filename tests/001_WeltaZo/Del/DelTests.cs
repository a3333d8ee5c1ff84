using System.Text;
using WeltaZo.Data;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using Xunit;

namespace WeltaZo.Tests.Core.Del
{
    /// <summary>
    /// The DEL carrier as its module joins it (MariaDB, a site of the test's own with a DEL service and an account
    /// with DEL properties): the delivery order its shipper builds from a shipment, the zone of the order's
    /// distance, and its label.
    /// </summary>
    public class DelTests
    {
        readonly CarrierSite site = new CarrierSite(8803, "DEL")
            .AddService("DX", "DELX", "X")
            .SetProperties(new dpo.DeliveryCarrierModule(), "DEL", new DelAccountProperties
            {
                PickupContactName = "Dock 4", PickupContactPhone = "6145550199", VehicleType = "SUV", ServiceType = "Economy5hr",
                ReferenceNumber1 = "OrderNumber", LabelRef1Text = "PO:", LabelRef1Field = "OrderNumber"
            });

        public DelTests()
        {
            CarrierSite.Execute("update rstSites set Timezone = 'America/New_York' where SiteName = ?", new StatementParameters().Add("@site", site.Site));
        }

        [Fact]
        public void TheOrderTakesTheChosenOptionsElseTheAccountsSettingsAndTheWeightOfThePackagesNotVoided()
        {
            var shipment = site.NewShipment("DEL", "DX", CarrierSite.Option("Service Level - Rush"), CarrierSite.Option("Adult Signature Required"),
                CarrierSite.Option("Delivery Instructions", value3: "Ring twice"));
            shipment.ShipmentInfo.Packages[0].Status = PackageStatus.New;
            shipment.ShipmentInfo.Packages = new[] { shipment.ShipmentInfo.Packages[0], new Package { PackageIdentifier = new PackageIdentifier { PackageNumber = 2 }, ActualWeight = 9, Status = PackageStatus.Void } };

            var order = new Shipper(shipment).Order();

            Assert.Equal("Rush90min", order.ServiceLevelId);
            Assert.Equal("SUV", order.VehicleTypeId);
            Assert.Equal("Dock 4", order.PickupContactInfo.name);
            Assert.Equal("Columbus", order.PickupAddress.city);
            Assert.Equal("60601-1234", order.DropoffAddress.postalCode);
            Assert.Equal("Ring twice", order.DropoffNotes);
            Assert.True(order.RequireIdentityValidation);
            Assert.False(order.RequireIdentityValidationOnPickup);
            Assert.Equal("O1", order.ReferenceNumber1);
            Assert.Equal(4.2, order.Weight, 6);
        }

        [Fact]
        public void TheZoneOfAnOrderIsItsDistanceInBinsOfFiveMilesRoundedUp()
        {
            var shipper = new Shipper(site.NewShipment("DEL", "DX"));

            Assert.Equal(3, shipper.Zone(12.3));
            Assert.Equal(1, shipper.Zone(0.4));
        }

        [Fact]
        public void TheLabelPrintsTheTrackingNumberSignatureAndReferencesWithAPickupReceiptAndAReturnParcelHasNone()
        {
            var shipment = site.NewShipment("DEL", "DX", CarrierSite.Option("Direct Signature Required"), CarrierSite.Option("Pickup Signature Required"));
            var package = shipment.ShipmentInfo.Packages[0];
            package.ShipResult.TrackingNumber = "ord-77";
            shipment.ShipmentInfo.ShipToAddress.AddressLine2 = shipment.ShipmentInfo.ShipToAddress.AddressLine3 = string.Empty;
            var module = new dpo.DeliveryCarrierModule { SiteName = site.Site, CarrierName = "DEL" };

            string zpl = Encoding.ASCII.GetString(module.GetPackageLabel(shipment, package, LabelType.Thermal).Label);

            Assert.Contains("^FD>:ORD-77^FS", zpl);
            Assert.Contains("^FDSIGNATURE REQUIRED^FS", zpl);
            Assert.Contains("^FDPO: O1^FS", zpl);
            Assert.Contains("^XZ^XA", zpl);
            Assert.Contains("Pickup Signature Receipt", zpl);

            var returnParcel = site.NewShipment("DEL", "DX", CarrierSite.Option("Service Level - Return Parcel"));
            Assert.Empty(module.GetPackageLabel(returnParcel, returnParcel.ShipmentInfo.Packages[0], LabelType.Thermal).Label);
        }

        class Shipper : WeltaZo.Plugin.Carrier.Del.Ship.DelShipProcessor
        {
            public Shipper(WeltaZo.Core.Shipment shipment) : base(shipment) { }

            public WeltaZo.Carriers.Del.Api.OrderRequest Order() { return BuildOrderRequest(); }

            public int Zone(double miles) { return GetZone(miles); }
        }
    }
}
