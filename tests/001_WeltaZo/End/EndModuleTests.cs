using System;
using System.Linq;
using System.Text;
using WeltaZo.Carriers.End.Proxy;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Tests.Database;
using Xunit;
using Address = WeltaZo.Integration.DataObjects.Shipping.Address;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;

namespace WeltaZo.Tests.End
{
    /// <summary>
    /// The END carrier module: the Endicia label request built from a shipment, the label images read
    /// from its reply, the stored label it serves (database/start.sh) and its shipment rules.
    /// </summary>
    public class EndModuleTests
    {
        readonly string site = "E" + Guid.NewGuid().ToString("N").Substring(0, 12);

        public EndModuleTests()
        {
            // The core caches in HttpRuntime.Cache, whose first use hands the configuration over to the web's.
            GC.KeepAlive(System.Web.HttpRuntime.Cache);
            ClientConfiguration.Restore();
        }

        [Fact]
        public void TheLabelRequestCarriesTheServiceMapWeightServicesAndReferences()
        {
            var package = new Package { ActualWeight = 2.5m, Length = 10, Width = 8, Height = 4, Reference = new PackageReference { ReferenceP1 = "R-1" },
                SpecialServices = new[] { new SpecialService { SpecialServiceName = "Delivery Confirmation", SpecialServiceOptions = new[] { new SpecialServiceOption() } } } };
            var shipment = new Shipment { ShipmentIdentifier = new ShipmentIdentifier { SiteName = site, OrderNumber = "O1" },
                ShipFromAddress = new Address { ContactName = "Sender", PostalCode = "10001" },
                ShipToAddress = new Address { ContactName = "To", City = "Austin", State = "TX", PostalCode = "78701", CountryName = "United States", PhoneNumber = "(512) 555-0100" } };
            var map = new cUD.cVI("ENDPOS2") { cbt = "Default", byV = "Priority", cVV = "Parcel" };
            var account = new EndAccountProperties { AccountID = "123", PassPhrase = "p", SampleOnly = true, Reference1Field = "ReferenceP1" };

            LabelRequest request = new cUD.cUR(account).CreateLabelRequest("R9", new at.ShippingService(site, "END", "X"), map, shipment, package, LabelType.Zpl);

            Assert.Equal("Priority", request.MailClass);
            Assert.Equal("Parcel", request.MailpieceShape);
            Assert.Equal(40d, request.WeightOz);
            Assert.Equal("YES", request.Test);
            Assert.Equal("ON", request.Services.DeliveryConfirmation);
            Assert.Equal("OFF", request.Services.CertifiedMail);
            Assert.Equal("5125550100", request.ToPhone);
            Assert.Equal("R-1", request.ReferenceID);
            Assert.Null(request.CustomsInfo);
        }

        [Fact]
        public void ZplLabelPagesOfAReplyAreJoinedIntoOneImage()
        {
            var response = new LabelRequestResponse { Base64LabelImage = Convert.ToBase64String(Encoding.ASCII.GetBytes("^XA1^XZ")),
                Label = new Label { Image = new[] { new ImageData { Value = Convert.ToBase64String(Encoding.ASCII.GetBytes("^XA2^XZ")) } } } };

            var zpl = cUD.EndLabelRepository.GetLabelImages(response, LabelType.Zpl).ToList();
            var pdf = cUD.EndLabelRepository.GetLabelImages(response, LabelType.Pdf).ToList();

            Assert.Equal("^XA1^XZ^XA2^XZ", Encoding.ASCII.GetString(zpl.Single()));
            Assert.Equal(2, pdf.Count);
        }

        [Fact]
        public void AStoredGifLabelIsServedAsGif()
        {
            new zq.ShippingDocumentTBL().SaveDocument(site, "O1", "S1", 1, Encoding.ASCII.GetBytes("GIF89a"), LabelType.Zpl);
            var shipment = new WeltaZo.Core.Shipment(site, "O1", "S1", 1);
            shipment.ShipmentInfo.RequestedService = new RequestedService { Item = new SiteService { CarrierAbbreviation = "END", SiteServiceCode = "X" } };
            var package = new Package { PackageIdentifier = new PackageIdentifier { SiteName = site, OrderNumber = "O1", ShipmentNumber = "S1", PackageNumber = 1 } };

            var label = new WeltaZo.Carriers.End.EndiciaWrapperFactory().GetPackageLabel(shipment, package, LabelType.Zpl);

            Assert.Equal(LabelType.Gif, label.LabelType);
            Assert.Equal(LabelEncoding.Base64, label.Encoding);
        }

        [Fact]
        public void AShipmentNeedsAContactAndAnExportPackageItsCommodities()
        {
            var shipment = new Shipment { ShipToAddress = new Address { CountryName = "Canada" }, ShipmentExport = new ShipmentExport() };

            var shipmentRules = new WeltaZo.Carriers.End.Validation.EndiciaRuleChain(new qg.qZ(qg.qX.qF, shipment, null));
            var packageRules = new WeltaZo.Carriers.End.Validation.EndiciaRuleChain(new qg.qZ(qg.qX.qG, shipment, new Package()));

            Assert.False(shipmentRules.Single().qN(new qg.qZ(qg.qX.qF, shipment, null)));
            Assert.False(packageRules.Single().qN(new qg.qZ(qg.qX.qG, shipment, new Package())));
        }
    }
}
