using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;

namespace aOv
{
    /// <summary>
    /// DALSALOR CarrierFacotry for DalsalorModule
    /// </summary>
    class DalsalorCarrierFactory : ShippingServices.CarrierModule
    {

        /// <summary>
        /// Facotry method for create CarrierVoid instance.
        /// </summary>
        /// <returns></returns>
        public override ShippingServices.CloseProcessor dn() { return new aOA(); }

        /// <summary>
        /// Facotry method for create CarrierShip instance
        /// </summary>
        /// <returns></returns>
        public override App.Shipping.Support.AccountManagerBase cS() { return new aOu(); }


        /// <summary>
        /// Facotry method for create CarrierShip instance
        /// </summary>
        /// <returns></returns>
        public override ShippingServices.PackageShipper dk(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package)
        {
            return new aUn(shipment, package);
        }


        public override ShippingServices.ShipmentShipper dj(WeltaZo.Core.Shipment shipment)
        {
            return new DalsalorShipmentRater(shipment);
        }

        /// <summary>
        /// The first match picks the label: a package with the Call Tag special service gets the
        /// call-tag label, an Express service gets the aRA label, and everything else gets the base
        /// aUi label.
        /// </summary>
        public override PackageLabel cY(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, LabelType labelType)
        {
            // The special services are read from both the shipment info and the package, so a Call
            // Tag set at either level selects the call-tag label.
            var specialService = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo, package);
            if (specialService.aS("Call Tag"))
            {
                DalsalorCallTagPackageLabel aDalsalorPackageLabelRevolution = new DalsalorCallTagPackageLabel(shipment, package, labelType);
                return dv(package.PackageIdentifier, aDalsalorPackageLabelRevolution.ToString());
            }
            else if (shipment.ShipmentInfo.ShipResult != null && new DalsalorService(shipment.SiteName, shipment.ShipmentInfo.ShipResult.ShippingService.SiteServiceCode).IsExpress)
            {
                aRA aDalsalorPackageLabelRevolution = new aRA(shipment, package);
                return dv(package.PackageIdentifier, aDalsalorPackageLabelRevolution.ToString());
            }
            else
            {
                aUi aDalsalorPackageLabelRevolution = new aUi(shipment, package, labelType);
                return dv(package.PackageIdentifier, aDalsalorPackageLabelRevolution.ToString());
            }
        }

        /// <summary>
        /// The carrier abbreviation bK is passed on to aOw.
        /// </summary>
        public override ShippingServices.CloseTransmitter @do() { return new aOw(this.bK); }

        /// <summary>
        /// Validation rules are built for the context given; see DalsalorValidationRules for which rules
        /// each context gets.
        /// </summary>
        public override qg.rh cT(qg.qZ context)
        {
            return new aWo.DalsalorValidationRules(context);
        }
    }
}
