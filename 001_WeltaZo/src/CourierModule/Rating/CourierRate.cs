/*
 * Prices courier surcharges on top of the AdvancedRate base, which receives every constructor
 * argument unchanged. Both GetTransportationSurcharges overloads turn special-service names into
 * PackageSurcharge objects through GetTransportationSurchargeType and drop any name that has no
 * configured service. The first overload returns null when nothing is found, while the second
 * returns an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Core;

namespace CourierModule.Rating
{
    internal class CourierRate : WeltaZo.Core.Rating.Rates.AdvancedRate
    {
        public CourierRate(WeltaZo.Integration.DataObjects.Rating.ServiceInfo serviceInfo,
                WeltaZo.Integration.DataObjects.Rating.PackageInfo packageInfo,
                WeltaZo.Integration.DataObjects.Rating.AddressInfo shipFrom,
                WeltaZo.Integration.DataObjects.Rating.AddressInfo shipTo,
                List<PackageSurcharge> specialServiceInfoList,
                WeltaZo.Core.Rating.Rates.PackageSurchargeScope scope) : base(serviceInfo, packageInfo, shipFrom, shipTo, specialServiceInfoList, scope)
        {

        }

        public override List<PackageSurcharge> GetTransportationSurcharges(DateTime shipDate)
        {
            // Surcharges are looked up only for the NonTransportationCharge and All scopes; any
            // other scope falls through to null.
            if (_scope == WeltaZo.Core.Rating.Rates.PackageSurchargeScope.NonTransportationCharge ||
                _scope == WeltaZo.Core.Rating.Rates.PackageSurchargeScope.All)
            {
                List<PackageSurcharge> specialServiceInfo = new List<PackageSurcharge>();

                // A single special-service name is chosen from the ship date's day of week, the
                // requested service and the destination; null or empty means none applies.
                string specialService = SpecialServicesList.GetSpecialServiceFromDayOfWeek(_carrier.RequestedService, _shipToAddress, shipDate);

                if (!string.IsNullOrEmpty(specialService))
                {
                    PackageSurcharge surcharge = GetTransportationSurchargeType(specialService);
                    
                    if (!ReferenceEquals(surcharge, null))
                    {
                        specialServiceInfo.Add(surcharge);
                    }
                }

                if (specialServiceInfo.Count > 0)
                {
                    return specialServiceInfo;
                }
            }

            // Callers get null, not an empty list, when no surcharge was found or the scope did
            // not match.
            return null;
        }

        public override List<PackageSurcharge> GetTransportationSurcharges(DateTime shipDate, bool isResidential, IEnumerable<PackageSurcharge> surcharges)
        {
            SpecialServicesList servicesList = new SpecialServicesList(_carrier.SiteName, _carrier.RequestedService);

            List<PackageSurcharge> specialServiceInfo = new List<PackageSurcharge>();

            // Unlike the other overload, this one returns an empty list rather than null for
            // NonTransportationCharge, and every other scope goes on to the lookup.
            if (_scope == WeltaZo.Core.Rating.Rates.PackageSurchargeScope.NonTransportationCharge)
            {
                return specialServiceInfo;
            }

            // Each package-level special service for this destination, package and date is priced
            // in turn.
            foreach (string specialService in servicesList.GetPackageSpecialServices(_shipToAddress, _packageInfo, shipDate)) 
            {
                PackageSurcharge surcharge = GetTransportationSurchargeType(specialService);
                if (!ReferenceEquals(surcharge, null))
                {
                    specialServiceInfo.Add(surcharge);
                }
            }

            return specialServiceInfo;
        }

        protected PackageSurcharge GetTransportationSurchargeType(string specialServiceName)
        {
            // The result is null when no special service is configured for this site, carrier
            // abbreviation, requested service and name.
            WeltaZo.Integration.DataObjects.Shipping.SpecialService specialService =
                    WeltaZo.ServiceList.SpecialServiceList(_carrier.SiteName, _carrier.CarrierAbbreviation, _carrier.RequestedService, specialServiceName);

            if (!ReferenceEquals(specialService, null))
            {
                return GetSurcharge(specialService);
            }

            return null;
         }
    }
}
