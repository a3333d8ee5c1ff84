using System;
using System.Text;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Tests.Database;
using Xunit;

namespace WeltaZo.Tests.Pbi
{
    /// <summary>
    /// The PBI carrier module: the label it serves is the one stored when the package shipped (database/start.sh),
    /// and its rules ask for the shipper number of an account only when the shipment names one.
    /// </summary>
    public class PbiModuleTests
    {
        readonly string site = "P" + Guid.NewGuid().ToString("N").Substring(0, 12);

        public PbiModuleTests()
        {
            ClientConfiguration.Restore();
        }

        [Fact]
        public void TheStoredLabelIsServedAsAnEplPackLabel()
        {
            new zq.ShippingDocumentTBL().SaveDocument(site, "O1", "S1", 1, Encoding.ASCII.GetBytes("N\nP1\n"), LabelType.Pack);

            var package = Package(1);
            var label = new bNP.bPK().GetPackageLabel(new WeltaZo.Core.Shipment(site, "O1", "S1", 1), package, LabelType.Normal);

            Assert.Equal("N\nP1\n", Encoding.ASCII.GetString(label.Label));
            Assert.Equal(LabelEncoding.Epl, label.Encoding);
            Assert.Equal(LabelType.Pack, label.LabelType);
            Assert.Same(package, label.Package);
        }

        [Fact]
        public void AMissingLabelIsNotFound()
        {
            var error = Assert.Throws<CarrierModuleException>(() => new bNP.bPK().GetPackageLabel(new WeltaZo.Core.Shipment(site, "O1", "S1", 1), Package(2), LabelType.Normal));

            Assert.Equal("No label available. Package label not found", error.Message);
        }

        [Fact]
        public void AShipmentWithoutAnAccountNumberNeedsNoShipperNumber()
        {
            var shipment = new Shipment { ShipmentIdentifier = new ShipmentIdentifier { SiteName = site }, SiteAccount = new AccountIdentifier { SiteName = site, CarrierAbbreviation = "PBI" } };

            Assert.True(PbiCarrier.Validation.PbiValidationRules.IsShipperNumberPresent(new qg.qZ(qg.qX.qF, shipment, null)));
            Assert.Single(new PbiCarrier.Validation.PbiShipmentValidator(new qg.qZ(qg.qX.qF, shipment, null)));
            Assert.Empty(new PbiCarrier.Validation.PbiShipmentValidator(new qg.qZ(qg.qX.qG, shipment, null)));
        }

        [Fact]
        public void AShortGuidIsTheGuidInTwentyTwoUrlSafeCharacters()
        {
            var guid = new Guid("fbfbfbfb-0000-0000-0000-000000000000");
            string value = new WeltaZo.Core.Resources.ShortGuid(guid);

            Assert.Equal(22, value.Length);
            Assert.Equal("-_v7-wAAAAAAAAAAAAAAAA", value);
        }

        Package Package(int number)
        {
            return new Package { PackageIdentifier = new PackageIdentifier { SiteName = site, OrderNumber = "O1", ShipmentNumber = "S1", PackageNumber = number } };
        }
    }
}
