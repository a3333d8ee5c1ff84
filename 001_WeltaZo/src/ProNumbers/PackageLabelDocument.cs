/*
 * Fills the base shipper's two text hooks for one shipment and package, using ProNumberGenerator
 * for the item description and ShipmentInfoFormatter for the shipment info.
 */
using WeltaZo.Core;
using dz = WeltaZo.Integration.DataObjects.Shipping;

namespace ProNumbers
{
    class PackageLabelDocument : App.Shipping.Support.CarrierShipperBase
    {
        public PackageLabelDocument(Shipment shipment, dz.Package package) : base(shipment, package)
        {
        }

        protected override string BuildItemDescription()
        {
            // Each call builds a new generator, so nothing is cached between calls.
            return new ProNumberGenerator(this.Shipment, this.Package).BuildProNumber();
        }

        protected override string BuildShipmentInfo()
        {
            return new ShipmentInfoFormatter(this.Shipment.ShipmentInfo).BuildShipmentInfo();
        }
    }
}
