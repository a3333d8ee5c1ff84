using System;
using System.Linq;
using System.Text;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Tests.Database;
using Xunit;

namespace WeltaZo.Tests.Stp
{
    /// <summary>
    /// The STP carrier module: the Stamps.com service and package type a carrier service is rated and
    /// shipped with, the stored label it serves (database/start.sh) and its shipment rules.
    /// </summary>
    public class StpModuleTests
    {
        readonly string site = "T" + Guid.NewGuid().ToString("N").Substring(0, 12);

        public StpModuleTests()
        {
            ClientConfiguration.Restore();
        }

        [Fact]
        public void ACarrierServiceMapsToItsStampsServiceAndPackageType()
        {
            var map = ServiceMappings.StampsServiceMapper.Map(new Fz.CarrierServiceInfo { ServiceCode = "STPPOS2BSR" });

            Assert.Equal(WeltaZo.Carriers.Stp.Proxy.ServiceType.USPM, map.StampsServiceType);
            Assert.Equal(WeltaZo.Carriers.Stp.Proxy.PackageTypeV11.SmallFlatRateBox, map.StampsPackageType);
            Assert.Throws<CarrierModuleException>(() => ServiceMappings.StampsServiceMapper.Map(new Fz.CarrierServiceInfo { ServiceCode = "STPPOSX" }));
        }

        [Fact]
        public void AStoredPdfLabelIsServedAsPdfWhateverTypeIsAsked()
        {
            new zq.ShippingDocumentTBL().SaveDocument(site, "O1", "S1", 1, Encoding.ASCII.GetBytes("%PDF-1.4"), LabelType.Zpl);

            var shipment = new WeltaZo.Core.Shipment(site, "O1", "S1", 1);
            shipment.ShipmentInfo.RequestedService = new RequestedService { Item = new SiteService { CarrierAbbreviation = "STP" } };
            var label = new StpLabelMapping.StpCarrierFactory().GetPackageLabel(shipment, Package(1), LabelType.Zpl);

            Assert.Equal(LabelType.Pdf, label.LabelType);
            Assert.Equal(LabelEncoding.Base64, label.Encoding);
            Assert.Throws<CarrierModuleException>(() => new StpLabelMapping.StpCarrierFactory().GetPackageLabel(shipment, Package(2), LabelType.Zpl));
        }

        [Fact]
        public void AMilitaryDestinationNeedsExportDetailsAndItsPackagesCommodities()
        {
            var shipment = new Shipment { ShipToAddress = new Address { CountryName = "United States", State = "AE", ContactName = "A" } };
            var rules = new StpValidationRules.StpShipmentValidationRules(new qg.qZ(qg.qX.qF, shipment, null));

            Assert.False(rules.All(x => x.qN(new qg.qZ(qg.qX.qF, shipment, null))));
            shipment.ShipToAddress.State = "PR";
            Assert.True(rules.All(x => x.qN(new qg.qZ(qg.qX.qF, shipment, null))));

            shipment.ShipmentExport = new ShipmentExport();
            var package = new Package();
            Assert.False(new StpValidationRules.StpShipmentValidationRules(new qg.qZ(qg.qX.qG, shipment, package)).All(x => x.qN(new qg.qZ(qg.qX.qG, shipment, package))));
        }

        Package Package(int number)
        {
            return new Package { PackageIdentifier = new PackageIdentifier { SiteName = site, OrderNumber = "O1", ShipmentNumber = "S1", PackageNumber = number } };
        }
    }
}
