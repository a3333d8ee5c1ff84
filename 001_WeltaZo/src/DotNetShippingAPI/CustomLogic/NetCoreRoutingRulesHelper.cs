using System;
using WeltaZo.Integration.DataObjects.Shipping;

namespace DotNetShippingAPI.CustomLogic
{
    /// <summary>
    /// Routing checks on the day a shipment is handed over.
    /// </summary>
    internal class NetCoreRoutingRulesHelper
    {
        private readonly Shipment shipment;

        public NetCoreRoutingRulesHelper(Shipment shipment)
        {
            this.shipment = shipment;
        }

        /// <summary>
        /// True when today, the day the shipment is processed, is a Saturday.
        /// </summary>
        public bool IsCurrentDateASaturday()
        {
            return DateTime.Today.DayOfWeek == DayOfWeek.Saturday;
        }
    }
}
