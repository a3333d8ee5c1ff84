/*
 * Voids one package of an RSD shipment through the base voider only while its ShipResult has no
 * tracking number. A package with a tracking number raises WeltaZoException with the
 * PackageLevelVoidNotAllowed message and number.
 */
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;

namespace WeltaZo.Carriers.Rsd.Native
{
    internal class RsdPackageVoidManager : WeltaZo.Core.Processing.PackageVoider
    {
        public override void VoidPackage(Core.Shipment shipment, int packageNumber)
        {
            WeltaZo.Integration.DataObjects.Shipping.Package package = shipment.GetPackage(packageNumber);

            // When the package is not found or has no ShipResult, nothing happens and the base
            // void is not called.
            if (package != null && package.ShipResult != null)
            {
                if (string.IsNullOrEmpty(package.ShipResult.TrackingNumber))
                {
                    base.VoidPackage(shipment, packageNumber);
                }
                else
                {
                    throw new WeltaZoException(Integration.Resources.MessageManager.GetMessage(Integration.Resources.MessageKeys.Exceptions.Shipping.PackageLevelVoidNotAllowed),
                        Integration.Resources.MessageManager.GetMessageNumber(Integration.Resources.MessageKeys.Exceptions.Shipping.PackageLevelVoidNotAllowed));
                }
            }
        }
    }
}
