using System.Collections.Generic;
using WeltaZo.Generic.Rating;
using WeltaZo.Generic.Shipping;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;

namespace Eac
{
    /// <summary>
    /// Adds shipment-level services and prices them on top of base-rate surcharges.
    /// </summary>
    sealed class EacShipmentAddService : ShipmentAccessorialAddService
    {
        public EacShipmentAddService(WeltaZo.Core.Shipment shipment)
            : base(shipment)
        {
        }

        /// <summary>
        /// Empty override, so no consolidation is evaluated for this carrier's shipments.
        /// </summary>
        protected override void EvaluateConsolidation(ShipmentResults shipmentResults, ConsolidationResult consolidationResult)
        {
        }

        protected override List<SpecialService> GetValidShipmentSpecialService()
        {
            List<SpecialService> fromAvailability = new EacSurchargeAvailability(shipment.SiteName, GetSiteServiceCode(shipment)).GetValidSpecialServices(shipment);

            List<SpecialService> validServices = new List<SpecialService>();
            foreach (SpecialService service in fromAvailability)
            {
                // Services already on the shipment are left out so they are not added twice.
                if (!shipment.HasShipmentSpecialService(service.SpecialServiceName))
                {
                    validServices.Add(service);
                }
            }

            return validServices;
        }

        protected override SpecialServiceCharge CalculateSpecialServiceRate(ServiceInfo serviceInfo, SpecialServiceInfo specialServiceInfo,
            PackageRate rate, List<SpecialServiceInfo> specialServiceInfoList)
        {
            SiteServicesFactory factory = new SiteServicesFactory();
            // A copy is used so the base-rate surcharges added below do not change the caller's
            // rate.
            PackageRate baseRate = DataObjectHelper.Clone<PackageRate>(rate);
            EacSurchargeAvailability availability = new EacSurchargeAvailability(serviceInfo.SiteName, serviceInfo.RequestedService);

            // Base-rate surcharges such as residential or large package are summed into the base
            // first, so a percentage service like fuel is figured on the raised amount.
            foreach (SpecialServiceInfo info in specialServiceInfoList)
            {
                if (availability.IsBaseRateSurcharge(info.SpecialServiceLabel))
                {
                    SpecialServiceCharge charge = factory.CreateSpecialServiceRate(serviceInfo, info, baseRate, specialServiceInfoList).Calculate();
                    baseRate.PubRate += charge.PubRate;
                    baseRate.NegRate += charge.NegRate;
                }
            }

            return factory.CreateSpecialServiceRate(serviceInfo, specialServiceInfo, baseRate, specialServiceInfoList).Calculate();
        }
    }
}
