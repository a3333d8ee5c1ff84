using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Rating;

namespace bJQ
{
    internal class PostalServiceConnectSpecialService : WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceWorker
    {
        /// <summary>
        /// Each argument goes to the base class unchanged, and this type adds no state of its own.
        /// </summary>
        public PostalServiceConnectSpecialService(ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, PackageRate rate, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList)
            : base(serviceInfo, specialServiceInfo, rate, specialServiceInfoList)
        {
        }

        /// <summary>
        /// Always returns a new value built from the special service name, whatever the service, rate or list passed
        /// in.
        /// </summary>
        public override WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge GetRate()
        {
            return new WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge(SpecialServiceInfo.SpecialServiceName);
        }
    }
}
