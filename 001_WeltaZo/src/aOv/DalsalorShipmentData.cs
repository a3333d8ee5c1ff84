using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;

using WeltaZo.Core.Rating;

using at;
using NE;

namespace aOv
{
    /// <summary>
    /// Shipment data whose key is built from the ship-to zip (its five digits) and the ship date.
    /// </summary>
    class DalsalorShipmentData : at.ShippingBindingInformation
    {
        public DalsalorShipmentData(WeltaZo.Integration.DataObjects.Shipping.Shipment shipment)
              : base(shipment) { }

        public override string GetDefaultManifestType()
        {
            return aWt.SddRoute.GetSortCode(this.GetZip5WithFiller().Base, this.GetDefaultShipDate());
        }

    }
}
