/*
 * Supplies the RSD carrier's implementations to the shared carrier pipeline: shipment,
 * transaction, rating-weight, shipment-void and package-void managers, a web client creator for
 * shipment voids, and rendered package labels. Each method returns a new object on every call, so
 * nothing is shared between callers.
 */
using WeltaZo.Core;
using WeltaZo.Integration;
using WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo.Carriers.Rsd.Native
{
    internal class RsdCarrierModuleFactory : CarrierModuleFactory
    {
        public override ShipmentManager CreateShipmentManager()
        {
            return new RsdShipmentManager();
        }

        public override TransactionManager CreateTransactionManager(TransactionContext context)
        {
            return new WeltaZo.Carriers.Rsd.Native.Shipping.RsdTransactionManager(context);
        }

        public override PackageWeightManager CreateRatingPackageWeightManager(Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package)
        {
            return new RsdRatingPackageWeightManager(shipment, package);
        }

        public override ShipmentVoidManager CreateShipmentVoidManager(Core.Shipment shipment)
        {
            return new RsdShipmentVoidManager(shipment);
        }

        public override WeltaZo.Integration.DataObjects.Shipping.PackageLabel CreatePackageLabel(Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, WeltaZo.Integration.DataObjects.Shipping.LabelType labelType)
        {
            // RsdLabelTemplate reads the shipment, package and account settings in its
            // constructor, and ToString throws CarrierModuleException unless labelType is Laser,
            // so ConstructLabel is reached only for laser labels.
            RsdLabelTemplate template = new RsdLabelTemplate(shipment, package, labelType);
            return ConstructLabel(package.PackageIdentifier, template.ToString());
        }

        public override PackageVoidManager CreatePackageVoidManager()
        {
            return new RsdPackageVoidManager();
        }

        public override WebClientCreator CreateShipmentVoidWebClientCreator()
        {
            return new RsdClientFactory();
        }
    }
}
