using WeltaZo.Integration.DataObjects.Shipping;
using Shipment = WeltaZo.Core.Shipment;

namespace cXr
{
    /// <summary>
    /// The EAC carrier module (Eastern Connection): its accounts, close and rules are the generic
    /// carrier's; its packages take EAC's surcharges, pro numbers and rates (EACS by package
    /// count), its shipments EAC's fuel and delivery area surcharges, and its labels are EAC's.
    /// </summary>
    internal class cYs : cbO.cch
    {
        public override ShippingServices.PackageShipper GetPackageShipper(Shipment shipment, Package package)
        {
            return new Carriers.Rates.PackageRateProvider(shipment, package);
        }

        public override ShippingServices.ShipmentShipper GetShipmentShipper(Shipment shipment)
        {
            return new Eac.EacShipmentAddService(shipment);
        }

        public override PackageLabel GetPackageLabel(Shipment shipment, Package package, LabelType labelType)
        {
            return CreatePackageLabel(package.PackageIdentifier, new EasternConnection.EasternConnectionShipment(shipment, package, labelType).ToString());
        }
    }
}
