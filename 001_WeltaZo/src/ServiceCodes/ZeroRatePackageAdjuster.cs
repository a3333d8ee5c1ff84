/*
 * Rates one package of a shipment as a specialized carrier shipper. The service code depends on
 * the shipment kind, and the service name falls back to that code. Special services already
 * recorded on the package are filtered out. After rating, the base charge of a light package is
 * moved into the package's own rates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;
using App.Shipping.Support;

namespace ServiceCodes
{
    internal class ZeroRatePackageAdjuster : CarrierShipperBase
    {
        public ZeroRatePackageAdjuster(Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package) : base(shipment, package) { }

        protected override string GetServiceCode()
        {
            // POS shipments use a generated tracking number as their service code. All other
            // shipments go to the international resolver.
            if (ShipmentClassifier.IsPosShipment(shipment))
                return new PosTrackingNumberGenerator(shipment, package).GenerateTrackingNumber();

            return new InternationalServiceCodeResolver(shipment, package).GetServiceCode();
        }

        protected override string GetServiceName()
        {
            string serviceName = ServiceNameOverride;

            if (!string.IsNullOrEmpty(serviceName))
                return serviceName;

            // With no override, the name is the service code itself, so a POS shipment's name is
            // its tracking number.
            return GetServiceCode();
        }

        protected override List<SpecialService> GetSpecialServices()
        {
            List<SpecialService> availableServices = new SpecialServiceCatalog(shipment.SiteName, GetCarrierCode(shipment)).GetSpecialServices(shipment, package);
            List<SpecialService> result = new List<SpecialService>();

            foreach (SpecialService specialService in availableServices)
            {
                // A service already on this package, matched by package number and service name,
                // is skipped so it is not added twice.
                if (!shipment.HasPackageSpecialService(package.PackageIdentifier.PackageNumber, specialService.SpecialServiceName))
                    result.Add(specialService);
            }

            return result;
        }

        protected override void ApplyRateAdjustment(ShipmentResults shipmentResults, PackageResults packageResults)
        {
            if (packageResults.Charges != null && packageResults.Charges.Count > 0)
            {
                ChargeLine baseCharge = packageResults.Charges.FirstOrDefault(x => x.Code.Equals(SpecialServiceCatalog.ChargeCodes.BaseRate));

                // Applies only below 100; a weight of 99.5 moves the charge, while 100 falls
                // through to the base adjustment.
                if (baseCharge != null && packageResults.Package.ShipWeight < 100m)
                {
                    packageResults.Package.ShipPubRate = baseCharge.PublishedAmount;
                    packageResults.Package.ShipNegRate = baseCharge.NegotiatedAmount;
                    // The amounts are copied into the ship rates first, then the base charge line
                    // is zeroed, and the return skips the base adjustment.
                    baseCharge.PublishedAmount = 0m;
                    baseCharge.NegotiatedAmount = 0m;
                    return;
                }
            }

            base.ApplyRateAdjustment(shipmentResults, packageResults);
        }
    }
}
