namespace App.Shipping.Adjustments
{
    using System.Collections.Generic;
    using System.Linq;
    using App.Shipping.Support;
    using WeltaZo.Integration.DataObjects.Shipping;

    internal class LightPackageRateAdjuster : CarrierShipperBase
    {
        public LightPackageRateAdjuster(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package)
            : base(shipment, package)
        {
        }

        protected override string ResolveServiceCode() => new SddTrackingNumberGenerator(Shipment, Package)
            .GenerateTrackingNumber();

        protected override string ResolveShipmentReference() => new ShipmentInfoResolver(Shipment.ShipmentInfo)
            .ResolveShipmentReference();

        protected override List<SpecialService> GetAvailableSpecialServices()
        {
            // First get all special services possible for the shipment, then filter out
            // those that have already been specified at package level
            var definedSpecialServices
                = new SiteCodeResolver(
                    Shipment.SiteName,
                    GetCarrierCode(Shipment))
                .GetSpecialServices(Shipment, Package); //this method returns all available special services configured for all packages, we need package specific ones
            List<SpecialService> packageSpecials = new List<SpecialService>();
            foreach (var item in definedSpecialServices)
            {
                // Services are matched by name for this package number only. An empty source list
                // yields an empty result.
                if (!Shipment.HasPackageSpecialService(Package.PackageIdentifier.PackageNumber, item.SpecialServiceName))
                {
                    packageSpecials.Add(item);
                }
            }
            return packageSpecials;
        }

        protected override void ApplyLightPackageRates(ShipmentResults shipmentResults, PackageResults packageResults)
        {
            // Check to see if we have any residential pricing on our package results
            var rcPricing
                = packageResults.Charges
                .FirstOrDefault(x => x.ChargeCode.Equals(
                    SiteCodeResolver.ChargeCodes.Residential));

            // Only the first residential charge is used, and the weight check is strict: a package
            // of 100 or more goes to the base adjustment.
            if (rcPricing != null
                && packageResults.Totals.ShipWeight < 100m)
            {
                // The totals are replaced by the residential rates, not added to them.
                packageResults.Totals.ShipPubRate
                    = rcPricing.PublishedRate;

                packageResults.Totals.ShipNegRate
                    = rcPricing.NegotiatedRate;

                // Zero the charge only after its rates are copied; doing these steps the other way
                // round would leave the package totals at zero.
                rcPricing.PublishedRate
                    = decimal.Zero;

                rcPricing.NegotiatedRate
                    = decimal.Zero;
            }
            else
            {
                base.ApplyLightPackageRates(
                    shipmentResults,
                    packageResults);
            }
        }
    }
}
