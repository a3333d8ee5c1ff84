/*
 * An eM handler for one shipment; bj hands its site name, order number and shipment number to
 * rN.xV.yg.
 */
namespace at
{
    internal class DefaultShipmentStatusHandler : eM
    {
        private WeltaZo.Core.Shipment shipment;

        public DefaultShipmentStatusHandler(WeltaZo.Core.Shipment target)
        {
            shipment = target;
        }

        public virtual void bj()
        {
            rN.xV
                .yg(shipment.SiteName, shipment.OrderNumber, shipment.ShipmentNumber);
        }

        /// <summary>
        /// Lets subclasses that override bj read the stored shipment.
        /// </summary>
        protected WeltaZo.Core.Shipment Target
        {
            get { return shipment; }
        }
    }
}
