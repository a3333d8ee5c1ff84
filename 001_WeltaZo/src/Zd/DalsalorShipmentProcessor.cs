/*
 * Applies DALSALOR rules on top of the ShippingBindingDalsalorInformation base for one shipment.
 * GetMandatorySpecialServices offers rate-code accessorials not yet on the shipment. DoRating
 * prices a special service only after adding the other processable charges to the rate.
 * SetTotalRateAccessorialAmounts may move package surcharges to shipment level before the base
 * totals them. SetConsolidatingFeesAccessorialAmount consolidates, moves area and residential
 * surcharges off shipped packages and prices consolidation fees. It then rejects the result when
 * the cost is higher or the account mode does not use consolidated rates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Si = WeltaZo.Integration.DataObjects.Management;
using sW = WeltaZo.Integration.DataObjects.Shipping;
using Sj = WeltaZo.Integration.DataObjects.Rating;
using vE = WeltaZo.Core;

namespace Zd
{
    /// <summary>
    /// DALSALOR-specific shipment rules: which optional services can still be added, how they are
    /// priced, and how surcharges move when packages are consolidated.
    /// </summary>
    internal class DalsalorShipmentProcessor : at.ShippingBindingDalsalorInformation
    {
        public DalsalorShipmentProcessor(WeltaZo.Core.Shipment shipment)
            : base(shipment)
        {
        }

        protected override List<WeltaZo.Integration.DataObjects.Shipping.SpecialService> GetMandatorySpecialServices()
        {
            // Only accessorials whose names are not already on the shipment are returned. Entries
            // in the rate-code list are checked against the shipment, not against each other, so a
            // repeated name would be added twice.
            List<sW.SpecialService> specialServices = new List<sW.SpecialService>();

            // The rate code is built from the shipment's site and its carrier service code.
            WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode dataLayer = new WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode(Shipment.SiteName, GetCarrierServiceCode(Shipment));
            IEnumerable<sW.SpecialService> dalsalorSpecialServices = dataLayer.GetAccessorialsToSend(Shipment);
            foreach (sW.SpecialService dalsalorSpecialService in dalsalorSpecialServices)
            {
                if (!Shipment.HasShipmentSpecialService(dalsalorSpecialService.SpecialServiceName))
                {
                    specialServices.Add(dalsalorSpecialService);
                }
            }
            return specialServices;
        }
        protected override WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge DoRating(WeltaZo.Integration.DataObjects.Rating.ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, Sj.PackageRate rate, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList)
        {
            DalsalorRateFactory response = new DalsalorRateFactory();
            // _rate is whatever ShipmentHelpers.fK returns for rate; the loop below adds its
            // charges to _rate, not to rate.
            Sj.PackageRate _rate = App.Shipping.Support.ShipmentHelpers.fK(rate);
            WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode _dataLayer = new WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode(serviceInfo.SiteName, serviceInfo.RequestedService);
            // Each processable service in the list is rated against the running _rate, and its
            // public and negotiated charges are then added. Later calculators and the final one
            // therefore see the earlier charges. For example, a public rate of 20 with listed
            // charges of 3 and 2 reaches the final calculator as 25.
            foreach (WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo info in specialServiceInfoList)
            {
                if (_dataLayer.CanAccessorialBeProcessedByDalsalorAht(info.SpecialServiceName))
                {
                    WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge tmpResponse = response.CreateSpecialServiceRateCalculator(serviceInfo, info, _rate, specialServiceInfoList).GetRate();

                    _rate.PubRate += tmpResponse.PublicCharge;
                    _rate.NegRate += tmpResponse.NegotiatedCharge;
                }
            }
            // Only the requested service's charge is returned; the charges accumulated in _rate
            // are not returned.
            return response.CreateSpecialServiceRateCalculator(serviceInfo, specialServiceInfo, _rate, specialServiceInfoList).GetRate();
        }
        protected override void SetTotalRateAccessorialAmounts(WeltaZo.Integration.ShipmentAuditData shipmentResults, sW.ShipShipmentBehavior behavor)
        {
            // Requires a single enabled certification entry and an international ship-to country;
            // otherwise nothing moves and only the base runs.
            if (IsDalsalorCertificationEnabled() && IsInternationalCountry(Shipment.ShipmentInfo.ShipToAddress.CountryName))
            {
                if (Shipment.HasPackageSpecialService("Additional Handling"))
                {
                    // Additional Handling moves to shipment level only when a return-label or
                    // returns-plus service is also on a package.
                    if (Shipment.HasPackageSpecialService("Returns Electronic Return Label") ||
                        Shipment.HasPackageSpecialService("Returns Print Return Label") ||
                        Shipment.HasPackageSpecialService("Returns Print and Mail Return Label") ||
                        Shipment.HasPackageSpecialService("Returns Plus Call Tag Service") ||
                        Shipment.HasPackageSpecialService("Returns Plus 3 Service"))
                    {
                        // The definition is looked up by name from the rate code for this site and
                        // service; if that lookup gives null, nothing moves.
                        sW.SpecialService specialService = new WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode(Shipment.SiteName, GetCarrierServiceCode(Shipment)).GetSpecialServiceByName("Additional Handling");
                        if (specialService != null)
                        {
                            Shipment.MoveSpecialServiceToShipment(specialService);
                        }
                    }
                }

                if (Shipment.HasPackageSpecialService("Large Package Surcharge"))
                {
                    // Unlike the check above, this matches ShipmentReferenceLookup entries whose
                    // service name starts with Returns or Import Control.
                    bool found = new App.Shipping.Support.ShipmentReferenceLookup(Shipment.ShipmentInfo).Any(x => x.Service.SpecialServiceName.StartsWith("Returns") || x.Service.SpecialServiceName.StartsWith("Import Control"));
                    if (found)
                    {
                        sW.SpecialService specialService = new WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode(Shipment.SiteName, GetCarrierServiceCode(Shipment)).GetSpecialServiceByName("Large Package Surcharge");
                        if (specialService != null)
                        {
                            Shipment.MoveSpecialServiceToShipment(specialService);
                        }
                    }
                }
            }

            // Always runs, after any moves above.
            base.SetTotalRateAccessorialAmounts(shipmentResults, behavor);
        }
        protected virtual bool IsInternationalCountry(string countryName)
        {
            // US-jurisdiction names and countries that cannot be resolved count as not
            // international. Among resolved countries, the US, Canada, Puerto Rico and the US
            // Virgin Islands are treated as domestic, and all others as international.
            if (RatingLookups.CountryLookup.IsUsJurisdiction(countryName))
                return false;
            Sj.Country country = RatingLookups.CountryLookup.ResolveCountry(countryName);
            if (country != null)
            {
                if (country.IsoAlpha2 == "US")
                    return false;
                if (country.IsoAlpha2 == "CA")
                    return false;
                if (country.IsoAlpha2 == "PR")
                    return false;
                if (country.IsoAlpha2 == "VI")
                    return false;

                return true;
            }

            return false;
        }
        protected override void SetConsolidatingFeesAccessorialAmount(WeltaZo.Integration.ShipmentAuditData shipmentResults, at.ConsolidationResult consolidationResult)
        {
            ///////////////////////////////////////////////////
            // DALSALOR is returning verification prices for
            // "failed verification" packages.This causes
            // erroneous consolidation pricing.Therefore,
            // this feature won't be supported in this release.
            ///////////////////////////////////////////////////
            if (Shipment.ShipmentInfo.Packages.Count(x => x.Status == sW.PackageStatus.FailedVerification) > 0)
            {
                // Returns before any consolidation is attempted, so consolidationResult stays as
                // it was passed in.
                return;
            }
            // Everything below depends on what Consolidate leaves in consolidationResult; when it
            // is not consolidated, the method ends here.
            new LowestCostService(Shipment).Consolidate(shipmentResults, consolidationResult);
            if (consolidationResult.IsConsolidated)
            {
                WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode dataLayer = new WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode(Shipment.SiteName, consolidationResult.SiteService.SiteServiceCode);
                // For an international consolidated service, only the fees on the consolidated
                // rate are set. Package surcharges stay where they are, and neither success flag
                // is changed.
                if (dataLayer.IsInternational)
                {
                    consolidationResult.ConsolidatingFees = DoGetAccessorialCharges(CreateConsolidatedRate(shipmentResults, consolidationResult));
                    return;
                }

                // Captured before any package is changed, and passed back through SetShipmentInfo
                // once the consolidated fees have been priced.
                sW.Shipment shipment = App.Shipping.Support.ShipmentHelpers.fK<sW.Shipment>(Shipment.ShipmentInfo);

                List<WeltaZo.Integration.SpecialServiceCharge> moved = new List<WeltaZo.Integration.SpecialServiceCharge>();
                // Only shipped packages with at least one special service are visited.
                foreach (sW.Package package in Shipment.ShipmentInfo.Packages.Where(x => x.Status == sW.PackageStatus.Shipped && x.SpecialServices != null && x.SpecialServices.Count() > 0))
                {
                    foreach (sW.SpecialService specialService in package.SpecialServices)
                    {
                        // Exact, case-sensitive names select the six area and residential
                        // surcharges. Each charge is recorded, subtracted from the package's
                        // ShipResult totals and zeroed. A null NegCharge is recorded as the
                        // PubCharge, so a public 4.50 with no negotiated amount is recorded and
                        // subtracted as 4.50 on both.
                        if (specialService.SpecialServiceName == "Residential Delivery" ||
                            specialService.SpecialServiceName == "Delivery Area Surcharge" ||
                            specialService.SpecialServiceName == "Extended Area Surcharge" ||
                            specialService.SpecialServiceName == "Delivery Area Surcharge Residential" ||
                            specialService.SpecialServiceName == "Extended Area Surcharge Residential" ||
                            specialService.SpecialServiceName == "Remote Area Surcharge")
                        {
                            WeltaZo.Integration.SpecialServiceCharge item = new WeltaZo.Integration.SpecialServiceCharge(specialService.SpecialServiceName)
                            {
                                PubCharge = specialService.PubCharge,
                                NegCharge = specialService.NegCharge == null ? specialService.PubCharge : specialService.NegCharge.GetValueOrDefault()
                            };
                            moved.Add(item);
                            package.ShipResult.PackageSpecialServicePubRate -= item.PubCharge;
                            package.ShipResult.PackageSpecialServiceNegRate -= item.NegCharge;
                            specialService.PubCharge = 0.0M;
                            specialService.NegCharge = 0.0M;
                        }
                    }
                    package.SpecialServices = WeltaZo.Core.ArrayExtensions.FindAndRemove(package.SpecialServices, x => x.SpecialServiceName.Equals("Residential Delivery", StringComparison.InvariantCultureIgnoreCase));
                    package.SpecialServices = WeltaZo.Core.ArrayExtensions.FindAndRemove(package.SpecialServices, x => x.SpecialServiceName.Equals("Delivery Area Surcharge", StringComparison.InvariantCultureIgnoreCase));
                    package.SpecialServices = WeltaZo.Core.ArrayExtensions.FindAndRemove(package.SpecialServices, x => x.SpecialServiceName.Equals("Extended Area Surcharge", StringComparison.InvariantCultureIgnoreCase));
                    package.SpecialServices = WeltaZo.Core.ArrayExtensions.FindAndRemove(package.SpecialServices, x => x.SpecialServiceName.Equals("Delivery Area Surcharge Residential", StringComparison.InvariantCultureIgnoreCase));
                    package.SpecialServices = WeltaZo.Core.ArrayExtensions.FindAndRemove(package.SpecialServices, x => x.SpecialServiceName.Equals("Extended Area Surcharge Residential", StringComparison.InvariantCultureIgnoreCase));
                    package.SpecialServices = WeltaZo.Core.ArrayExtensions.FindAndRemove(package.SpecialServices, x => x.SpecialServiceName.Equals("Remote Area Surcharge", StringComparison.InvariantCultureIgnoreCase));
                }

                // Each total sums negotiated charges for one surcharge name across all packages; a
                // name whose total is not above zero is not re-added below.
                decimal residential = moved.Where(x => x.SpecialServiceName == "Residential Delivery").Sum(x => x.NegCharge);
                decimal surcharge = moved.Where(x => x.SpecialServiceName == "Delivery Area Surcharge").Sum(x => x.NegCharge);
                decimal extended = moved.Where(x => x.SpecialServiceName == "Extended Area Surcharge").Sum(x => x.NegCharge);
                decimal residentialSurcharge = moved.Where(x => x.SpecialServiceName == "Delivery Area Surcharge Residential").Sum(x => x.NegCharge);
                decimal residentialExtendedSurcharge = moved.Where(x => x.SpecialServiceName == "Extended Area Surcharge Residential").Sum(x => x.NegCharge);
                decimal remote = moved.Where(x => x.SpecialServiceName == "Remote Area Surcharge").Sum(x => x.NegCharge);

                // Each surcharge with a positive total is appended once at shipment level, however
                // many packages it came from. Its definition comes from the consolidated service's
                // rate code.
                if (residential > 0.0M)
                {
                    sW.SpecialService specialService = dataLayer.GetSpecialServiceByName("Residential Delivery");
                    Shipment.ShipmentInfo.SpecialServices = WeltaZo.Core.ArrayExtensions.Append(Shipment.ShipmentInfo.SpecialServices, specialService);
                }
                if (surcharge > 0.0M)
                {
                    sW.SpecialService specialService = dataLayer.GetSpecialServiceByName("Delivery Area Surcharge");
                    Shipment.ShipmentInfo.SpecialServices = WeltaZo.Core.ArrayExtensions.Append(Shipment.ShipmentInfo.SpecialServices, specialService);
                }
                if (extended > 0.0M)
                {
                    sW.SpecialService specialService = dataLayer.GetSpecialServiceByName("Extended Area Surcharge");
                    Shipment.ShipmentInfo.SpecialServices = WeltaZo.Core.ArrayExtensions.Append(Shipment.ShipmentInfo.SpecialServices, specialService);
                }
                if (residentialSurcharge > 0.0M)
                {
                    sW.SpecialService specialService = dataLayer.GetSpecialServiceByName("Delivery Area Surcharge Residential");
                    Shipment.ShipmentInfo.SpecialServices = WeltaZo.Core.ArrayExtensions.Append(Shipment.ShipmentInfo.SpecialServices, specialService);
                }
                if (residentialExtendedSurcharge > 0.0M)
                {
                    sW.SpecialService specialService = dataLayer.GetSpecialServiceByName("Extended Area Surcharge Residential");
                    Shipment.ShipmentInfo.SpecialServices = WeltaZo.Core.ArrayExtensions.Append(Shipment.ShipmentInfo.SpecialServices, specialService);
                }
                if (remote > 0.0M)
                {
                    sW.SpecialService specialService = dataLayer.GetSpecialServiceByName("Remote Area Surcharge");
                    Shipment.ShipmentInfo.SpecialServices = WeltaZo.Core.ArrayExtensions.Append(Shipment.ShipmentInfo.SpecialServices, specialService);
                }

                // The requested service is switched to the consolidated one before the fees are
                // priced on the consolidated rate.
                Shipment.ShipmentInfo.RequestedService.Item = consolidationResult.SiteService;
                consolidationResult.ConsolidatingFees = DoGetAccessorialCharges(CreateConsolidatedRate(shipmentResults, consolidationResult));

                Shipment.SetShipmentInfo(App.Shipping.Support.ShipmentHelpers.fK<sW.Shipment>(shipment));

                // Null or empty fees skip the cost check. Otherwise the check adds three amounts:
                // the consolidated negotiated rate, the fee total, and the package special-service
                // total minus the residential, delivery-area and extended-area sums. That figure
                // is compared with the grand total. For example, 40 + 5 + (12 - 4) = 53 against a
                // grand total of 50 fails and clears both flags.
                if (consolidationResult.ConsolidatingFees != null && consolidationResult.ConsolidatingFees.Count() > 0)
                {
                    decimal consolidatedAllowanceSum = consolidationResult.ConsolidatingFees.Sum(x => x.NegCharge);
                    decimal packageAllowance = shipmentResults.ShipResult.TotalPackageSpecialServiceNegRate - (residential + surcharge + extended);
                    if ((consolidationResult.ShipNegRate + consolidatedAllowanceSum  + packageAllowance) > shipmentResults.ShipResult.GrandTotalNegRate)
                    {
                        consolidationResult.IsSuccessful = false;
                        consolidationResult.IsConsolidated = false;
                        return;
                    }
                }

                // Only the UseConsolidatedRates mode marks success, sets the service again and
                // moves each positive surcharge through MoveSpecialServiceToShipment. Any other
                // mode sets IsSuccessful to false and leaves IsConsolidated as it is.
                if (DalsalorProperties.CwtConsolidationMode == WeltaZo.Integration.DataObjects.Management.CwtConsolidationMode.UseConsolidatedRates)
                {
                    consolidationResult.IsSuccessful = true;
                    Shipment.ShipmentInfo.RequestedService.Item = consolidationResult.SiteService;
                    if (residential > 0.0M)
                    {
                        sW.SpecialService specialService = dataLayer.GetSpecialServiceByName("Residential Delivery");
                        Shipment.MoveSpecialServiceToShipment(specialService);
                    }
                    if (surcharge > 0.0M)
                    {
                        sW.SpecialService specialService = dataLayer.GetSpecialServiceByName("Delivery Area Surcharge");
                        Shipment.MoveSpecialServiceToShipment(specialService);
                    }
                    if (extended > 0.0M)
                    {
                        sW.SpecialService specialService = dataLayer.GetSpecialServiceByName("Extended Area Surcharge");
                        Shipment.MoveSpecialServiceToShipment(specialService);
                    }
                    if (residentialSurcharge > 0.0M)
                    {
                        sW.SpecialService specialService = dataLayer.GetSpecialServiceByName("Delivery Area Surcharge Residential");
                        Shipment.MoveSpecialServiceToShipment(specialService);
                    }
                    if (residentialExtendedSurcharge > 0.0M)
                    {
                        sW.SpecialService specialService = dataLayer.GetSpecialServiceByName("Extended Area Surcharge Residential");
                        Shipment.MoveSpecialServiceToShipment(specialService);
                    }
                    if (remote > 0.0M)
                    {
                        sW.SpecialService specialService = dataLayer.GetSpecialServiceByName("Remote Area Surcharge");
                        Shipment.MoveSpecialServiceToShipment(specialService);
                    }
                }
                else
                {
                    consolidationResult.IsSuccessful = false;
                }
            }
        }
        /// <summary>
        /// Get the DALSALOR Account Properties
        /// </summary>
        protected virtual Si.DalsalorAccountProperties DalsalorProperties
        {
            get
            {
                // The site and account are found from the shipment's site name and site account.
                var site = at.dD.dK.eA(Shipment.SiteName);
                Si.Account account = site.GetAccount(Shipment.ShipmentInfo.SiteAccount);
                // Missing properties fall back to the repository's values for this account.
                // Otherwise the stored item is cast with as, which gives null if it is a different
                // properties type.
                if (account.AccountProperties == null || account.AccountProperties.Item == null)
                {
                    // set default
                    return DalsalorAccounts.DalsalorAccountRepository.GetDalsalorAccountProperties(account);
                }
                else
                {
                    return account.AccountProperties.Item as Si.DalsalorAccountProperties;
                }
            }
        }

        private Sj.PackageRate CreateConsolidatedRate(WeltaZo.Integration.ShipmentAuditData shipmentResults, at.ConsolidationResult consolidationResult)
        {
            // Weights and zone come from the unconsolidated shipment totals, while the public and
            // negotiated rates come from the consolidation; ShipDate comes from the base.
            Sj.PackageRate rate = new Sj.PackageRate();
            rate.PackageWeight = new Sj.PackageWeight();
            rate.PackageWeight.ActualWeight = shipmentResults.ShipResult.TotalActualWeight;
            rate.PackageWeight.ShipWeight = shipmentResults.ShipResult.TotalShipWeight;
            rate.PubRate = consolidationResult.ShipPubRate;
            rate.NegRate = consolidationResult.ShipNegRate;
            rate.Zone = new Sj.Zone { ZoneNumber = shipmentResults.ShipResult.Zone };
            rate.ShipDate = ShipDate;
            return rate;
        }
        /// <summary>
        /// True only when exactly one configured DALSALOR entry exists and it is enabled;
        /// SingleOrDefault throws if there are several.
        /// </summary>
        private static bool IsDalsalorCertificationEnabled()
        {
            WeltaZo.Integration.Resources.CertificationInfo info = WeltaZo.Integration.Resources.WeltaZoConfig.GetCertificationInfo().SingleOrDefault(c => c.Abbreviation.Equals("DALSALOR", StringComparison.CurrentCultureIgnoreCase));
            if (info != null && info.Enabled)
                return true;
            return false;
        }
    }
}
