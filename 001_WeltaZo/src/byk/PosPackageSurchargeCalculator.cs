using System;
using System.Collections.Generic;
using System.Web;
using System.Net.Http;

using WeltaZo.Core;
using WeltaZo.Core.Rating;
using WeltaZo.Core.Rating.Rates;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Core.Rating.SpecialServices;
using WeltaZo.Core.Rating.ZoneCharts;
#endif
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;

namespace byk
{
    /// <summary>
    /// Adds dimension-based surcharges for a POS package when the scope covers non-transportation
    /// charges.
    /// </summary>
    internal class PosPackageSurchargeCalculator:NE.Qn
    {
        public PosPackageSurchargeCalculator(ServiceInfo serviceInfo, PackageInfo packageInfo, AddressInfo shipFrom, AddressInfo shipTo, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList, PackageSurchargeScope scope):base(serviceInfo, packageInfo, shipFrom, shipTo, specialServiceInfoList, scope)
		{
		}

        /// <summary>
        /// Returns null, not an empty list, when no surcharge applies or the scope is neither
        /// NonTransportationCharge nor Any.
        /// </summary>
        public override List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> GetSpecialServices(DateTime shipDate)
        {
            if (Qp == PackageSurchargeScope.NonTransportationCharge || Qp == PackageSurchargeScope.Any)
            {
                List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> list = new List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo>();
                // Length 2 and length 1 test disjoint ranges (over 30, and over 22 up to 30), so
                // at most one of these two surcharges is added.
                if (PosServiceProperties.DimensionRules.IsNonStandardLength2(Qj))
                {
                    SpecialService specialService = new at.ShippingService(MT.SiteName, MT.CarrierAbbreviation, MT.RequestedService).GetSpecialServiceByName(PosServiceProperties.SpecialServiceNames.NonStandardLength2);
                    // A surcharge is skipped silently when the special service is not set up for
                    // this site, carrier and requested service.
                    if (specialService != null)
                    {
                        WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo item = Qq(specialService);
                        list.Add(item);
                    }
                }
                if (PosServiceProperties.DimensionRules.IsNonStandardLength1(Qj))
                {
                    SpecialService specialService = new at.ShippingService(MT.SiteName, MT.CarrierAbbreviation, MT.RequestedService).GetSpecialServiceByName(PosServiceProperties.SpecialServiceNames.NonStandardLength1);
                    if (specialService != null)
                    {
                        WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo item = Qq(specialService);
                        list.Add(item);
                    }
                }
                if (PosServiceProperties.DimensionRules.IsNonStandardVolume(Qj))
                {
                    SpecialService specialService = new at.ShippingService(MT.SiteName, MT.CarrierAbbreviation, MT.RequestedService).GetSpecialServiceByName(PosServiceProperties.SpecialServiceNames.NonStandardVolume);
                    if (specialService != null)
                    {
                        WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo item = Qq(specialService);
                        list.Add(item);
                    }
                }
                // The oversize check uses the requested service code as well as the dimensions, so
                // only some services can get this surcharge.
                if (PosServiceProperties.DimensionRules.IsOversize(MT, Qj))
                {
                    SpecialService specialService = new at.ShippingService(MT.SiteName, MT.CarrierAbbreviation, MT.RequestedService).GetSpecialServiceByName(PosServiceProperties.SpecialServiceNames.Oversize);
                    if (specialService != null)
                    {
                        WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo item = Qq(specialService);
                        list.Add(item);
                    }
                }
                // An empty list is turned into null so callers see the same result as for an
                // out-of-scope request.
                return list.Count == 0 ? null : list;
            }
            return null;
        }
    }
}
