using WeltaZo.Core;
using WeltaZo.Core.Utilities;
using WeltaZo.Integration.DataObjects.Shipping;
using App.Shipping.Support;
using System.Collections.Generic;

namespace App.Shipping
{
    internal class PackageServiceRequest: CarrierShipperBase
    {
        public PackageServiceRequest(Shipment shipment, Package package) : base(shipment, package) { }

        /// <summary>
        /// The package description is the generated tracking number.
        /// </summary>
        protected override string GetPackageDescription() { return new TrackingNumberGenerator(this.CurrentShipment, this.CurrentPackage).GenerateTrackingNumber(); }

        protected override string GetShipmentInfoText() { return new ShipmentInfoFormatter2(this.CurrentShipment.ShipmentInfo).Format(); }

        protected override List<SpecialService> GetAvailableSpecialServices()
        {
            List<SpecialService> available = new List<SpecialService>();
            // The allowed services come from the site's rules for this site name and carrier code.
            foreach (SpecialService service in new CalRules(this.CurrentShipment.SiteName, this.GetCarrierCode(this.CurrentShipment)).GetSpecialServices(this.CurrentShipment, CurrentPackage))
            {
                // Services already added to this package are dropped, matched by its package
                // number and service name, so only services it does not yet have are offered.
                if (!this.CurrentShipment.HasPackageSpecialService(this.CurrentPackage.PackageIdentifier.PackageNumber, service.SpecialServiceName)) { available.Add(service); }
            }
            return available;
        }
    }
}
