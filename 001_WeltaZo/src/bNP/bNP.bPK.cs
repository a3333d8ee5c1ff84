using System;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using Shipment = WeltaZo.Core.Shipment;

namespace bNP
{
    /// <summary>
    /// The PBI carrier module the shipping factory names: the PBI package broker, the label voider,
    /// the close processor, transmitter and documents, the account handler and the rules, with the
    /// stored-label lookup of PbiCarrier.PbiCarrierModule.
    /// </summary>
    internal class bPK : ShippingServices.CarrierModule
    {
        public override ShippingServices.PackageShipper GetPackageShipper(Shipment shipment, Package package) { return new PbiPackageBroker(shipment, package); }

        public override ShippingServices.PackageProcessor GetPackageProcessor() { return new PbiCarrier.PbiLabelVoider(); }

        public override ShippingServices.CloseProcessor GetCloseProcessor() { return new PbiCloseProcessor(); }

        public override ShippingServices.CloseTransmitter GetCloseTransmitter() { return new PbiCloseHandler(CarrierName); }

        public override ShippingServices.CloseDocumentProvider GetCloseDocumentProvider() { return new PbiCloseDocumentProvider(); }

        public override App.Shipping.Support.AccountManagerBase GetAccountRepository() { return new WeltaZo.Carriers.Pbi.PbiAccountHandler(); }

        public override qg.rh cT(qg.qZ context) { return new PbiCarrier.Validation.PbiShipmentValidator(context); }

        /// <summary>
        /// Serves only the label stored when the package shipped and never asks the carrier for
        /// one; a missing or empty label fails, naming its expiry when that has passed.
        /// </summary>
        public override PackageLabel GetPackageLabel(Shipment shipment, Package package, LabelType labelType)
        {
            using (var labels = new zq.ShippingDocumentTBL())
            {
                var label = labels.getDocumentEx(shipment.SiteName, shipment.OrderNumber, shipment.ShipmentNumber, package.PackageIdentifier.PackageNumber);
                if (label == null || label.CompleteDocument == null || label.CompleteDocument.Length == 0)
                {
                    DateTime? expires = labels.getDocumentExpiresAtTime(package.PackageIdentifier.SiteName, package.PackageIdentifier.OrderNumber, package.PackageIdentifier.ShipmentNumber, package.PackageIdentifier.PackageNumber);
                    if (expires.HasValue && expires.Value.Subtract(DateTime.Now).TotalMinutes <= 0)
                    {
                        throw new CarrierModuleException(string.Format("No label available. Package label expired at {0}", expires.Value));
                    }
                    throw new CarrierModuleException("No label available. Package label not found");
                }
                return new PackageLabel { Encoding = LabelEncoding.Epl, Label = label.CompleteDocument, LabelType = LabelType.Pack, Package = package, PackageIdentifier = package.PackageIdentifier };
            }
        }
    }
}
