/*
 * Supplies the tracking number, route code and special-service list for one package of a shipment,
 * each built by helper objects from the shipment and package given to the base constructor.
 */
using WeltaZo.Core;
using WeltaZo.Core.Utilities;
using WeltaZo.Integration.DataObjects.Shipping;
using App.Shipping.Support;
using System.Collections.Generic;
using Shipment = WeltaZo.Core.Shipment;

namespace App.Shipping
{
    internal class PackageServiceRequest: WeltaZo.Core.Processing.PackageShipper
    {
        public PackageServiceRequest(Shipment shipment, Package package) : base(shipment, package) { }

        protected override string AssignTrackingNumber() { return new TrackingNumberGenerator(this.Shipment, this.Package).BuildProNumber(); }

        protected override string GetRouteCode() { return new drE.dsR(this.Shipment.ShipmentInfo).GetDefaultManifestType(); }

        protected override List<SpecialService> GetSpecialServices()
        {
            List<SpecialService> available = new List<SpecialService>();
            // Candidates come from drE.dsW, keyed by site name and service code; the returned list
            // is always new, so it is empty rather than null when none remain.
            foreach (SpecialService service in new drE.dsW(this.Shipment.SiteName, this.GetServiceCode(this.Shipment)).aeX(this.Shipment, Package))
            {
                // Services the shipment already holds for this package number are left out.
                if (!this.Shipment.HasPackageSpecialService(this.Package.PackageIdentifier.PackageNumber, service.SpecialServiceName)) { available.Add(service); }
            }
            return available;
        }
    }
}
