using System;
using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Exceptions;

namespace byk
{
    internal class PosSpecialServiceRateCalculator : NE.RA
    {
        public PosSpecialServiceRateCalculator(ServiceInfo serviceInfo, NE.Se specialServiceInfo, PackageRate rate, List<NE.Se> specialServiceInfoList) : base(serviceInfo, specialServiceInfo, rate, specialServiceInfoList) { }

        /// <summary>
        /// Returns the base result, or a result filled by the bIa handler when that handler
        /// applies.
        /// </summary>
        public override NE.RV Og()
        {
            NE.RV result = new NE.RV(RC.lk);
            
            // From this ship date on, Registered mail without Insurance goes straight to the base
            // calculation and never reaches the bIa handler.
            if (RF.ShipDate >= DateTime.Parse("1/22/2012"))
            {
                if (RC.lk.Equals("Registered", StringComparison.InvariantCultureIgnoreCase) || RC.lk.Equals("Registered Mail", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Detect the insurance service. If absent use the base calculation.
                    if (!RD.Exists(x => x.lk.Equals("Insurance", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        return base.Og();
                    }
                }
            }

            // Now fallback to default.
            var hfHandler = new bIa(base.RB, base.RC, base.RF, base.RD);
            // The bIa result is used only when bIe is set. Otherwise the base calculation runs.
            if (hfHandler.bIe)
            {
                hfHandler.bIf(result);
                return result;
            }

            return base.Og();
        }
    }
}
