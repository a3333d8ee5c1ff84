using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Carriers.Dalsalor.Services.RatingWorkers;
using WeltaZo.Core.Rating.Rates;
using WeltaZo.Integration.DataObjects.Rating;

namespace bqc
{
    /// <summary>
    /// The surcharges of a UMI package when it is rated: the non-standard dimension charge and
    /// the peak season surcharges that UmiService gives the package's service, size, weight and
    /// destination on the ship date, as the service offers them.
    /// </summary>
    internal class UmiSpecialServiceCalculator : NE.Qn
    {
        public UmiSpecialServiceCalculator(ServiceInfo serviceInfo, PackageInfo packageInfo, AddressInfo shipFrom, AddressInfo shipTo, List<SpecialServiceInfo> specialServiceInfoList, PackageSurchargeScope scope)
            : base(serviceInfo, packageInfo, shipFrom, shipTo, specialServiceInfoList, scope)
        {
        }

        public override List<SpecialServiceInfo> GetSpecialServices(DateTime shipDate)
        {
            var service = new UmiService(MT.SiteName, MT.RequestedService);
            var names = new List<string> { UmiService.GetNonStandardSurcharge(service.Abbreviation, Qj, shipDate) };
            names.AddRange(service.GetPeakSurcharges(Qj, NH, shipDate));
            return names.Where(x => !string.IsNullOrEmpty(x))
                        .Select(service.GetSpecialServiceByName)
                        .Where(x => x != null)
                        .Select(Qq)
                        .ToList();
        }
    }
}
