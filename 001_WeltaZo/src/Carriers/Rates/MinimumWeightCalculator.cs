/*
 * Raises a package's billable ship weight to a floor for oversized packages: it takes the base
 * calculator's result and, when a non-LTR service's dimensions exceed the large-package limits,
 * lifts a ship weight that rounds up below the dimensional weight constant to that constant.
 */
using WeltaZo.Integration.DataObjects.Rating;
using RatingLookups;
using System;

namespace Carriers.Rates
{
    internal sealed class MinimumWeightCalculator : LN.WeightCalculator
    {
        public MinimumWeightCalculator(string siteName, string siteServiceCode, string siteAccountNumber) : base(siteName, siteServiceCode, siteAccountNumber)
        {
        }

        public MinimumWeightCalculator(Fz.CarrierServiceInfo info) : base(info)
        {
        }

        public override PackageWeight CalculateShipWeight(DateTime shipDate, decimal actualWeight, int length, int width, int height, int zone, bool? packageIsUnboxed)
        {
            PackageWeight packageWeight = base.CalculateShipWeight(shipDate, actualWeight, length, width, height, zone, packageIsUnboxed);
            // Only the comparison uses the rounded-up weight, so a base weight such as 12.3 is
            // checked as 13, but if no floor applies it is returned unrounded as 12.3.
            if (serviceConfig.ServiceType != "LTR" && Eac.EacSurchargeAvailability.PackageLimits.ExceedsLargePackageLimits(length, width, height) && Math.Ceiling(packageWeight.ShipWeight) < Eac.EacSurchargeAvailability.PackageLimits.DimensionalWeightConstant)
            {
                packageWeight.ShipWeight = Eac.EacSurchargeAvailability.PackageLimits.DimensionalWeightConstant;
                return packageWeight;
            }
            return packageWeight;
        }
    }
}
