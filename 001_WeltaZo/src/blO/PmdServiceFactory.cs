/*
 * Returns the PMD component for each step of the shipping service plugin: account configuration,
 * package shipping, labels, shipment-level special services, close upload and validation. Most
 * methods build their component anew from the shipment, package or context they receive.
 */
using WeltaZo.Integration.DataObjects.Shipping;
using at;
using qg;
using Shipment = WeltaZo.Core.Shipment;
using Package = WeltaZo.Integration.DataObjects.Shipping.Package;

namespace blO
{
    /// <summary>
    /// The concrete service factory implementation of the PMD service plugin.    
    /// </summary>
    internal class PmdServiceFactory : ShippingServices.CarrierModule
    {
        /// <inheritdoc />
        public override App.Shipping.Support.AccountManagerBase GetAccountRepository()
        {
            return new WeltaZo.Carriers.Pmd.Management.PmdAccountConfigurationManager();
        }

        /// <inheritdoc />
        public override ShippingServices.PackageShipper GetPackageShipper(Shipment shipment, Package package)
        {
            return new CalteviaCarrier.PackageServiceResolver(shipment, package);
        }

        /// <inheritdoc />
        public override PackageLabel GetPackageLabel(Shipment shipment, Package package, LabelType labelType)
        {
            WeltaZo.Carriers.Pmd.PmdLabelManager packageLabel = new WeltaZo.Carriers.Pmd.PmdLabelManager(shipment, package, labelType);
            return packageLabel.RetrieveTestLabel();
        }

        public override ShippingServices.ShipmentShipper GetShipmentShipper(Shipment shipment)
        {
            // The shipment shipper is the class that adds the required PMD special services the
            // shipment is missing.
            return new PmdRequiredSpecialServices(shipment);
        }

        /// <inheritdoc />
        public override ShippingServices.CloseTransmitter GetCloseTransmitter()
        {
            return new WeltaZo.Carriers.Pmd.QRS.DistributionUpload.PmdDistributionUpload(CarrierName);
        }

        public override qg.rh cT(qg.qZ context)
        {
            // The PmdValidations constructor picks the validation rules from the context it
            // receives.
            return new boo.PmdValidations(context);
        }
    }
}
