/*
 * Shipper for one package that gets its service code from ServiceCodeResolver and lists the
 * looked-up special services the package doesn't yet have.
 */
using System.Collections.Generic;

using App.Shipping.Support;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Address;
using WeltaZo.Integration.DataObjects.Shipping;

namespace Shipping.SpecialServices
{
    internal class UnassignedSpecialServicesPackage : CarrierShipperBase
    {
        public UnassignedSpecialServicesPackage(Shipment shipment, Package package) : base(shipment, package)
        {
        }

        protected override string GetServiceCode()
        {
            return new ServiceCodeResolver(_shipment, _package).GetServiceCode();
        }

        protected override List<SpecialService> GetUnassignedSpecialServices()
        {
            List<SpecialService> groupedSpecialServices = new List<SpecialService>();

            // Candidates come from a lookup keyed by the shipment's site name and service type.
            List<SpecialService> specialServices = new SpecialServiceLookup(_shipment.SiteName, GetServiceType(_shipment)).GetSpecialServices(_shipment, _package);

            foreach (SpecialService specialService in specialServices)
            {
                // Filters by package number and service name, so if every candidate is already
                // assigned to this package, the result is empty.
                if (! _shipment.HasPackageSpecialService(_package.PackageIdentifier.PackageNumber, specialService.SpecialServiceName))
                {
                    groupedSpecialServices.Add(specialService);
                }
            }

            return groupedSpecialServices;
        }
    }
}
