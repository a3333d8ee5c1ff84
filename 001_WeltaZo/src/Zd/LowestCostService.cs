namespace Zd
{
    using Bx;
    using WeltaZo.Core;
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.DataObjects.Rating;
    using WeltaZo.Integration.DataObjects.Shipping;
    using WeltaZo.Integration.Exceptions;
    using WeltaZo.Integration.Resources;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
    using WeltaZo.Integration.Utilities;
#endif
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
        public virtual void Consolidate(WeltaZo.Integration.ShipmentAuditData results, at.ConsolidationResult consolidationResult)
        {
            if (currentShipment.ShipmentInfo.Packages == null
                || currentShipment.ShipmentInfo.Packages.Length == 0)
            {
                consolidationResult.IsConsolidated = false;
                return;
            }

            WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode backupConfig =
                new WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode(results.ShipmentIdentifier.SiteName, results.SiteService.SiteServiceCode);
            // For an international service and there is more than one label, only
            // single-package rating is tried. The hundredweight checks below are skipped entirely.
            if (backupConfig.IsInternational
                && currentShipment.ShipmentInfo.PackageCountForLabels > 1)
            {
                if (CanRateAsSinglePackage)
                {
                    RateAsSinglePackage(results, consolidationResult);
                    return;
                }

                consolidationResult.IsConsolidated = false;
                return;
            }

            App.Shipping.Support.ShipmentReferenceLookup specialServices = new App.Shipping.Support.ShipmentReferenceLookup(currentShipment.ShipmentInfo);
            if (specialServices.ContainsName("Hundredweight SinglePiece Rating")
                || specialServices.ContainsName("Hundredweight MultiPiece Rating"))
            {
                consolidationResult.IsConsolidated = false;
                return;
            }

            if (specialServices.ContainsName("Hazardous Materials")
                || specialServices.ContainsName("Dry Ice"))
            {
                consolidationResult.IsConsolidated = false;
                return;
            }

            // Any special service whose name contains "Returns" blocks consolidation. The match is
            // ordinal and case-sensitive.
            if (specialServices.Exists(x => x.ServiceName.IndexOf("Returns") > -1))
            {
                consolidationResult.IsConsolidated = false;
                return;
            }

            if (results.ShipResult.ShippingService.ServiceType == "LTR")
            {
                consolidationResult.IsConsolidated = false;
                return;
            }

            if (results.ShipResult.ShippingService.CarrierServiceCode == "UPSGFP")
            {
                consolidationResult.IsConsolidated = false;
                return;
            }

            this.ApplyHundredweightRate(results, consolidationResult);
        }

        /// <summary>
        /// Rates the total shipment weight as one package with zero dimensions.
        /// ActualWeightCalculator keeps dimensional weight out of the result.
        /// </summary>
        protected void RateAsSinglePackage(WeltaZo.Integration.ShipmentAuditData results, at.ConsolidationResult consolidationResult)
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

                PackageRate rate = new DalsalorPackageRaterDom(
                        results.ShipmentIdentifier.SiteName,
                        results.SiteService.SiteServiceCode, "DALSALOR",
                        currentShipment.ShipmentInfo.SiteAccount.SiteAccountName, currentShipment.ShipmentInfo.SiteAccount.SiteAccountNumber,
                        currentShipment.ShipmentInfo.ShipToAddress.AddressLine1, currentShipment.ShipmentInfo.ShipToAddress.City,
                        currentShipment.ShipmentInfo.ShipToAddress.State, currentShipment.ShipmentInfo.ShipToAddress.PostalCode,
                        currentShipment.ShipmentInfo.ShipToAddress.CountryName, "United States", CountryIsoType.US,
                        results.ShipResult.TotalShipWeight,
                        0, 0, 0,
                        shipDate,
                        new ActualWeightCalculator(),
                        decimal.Zero, false, false)
                        .GetRate();

                consolidationResult.IsConsolidated = true;
                consolidationResult.IsSuccessful = true;
                consolidationResult.ShipPubRate = rate.PubRate;
                consolidationResult.ShipNegRate = rate.NegRate;
                consolidationResult.SiteService = results.ShipResult.ShippingService;
            }
            catch
            {
                consolidationResult.IsConsolidated = false;
                consolidationResult.IsSuccessful = false;
            }
        }

        /// <summary>
        /// Each check returns without touching the result, so the caller's defaults stand. The tier
        /// must be non-zero, and the weight must meet both the global and the account-specific
        /// minimum.
        /// </summary>
        protected void ApplyHundredweightRate(WeltaZo.Integration.ShipmentAuditData results, at.ConsolidationResult consolidationResult)
        {
            if (results.ShipResult.TotalShipWeight < WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode.PackageSpecifications.MaxDalsalorReturnToStoreWeight)
            {
                return;
            }

            WeltaZo.Carriers.Dalsalor.Gateways.DalsalorServiceOptions cwtsList = WeltaZo.Carriers.Dalsalor.Gateways.DalsalorQueryRepository.SelectDalsalorOptions(currentShipment.SiteName);
            if (cwtsList.Count == 0)
            {
                return;
            }

            var servicesMap = cwtsList.FindByServiceCode(results.ShipResult.ShippingService.SiteServiceCode);
            if (servicesMap == null)
            {
                return;
            }

            int tier = App.Shipping.Support.ShipmentHelpers.fr(ase.AseIntegrationUtilities.GetProperty(DalsalorProperties, "cwtTier"));
            if (!ase.AseIntegrationUtilities.ValidateYesNoProperty(DalsalorProperties, "cwtEnabled") || tier == 0)
            {
                return;
            }

            if (!this.IsCwtConsolidationEnabled)
            {
                return;
            }

            LN.ServiceConfiguration passed =
                new LN.ServiceConfiguration(currentShipment.ShipmentInfo.SiteAccount.SiteName, servicesMap.CwtServiceCode, currentShipment.ShipmentInfo.SiteAccount.SiteAccountNumber);
            if (results.ShipResult.TotalShipWeight < passed.CwtMinShipmentWeight)
            {
                return;
            }

            var cwt = cwtsList.FindCwtOption(servicesMap);

            if (cwt == null)
            {
                return;
            }
            // The shipment date comes from the first package even when that package is not Full or
            // Partial, while only Full or Partial packages are rated.
            try
            {
                bool isPoundRate = this.IsPoundRate(cwt, results.ShipResult.TotalShipWeight);
                PackageRate cwtRate =
                    new NE.CwtPriceDeficitWrapper(
                        currentShipment.ShipmentInfo.ShipmentIdentifier.SiteName,
                        cwt.SiteServiceCode, "DALSALOR",
                        currentShipment.ShipmentInfo.SiteAccount.SiteAccountName, currentShipment.ShipmentInfo.SiteAccount.SiteAccountNumber,
                        currentShipment.ShipmentInfo.Packages[0].ShipDateTime.Date,
                        this.ToAddressInfo(currentShipment.ShipmentInfo.ShipToAddress), this.ToPackageInfos(currentShipment.ShipmentInfo.Packages),
                        null,
                        isPoundRate, tier)
                        .GetRate();
                if (cwtRate == null)
                {
                    return;
                }

                consolidationResult.IsConsolidated = true;
                // The rate is replaced only in the rate-and-service mode. In the rate-only mode,
                // id and the service are set but the package rates are kept.
                if (DalsalorProperties.CwtConsolidationMode == CwtConsolidationMode.ConsolidatesRateAndServiceBasedOnCwt)
                {
                    consolidationResult.IsSuccessful = true;
                    consolidationResult.ShipPubRate = cwtRate.PubRate;
                    consolidationResult.ShipNegRate = cwtRate.NegRate;
                }
                consolidationResult.SiteService = cwt.SiteService;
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
                // When the account has no stored properties, the stored DALSALOR account data is used
                // instead of returning null.
                if (account.AccountProperties == null || account.AccountProperties.Item == null)
                {
                    return DalsalorAccounts.DalsalorAccountRepository.GetDalsalorAccountProperties(account);
                }

                return account.AccountProperties.Item as DalsalorAccountProperties;
            }
        }

        /// <summary>
        /// Pound rating applies only to ground codes starting "UPSG" (case-insensitive) under 500
        /// lb, for example 499.9 but not 500.
        /// </summary>
        protected bool IsPoundRate(WeltaZo.Carriers.Dalsalor.Gateways.DalsalorServiceOption cwt, decimal totalWeight)
        {
            return cwt.CarrierServiceCode.StartsWith("UPSG", StringComparison.InvariantCultureIgnoreCase)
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
