/*
 * Zeroes special-service charges for external carrier accounts and prices asset protection in
 * whole hundreds above the first 100. The account mode is resolved once, in the constructor, and
 * GetRate and Process both read that flag before they defer to the base worker.
 */
using System;
using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;

namespace drE
{
    internal class dtb : WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceWorker
    {
        protected readonly bool _isExternal;

        public dtb(ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, PackageRate rate, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList)
            : base(serviceInfo, specialServiceInfo, rate, specialServiceInfoList)
        {
            // dte.dtf uses the default CAL account when both name and number are empty. It gives
            // false when no CAL properties are found, so normal rating runs.
            _isExternal = dte.dtf(serviceInfo.SiteName, serviceInfo.AccountIdentifier.SiteAccountName, serviceInfo.AccountIdentifier.SiteAccountNumber);

        }

        public override WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge GetRate()
        {
            if (_isExternal)
            {
                return new WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge(SpecialServiceInfo.SpecialServiceName, decimal.Zero, decimal.Zero);
            }
            return base.GetRate();
        }

        public override WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge Process(SpecialServiceRate rateInfoField, PackageRate packageRate)
        {
            if (_isExternal)
            {
                return new WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge(SpecialServiceInfo.SpecialServiceName, decimal.Zero, decimal.Zero);
            }
            return base.Process(rateInfoField, packageRate);
        }

        protected override decimal CalculateAssetProtectionInsured()
        {
            decimal rate = this.GetDecimal(SpecialServiceInfo.Amount);

            // An amount of 100 or less carries no insured charge. 100 gives 0.
            if (rate <= 100) return decimal.Zero;
            // Rounds the excess above 100 up to the next hundred. 250 gives ceil(150 / 100) = 2,
            // so 200, and 101 gives ceil(0.01) = 1, so 100.
            return Math.Ceiling((rate - 100) / 100) * 100;
        }
    }
}
