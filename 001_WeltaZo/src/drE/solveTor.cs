using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;

namespace drE
{
    internal class solveTor : at.iX
    {
        public solveTor(WeltaZo.Core.Shipment shipment)
            : base(shipment)
        {
        }

        /// <summary>
        /// Builds the special services to add to the shipment; only names from
        /// UpdateSpecialServices that the shipment lacks are added, so re-running never adds a
        /// duplicate.
        /// </summary>
        protected override List<SpecialService> gR()
        {
            List<SpecialService> specialServiceInfo = new List<SpecialService>();

            at.kh hkList = new at.kh(gC.SiteName, "CAL", gQ(gC));

            foreach (string specialService in UpdateSpecialServices)
            {
                if (!gC.HasShipmentSpecialService(specialService))
                {
                    // A null from kA means the site has no entry for that name under the CAL key,
                    // and the name is skipped.
                    SpecialService sss = hkList.kA(specialService);
                    if (sss != null)
                    {
                        specialServiceInfo.Add(sss);
                    }
                }
            }

            return specialServiceInfo;
        }
        /// <summary>
        /// A new list is built on each read, so callers can change the returned list without
        /// affecting later reads.
        /// </summary>
        protected List<string> UpdateSpecialServices
        {
            get { return new List<string> { "Fuel Surcharge" }; }
        }

        /// <summary>
        /// Each service that afd accepts is priced first and its amounts are added to a copy of the
        /// rate; the requested service is then priced on that running total.
        /// </summary>
        protected override NE.RV jb(ServiceInfo serviceInfo, NE.Se specialServiceInfo, PackageRate rate, List<NE.Se> specialServiceInfoList)
        {
            var specialServiceCalculator = new dsQ();

            // Works on the copy from gb so that adding dependent charges does not change the rate
            // passed in.
            PackageRate result = at.eW.gb(rate);

            var serviceType = new dsW(serviceInfo.SiteName, serviceInfo.RequestedService);

            foreach (NE.Se pss in specialServiceInfoList)
            {
                if (serviceType.afd(pss.lk))
                {
                    NE.RV serviceResult = specialServiceCalculator.Hn(serviceInfo, pss, result, specialServiceInfoList).Og();
                    result.PubRate += serviceResult.Sa;
                    result.NegRate += serviceResult.Sd;
                }
            }

            // The requested service's result is returned alone, without the dependent charges
            // already added to result.
            return specialServiceCalculator.Hn(serviceInfo, specialServiceInfo, result, specialServiceInfoList).Og();
        }
    }
}
