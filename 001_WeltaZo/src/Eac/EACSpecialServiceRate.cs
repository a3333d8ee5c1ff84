/*
 * Prices EAC special services. Additional Handling is waived when the same list also holds a Large
 * Package Surcharge, and asset protection is charged in steps of 100 on the amount above 100.
 * Every other service is priced by the base worker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Carriers.Dalsalor.Services.RatingWorkers;
using WeltaZo.Integration.DataObjects.Rating;

namespace Eac
{
    internal class EACSpecialServiceRate : SpecialServiceWorker
    {
        public EACSpecialServiceRate(ServiceInfo serviceInfo, SpecialServiceInfo specialServiceInfo, PackageRate rate, List<SpecialServiceInfo> specialServiceInfoList)
            : base(serviceInfo, specialServiceInfo, rate, specialServiceInfoList)
        {
        }

        public override SpecialServiceCharge GetRate()
        {
            if (SpecialServiceInfo.SpecialServiceName.Equals(EacSurchargeAvailability.SpecialServices.AdditionalHandling, StringComparison.InvariantCultureIgnoreCase))
            {
                // Both names are matched ignoring case. The waiver returns a zero public and
                // negotiated charge instead of null, so callers still see the service listed.
                SpecialServiceInfo largePackage = SpecialServiceInfoList.FirstOrDefault(x => x.SpecialServiceName.Equals(EacSurchargeAvailability.SpecialServices.LargePackageSurcharge, StringComparison.InvariantCultureIgnoreCase));
                if (largePackage != null)
                {
                    return new SpecialServiceCharge(SpecialServiceInfo.SpecialServiceName, 0m, 0m);
                }
            }

            return base.GetRate();
        }

        protected override decimal CalculateAssetProtectionInsured()
        {
            decimal amount = GetDecimal(SpecialServiceInfo.Amount);
            if (amount <= 100m)
            {
                return 0m;
            }

            // Example: 250 gives (250 - 100) / 100 = 1.5, which rounds up to 2 and returns 200. An
            // amount of 100 or less returns 0 above.
            return decimal.Ceiling((amount - 100m) / 100m) * 100m;
        }
    }
}
