namespace WeltaZo.Carriers.End {
    using System.Collections.Generic;
    using WeltaZo.Carriers.Rating.Services;
    using WeltaZo.Integration.DataObjects.Rating;

    /// <summary>
    /// The service info, rate and list are stored for subclasses. GetCharge uses only the special
    /// service code.
    /// </summary>
    internal class EndiciaServiceSelection : ServiceSelection {
        protected readonly ServiceInfo serviceInfo;
        protected readonly SpecialServiceInfo specialServiceInfo;
        protected readonly PackageRate packageRate;
        protected readonly List<SpecialServiceInfo> specialServiceInfoList;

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
        public SpecialServiceCharge GetCharge() {
            // The special service is always charged at zero here, whatever the rate or service
            // info.
            return new SpecialServiceCharge(specialServiceInfo.Code, 0m, 0m);
        }
    }
}
