namespace Zd
{
    using Bx;
    using WeltaZo.Core;
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.DataObjects.Rating;
    using WeltaZo.Integration.DataObjects.Shipping;
    using WeltaZo.Integration.Exceptions;
    using WeltaZo.Integration.Resources;
    using WeltaZo.Integration.Utilities;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    /// <summary>
    /// Decides whether a multi-package shipment can be rated as one package or by hundredweight,
    /// and writes the outcome into the consolidation result.
    /// </summary>
    internal class LowestCostService
    {
        protected WeltaZo.Core.Shipment currentShipment;

        public LowestCostService(WeltaZo.Core.Shipment shipment)
        {
            if (shipment == null)
                throw new ArgumentNullException("Shipment");
            currentShipment = shipment;
        }

        /// <summary>
        /// Every early exit sets id = false, except the hundredweight path, which leaves the result
        /// untouched when it declines.
        /// </summary>
        public virtual void Consolidate(at.mT results, at.hK consolidationResult)
        {
            if (currentShipment.ShipmentInfo.Packages == null
                || currentShipment.ShipmentInfo.Packages.Length == 0)
            {
                consolidationResult.id = false;
                return;
            }

            aen backupConfig =
                new aen(results.hH.SiteName, results.mM.SiteServiceCode);
            // When the configuration flag ky is set and there is more than one label, only
            // single-package rating is tried. The hundredweight checks below are skipped entirely.
            if (backupConfig.ky
                && currentShipment.ShipmentInfo.PackageCountForLabels > 1)
            {
                if (CanRateAsSinglePackage)
                {
                    RateAsSinglePackage(results, consolidationResult);
                    return;
                }

                consolidationResult.id = false;
                return;
            }

            App.Shipping.Support.ShipmentReferenceLookup specialServices = new App.Shipping.Support.ShipmentReferenceLookup(currentShipment.ShipmentInfo);
            if (specialServices.aS("Hundredweight SinglePiece Rating")
                || specialServices.aS("Hundredweight MultiPiece Rating"))
            {
                consolidationResult.id = false;
                return;
            }

            if (specialServices.aS("Hazardous Materials")
                || specialServices.aS("Dry Ice"))
            {
                consolidationResult.id = false;
                return;
            }

            // Any special service whose name contains "Returns" blocks consolidation. The match is
            // ordinal and case-sensitive.
            if (specialServices.Exists(x => x.ay.IndexOf("Returns") > -1))
            {
                consolidationResult.id = false;
                return;
            }

            if (results.ni.ShippingService.ServiceType == "LTR")
            {
                consolidationResult.id = false;
                return;
            }

            if (results.ni.ShippingService.CarrierServiceCode == "UPSGFP")
            {
                consolidationResult.id = false;
                return;
            }

            this.ApplyHundredweightRate(results, consolidationResult);
        }

        /// <summary>
        /// Rates the total shipment weight as one package with zero dimensions.
        /// ActualWeightCalculator keeps dimensional weight out of the result.
        /// </summary>
        protected void RateAsSinglePackage(at.mT results, at.hK consolidationResult)
        {
            try
            {
                // Uses the ship date of the last package that is Full or Partial. If there is
                // none, Last throws and the catch marks the result as not consolidated.
                DateTime shipDate = currentShipment.ShipmentInfo.Packages
                    .Where(x => x.Status == PackageStatus.Full || x.Status == PackageStatus.Partial)
                    .Last()
                    .ShipResult
                    .ShipDateTime
                    .Date;

                PackageRate rate = new abm(
                        results.hH.SiteName,
                        results.mM.SiteServiceCode, "DALSALOR",
                        currentShipment.ShipmentInfo.SiteAccount.SiteAccountName, currentShipment.ShipmentInfo.SiteAccount.SiteAccountNumber,
                        currentShipment.ShipmentInfo.ShipToAddress.AddressLine1, currentShipment.ShipmentInfo.ShipToAddress.City,
                        currentShipment.ShipmentInfo.ShipToAddress.State, currentShipment.ShipmentInfo.ShipToAddress.PostalCode,
                        currentShipment.ShipmentInfo.ShipToAddress.CountryName, "United States", CountryIsoType.US,
                        results.ni.TotalShipWeight,
                        0, 0, 0,
                        shipDate,
                        new ActualWeightCalculator(),
                        decimal.Zero, false, false)
                        .Og();

                consolidationResult.id = true;
                consolidationResult.ia = true;
                consolidationResult.@is = rate.PubRate;
                consolidationResult.iv = rate.NegRate;
                consolidationResult.ig = results.ni.ShippingService;
            }
            catch
            {
                consolidationResult.id = false;
                consolidationResult.ia = false;
            }
        }

        /// <summary>
        /// Each check returns without touching the result, so the caller's defaults stand. The tier
        /// must be non-zero, and the weight must meet both the global and the account-specific
        /// minimum.
        /// </summary>
        protected void ApplyHundredweightRate(at.mT results, at.hK consolidationResult)
        {
            if (results.ni.TotalShipWeight < aen.dyl.dyw)
            {
                return;
            }

            aAN.aDo cwtsList = aAN.aCR.aCS(currentShipment.SiteName);
            if (cwtsList.Count == 0)
            {
                return;
            }

            var servicesMap = cwtsList.aDq(results.ni.ShippingService.SiteServiceCode);
            if (servicesMap == null)
            {
                return;
            }

            int tier = App.Shipping.Support.ShipmentHelpers.fr(adZ.eU(DalsalorProperties, "cwtTier"));
            if (!adZ.aea(DalsalorProperties, "cwtEnabled") || tier == 0)
            {
                return;
            }

            if (!this.IsCwtConsolidationEnabled)
            {
                return;
            }

            LN.LV passed =
                new LN.LV(currentShipment.ShipmentInfo.SiteAccount.SiteName, servicesMap.aDd, currentShipment.ShipmentInfo.SiteAccount.SiteAccountNumber);
            if (results.ni.TotalShipWeight < passed.Ml)
            {
                return;
            }

            var cwt = cwtsList.aDr(servicesMap);

            if (cwt == null)
            {
                return;
            }
            // The shipment date comes from the first package even when that package is not Full or
            // Partial, while only Full or Partial packages are rated.
            try
            {
                bool isPoundRate = this.IsPoundRate(cwt, results.ni.TotalShipWeight);
                PackageRate cwtRate =
                    new NE.Pb(
                        currentShipment.ShipmentInfo.ShipmentIdentifier.SiteName,
                        cwt.cg, "DALSALOR",
                        currentShipment.ShipmentInfo.SiteAccount.SiteAccountName, currentShipment.ShipmentInfo.SiteAccount.SiteAccountNumber,
                        currentShipment.ShipmentInfo.Packages[0].ShipDateTime.Date,
                        this.ToAddressInfo(currentShipment.ShipmentInfo.ShipToAddress), this.ToPackageInfos(currentShipment.ShipmentInfo.Packages),
                        null,
                        isPoundRate, tier)
                        .Og();
                if (cwtRate == null)
                {
                    return;
                }

                consolidationResult.id = true;
                // The rate is replaced only in the rate-and-service mode. In the rate-only mode,
                // id and the service are set but the package rates are kept.
                if (DalsalorProperties.CwtConsolidationMode == CwtConsolidationMode.ConsolidatesRateAndServiceBasedOnCwt)
                {
                    consolidationResult.ia = true;
                    consolidationResult.@is = cwtRate.PubRate;
                    consolidationResult.iv = cwtRate.NegRate;
                }
                consolidationResult.ig = cwt.aDm;
            }
            catch (RatingException)
            {
            }
        }

        protected bool IsCwtConsolidationEnabled
        {
            get
            {
                return DalsalorProperties.CwtConsolidationMode == CwtConsolidationMode.ConsolidatesRateBasedOnCwt
                         || DalsalorProperties.CwtConsolidationMode == CwtConsolidationMode.ConsolidatesRateAndServiceBasedOnCwt;
            }
        }

        protected virtual DalsalorAccountProperties DalsalorProperties
        {
            get
            {
                Account account =
                    at.dD
                    .dK
                    .eA(currentShipment.SiteName)
                    .GetAccount(currentShipment.ShipmentInfo.SiteAccount);
                // When the account has no stored properties, the fallback from aAN.YS.aAY is used
                // instead of returning null.
                if (account.AccountProperties == null || account.AccountProperties.Item == null)
                {
                    return aAN.YS.aAY(account);
                }

                return account.AccountProperties.Item as DalsalorAccountProperties;
            }
        }

        /// <summary>
        /// Pound rating applies only to ground codes starting "UPSG" (case-insensitive) under 500
        /// lb, for example 499.9 but not 500.
        /// </summary>
        protected bool IsPoundRate(aAN.aDc cwt, decimal totalWeight)
        {
            return cwt.aDi.StartsWith("UPSG", StringComparison.InvariantCultureIgnoreCase)
                && totalWeight < 500;
        }

        protected AddressInfo ToAddressInfo(Address address)
        {
            return
                new AddressInfo
                {
                    City = address.City,
                    State = address.State,
                    Zip = address.PostalCode,
                    Country = address.CountryName,
                    CountryIsoType = CountryIsoType.US
                };
        }

        /// <summary>
        /// Filters lazily, so the packages are read when the rater enumerates them. It reads
        /// ShipResult, which must be set for Full and Partial packages.
        /// </summary>
        protected IEnumerable<PackageInfo> ToPackageInfos(IEnumerable<Package> packages)
        {
            return
                packages
                .Where(x => x.Status == PackageStatus.Partial || x.Status == PackageStatus.Full)
                .Select(x =>
                        new PackageInfo
                        {
                            ActualWeight = x.ShipResult.ShipWeight,
                            DimHeight = x.Height,
                            DimLength = x.Length,
                            DimWidth = x.Width,
                            FreightClass = x.FreightClass
                        });
        }

        protected bool CanRateAsSinglePackage
        {
            get
            {
                if (IsDalsalorCertified)
                {
                    return true;
                }

                return false;
            }
        }

        protected bool IsDalsalorCertified
        {
            get
            {
                return WeltaZoConfig.GetCertificationInfo()
                        .FirstOrDefault(c => c.Abbreviation.Equals("DALSALOR", StringComparison.CurrentCultureIgnoreCase))
                   != null;
            }
        }
    }
}
