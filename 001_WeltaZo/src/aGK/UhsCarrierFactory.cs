namespace aGK
{
    /// <summary>
    /// Binds each ShippingServices.CarrierModule factory member to the UHS type that implements it; it only creates objects
    /// and keeps no state.
    /// </summary>
    internal class UhsCarrierFactory : ShippingServices.CarrierModule
    {
        public override App.Shipping.Support.AccountManagerBase GetAccountRepository()
        {
            return new DalsalorConnector.UhsAccountProviderWrapper();
        }

        public override ShippingServices.ShipmentShipper GetShipmentShipper(WeltaZo.Core.Shipment shipment)
        {
            return new UhsShipProcessor(shipment);
        }

        public override ShippingServices.PackageShipper GetPackageShipper(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package)
        {
            return new DalsalorConnector.RateWorkflow(
               shipment: shipment,
               package: package );
        }

        public override qg.rh cT(qg.qZ context)
        {
            // The UHS rule set (aKR.aKQ) stands nowhere: UHS adds no rules of its own.
            return new qg.rh();
        }

        public override ShippingServices.ShipmentProcessor GetShipmentProcessor()
        {
            return new UhsVoidProcessor();
        }

        public override ShippingServices.PackageProcessor GetPackageProcessor()
        {
            return new DalsalorConnector.VoidWorkflowExtensions();
        }

        /// <summary>
        /// Label building goes straight to DalsalorConnector.PackageHelper.GetPackageLabel with the same arguments.
        /// </summary>
        public override WeltaZo.Integration.DataObjects.Shipping.PackageLabel GetPackageLabel(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, WeltaZo.Integration.DataObjects.Shipping.LabelType labelType)
        {
            return DalsalorConnector.PackageHelper.GetPackageLabel(shipment, package, labelType);
        }

        public override ShippingServices.CloseProcessor GetCloseProcessor()
        {
            // The UHS close (aId) stands nowhere: UHS accounts close with the standard close.
            return new WeltaZo.CarrierCoreServices.ShipmentClose();
        }
    }
}
