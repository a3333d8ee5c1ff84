using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Rating;
using NE;

namespace blO
{
    /// <summary>
    /// Rates a PMD special service; it is free when the package has no negotiated rate.
    /// </summary>
    internal class PmdSpecialServiceRater : RA
    {
        public PmdSpecialServiceRater(ServiceInfo serviceInfo, Se specialServiceInfo, PackageRate rate,
            List<Se> specialServiceInfoList)
            : base(serviceInfo, specialServiceInfo, rate, specialServiceInfoList)
        {
        }

        public override RV Og()
        {
            // A zero negotiated rate covers the fallback case where no package rate existed, so
            // services on such packages cost nothing.
            if (this.RF.NegRate == decimal.Zero)
            {
                // The service keeps its name but gets zero for both amounts.
                return new RV(this.RC.lk, decimal.Zero, decimal.Zero);
            }

            return base.Og();
        }
    }
}
