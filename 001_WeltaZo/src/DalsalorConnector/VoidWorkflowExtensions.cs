/*
 * Limits package-level voids. The base PackageVoider processing runs only for shipments that have
 * no master tracking number and are not already voided; every other case throws.
 */
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;

namespace DalsalorConnector
{
    /// <summary>
    /// DALSALOR void workflow extensions
    /// </summary>
    internal class VoidWorkflowExtensions : WeltaZo.Core.Processing.PackageVoider
    {
        /// <inheritdoc />
        public override void Process(WeltaZo.Core.Shipment shipment, int packageNumber)
        {
            // Either a master tracking number or a Voided status is enough to block the void.
            if (string.IsNullOrEmpty(shipment.ShipmentInfo.ShipResult.MasterTrackingNumber) && shipment.ShipmentInfo.ShipmentStatus != WeltaZo.Integration.DataObjects.Shipping.ShipmentStatus.Voided)
            {
                base.Process(shipment, packageNumber);
            }
            else
            {
                // The message text and the message number both come from the same
                // PackageLevelVoidNotAllowed key.
                throw new WeltaZoException(
                        MessageManager.GetMessage(MessageKeys.Exceptions.Shipping.PackageLevelVoidNotAllowed),
                        MessageManager.GetMessageNumber(MessageKeys.Exceptions.Shipping.PackageLevelVoidNotAllowed));
            }
        }
    }
}
