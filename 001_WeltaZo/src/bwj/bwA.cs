/*
 * Supplies this carrier's close processor, account repository, package shipper, package processor
 * and package labels, each created new per call. The shipment processor is the exception: it comes
 * from the base class unchanged. Only GetPackageLabel chooses between two paths.
 */
using WeltaZo.Integration.Database;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Core;
using Shipment = WeltaZo.Core.Shipment;

namespace bwj
{
    internal class bwA : ShippingServices.CarrierModule
    {
        public override ShippingServices.CloseProcessor GetCloseProcessor() { return new CompleteShipmentClose(); }

        public override App.Shipping.Support.AccountManagerBase GetAccountRepository() { return new ShiptCarrierProvider(); }

        public override qg.rh cT(qg.qZ context) { return new bwZ.SdsValidationRuleSet(context); }

        public override ShippingServices.PackageShipper GetPackageShipper(Shipment shipment, Package package) { return new SdsShipTask(shipment, package); }

        /// <summary>
        /// Builds the label for one package. Shipments matched by Label.IsMarketReadyAccount get their label from
        /// Label.GetLabel, and ShiptLabelBuilder is never run for them.
        /// </summary>
        public override PackageLabel GetPackageLabel(Shipment shipment, Package package, LabelType labelType)
        {
            if (Label.IsMarketReadyAccount(shipment)) return Label.GetLabel(shipment, package);
            ShiptLabelBuilder builder = new ShiptLabelBuilder(shipment, package, labelType);
            // Other shipments go through ShiptLabelBuilder, which fills the label when constructed
            // and renders it in ToString; a label type other than ZPL makes ToString throw
            // CarrierModuleException out of this method.
            return CreatePackageLabel(package.PackageIdentifier, builder.ToString());
        }

        public override ShippingServices.PackageProcessor GetPackageProcessor() { return new SdsVoidTask(); }

        public override ShippingServices.ShipmentProcessor GetShipmentProcessor() { return base.GetShipmentProcessor(); }
    }
}
