using System;
using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;

namespace drE
{
    /// <summary>
    /// Special service calculator whose charges are all zero for accounts in External mode.
    /// </summary>
    internal class dtb : NE.RA
    {
        protected readonly bool _isExternal;

        public dtb(ServiceInfo serviceInfo, NE.Se specialServiceInfo, PackageRate rate, List<NE.Se> specialServiceInfoList)
            : base(serviceInfo, specialServiceInfo, rate, specialServiceInfoList)
        {
            // Resolved once when the object is built, so a change to the account's mode during its
            // life is not seen.
            _isExternal = dte.dtf(serviceInfo.SiteName, serviceInfo.AccountIdentifier.SiteAccountName, serviceInfo.AccountIdentifier.SiteAccountNumber);

        }

        public override NE.RV Og()
        {
            if (_isExternal)
            {
                // Both Og overloads return a zero result for external accounts, so waived fees
                // cover both entry points.
                return new NE.RV(RC.lk, decimal.Zero, decimal.Zero);
            }
            return base.Og();
        }

        public override NE.RV Og(SpecialServiceRate rateInfoField, PackageRate packageRate)
        {
            if (_isExternal)
            {
                return new NE.RV(RC.lk, decimal.Zero, decimal.Zero);
            }
            return base.Og(rateInfoField, packageRate);
        }

        /// <summary>
        /// Only value above the first 100 is charged, rounded up to whole hundreds: 100 gives 0,
        /// 101 gives 100, 250 gives 200.
        /// </summary>
        protected override decimal RM()
        {
            decimal rate = eU(RC.aC);

            if (rate <= 100) return decimal.Zero;
            return Math.Ceiling((rate - 100) / 100) * 100;
        }
    }
}
