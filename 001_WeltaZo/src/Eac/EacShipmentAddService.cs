/*
 * Shipment-level add service for EAC. It adds the mandatory surcharges from
 * EacSurchargeAvailability that the shipment does not already carry, and it skips the
 * consolidation fee step. Each special service is priced on a rate that already includes the
 * base-rate surcharges.
 */
using System.Collections.Generic;
using WeltaZo.Carriers.Dalsalor.Services.RatingWorkers;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;

namespace Eac
{
    sealed class EacShipmentAddService : at.ShippingBindingDalsalorInformation
    {
        public EacShipmentAddService(WeltaZo.Core.Shipment shipment)
            : base(shipment)
        {
        }

        /// <summary>
        /// Left empty, so no consolidation fee accessorial is set for EAC.
        /// </summary>
        protected override void SetConsolidatingFeesAccessorialAmount(WeltaZo.Integration.ShipmentAuditData shipmentResults, at.ConsolidationResult consolidationResult)
        {
        }

        protected override List<SpecialService> GetMandatorySpecialServices()
        {
            List<SpecialService> fromAvailability = new EacSurchargeAvailability(Shipment.SiteName, GetCarrierServiceCode(Shipment)).GetValidSpecialServices(Shipment);

            List<SpecialService> validServices = new List<SpecialService>();
            foreach (SpecialService service in fromAvailability)
            {
                // Stops a surcharge the shipment already holds from being added a second time.
                if (!Shipment.HasShipmentSpecialService(service.SpecialServiceName))
                {
                    validServices.Add(service);
                }
            }

            return validServices;
        }

        protected override SpecialServiceCharge DoRating(ServiceInfo serviceInfo, SpecialServiceInfo specialServiceInfo,
            PackageRate rate, List<SpecialServiceInfo> specialServiceInfoList)
        {
            SiteServicesFactory factory = new SiteServicesFactory();
            PackageRate baseRate = App.Shipping.Support.ShipmentHelpers.fK(rate);
            EacSurchargeAvailability availability = new EacSurchargeAvailability(serviceInfo.SiteName, serviceInfo.RequestedService);

            foreach (SpecialServiceInfo info in specialServiceInfoList)
            {
                // Every base-rate surcharge in the list is priced first and summed into baseRate,
                // so the requested service is rated on that raised base. Example: a base of 20.00
                // plus a 4.00 residential charge gives 24.00 before the final service is priced.
                if (availability.IsBaseRateSurcharge(info.SpecialServiceName))
                {
                    SpecialServiceCharge charge = factory.CreateSpecialServiceRateCalculator(serviceInfo, info, baseRate, specialServiceInfoList).GetRate();
                    baseRate.PubRate += charge.PublicCharge;
                    baseRate.NegRate += charge.NegotiatedCharge;
                }
            }

            // The returned charge covers only specialServiceInfo. The surcharges summed above are
            // not returned separately.
            return factory.CreateSpecialServiceRateCalculator(serviceInfo, specialServiceInfo, baseRate, specialServiceInfoList).GetRate();
        }
    }
}
