namespace aGK
{
    /// <summary>
    /// Binds each ShippingServices.CarrierModule factory member to the UHS type that implements it; it only creates objects
    /// and keeps no state.
    /// </summary>
    internal class UhsCarrierFactory : ShippingServices.CarrierModule
    {
        public override App.Shipping.Support.AccountManagerBase cS()
        {
            return new aIl();
        }

        public override ShippingServices.ShipmentShipper dj(WeltaZo.Core.Shipment shipment)
        {
            return new aJD(shipment);
        }

        public override ShippingServices.PackageShipper dk(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package)
        {
            return new aIo(
               shipment: shipment,
               package: package );
        }

        public override qg.rh cT(qg.qZ context)
        {
            return new aKR.aKQ(context);
        }

        public override ShippingServices.ShipmentProcessor dl()
        {
            return new aJH();
        }

        public override ShippingServices.PackageProcessor dm()
        {
            return new aIp();
        }

        /// <summary>
        /// Label building goes straight to aIn.cY with the same arguments.
        /// </summary>
        public override WeltaZo.Integration.DataObjects.Shipping.PackageLabel cY(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, WeltaZo.Integration.DataObjects.Shipping.LabelType labelType)
        {
            return aIn.cY(shipment, package, labelType);
        }

        public override ShippingServices.CloseProcessor dn()
        {
            return new aId();
        }
    }
}
