/*
 * Supplies a rating worker for the FSD special service that always reports a zero charge. The
 * constructor passes its arguments unchanged to the base worker, and GetRate builds a charge named
 * after the configured special service with both amounts zero.
 */
using System.Collections.Generic;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Rating;

namespace ceC
{
    /// <summary>
    /// Initializes a new instance of <see cref="FsdRateResponseJob"/>
    /// </summary>
    internal class FsdRateResponseJob : WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceWorker
    {
        public FsdRateResponseJob(ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, PackageRate rate, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList)
        : base(serviceInfo, specialServiceInfo, rate, specialServiceInfoList)
        {
        }

        /// <summary>
        /// Calculate FSD fee.
        /// </summary>
        /// <returns></returns>
        public override WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge GetRate()
        {
            // Both decimal amounts are zero, so choosing this service adds nothing to the rate.
            return new WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge(SpecialServiceInfo.SpecialServiceName, 0.00m, 0.00m);
        }
    }
}
