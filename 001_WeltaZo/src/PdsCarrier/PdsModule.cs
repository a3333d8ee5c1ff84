namespace PdsCarrier
{
    /// <summary>
    /// The PDS carrier: its accounts are generic carrier accounts, so it ships and rates as the
    /// generic carrier does; it prints its own label (the courier label) and its close sends the
    /// PDS manifest file.
    /// </summary>
    internal class PdsModule : cbO.cch
    {
        public override WeltaZo.Integration.DataObjects.Shipping.PackageLabel GetPackageLabel(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, WeltaZo.Integration.DataObjects.Shipping.LabelType labelType)
        {
            // The label is rendered at once, so an unsupported label type throws here before any
            // PackageLabel is created.
            CourierModule.CarrierLabel label = new CourierModule.CarrierLabel(shipment, package, labelType);

            return CreatePackageLabel(package.PackageIdentifier, label.ToString());
        }

        public override ShippingServices.CloseTransmitter GetCloseTransmitter()
        {
            return new PdsCarrierModule(CarrierName);
        }
    }
}
