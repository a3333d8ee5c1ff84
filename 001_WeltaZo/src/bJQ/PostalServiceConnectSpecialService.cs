using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Rating;

namespace bJQ
{
    internal class PostalServiceConnectSpecialService : NE.RA
    {
        /// <summary>
        /// Each argument goes to the base class unchanged, and this type adds no state of its own.
        /// </summary>
        public PostalServiceConnectSpecialService(ServiceInfo serviceInfo, NE.Se specialServiceInfo, PackageRate rate, List<NE.Se> specialServiceInfoList)
            : base(serviceInfo, specialServiceInfo, rate, specialServiceInfoList)
        {
        }

        /// <summary>
        /// Always returns a new value built from RC.lk, whatever the service, rate or list passed
        /// in.
        /// </summary>
        public override NE.RV Og()
        {
            return new NE.RV(RC.lk);
        }
    }
}
