namespace dfx
{
    using System.Collections.Generic;
    using WeltaZo.Integration.DataObjects.Rating;
    using NE;

    using WeltaZo.Integration.DataObjects.Management;

    using SE = WeltaZo.Integration.DataObjects.Shipping;

    /// <summary>
    /// Rate whose Og result always carries zero for both amounts.
    /// </summary>
    internal class DhlPackageRate : RA
    {
        public DhlPackageRate(ServiceInfo serviceInfo, Se specialServiceInfo, PackageRate rate, List<Se> specialServiceInfoList)
            : base(serviceInfo, specialServiceInfo, rate, specialServiceInfoList)
        {
        }

        public override RV Og()
        {
            return new RV(RC.lk) { Sa = decimal.Zero, Sd = decimal.Zero };
        }
    }
}
