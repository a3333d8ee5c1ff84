/*
 * Rates a DHL special service as free: GetRate returns a charge named after the service, with
 * public and negotiated amounts both zero.
 */
namespace dfx
{
    using System.Collections.Generic;
    using WeltaZo.Integration.DataObjects.Rating;
    using NE;

    using WeltaZo.Integration.DataObjects.Management;

    using SE = WeltaZo.Integration.DataObjects.Shipping;

    internal class DhlPackageRate : WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceWorker
    {
        public DhlPackageRate(ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, PackageRate rate, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList)
            : base(serviceInfo, specialServiceInfo, rate, specialServiceInfoList)
        {
        }

        /// <summary>
        /// The service info, rate and sibling list passed to the constructor play no part in the
        /// amount returned here.
        /// </summary>
        public override WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge GetRate()
        {
            return new WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge(SpecialServiceInfo.SpecialServiceName) { PublicCharge = decimal.Zero, NegotiatedCharge = decimal.Zero };
        }
    }
}
