using System;
using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using NE;
using OpsDb = WeltaZo.Integration.Resources.DataSources;

namespace bRZ
{
    /// <summary>
    /// Surcharge rating for LSO. Prepaid accounts zero the surcharges out, and the fuel surcharge
    /// absorbs the extended surcharges.
    /// </summary>
    internal class LsoSurchargeRateInfo : RA
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="serviceInfo">Service info.</param>
        /// <param name="specialServiceInfo">Special service info.</param>
        /// <param name="rate">The rate.</param>
        /// <param name="specialServiceInfoList">Special services in the shipment.</param>
        public LsoSurchargeRateInfo(ServiceInfo serviceInfo, Se specialServiceInfo, PackageRate rate, List<Se> specialServiceInfoList)
            : base(serviceInfo, specialServiceInfo, rate, specialServiceInfoList)
        {
        }


        /// <summary>
        /// Gets the amount above the first 100, rounded up to whole hundreds.
        /// </summary>
        /// <returns>The amount.</returns>
        protected override decimal RM()
        {
            // For example, 100 gives 0; 150 gives ceiling(0.5) * 100 = 100; 250.01 gives 200.
            decimal rate = eU(RC.aC);
            if (rate <= 100)
            {   // Nothing until the amount passes 100
                return decimal.Zero;
            }
            return decimal.Ceiling(((rate - 100) / 100)) * 100;
        }

        /// <summary>
        /// Gets the surcharge rate; the fuel surcharge also carries the extended surcharges.
        /// </summary>
        /// <returns>The surcharge rate.</returns>
        public override NE.RV Og()
        {
            //  Set return amts to zero
            if (ShouldDropSurcharges())
            {
                // The result keeps the surcharge name but has zero published and negotiated
                // amounts, so the entry still appears in the rate.
                return new NE.RV(RC.lk) { Sa = decimal.Zero, Sd = decimal.Zero };
            }

            // The extended amounts are added into RF itself before base.Og runs. This means the
            // shared rate object is changed, not a copy.
            if (RC.lk.Equals(LsoSpecialServiceInfo.LsoSurcharges.FUEL_SURCHARGE) && RD != null)
            {
                foreach (NE.RV extSurcharge in GetExtendedSurcharges())
                {
                    if (extSurcharge != null)
                    {
                        RF.PubRate += extSurcharge.Sa;
                        RF.NegRate += extSurcharge.Sd;
                    }
                }
            }

            return base.Og();
        }


        /// <summary>
        /// Determines the extended surcharges that should be applied to the fuel surcharge.
        /// </summary>
        /// <returns>Extended surcharges.</returns>
        protected IEnumerable<NE.RV> GetExtendedSurcharges()
        {
            List<NE.RV> surcharges = new List<NE.RV>();
            LsoSpecialServiceInfo lsoSpecialService = new LsoSpecialServiceInfo(RB.SiteName, RB.RequestedService);
            foreach (NE.Se specialService in RD)
            {
                if (lsoSpecialService.IsSpecialServiceTypeSupported(specialService.lk))
                {
                    // Each extended surcharge is rated with the same service, rate and list. Fuel
                    // is not in the supported-names list, so this does not loop back into fuel.
                    NE.RV surcharge = new LsoSurchargeRateInfo(RB, specialService, RF, RD).Og();
                    if (surcharge != null)
                    {
                        surcharges.Add(surcharge);
                    }
                }
            }
            return surcharges;
        }


        /// <summary>
        /// Returns whether the fuel surchare (and later the accessorials) should be dropped due to LSOP
        /// </summary>
        /// <returns>Whether the fuel surchare (and later the accessorials) should be dropped.</returns>
        protected virtual bool ShouldDropSurcharges()
        {
            //  LSO Prepaid?
            if (RB.RequestedService == "LSOP")
            {
                return true;
            }
            // Prepaid lso accounts?
            if (RB.AccountIdentifier != null && !String.IsNullOrEmpty(RB.AccountIdentifier.SiteAccountNumber))
            {
                Account account = at.dD.dK.eA(RB.SiteName).mh(RB.RequestedService, RB.AccountIdentifier);
                if (account != null)
                {
                    // A non-LSO properties item gives null here, so the surcharges are kept.
                    LsoAccountProperties lsoProps = account.AccountProperties.Item as LsoAccountProperties;
                    if (lsoProps != null)
                    {
                        return lsoProps.LsoMode == LsoMode.Prepaid;
                    }
                }
            }
            return false;
        }
    }
}
