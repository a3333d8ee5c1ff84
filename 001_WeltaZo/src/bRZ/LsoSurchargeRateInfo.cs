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
    internal class LsoSurchargeRateInfo : WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceWorker
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="serviceInfo">Service info.</param>
        /// <param name="specialServiceInfo">Special service info.</param>
        /// <param name="rate">The rate.</param>
        /// <param name="specialServiceInfoList">Special services in the shipment.</param>
        public LsoSurchargeRateInfo(ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, PackageRate rate, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList)
            : base(serviceInfo, specialServiceInfo, rate, specialServiceInfoList)
        {
        }


        /// <summary>
        /// Gets the amount above the first 100, rounded up to whole hundreds.
        /// </summary>
        /// <returns>The amount.</returns>
        protected override decimal CalculateAssetProtectionInsured()
        {
            // For example, 100 gives 0; 150 gives ceiling(0.5) * 100 = 100; 250.01 gives 200.
            decimal rate = this.GetDecimal(SpecialServiceInfo.Amount);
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
        public override WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge GetRate()
        {
            //  Set return amts to zero
            if (ShouldDropSurcharges())
            {
                // The result keeps the surcharge name but has zero published and negotiated
                // amounts, so the entry still appears in the rate.
                return new WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge(SpecialServiceInfo.SpecialServiceName) { PublicCharge = decimal.Zero, NegotiatedCharge = decimal.Zero };
            }

            // The extended amounts are added into PackageRate itself before base.Og runs. This means the
            // shared rate object is changed, not a copy.
            if (SpecialServiceInfo.SpecialServiceName.Equals(LsoSpecialServiceInfo.LsoSurcharges.FUEL_SURCHARGE) && SpecialServiceInfoList != null)
            {
                foreach (WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge extSurcharge in GetExtendedSurcharges())
                {
                    if (extSurcharge != null)
                    {
                        PackageRate.PubRate += extSurcharge.PublicCharge;
                        PackageRate.NegRate += extSurcharge.NegotiatedCharge;
                    }
                }
            }

            return base.GetRate();
        }


        /// <summary>
        /// Determines the extended surcharges that should be applied to the fuel surcharge.
        /// </summary>
        /// <returns>Extended surcharges.</returns>
        protected IEnumerable<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge> GetExtendedSurcharges()
        {
            List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge> surcharges = new List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge>();
            LsoSpecialServiceInfo lsoSpecialService = new LsoSpecialServiceInfo(ServiceInfo.SiteName, ServiceInfo.RequestedService);
            foreach (WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialService in SpecialServiceInfoList)
            {
                if (lsoSpecialService.IsSpecialServiceTypeSupported(specialService.SpecialServiceName))
                {
                    // Each extended surcharge is rated with the same service, rate and list. Fuel
                    // is not in the supported-names list, so this does not loop back into fuel.
                    WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge surcharge = new LsoSurchargeRateInfo(ServiceInfo, specialService, PackageRate, SpecialServiceInfoList).GetRate();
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
            if (ServiceInfo.RequestedService == "LSOP")
            {
                return true;
            }
            // Prepaid lso accounts?
            if (ServiceInfo.AccountIdentifier != null && !String.IsNullOrEmpty(ServiceInfo.AccountIdentifier.SiteAccountNumber))
            {
                Account account = at.dD.dK.eA(ServiceInfo.SiteName).GetAccount(ServiceInfo.RequestedService, ServiceInfo.AccountIdentifier);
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
