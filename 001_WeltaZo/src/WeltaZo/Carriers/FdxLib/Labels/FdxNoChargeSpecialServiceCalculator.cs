using System.Collections.Generic;

using WeltaZo.Integration.DataObjects.Rating;

namespace WeltaZo.Carriers.FdxLib.Labels
{
    /// <summary>
    /// Special service calculator that charges nothing for its special service.
    /// </summary>
    internal class FdxNoChargeSpecialServiceCalculator : SpecialServiceCalculator
    {
        /// <summary>
        /// Kept for subclasses. This class's own charge uses only the special service info.
        /// </summary>
        protected readonly ServiceInfo _serviceInfo;
        protected readonly SpecialServiceInfo _specialServiceInfo;
        protected readonly List<SpecialServiceInfo> _specialServiceInfoList;
        protected readonly PackageRate _rate;

        /// <summary>
        /// Constructor
        /// </summary>
        public FdxNoChargeSpecialServiceCalculator(ServiceInfo serviceInfo, SpecialServiceInfo specialServiceInfo, PackageRate rate, List<SpecialServiceInfo> specialServiceInfoList)
        {
            _serviceInfo = serviceInfo;
            _specialServiceInfo = specialServiceInfo;
            _rate = rate;
            _specialServiceInfoList = specialServiceInfoList;
        }

        /// <summary>
        /// Returns a zero charge for the special service.
        /// </summary>
        public SpecialServiceFee GetSpecialServiceCharge()
        {
            // Always returns zero pub and net rates, tagged with the special service's type. The
            // other stored fields are not used here.
            return new SpecialServiceFee(_specialServiceInfo.SpecialServicesType) { PubRate = decimal.Zero, NetRate = decimal.Zero };
        }
    }
}
