using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;

namespace cmb
{
    /// <summary>
    /// Creates the FedEx Freight workers that the freight carrier module hands out: the freight
    /// shipment shipper and package rater, the shipment and package voiders, and the version
    /// capture that registers an account with the carrier.
    /// </summary>
    internal static class cma
    {
        public static ShippingServices.ShipmentShipper dj(WeltaZo.Core.Shipment shipment)
        {
            return new crp.FreightShipmentShipper(shipment);
        }

        public static ShippingServices.PackageShipper dk(WeltaZo.Core.Shipment shipment, Package package)
        {
            return new crp.FreightPackageRater(shipment, package);
        }

        public static ShippingServices.ShipmentProcessor dl()
        {
            return new crp.FreightShipmentVoider();
        }

        public static ShippingServices.PackageProcessor dm()
        {
            return new crp.FreightPackageVoider();
        }

        public static void cmc(FxfAccountProperties properties)
        {
            new cnr.FxfServiceClient(properties).VersionCapture();
        }
    }
}
