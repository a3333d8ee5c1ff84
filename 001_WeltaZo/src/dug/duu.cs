/*
 * Carrier module entry point for ASC. Each override returns this carrier's class for one step:
 * close processing (dui), close transmission (duf), account storage (duh), shipment rules, package
 * shipping and package voiding (dun). The shipment processor is left as the base one. Labels are
 * not made here but read back from a stored document table.
 */
using System;
using Bx;
using at;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using Shipment = WeltaZo.Core.Shipment;

using zq;

namespace dug
{

    internal class duu : ShippingServices.CarrierModule
    {
        public override ShippingServices.CloseProcessor GetCloseProcessor()
        {
            return new dui();
        }

        public override ShippingServices.CloseTransmitter GetCloseTransmitter()
        {
            // The close transmitter is created with this module's CarrierName.
            return new duf(CarrierName);
        }

        public override App.Shipping.Support.AccountManagerBase GetAccountRepository()
        {
            return new duh();
        }

        /// <summary>
        /// Shipment validation uses the ASC rule set built on the given context.
        /// </summary>
        public override qg.rh cT(qg.qZ context)
        {
            return new AscValidation.AscShipmentRuleSet(context);
        }

        public override ShippingServices.PackageShipper GetPackageShipper(Shipment shipment, Package package)
        {
            return new AscShipping.AscShipmentProcessor(shipment, package);
        }

        /// <summary>
        /// Reads the stored label for the package, keyed by site, order, shipment and package
        /// number. When it is missing or empty, it checks the stored expiry time. A time already
        /// past (for example five minutes ago, giving -5 minutes) reports an expired label. No
        /// expiry or a future one reports the label as not found.
        /// </summary>
        public override PackageLabel GetPackageLabel(Shipment shipment, Package package, LabelType labelType)
        {
            // The document table object is disposed when the method leaves, including on the throw
            // paths.
            using (ShippingDocumentTBL eb = new ShippingDocumentTBL())
            {
                byte[] label = eb.getDocument(shipment.SiteName, shipment.OrderNumber, shipment.ShipmentNumber, package.PackageIdentifier.PackageNumber);
                if (label == null ||
                    label.Length == 0)
                {
                    DateTime? labelExpiryDateTime = eb.getDocumentExpiresAtTime(package.PackageIdentifier.SiteName, package.PackageIdentifier.OrderNumber, package.PackageIdentifier.ShipmentNumber, package.PackageIdentifier.PackageNumber);
                    if (labelExpiryDateTime.HasValue)
                    {
                        TimeSpan expiry = labelExpiryDateTime.Value.Subtract(DateTime.Now);
                        if (expiry.TotalMinutes <= 0)
                        {
                            throw new WeltaZo.Integration.Exceptions.CarrierModuleException(string.Format("No label available. Package label expired at {0}", labelExpiryDateTime.Value));
                        }
                    }

                    throw new WeltaZo.Integration.Exceptions.CarrierModuleException("No label available. Package label not found");
                }
                var label2 = new PackageLabel();
                // The label is returned as Pnt encoding with type Delivery, whatever labelType was
                // asked for.
                label2.Encoding = LabelEncoding.Pnt;
                label2.Label = label;
                label2.LabelType = LabelType.Delivery;
                label2.Package = package;
                label2.PackageIdentifier = package.PackageIdentifier;
                return label2;
            }
        }

        public override ShippingServices.PackageProcessor GetPackageProcessor()
        {
            return new dun();
        }

        public override ShippingServices.ShipmentProcessor GetShipmentProcessor()
        {
            // Returns the base shipment processor unchanged.
            return base.GetShipmentProcessor();
        }
    }

}
