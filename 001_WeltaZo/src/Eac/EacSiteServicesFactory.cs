/*
 * Factory that plugs EAC classes into the generic carrier flow: labels, package and shipment add
 * services, the route client and tracking. Each Create method returns a new instance on every
 * call.
 */
using WeltaZo.Generic.Shipping;
using WeltaZo.Integration.DataObjects.Shipping;

namespace Eac
{
    class EacSiteServicesFactory : CarrierServicesFactory
    {
        public override PackageLabel CreateShipPackageLabelsImpl(WeltaZo.Core.Shipment shipment, Package package, LabelType labelType)
        {
            LabelService labelService = new LabelService(shipment, package, labelType);
            // The label service's string form is read as base64 label data for the package.
            string labelData = labelService.ToString();
            
            return CreatePackageLabelFromBase64String(package.PackageIdentifier, labelData);
        }

        public override PackageIntegratorAddService CreatePackageIntegratorAddService(WeltaZo.Core.Shipment shipment, Package package)
        {
            return new EacPackageAddService(shipment, package);
        }

        public override ShipmentAddService CreateShipmentAddService(WeltaZo.Core.Shipment shipment)
        {
            // EacShipmentAddService handles the EAC shipment surcharges and their pricing order.
            return new EacShipmentAddService(shipment);
        }

        public override CarrierClient CreateRouteClient(CarrierClientContext context)
        {
            return new Eac.RouteClient(context);
        }

        public override Track CreateTrack()
        {
            return new EacTrack();
        }
    }
}
