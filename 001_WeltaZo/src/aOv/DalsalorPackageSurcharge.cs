/*
 * Rates one package special service for this carrier. The Oversize surcharge, matched by name
 * regardless of case, is priced from the package zone and ship date; every other service falls
 * back to the base worker's rating. The class also replaces the asset-protection calculation:
 * nothing is charged up to 100, and above that the excess is rounded up to whole blocks of 100.
 */
using System;
using System.Collections.Generic;

using WeltaZo.Core;
using WeltaZo.Core.Rating;
using WeltaZo.Core.Rating.Rates;

using WeltaZo.Integration.DataObjects.Rating;

using aWt;

using LN;
using NE;

namespace aOv
{
    class DalsalorPackageSurcharge : WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceWorker
    {
        #region Static Constants

        /// <summary>
        /// Surcharge 
        /// </summary>
        public static string OversizeCode = "Oversize";
        #endregion 

        /// <summary>
        /// Create an instance of the ShippingChargeSurcharge.
        /// </summary>
        /// <param name="serviceInfo"></param>
        /// <param name="specialServiceInfo"></param>
        /// <param name="rate"></param>
        /// <param name="specialServiceInfoList"></param>
        public DalsalorPackageSurcharge(ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, PackageRate rate, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList)
            : base(serviceInfo, specialServiceInfo, rate, specialServiceInfoList)
        {
        }


        /// <summary>
        /// Rates the Oversize surcharge by zone and ship date, any other surcharge by the base rating.
        /// </summary>
        /// <returns></returns>
        public override WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge GetRate()
        {
            if (string.Compare(this.SpecialServiceInfo.SpecialServiceName, OversizeCode, true) == 0)
            {
                return aWt.SddRoute.GetOversizeRate(this.PackageRate.Zone.ZoneNumber, this.PackageRate.ShipDate);
            }
            return base.GetRate();
        }


        protected override decimal CalculateAssetProtectionInsured()
        {
            // The amount is read through GetDecimal. An amount of 100 or less, including zero,
            // returns 0.
            decimal weight = this.GetDecimal(this.SpecialServiceInfo.Amount);
            if (weight <= 100)
                return 0;
            decimal staticWeight = 100;
            decimal blockSize = 100;

            // Example: 250 gives Ceiling(150 / 100) = 2 blocks and returns 200, while 101 gives 1
            // block and returns 100.
            decimal weightBlocks = Math.Ceiling((weight - staticWeight) / blockSize);
            decimal oversizeCost = weightBlocks * blockSize;

            return oversizeCost;
        }
    }
}
