/*
 * Chooses the single package surcharge a carrier service adds, as a subclass of Qn. An oversize
 * surcharge applies when DalsalorService.OversizeRule judges the package oversize. Otherwise an
 * unboxed-parcel surcharge applies when the package is flagged unboxed. Each surcharge is found by
 * name on the site's carrier service and applies only for the NonTransportationCharge or Any
 * scopes.
 */
using WeltaZo.Core.Rating.Rates;
using WeltaZo.Integration.DataObjects.Rating;
using System;
using System.Collections.Generic;
using NE;

namespace aOv
{
    class SddSpecialServiceRates : Qn
    {
        public SddSpecialServiceRates(ServiceInfo serviceInfo, PackageInfo packageInfo, AddressInfo shipFrom, AddressInfo shipTo, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList, PackageSurchargeScope scope) : base(serviceInfo, packageInfo, shipFrom, shipTo, specialServiceInfoList, scope)
        {
        }

        /// <summary>
        /// Returns at most one package surcharge, and null when none applies. The oversize check
        /// is tried first, so a package for which it holds never also gets the unboxed surcharge.
        /// </summary>
        public override List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> GetSpecialServices(DateTime shipDate)
        {
            if (DalsalorService.OversizeRule.IsOversize(this.Qj))
            {
                // Scopes other than NonTransportationCharge and Any get no oversize surcharge. The
                // unboxed branch below uses the same scope test.
                if (this.Qp == PackageSurchargeScope.NonTransportationCharge || this.Qp == PackageSurchargeScope.Any)
                {
                    // The surcharge is looked up by name on a ShippingService built from the
                    // service's site, carrier and requested service. If that service defines no
                    // such surcharge, nothing is added and the method ends with null.
                    WeltaZo.Integration.DataObjects.Shipping.SpecialService specialService = new at.ShippingService(this.MT.SiteName, this.MT.CarrierAbbreviation, this.MT.RequestedService).GetSpecialServiceByName(DalsalorService.ServiceSurcharges.Oversize);
                    if (specialService != null)
                    {
                        // The found special service is passed through Qq, and the result is
                        // returned as the only list entry.
                        WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo se = this.Qq(specialService);
                        return new List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo>
                        {
                            se
                        };
                    }
                }
            }
            else if (this.Qj != null && this.Qj.IsUnboxed == true && (this.Qp == PackageSurchargeScope.NonTransportationCharge || this.Qp == PackageSurchargeScope.Any))
            {
                // Reached only for a package object that exists and is not oversize, and only when
                // IsUnboxed compares equal to true. The lookup and wrapping mirror the oversize
                // branch.
                WeltaZo.Integration.DataObjects.Shipping.SpecialService specialService2 = new at.ShippingService(this.MT.SiteName, this.MT.CarrierAbbreviation, this.MT.RequestedService).GetSpecialServiceByName(DalsalorService.UnboxedSurcharges.UnboxedParcel);
                if (specialService2 != null)
                {
                    WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo se2 = this.Qq(specialService2);
                    return new List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo>
                    {
                        se2
                    };
                }
            }
            // Null, not an empty list, means no surcharge applies, so callers must handle null.
            return null;
        }
    }
}
