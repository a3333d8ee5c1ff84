using WeltaZo.Carriers.Uhs.Proxy.Rate;
using WeltaZo.Integration.DataObjects.Rating;
using NE;
using System.Collections.Generic;

namespace aGK
{
    /// <summary>
    /// A rated package used for transit-time-only lookups, which reports no cost.
    /// </summary>
    class UhsTransitRatedPackage : RA
    {
        public UhsTransitRatedPackage(ServiceInfo serviceInfo, Se specialServiceInfo, PackageRate rate, List<Se> specialServiceInfoList)
            : base(serviceInfo, specialServiceInfo, rate, specialServiceInfoList)
        {
        }

        /// <summary>
        /// Both amounts are fixed at zero, so a transit-only result never carries a price.
        /// </summary>
        public override RV Og()
        {
            return new RV(RC.lk)
            {
                Sa = decimal.Zero,
                Sd = decimal.Zero
            };
        }
    }
}
