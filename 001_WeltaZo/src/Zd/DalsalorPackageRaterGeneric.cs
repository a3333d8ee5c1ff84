/*
 * Builds the surcharge lists for a generic DALSALOR package rate. GetApplicableSpecialServices
 * returns peak-season surcharges priced from a peak-season lookup. GetSpecialServices returns a
 * single surcharge chosen by package size, weight and ship date, or the required accessorial for
 * ground USPS. Both methods turn a surcharge name into a SpecialServiceInfo through the
 * SpecialServices helper, and a name it cannot find is left out. Comparing Qp with
 * NonTransportationCharge, TransportationCharge or 0 limits which surcharges each method may
 * return; 0 lets both kinds through.
 */
using WeltaZo.Core.Rating.Rates;
using WeltaZo.Integration.DataObjects.Shipping;
using NE;
using System;
using System.Collections.Generic;
using System.Linq;
using Fz;

namespace Zd
{
    internal class DalsalorPackageRaterGeneric : Qn
    {
        public DalsalorPackageRaterGeneric(WeltaZo.Integration.DataObjects.Rating.ServiceInfo serviceInfo, WeltaZo.Integration.DataObjects.Rating.PackageInfo packageInfo, WeltaZo.Integration.DataObjects.Rating.AddressInfo shipFrom, WeltaZo.Integration.DataObjects.Rating.AddressInfo shipTo, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList, PackageSurchargeScope scope)
            : base(serviceInfo, packageInfo, shipFrom, shipTo, specialServiceInfoList, scope)
        {
        }

        /// <summary>
        /// Peak season surcharges apply only when the peak season is active for the service on the
        /// ship date. Service type "I" uses GetSurcharges and all others GetCachedSurcharges.
        /// </summary>
        public override List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> GetApplicableSpecialServices(DateTime shipDate, bool isResidential, IEnumerable<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> surcharges)
        {
            WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode specialServices = new WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode(MT.SiteName, MT.RequestedService);
            List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> results = new List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo>();
            // A non-transportation scope gets an empty list, not null, before any peak-season
            // lookup is made.
            if (Qp == PackageSurchargeScope.NonTransportationCharge)
                return results;

            // Existing additional-handling and demand surcharges are passed on so that the peak season lookup can
            // take them into account.
            bool hasFedAdditionalHandling = surcharges != null && surcharges.Any(x => x.SpecialServiceName.StartsWith(WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode.AccessorialNames.AdditionalHandling));
            // Both flags match by name prefix, so any surcharge whose name starts with the
            // accessorial name counts, and a null sequence makes both false.
            bool hasDemandHandling = surcharges != null && surcharges.Any(x => x.SpecialServiceName.StartsWith(WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode.AccessorialNames.LargePackageSurcharge));
            
            Fz.CarrierServiceInfo service = Fz.CarrierServiceInfo.GetCarrierService(MT.SiteName, MT.RequestedService);
            // Outside the peak season the empty list created above is returned unchanged.
            if (DalsalorPeakSeasonSurcharges.IsPeakSeasonActive(service.ServiceTypeCode, shipDate))
            {
                if (service.ServiceIndicator == "I")
                {
                    foreach (var result in DalsalorPeakSeasonSurcharges.GetSurcharges(NG, NH, service.ServiceTypeCode, shipDate, isResidential, hasFedAdditionalHandling, hasDemandHandling))
                    {
                        // A peak-season name that the service does not know is dropped rather than
                        // failing the rate.
                        WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialService = SpecialServices(result.SpecialServiceName);
                        if (specialService != null)
                        {
                            // The peak-season flat rate is written into OriginalAmount of the
                            // freshly looked-up service info.
                            specialService.OriginalAmount = result.FlatRate;
                            results.Add(specialService);
                        }
                    }
                }
                else
                {
                    // Same arguments and handling as the branch above; only the lookup method
                    // differs.
                    foreach (var result in DalsalorPeakSeasonSurcharges.GetCachedSurcharges(NG, NH, service.ServiceTypeCode, shipDate, isResidential, hasFedAdditionalHandling, hasDemandHandling))
                    {
                        WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialService = SpecialServices(result.SpecialServiceName);
                        if (specialService != null)
                        {
                            specialService.OriginalAmount = result.FlatRate;
                            results.Add(specialService);
                        }
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Returns at most one seasonal surcharge, or null when none applies. For Worldwide Express Freight no
        /// surcharge is returned.
        /// </summary>
        public override List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> GetSpecialServices(DateTime shipDate)
        {
            WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode specialServices = new WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode(MT.SiteName, MT.RequestedService);

            if (specialServices.IsWorldwideExpressFreight) return null;

            // The large package surcharge is used for a heavy or large package; otherwise one is picked by ship date.
            // The first match is returned, which skips the ground USPS check below.
            if (specialServices.IsPackageHeavyOrLarge(Qj))
            {
                // A scope of 0 passes here and also in the ground USPS test below, so with that
                // scope a found transportation surcharge wins and the USPS accessorial is never
                // checked.
                if (Qp == PackageSurchargeScope.TransportationCharge || Qp == 0)
                {
                    WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialService = SpecialServices(WeltaZo.Carrier.Dalsalor.DalsalorSiteRateCode.AccessorialNames.LargePackageSurcharge);
                    // If the name is not found, control falls through to the ground USPS check
                    // instead of returning.
                    if (specialService != null) return new List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> { specialService };
                }
            }
            else
            {
                // A null or empty name means no surcharge is chosen on this branch.
                string specialServiceName = specialServices.GetLargeOrHeavyForDimRequired(Qj, shipDate);
                if (!String.IsNullOrEmpty(specialServiceName))
                {
                    if (Qp == PackageSurchargeScope.TransportationCharge || Qp == 0)
                    {
                        WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialService = SpecialServices(specialServiceName);
                        if (specialService != null) return new List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> { specialService };
                    }
                }
            }

            // For ground USPS, the required accessorial is only looked at when no transportation surcharge was
            // returned above.
            if (specialServices.IsGroundUsps)
            {
                // With a TransportationCharge scope this block is skipped, so that scope can only
                // receive one of the surcharges above or null.
                if (Qp == PackageSurchargeScope.NonTransportationCharge || Qp == 0)
                {
                    List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> results = new List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo>();
                    string specialServiceName = DimensionalRestrictions.GetRequiredAccessorial(MT.RequestedService, Qj, shipDate);
                    if (!String.IsNullOrEmpty(specialServiceName))
                    {
                        WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialService = SpecialServices(specialServiceName);
                        if (specialService != null) results.Add(specialService);
                    }

                    // An empty list is never returned; when nothing was found the method falls
                    // through to null.
                    if (results.Count > 0) return results;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds a new ShippingService from the site, carrier and requested service on each call
        /// and looks the name up there; a found service is passed to Qq and its result returned, a
        /// missing one gives null. Every surcharge name in both methods above goes through here.
        /// </summary>
        protected WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo SpecialServices(string specialServiceName)
        {
            SpecialService specialService = new at.ShippingService(MT.SiteName, MT.CarrierAbbreviation, MT.RequestedService).GetSpecialServiceByName(specialServiceName);
            return specialService != null ? Qq(specialService) : null;
        }
    }
}
