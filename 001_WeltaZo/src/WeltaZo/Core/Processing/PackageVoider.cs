/*
 * Voids one package of a shipment. Process delegates to VoidPackage, which first voids the package
 * through the data provider. Only when that returns a tracking number does it clear the package's
 * service, commodity, hazmat and order lists, mark the package Voided and record a void result.
 */
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;

namespace WeltaZo.Core.Processing
{
    internal class PackageVoider : ShippingServices.PackageProcessor
    {
        public PackageVoider()
        {
        }

        public override void Process(WeltaZo.Core.Shipment shipment, int packageNumber)
        {
            VoidPackage(shipment, packageNumber);
        }

        public virtual void VoidPackage(WeltaZo.Core.Shipment shipment, int packageNumber)

        {
            WeltaZo.Integration.DataObjects.Shipping.Package package = shipment.GetPackage(packageNumber);
            // The data call happens before any change to the package, so a failure leaves the
            // package object as it was.
            string trackingNumber = WeltaZo.Integration.Data.PackageDataProvider.VoidPackage(package.PackageIdentifier);
            // A null or empty tracking number from the data provider means the void failed. It
            // throws with the package's order, shipment and package numbers.
            if (string.IsNullOrEmpty(trackingNumber))
                throw App.Shipping.Support.ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.VoidPackageFailded, package.PackageIdentifier.OrderNumber, package.PackageIdentifier.ShipmentNumber, package.PackageIdentifier.PackageNumber);
            package.SpecialServices = null;
            package.PackageCommodityList = null;
            package.PackageHazmatList = null;
            package.SwogOrders = null;
            package.Status = PackageStatus.Voided;
            // A void result is recorded only when the package already has a ship result. Its
            // number is derived from the tracking number returned by the data provider.
            if (package.ShipResult != null)
                package.ShipResult.VoidResult = new PackageShipResultVoidResult()
                {
                    VoidNumber = App.Shipping.Support.ShipmentHelpers.fr(trackingNumber)
                };
        }
    }
}
