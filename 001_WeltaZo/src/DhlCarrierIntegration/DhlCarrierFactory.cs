/*
 * A carrier module that hands out the DHL processors for accounts, voiding, post-ship work,
 * close-out and manifests. It picks the package and shipment shippers by asking DhlServiceRules
 * whether the requested site service is a waybill service. GetPackageLabel reads a stored PDF
 * label from a shipping document table keyed by site, order, shipment and package number. The
 * encoding becomes text when the package has the "Printerless QR Code" special service. When no
 * label bytes come back, the document's expiry time decides between an "expired" and a "not found"
 * error, and both throw.
 */
using System.Linq;
using System.Xml.Serialization;
using System;

namespace DhlCarrierIntegration
{
    using dm = WeltaZo.Integration.DataObjects.Management;
    using rt = WeltaZo.Integration.DataObjects.Rating;
    using di = WeltaZo.Core;
    using sp = WeltaZo.Integration.DataObjects.Shipping;
    using ex = WeltaZo.Integration.Exceptions;

    internal class DhlCarrierFactory : ShippingServices.CarrierModule
    {
        public override App.Shipping.Support.AccountManagerBase GetAccountRepository() { return new WeltaZo.Carrier.Dhl.DhlAccountManager(); }
        public override ShippingServices.PackageProcessor GetPackageProcessor() { return new DhlVoidHandler(); }
        public override ShippingServices.ShipmentProcessor GetShipmentProcessor() { return new dfx.DhlPostShipProcessor(); }
        public override ShippingServices.PackageShipper GetPackageShipper(di.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package)
        {
            // RequestedService.Item must be a SiteService, because the direct cast throws
            // InvalidCastException for any other item type.
            if ((new DhlServiceRules(shipment.SiteName, ((WeltaZo.Integration.DataObjects.Shipping.SiteService)shipment.ShipmentInfo.RequestedService.Item).SiteServiceCode)).IsWaybillService)
            {
                return new DhlShipmentRateRequest(shipment, package);
            }
            else
            {
                return new dmL.DhlEcsCarrierConnectAdapter(shipment, package);
            }
        }
        public override ShippingServices.ShipmentShipper GetShipmentShipper(di.Shipment shipment)
        {
            if ((new DhlServiceRules(shipment.SiteName, ((WeltaZo.Integration.DataObjects.Shipping.SiteService)shipment.ShipmentInfo.RequestedService.Item).SiteServiceCode)).IsWaybillService)
            {
               return new dfx.DhlShipmentProcessor(shipment);
            }
            else
            {
                return new ShippingServices.StandardShipmentShipper(shipment);
            }
        }

        public override ShippingServices.CloseProcessor GetCloseProcessor() { return new dfx.DhlCloseOut(); }

        public override qg.rh cT(qg.qZ context) { return new WeltaZo.Carriers.Dhl.ShipValidation.DhlShipValidators(context); }
        public override WeltaZo.Integration.DataObjects.Shipping.PackageLabel GetPackageLabel(di.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, sp.LabelType labelType)
        {
            // For waybill services this stays 0, so every package of the shipment looks up the
            // document stored under package number 0. Package services look up their own package
            // number.
            int packageNumber = 0;
            if (new DhlServiceRules(shipment.SiteName, ((WeltaZo.Integration.DataObjects.Shipping.SiteService)shipment.ShipmentInfo.RequestedService.Item).SiteServiceCode).IsPackageService)
            {
                packageNumber = package.PackageIdentifier.PackageNumber;
            }
            zq.ShippingDocumentTBL Cache = new zq.ShippingDocumentTBL();
            WeltaZo.Integration.DataObjects.Shipping.PackageLabel retval = new WeltaZo.Integration.DataObjects.Shipping.PackageLabel
            {
                Package = package,
                PackageIdentifier = package.PackageIdentifier,
                LabelType = labelType,
                Encoding = sp.LabelEncoding.PDF,
                Label = Cache.getDocument(
                            shipment.ShipmentInfo.ShipmentIdentifier.SiteName,
                            shipment.ShipmentInfo.ShipmentIdentifier.OrderNumber,
                            shipment.ShipmentInfo.ShipmentIdentifier.ShipmentNumber,
                            packageNumber

                            )
            };
            // The null check keeps Any from throwing on a package that has no special services.
            if (package.SpecialServices != null)
            {
                // The service name must match exactly, including case.
                if (package.SpecialServices.Any(x => x.SpecialServiceName == "Printerless QR Code"))
                {
                    retval.Encoding = sp.LabelEncoding.Text;
                }
            }
            // A null label and a zero-length label both count as having no label.
            if (retval.Label == null || retval.Label.Length == 0)
            {
                DateTime? MarkedForDelete = Cache.getDocumentExpiresAtTime(shipment.ShipmentInfo.ShipmentIdentifier.SiteName,
                                                    shipment.ShipmentInfo.ShipmentIdentifier.OrderNumber,
                                                    shipment.ShipmentInfo.ShipmentIdentifier.ShipmentNumber,
                                                    packageNumber);
                if (MarkedForDelete != null)
                {
                    // A positive span means the expiry is still ahead in local time. For example,
                    // an expiry at 10:00 checked at 10:05 gives -5 minutes, which reports the
                    // label as expired.
                    TimeSpan timeDiff = MarkedForDelete.Value.Subtract(System.DateTime.Now);
                    if (timeDiff.TotalMinutes <= 0) throw new ex.CarrierModuleException(string.Format("No label available. Package label expired at {0}", MarkedForDelete.Value));
                }
                // This is reached when there is no expiry time, or when the expiry is still in the
                // future.
                throw new ex.CarrierModuleException("No label available. Package label not found");
            }
            return retval;
        }
        public override ShippingServices.CloseTransmitter GetCloseTransmitter() { return new WeltaZo_LibModule.Dhl.Manifest.DhlManifest(CarrierName); }
    }
}
