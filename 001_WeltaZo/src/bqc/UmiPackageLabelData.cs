/*
 * Supplies per-package data for UMI shipping. Tracking and return tracking numbers come from
 * UmiTrackingNumberGenerator only for domestic services. The special service list leaves out
 * services the shipment already records for this package.
 */
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;
using System.Collections.Generic;

using Shipment = WeltaZo.Core.Shipment;

namespace bqc
{
    class UmiPackageLabelData : WeltaZo.Core.Processing.PackageShipper
    {
        UmiService serviceProperties;
        public UmiPackageLabelData(Shipment shipment, Package package)
            : base(shipment, package)
        {
            // Built once per package from the shipment's site and service code, and read by every
            // override below.
            serviceProperties = new UmiService(Shipment.SiteName, GetServiceCode(Shipment));
        }
        protected override string AssignTrackingNumber()
        {
            if (serviceProperties.IsDomestic)
                return new UmiTrackingNumberGenerator(Shipment, Package).BuildProNumber();
            return string.Empty;
        }
        protected override string AssignReturnTrackingNumber()
        {
            if (serviceProperties.IsDomestic)
                return new UmiTrackingNumberGenerator(Shipment, Package).BuildManifestId();
            return string.Empty;
        }
        protected override List<SpecialService> GetSpecialServices()
        {
            List<SpecialService> ss = new List<SpecialService>();
            foreach (SpecialService s in serviceProperties.GetSpecialServices(Shipment, Package))
            {
                // Skips services already recorded for this package number, so none is added twice.
                if (!Shipment.HasPackageSpecialService(Package.PackageIdentifier.PackageNumber, s.SpecialServiceName))
                    ss.Add(s);
            }
            return ss;
        }
    }
}
