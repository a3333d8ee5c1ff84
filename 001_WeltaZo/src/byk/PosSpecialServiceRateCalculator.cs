using System;
using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Exceptions;

namespace byk
{
    internal class PosSpecialServiceRateCalculator : WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceWorker
    {
        public PosSpecialServiceRateCalculator(ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, PackageRate rate, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList) : base(serviceInfo, specialServiceInfo, rate, specialServiceInfoList) { }

        /// <summary>
        /// Returns the base result, or a result filled by the SpecialRateCalculator handler when that handler
        /// applies.
        /// </summary>
        public override WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge GetRate()
        {
            WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge result = new WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge(SpecialServiceInfo.SpecialServiceName);
            
            // From this ship date on, Registered mail without Insurance goes straight to the base
            // calculation and never reaches the SpecialRateCalculator handler.
            if (PackageRate.ShipDate >= DateTime.Parse("1/22/2012"))
            {
                if (SpecialServiceInfo.SpecialServiceName.Equals("Registered", StringComparison.InvariantCultureIgnoreCase) || SpecialServiceInfo.SpecialServiceName.Equals("Registered Mail", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Detect the insurance service. If absent use the base calculation.
                    if (!SpecialServiceInfoList.Exists(x => x.SpecialServiceName.Equals("Insurance", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        return base.GetRate();
                    }
                }
            }

            // Now fallback to default.
            var hfHandler = new SpecialRateCalculator(base.ServiceInfo, base.SpecialServiceInfo, base.PackageRate, base.SpecialServiceInfoList);
            // The SpecialRateCalculator result is used only when CalculateRate is set. Otherwise the base calculation runs.
            if (hfHandler.CalculateRate)
            {
                hfHandler.ApplyRate(result);
                return result;
            }

            return base.GetRate();
        }
    }
}
