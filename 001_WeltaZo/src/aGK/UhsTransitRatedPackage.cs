/*
 * Rating worker for a special service priced at zero: it passes its inputs to the base worker, and
 * its GetRate returns a charge named after the special service with both the public and negotiated
 * amounts set to zero.
 */
using WeltaZo.Carriers.Uhs.Proxy.Rate;
using WeltaZo.Integration.DataObjects.Rating;
using NE;
using System.Collections.Generic;

namespace aGK
{
    class UhsTransitRatedPackage : WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceWorker
    {
        public UhsTransitRatedPackage(ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, PackageRate rate, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList)
            : base(serviceInfo, specialServiceInfo, rate, specialServiceInfoList)
        {
        }

        public override WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge GetRate()
        {
            return new WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge(SpecialServiceInfo.SpecialServiceName)
            {
                PublicCharge = decimal.Zero,
                NegotiatedCharge = decimal.Zero
            };
        }
    }
}
