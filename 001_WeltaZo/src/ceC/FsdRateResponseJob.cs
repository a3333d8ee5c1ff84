using System.Collections.Generic;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Rating;

namespace ceC
{
    /// <summary>
    /// Initializes a new instance of <see cref="FsdRateResponseJob"/>
    /// </summary>
    internal class FsdRateResponseJob : SiteCarrierRateResponseJobBase
    {
        public FsdRateResponseJob(ServiceInfo serviceInfo, SiteService specialServiceInfo, PackageRate rate, List<SiteService> specialServiceInfoList)
        : base(serviceInfo, specialServiceInfo, rate, specialServiceInfoList)
        {
        }

        /// <summary>
        /// Calculate FSD fee.
        /// </summary>
        /// <returns></returns>
        public override SiteServiceRateData GetCalculatedPrice()
        {
            // No rate is calculated here: every call returns the error price message with both
            // prices set to zero.
            return new SiteServiceRateData(SiteUtility.ErrorPriceMessage, 0.00m, 0.00m);
        }
    }
}
