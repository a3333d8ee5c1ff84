using System;
using WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo.Core
{
    /// <summary>
    /// Adds an internal integer id to ShipmentIdentifier and stays serializable along with it.
    /// </summary>
    [Serializable]
    internal class InternalShipmentIdentifier : ShipmentIdentifier
    {
        /// <summary>
        /// Gets or sets the internal shipment id.
        /// </summary>
        /// <value>The internal shipment id.</value>
        public int InternalShipmentId { get; set; }
    }
}
