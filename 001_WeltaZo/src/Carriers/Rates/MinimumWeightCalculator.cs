using App.ServiceCaching;
using WeltaZo.Integration.DataObjects.Rating;
using RatingLookups;
using System;

namespace Carriers.Rates
{
    internal sealed class MinimumWeightCalculator : CarrierSiteBase
    {
        public MinimumWeightCalculator(string siteName, string siteServiceCode, string siteAccountNumber) : base(siteName, siteServiceCode, siteAccountNumber)
        {
        }

        public MinimumWeightCalculator(CarrierServiceInfo info) : base(info)
        {
        }

        /// <summary>
        /// Outside LTR rating mode, a large package whose rounded-up ship weight is under the
        /// minimum is billed at that minimum.
        /// </summary>
        public override PackageWeight ApplyMinimumWeight(DateTime shipDate, decimal actualWeight, int length, int width, int height, int zone, bool? packageIsUnboxed)
        {
            PackageWeight packageWeight = base.ApplyMinimumWeight(shipDate, actualWeight, length, width, height, zone, packageIsUnboxed);
            // Rounding affects only the test. 89.2 rounds to 90, so with a minimum of 90 the
            // weight stays 89.2.
            if (RatingConfig.RatingMode != "LTR" && SpecialServiceSelector.LargePackageRule.Applies(length, width, height) && Math.Ceiling(packageWeight.ShipWeight) < SpecialServiceSelector.LargePackageRule.MinimumWeight)
            {
                packageWeight.ShipWeight = SpecialServiceSelector.LargePackageRule.MinimumWeight;
                return packageWeight;
            }
            return packageWeight;
        }
    }
}
