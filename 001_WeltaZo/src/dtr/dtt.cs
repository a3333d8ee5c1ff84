using System;
using App.Shipping.Support;
using WeltaZo.Carriers.Cal.OntracService.Api.Shipment;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using Shipment = WeltaZo.Core.Shipment;

namespace dtr
{
    /// <summary>
    /// Ships a package of an external CAL account through the carrier's web service, which gives
    /// the tracking number and the label; the label is kept in the shipping documents, where the
    /// CAL module's GetPackageLabel reads it.
    /// </summary>
    internal class dtt : WeltaZo.Core.Processing.PackageShipper
    {
        public dtt(Shipment shipment, Package package)
            : base(shipment, package)
        {
        }

        protected override string AssignTrackingNumber()
        {
            CalAccountProperties properties = drE.drD.Vf(at.dD.dK.eA(Shipment.SiteName).GetAccount(Shipment.ShipmentInfo.SiteAccount));
            Address from = Shipment.ShipmentInfo.ShipFromAddress;
            Address to = Shipment.ShipmentInfo.ShipToAddress;
            var packageOptions = new ShipmentReferenceLookup(Package);
            var shipmentOptions = new ShipmentReferenceLookup(Shipment.ShipmentInfo);
            ReferenceValue insurance = packageOptions.FindByName("Insurance");
            ReferenceValue cod = packageOptions.FindByName("Collect On Delivery");
            ReferenceValue instructions = shipmentOptions.FindByName("Special Instructions");

            ShipmentResponse response = new dtF.dtG(properties).Ship(new ShipmentRequest
            {
                Uid = Ex.IdentifierGenerator.ER(7),
                Service = new at.ShippingService(Shipment.SiteName, "CAL", GetServiceCode(Shipment)).ServiceCode,
                ShipDate = Package.ShipDateTime.Date,
                ShipperName = from.CompanyName,
                ShipperAddress = from.AddressLine1,
                ShipperCity = from.City,
                ShipperState = from.State,
                ShipperZip = from.PostalCode,
                ShipperPhone = from.PhoneNumber,
                ConsigneeName = to.CompanyName,
                ConsigneeContact = to.ContactName,
                ConsigneeAddress1 = to.AddressLine1,
                ConsigneeAddress2 = to.AddressLine2,
                ConsigneeCity = to.City,
                ConsigneeState = to.State,
                ConsigneeZip = to.PostalCode,
                ConsigneePhone = to.PhoneNumber,
                Weight = Package.ActualWeight,
                Length = Package.Length,
                Width = Package.Width,
                Height = Package.Height,
                Residential = IsResidential(),
                SaturdayDelivery = packageOptions.ContainsName("Saturday Delivery"),
                SignatureRequired = shipmentOptions.ContainsName("Signature Required") || shipmentOptions.ContainsName("Adult Signature Required") || shipmentOptions.ContainsName("Residential Signature Required"),
                DeclaredValue = insurance == null ? 0 : ShipmentHelpers.ft(insurance.Amount),
                CodAmount = cod == null ? 0 : ShipmentHelpers.ft(cod.Amount),
                Reference = ShipmentHelpers.GetFieldValue(Shipment.ShipmentInfo, Package, properties.ReferenceField),
                Instructions = instructions == null ? null : instructions.ThirdValue,
                LabelType = "PDF"
            });

            if (response == null)
            {
                throw new WeltaZo.Integration.Exceptions.CarrierModuleException("Ship package failed. No response from CAL");
            }
            if (!string.IsNullOrEmpty(response.Error))
            {
                throw new drE.dti(response.Error);
            }
            if (!string.IsNullOrEmpty(response.Label))
            {
                using (var documents = new zq.ShippingDocumentTBL())
                {
                    documents.StoreDocument(Shipment.SiteName, Shipment.OrderNumber, Shipment.ShipmentNumber, Package.PackageIdentifier.PackageNumber,
                        Convert.FromBase64String(response.Label), LabelType.Pdf, Package.ShipDateTime.Date.AddDays(14));
                }
            }
            return response.Tracking;
        }
    }
}
