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
        public override ShippingServices.CloseProcessor GetCloseProcessor() { return new SddCarrier.SddCloseHandler(); }

        /// <summary>
        /// Facotry method for create CarrierShip instance
        /// </summary>
        /// <returns></returns>
        public override App.Shipping.Support.AccountManagerBase GetAccountRepository() { return new SddCarrier.SddAccountManager(); }


        /// <summary>
        /// Facotry method for create CarrierShip instance
        /// </summary>
        /// <returns></returns>
        public override ShippingServices.PackageShipper GetPackageShipper(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package)
        {
            return new App.Shipping.Adjustments.LightPackageRateAdjuster(shipment, package);
        }


        public override ShippingServices.ShipmentShipper GetShipmentShipper(WeltaZo.Core.Shipment shipment)
        {
            return new DalsalorShipmentRater(shipment);
        }

        /// <summary>
        /// The first match picks the label: a package with the Call Tag special service gets the
        /// call-tag label, an Express service gets the SpeeDeeLabel label, and everything else gets the base
        /// SddLabel label.
        /// </summary>
        public override PackageLabel GetPackageLabel(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, LabelType labelType)
        {
            // The special services are read from both the shipment info and the package, so a Call
            // Tag set at either level selects the call-tag label.
            var specialService = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo, package);
            if (specialService.ContainsName("Call Tag"))
            {
                DalsalorCallTagPackageLabel aDalsalorPackageLabelRevolution = new DalsalorCallTagPackageLabel(shipment, package, labelType);
                return CreatePackageLabel(package.PackageIdentifier, aDalsalorPackageLabelRevolution.ToString());
            }
            else if (shipment.ShipmentInfo.ShipResult != null && new DalsalorService(shipment.SiteName, shipment.ShipmentInfo.ShipResult.ShippingService.SiteServiceCode).IsExpress)
            {
                SpeeDeeLabel aDalsalorPackageLabelRevolution = new SpeeDeeLabel(shipment, package);
                return CreatePackageLabel(package.PackageIdentifier, aDalsalorPackageLabelRevolution.ToString());
            }
            else
            {
                SddLabel aDalsalorPackageLabelRevolution = new SddLabel(shipment, package, labelType);
                return CreatePackageLabel(package.PackageIdentifier, aDalsalorPackageLabelRevolution.ToString());
            }
        }

        /// <summary>
        /// The carrier abbreviation CarrierName is passed on to SddCloseTransmitter.
        /// </summary>
        public override ShippingServices.CloseTransmitter GetCloseTransmitter() { return new SddCarrier.SddCloseTransmitter(this.CarrierName); }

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
