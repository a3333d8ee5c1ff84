/*
 * Adds carrier special services to a CAL shipment and rates one special service on top of the
 * others. GetMandatorySpecialServices resolves each name in UpdateSpecialServices that the
 * shipment lacks into a SpecialService for the shipment's site and service. DoRating first adds
 * the public and negotiated charges of every listed service that dsW accepts to a running rate. It
 * then rates the requested service against that total.
 */
using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;

namespace drE
{
    internal class solveTor : at.ShippingBindingDalsalorInformation
    {
        public solveTor(WeltaZo.Core.Shipment shipment)
            : base(shipment)
        {
        }

        protected override System.Collections.Generic.List<WeltaZo.Integration.DataObjects.Shipping.SpecialService> GetMandatorySpecialServices()
        {
            List<SpecialService> specialServiceInfo = new List<SpecialService>();

            // The lookup is scoped to the site, carrier code "CAL" and the shipment's carrier
            // service code.
            at.ShippingService hkList = new at.ShippingService(Shipment.SiteName, "CAL", GetCarrierServiceCode(Shipment));

            foreach (string specialService in UpdateSpecialServices)
            {
                // Names already on the shipment are skipped so they are not added twice.
                if (!Shipment.HasShipmentSpecialService(specialService))
                {
                    SpecialService sss = hkList.GetSpecialServiceByName(specialService);
                    // A name the lookup cannot resolve is dropped silently rather than failing.
                    if (sss != null)
                    {
                        specialServiceInfo.Add(sss);
                    }
                }
            }

            return specialServiceInfo;
        }
        protected List<string> UpdateSpecialServices
        {
            // A new list is built on every read, so a caller that changes it does not affect later
            // calls.
            get { return new List<string> { "Fuel Surcharge" }; }
        }

        protected override WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge DoRating(ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, PackageRate rate, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList)
        {
            var specialServiceCalculator = new dsQ();

            // result is the running rate that the loop below raises.
            PackageRate result = App.Shipping.Support.ShipmentHelpers.fK(rate);

            var serviceType = new dsW(serviceInfo.SiteName, serviceInfo.RequestedService);

            foreach (WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo pss in specialServiceInfoList)
            {
                // Only services that afd accepts for the requested service are summed.
                if (serviceType.afd(pss.SpecialServiceName))
                {
                    WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge serviceResult = specialServiceCalculator.CreateSpecialServiceRateCalculator(serviceInfo, pss, result, specialServiceInfoList).GetRate();
                    result.PubRate += serviceResult.PublicCharge;
                    result.NegRate += serviceResult.NegotiatedCharge;
                }
            }

            // The requested service is priced against the rate that already includes the summed
            // charges.
            return specialServiceCalculator.CreateSpecialServiceRateCalculator(serviceInfo, specialServiceInfo, result, specialServiceInfoList).GetRate();
        }
    }
}
