using System;
using System.Text;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using Xunit;

namespace WeltaZo.Tests.Core.Other
{
    /// <summary>
    /// The labels of the RRD and PDS modules (MariaDB, a site of the test's own for each carrier).
    /// </summary>
    public class CarrierLabelTests
    {
        static WeltaZo.Core.Shipment Shipment(CarrierSite site, string carrier)
        {
            var shipment = new WeltaZo.Core.Shipment(site.Site, "O1", "S1", 1);
            shipment.ShipmentInfo.SiteAccount = site.Account(carrier);
            shipment.ShipmentInfo.RequestedService = new RequestedService { Item = new SiteService { CarrierAbbreviation = carrier } };
            shipment.ShipmentInfo.ShipFromAddress = new Address { CompanyName = "Depot", AddressLine1 = "1 Main St", City = "Columbus", State = "OH", PostalCode = "43215" };
            shipment.ShipmentInfo.ShipToAddress = new Address { ContactName = "Pat Doe", CompanyName = "", PhoneNumber = "", CustomerName = "", AddressLine1 = "Apt. #4, Elm St.", AddressLine2 = "", City = "Dayton", State = "OH", PostalCode = "45402", CountryName = "United States" };
            shipment.ShipmentInfo.ShipResult = new ShipmentShipResult { RouteCode = "R7", ShippingService = new SiteService { SiteServiceCode = "NONE", ServiceTypeCode = "G", CarrierServiceDescription = "Same Day" } };
            return shipment;
        }

        static Package Package(CarrierSite site)
        {
            return new Package
            {
                PackageIdentifier = new PackageIdentifier { SiteName = site.Site, OrderNumber = "O1", ShipmentNumber = "S1", PackageNumber = 1 },
                ActualWeight = 2.5m,
                ShipResult = new PackageShipResult { TrackingNumber = "T12345", ShipWeight = 2.5m, ShipDateTime = new PackageShipResultShipDateTime { Date = new DateTime(2024, 3, 1) } },
            };
        }

        static string Text(PackageLabel label)
        {
            return Encoding.ASCII.GetString(label.Label);
        }

        [Fact]
        public void RrdDomesticLabelPrintsCleanedAddressesAndTheOrderNumberWithoutAccountReferences()
        {
            var site = new CarrierSite(8804, "RRD");

            string label = Text(new bbW.RrdCarrierModule().GetPackageLabel(Shipment(site, "RRD"), Package(site), LabelType.ZPLII));

            Assert.StartsWith("^XA", label);
            Assert.Contains("^FDPAT DOE^FS", label);
            Assert.Contains("^FDAPT 4 ELM ST^FS", label);
            Assert.Contains("^FDOrder Number:^FS", label);
            Assert.Contains("^FDO1^FS", label);
            Assert.Contains("^FDPackage Weight: 2.5 lb^FS", label);
            Assert.Contains("^FDShip Date: 03/01/2024^FS", label);
            Assert.Contains("^FDT12345^FS", label);
        }

        [Fact]
        public void PdsLabelIsTheCourierLabelInZplAndEplOnly()
        {
            var site = new CarrierSite(8832, "PDS");
            var module = new PdsCarrier.PdsModule { SiteName = site.Site, CarrierName = "PDS" };

            string zpl = Text(module.GetPackageLabel(Shipment(site, "PDS"), Package(site), LabelType.ZPL));
            Assert.Contains("^FD" + site.Site + "^FS", zpl);
            Assert.Contains("^FDSame Day^FS", zpl);
            Assert.Contains("^FD2.5 LBS^FS", zpl);
            Assert.Contains("^FDTRACKING #: T12345^FS", zpl);

            string epl = Text(module.GetPackageLabel(Shipment(site, "PDS"), Package(site), LabelType.EPL2));
            Assert.Contains("A0010,600,0,2,2,3,N,\"PRESTIGE DELIVERY SYSTEMS\"", epl);
            Assert.Contains("B075,460,0,1,4,4,102,N,\"42045402\"", epl);

            Assert.Throws<CarrierModuleException>(() => module.GetPackageLabel(Shipment(site, "PDS"), Package(site), LabelType.Pdf));
        }
    }
}
