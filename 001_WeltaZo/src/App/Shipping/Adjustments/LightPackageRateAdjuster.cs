/*
 * Prices and labels one package for a shipment through the base PackageShipper hooks. It builds
 * the tracking number from a pro number and takes the route code from the shipment's default
 * manifest type. It offers only those special services not already set on this package. When
 * carrier results include a residential delivery charge and the ship weight is under 100, that
 * charge becomes the package rate.
 */
namespace App.Shipping.Adjustments
{
    using System.Collections.Generic;
    using System.Linq;
    using App.Shipping.Support;
    using WeltaZo.Integration.DataObjects.Shipping;

    internal class LightPackageRateAdjuster : WeltaZo.Core.Processing.PackageShipper
    {
        public LightPackageRateAdjuster(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package)
            : base(shipment, package)
        {
        }

        protected override string AssignTrackingNumber() => new SddTrackingNumberGenerator(Shipment, Package)
            .BuildProNumber();

        protected override string GetRouteCode() => new aOv.DalsalorShipmentData(Shipment.ShipmentInfo)
            .GetDefaultManifestType();

        protected override List<SpecialService> GetSpecialServices()
        {
            // First get all special services possible for the shipment, then filter out
            // those that have already been specified at package level
            var definedSpecialServices
                = new aOv.DalsalorService(
                    Shipment.SiteName,
                    GetServiceCode(Shipment))
                .GetSpecialServices(Shipment, Package); //this method returns all available special services configured for all packages, we need package specific ones
            List<SpecialService> packageSpecials = new List<SpecialService>();
            foreach (var item in definedSpecialServices)
            {
                // Skips services already recorded for this package number, so an empty source list
                // or all-matching services give an empty result.
                if (!Shipment.HasPackageSpecialService(Package.PackageIdentifier.PackageNumber, item.SpecialServiceName))
                {
                    packageSpecials.Add(item);
                }
            }
            return packageSpecials;
        }

        protected override void ApplyCarrierResults(WeltaZo.Integration.ShipmentAuditData shipmentResults, WeltaZo.Integration.PackageAuditData packageResults)
        {
            // Check to see if we have any residential pricing on our package results
            var rcPricing
                = packageResults.SpecialServiceCharges
                .FirstOrDefault(x => x.SpecialServiceName.Equals(
                    "Residential Delivery"));

            // The name match is exact and case-sensitive. Example: weight 40, residential pub 12
            // and neg 9 make ShipPubRate 12 and ShipNegRate 9, and the residential line is then
            // zeroed.
            if (rcPricing != null
                && packageResults.ShipResult.ShipWeight < 100m)
            {
                packageResults.ShipResult.ShipPubRate
                    = rcPricing.PubCharge;

                packageResults.ShipResult.ShipNegRate
                    = rcPricing.NegCharge;

                rcPricing.PubCharge
                    = decimal.Zero;

                rcPricing.NegCharge
                    = decimal.Zero;
            }
            else
            {
                // Weight of 100 or more, or no residential line, keeps the base handling.
                base.ApplyCarrierResults(
                    shipmentResults,
                    packageResults);
            }
        }
    }
}
