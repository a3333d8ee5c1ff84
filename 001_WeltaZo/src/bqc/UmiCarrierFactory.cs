using at;
using WeltaZo.Carriers.Umi.Label;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;
using qg;

using Shipment = WeltaZo.Core.Shipment;

namespace bqc
{
    internal class UmiCarrierFactory : ShippingServices.CarrierModule
    {
        public override ShippingServices.CloseProcessor GetCloseProcessor()
        {
            return new UmiInvoiceNumberProvider();
        }
        public override ShippingServices.CloseTransmitter GetCloseTransmitter()
        {
            return new UmiCloseProcessor(CarrierName);
        }
        public override App.Shipping.Support.AccountManagerBase GetAccountRepository()
        {
            return new UmiAccountManager();
        }
        public override ShippingServices.PackageShipper GetPackageShipper(Shipment shipment, Package package)
        {
            return new UmiPackageLabelData(shipment, package);
        }
        public override ShippingServices.ShipmentShipper GetShipmentShipper(Shipment shipment)
        {
            return new UmiSpecialServiceRater(shipment);
        }
        public override PackageLabel GetPackageLabel(Shipment shipment, Package package, WeltaZo.Integration.DataObjects.Shipping.LabelType labelType)
        {
            // The label is always ZPL built from the DALSALOR Ready label, so labelType is not used.
            UmiDalsalorReadyLabel dalsalorReady = bsz.UmiDalsalorReadyCarrierModule.BuildLabel(shipment, package);
            return CreatePackageLabel(package.PackageIdentifier, dalsalorReady.ToZpl());
        }
        /// <summary>
        /// No UMI rules: the UMI rule set stands nowhere, and the Mail Innovations checks it would
        /// hold (DalsalorSdkManager/Validators.cs) rest on a validation context, service settings
        /// and account resolver that stand nowhere either, so UMI shipments get the common shipment
        /// and package rules only.
        /// </summary>
        public override rh cT(qZ context)
        {
#if UMI_RULE_SET // the UMI rule set (bsc.bsb) stands nowhere
            return new bsc.bsb(context);
#else
            return null;
#endif
        }
    }
}
