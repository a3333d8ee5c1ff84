/*
 * Overrides only GetRate of the special service worker, and hands the service info, package rate
 * and service list to the base unchanged.
 */
using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Rating;
using NE;

namespace blO
{
    /// <summary>
    /// Rates a PMD special service; it is free when the package has no negotiated rate.
    /// </summary>
    internal class PmdSpecialServiceRater : WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceWorker
    {
        public PmdSpecialServiceRater(ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, PackageRate rate,
            List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList)
            : base(serviceInfo, specialServiceInfo, rate, specialServiceInfoList)
        {
        }

        public override WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge GetRate()
        {
            // A negotiated rate of exactly zero, such as the zero-priced fallback rate from
            // PmdPackageRater, gives zero for both amounts under the service's own name; any other
            // value, even a negative one, goes to the base calculation.
            if (this.PackageRate.NegRate == decimal.Zero)
            {
                return new WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge(this.SpecialServiceInfo.SpecialServiceName, decimal.Zero, decimal.Zero);
            }

            return base.GetRate();
        }
    }
}
