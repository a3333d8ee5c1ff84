using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;

using WeltaZo.Core.Rating;

using at;
using NE;

namespace aOv
{
    /// <summary>
    /// Shipment data whose key is built from iJ().iU and G().
    /// </summary>
    class DalsalorShipmentData : at.iI
    {
        public DalsalorShipmentData(WeltaZo.Integration.DataObjects.Shipping.Shipment shipment)
              : base(shipment) { }

        public override string gZ()
        {
            return aWt.aBP.gZ(this.iJ().iU, this.G());
        }

    }
}
