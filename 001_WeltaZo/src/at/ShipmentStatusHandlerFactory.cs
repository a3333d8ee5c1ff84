/*
 * Chooses an eM handler for a shipment: one with no requested service or ship result, or zero
 * packages, gets the default handler, as does every other case through the switch's default
 * branch.
 */
using WeltaZo.Integration.DataObjects.Shipping;

namespace at
{
    internal class ShipmentStatusHandlerFactory
    {
        /// <summary>
        /// The private constructor keeps callers on the static Create method.
        /// </summary>
        private ShipmentStatusHandlerFactory() { }

        public static eM Create(WeltaZo.Core.Shipment target)
        {
            // Shipping attempt failed!
            if (target.ShipmentInfo.RequestedService == null ||
                target.ShipmentInfo.ShipResult == null ||
                target.ShipmentInfo.ShipResult.TotalPackages == 0)
                return new DefaultShipmentStatusHandler(target);

            switch (true
                    && target.ShipmentInfo.RequestedService.Item is SiteService x
                )
            {
                default:
                    return new DefaultShipmentStatusHandler(target);
            }
        }
    }
}
