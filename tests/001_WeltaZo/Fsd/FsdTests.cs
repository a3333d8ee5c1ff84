using System.Linq;
using WeltaZo.Data;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using Xunit;

namespace WeltaZo.Tests.Core.Fsd
{
    /// <summary>
    /// The FSD carrier's ship request as its shipment shipper builds it (MariaDB, a site of the test's own with an
    /// FSD service and an account with FSD properties); the request is read, not sent.
    /// </summary>
    public class FsdTests
    {
        [Fact]
        public void TheShipRequestTakesTheServiceTheSiteAsPickupThePackagesAndTheOptionsChosen()
        {
            var site = new CarrierSite(8811, "FSD").AddService("SD1", "FSDSD", "SD")
                .SetProperties(new ceC.ciB(), "FSD", new FsdAccountProperties { BillingAccountNumber = "FB1", ProductDescription = "Parts", ReferenceField1 = "OrderNumber", SignatureOption = "ISR" });
            CarrierSite.Execute("update rstSites set Timezone = 'America/New_York' where SiteName = ?", new StatementParameters().Add("@site", site.Site));
            var shipment = site.NewShipment("FSD", "SD1", CarrierSite.Option("Adult Signature Required"), CarrierSite.Option("Evening Delivery"), CarrierSite.Option("Deliver After 5PM"),
                CarrierSite.Option("Declared Value", amount: "12.01"), CarrierSite.Option("Notification - Consignee", value1: "a@example.com,,b@example.com", value2: "3125550100"));
            // The shipment shipper builds the request once its packages are shipped (ShippingBindingDalsalorInformation.Execute).
            shipment.ShipmentInfo.Packages[0].Status = PackageStatus.Shipped;

            var request = new ceC.FsdShipRequestFactory(shipment).BuildRequest();

            Assert.Equal("SD", request.service.serviceType);
            Assert.Equal("ASR", request.service.signatureService);
            Assert.Equal(new[] { "EVENING_DELIVERY" }, request.service.specialServices);
            Assert.Equal("FB1", request.shipper.accountNumber);
            Assert.Equal(new[] { "1 Main Street" }, request.pickupDetail.location.address.streetLines);
            Assert.Equal("US", request.pickupDetail.location.address.countryCode);
            Assert.Equal("America/New_York", request.pickupDetail.localTimeZone);
            Assert.Equal("60601-1234", request.deliveryDetail.location.address.postalCode);
            Assert.Equal("Parts", request.contentDescription);
            Assert.Equal("O1", request.externalReferences.poNumber);
            Assert.Equal(13, request.totalDeclaredValue.amount);
            var package = Assert.Single(request.packages);
            Assert.Equal("1", package.refId);
            Assert.Equal(5, package.weight.value);
            Assert.Equal(new[] { "a@example.com", "b@example.com" }, request.notifications.email.Select(x => x.emailAddress));
            Assert.True(Assert.Single(request.notifications.sms).notifyOnShipment);
        }
    }
}
