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
        /// Fuel and other surcharges from aco apply only when aco.act allows the service on the
        /// ship date. Service type "I" uses the acv table and all others use acw.
        /// </summary>
        public override List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> Qm(DateTime shipDate, bool isResidential, IEnumerable<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> surcharges)
        {
            aen specialServices = new aen(MT.SiteName, MT.RequestedService);
            List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> results = new List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo>();
            // Non-transportation scope never gets these surcharges, so an empty list comes back.
            if (Qp == PackageSurchargeScope.NonTransportationCharge)
                return results;

            // Existing additional-handling and demand surcharges are passed on so that aco can
            // take them into account.
            bool hasFedAdditionalHandling = surcharges != null && surcharges.Any(x => x.lk.StartsWith(aen.dxO.dxR));
            bool hasDemandHandling = surcharges != null && surcharges.Any(x => x.lk.StartsWith(aen.dxO.dxP));
            
            Fz.CarrierServiceInfo service = Fz.CarrierServiceInfo.GetCarrierService(MT.SiteName, MT.RequestedService);
            if (aco.act(service.kw, shipDate))
            {
                if (service.IO == "I")
                {
                    foreach (var result in aco.acv(NG, NH, service.kw, shipDate, isResidential, hasFedAdditionalHandling, hasDemandHandling))
                    {
                        // Surcharges with no matching special service for this site, carrier and
                        // service are dropped without error.
                        WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialService = SpecialServices(result.lk);
                        if (specialService != null)
                        {
                            specialService.Sn = result.adx;
                            results.Add(specialService);
                        }
                    }
                }
                else
                {
                    foreach (var result in aco.acw(NG, NH, service.kw, shipDate, isResidential, hasFedAdditionalHandling, hasDemandHandling))
                    {
                        WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialService = SpecialServices(result.lk);
                        if (specialService != null)
                        {
                            specialService.Sn = result.adx;
                            results.Add(specialService);
                        }
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Returns at most one seasonal surcharge, or null when none applies. When aey is set, no
        /// surcharge is returned.
        /// </summary>
        public override List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> Ql(DateTime shipDate)
        {
            aen specialServices = new aen(MT.SiteName, MT.RequestedService);

            if (specialServices.aey) return null;

            // The dxP surcharge is used when afj matches; otherwise afi picks one by ship date.
            // The first match is returned, which skips the aeG check below.
            if (specialServices.afj(Qj))
            {
                // A scope of 0 counts as both transportation and non-transportation.
                if (Qp == PackageSurchargeScope.TransportationCharge || Qp == 0)
                {
                    WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialService = SpecialServices(aen.dxO.dxP);
                    if (specialService != null) return new List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> { specialService };
                }
            }
            else
            {
                string specialServiceName = specialServices.afi(Qj, shipDate);
                if (!String.IsNullOrEmpty(specialServiceName))
                {
                    if (Qp == PackageSurchargeScope.TransportationCharge || Qp == 0)
                    {
                        WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialService = SpecialServices(specialServiceName);
                        if (specialService != null) return new List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> { specialService };
                    }
                }
            }

            // For aeG, the afD surcharge is only looked at when no transportation surcharge was
            // returned above.
            if (specialServices.aeG)
            {
                if (Qp == PackageSurchargeScope.NonTransportationCharge || Qp == 0)
                {
                    List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> results = new List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo>();
                    string specialServiceName = afv.afD(MT.RequestedService, Qj, shipDate);
                    if (!String.IsNullOrEmpty(specialServiceName))
                    {
                        WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialService = SpecialServices(specialServiceName);
                        if (specialService != null) results.Add(specialService);
                    }

                    if (results.Count > 0) return results;
                }
            }

            return null;
        }

        protected WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo SpecialServices(string specialServiceName)
        {
            SpecialService specialService = at.mB.kA(MT.SiteName, MT.CarrierAbbreviation, MT.RequestedService, specialServiceName);
            return specialService != null ? Qq(specialService) : null;
        }
    }
}
