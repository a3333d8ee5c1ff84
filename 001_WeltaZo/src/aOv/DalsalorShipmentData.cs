using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;

using WeltaZo.Core.Rating;

using at;
using NE;

namespace aOv
{
    /// <summary>
    /// Shipment data whose key is built from the ship-to Zip5 and the ship date.
    /// </summary>
    class DalsalorShipmentData : at.ShipmentZoneData
    {
        public DalsalorShipmentData(WeltaZo.Integration.DataObjects.Shipping.Shipment shipment)
              : base(shipment) { }

        public override string GetZone()
        {
            return aWt.SddRoute.GetSortCode(this.GetShipToPostalCode().Zip5, this.GetShipDate());
        }

    }
}
