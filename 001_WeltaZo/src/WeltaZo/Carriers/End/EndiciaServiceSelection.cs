/*
 * Gives an Endicia special service a charge of zero. EndiciaRatingFactory builds one per request
 * from the service, the special service, the package rate and the special service list, and
 * GetRate then returns a charge named after the special service.
 */
namespace WeltaZo.Carriers.End {
    using System.Collections.Generic;
    using WeltaZo.Carriers.Dalsalor.Services.RatingWorkers;
    using WeltaZo.Carriers.Rating.Calculators;
    using WeltaZo.Integration.DataObjects.Rating;

    internal class EndiciaServiceSelection : ISpecialServiceRateCalculator {
        protected readonly ServiceInfo serviceInfo;
        protected readonly SpecialServiceInfo specialServiceInfo;
        protected readonly PackageRate packageRate;
        protected readonly List<SpecialServiceInfo> specialServiceInfoList;

        /// <summary>
        /// Stores the references as given, without checks, so a null specialServiceInfo fails only
        /// when GetRate runs.
        /// </summary>
        public EndiciaServiceSelection(ServiceInfo serviceInfo, SpecialServiceInfo specialServiceInfo, PackageRate rate, List<SpecialServiceInfo> specialServiceInfoList) {
            this.serviceInfo = serviceInfo;
            this.specialServiceInfo = specialServiceInfo;
            this.packageRate = rate;
            this.specialServiceInfoList = specialServiceInfoList;
        }

        /// <summary>
        /// Gets the charge.
        /// </summary>
        /// <returns>A <see cref="SpecialServiceCharge"/></returns>
        public SpecialServiceCharge GetRate() {
            // Both amounts are zero whatever the package rate or the other special services in the
            // list.
            return new SpecialServiceCharge(specialServiceInfo.SpecialServiceName, 0m, 0m);
        }
    }
}
