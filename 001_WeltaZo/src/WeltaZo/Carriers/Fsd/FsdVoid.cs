/*
 * Rejects every package-level void for this carrier: Process always throws, taking the message
 * text and number from MessageManager for the package-level-void-not-allowed key.
 */
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Exceptions;

using WeltaZo.Core;

namespace WeltaZo.Carriers.Fsd
{
    class FsdVoid : WeltaZo.Core.Processing.PackageVoider
    {
        public override void Process(Shipment shipment, int packageNumber)
        {
            throw new WeltaZoException(
                MessageManager.GetMessage(MessageKeys.Exceptions.Shipping.PackageLevelVoidNotAllowed),
                MessageManager.GetMessageNumber(MessageKeys.Exceptions.Shipping.PackageLevelVoidNotAllowed));
        }
    }
}
