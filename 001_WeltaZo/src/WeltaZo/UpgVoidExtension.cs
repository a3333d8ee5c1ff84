using System;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;

namespace WeltaZo
{
    /// <summary>
    /// Upg Void Extension
    /// </summary>
    internal class UpgVoidExtension : VoidHandler
    {
        /// <summary>
        /// Voids a single package unless the shipment has a master tracking number or is closed
        /// </summary>
        /// <param name="shipment">Shipment</param>
        /// <param name="packageNumber">int</param>
        public override void VoidPackage(Core.Shipment shipment, int packageNumber)
        {
            // A single package may be voided only when there is no master tracking number and the
            // shipment is not closed.
            if (string.IsNullOrEmpty(shipment.ShipmentInfo.ShipResult.MasterTrackingNumber) && shipment.ShipmentInfo.ShipmentStatus != ShipmentStatus.Closed)
            {
                base.VoidPackage(shipment, packageNumber);
                return;
            }
            // Any other case refuses the void with the PackageLevelVoidNotAllowed message and its
            // number.
            throw new WeltaZoException(MessageManager.GetMessage(MessageKeys.Exceptions.Shipping.PackageLevelVoidNotAllowed), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Shipping.PackageLevelVoidNotAllowed));
        }
    }
}
