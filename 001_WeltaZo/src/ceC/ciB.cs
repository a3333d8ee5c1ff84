using WeltaZo.Integration.DataObjects.Shipping;

namespace ceC
{
    /// <summary>
    /// The FedEx Same Day (FSD) carrier module: the shipment is booked with the FSD web service
    /// and voided there as a whole, packages cannot be voided one by one, and the labels the
    /// service returns are read from the stored shipping documents.
    /// </summary>
    internal class ciB : ShippingServices.CarrierModule
    {
        public override ShippingServices.ShipmentShipper GetShipmentShipper(WeltaZo.Core.Shipment shipment)
        {
            return new WeltaZo.FedExSameDay.Api.ShipShipment(shipment);
        }

        public override ShippingServices.ShipmentProcessor GetShipmentProcessor()
        {
            return new WeltaZo.FedExSameDay.Api.VoidShipment();
        }

        public override ShippingServices.PackageProcessor GetPackageProcessor()
        {
            return new WeltaZo.Carriers.Fsd.FsdVoid();
        }

        public override App.Shipping.Support.AccountManagerBase GetAccountRepository()
        {
            return new WeltaZo.Carriers.Fsd.FsdAccount();
        }

        public override PackageLabel GetPackageLabel(WeltaZo.Core.Shipment shipment, Package package, LabelType labelType)
        {
            return WeltaZo.Integration.Helpers.FreightLabelStorage.GetPackageLabel(package.PackageIdentifier, labelType);
        }
    }
}
