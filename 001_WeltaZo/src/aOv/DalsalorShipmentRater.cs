using System.Collections.Generic;

using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using NE;

namespace aOv
{
    class DalsalorShipmentRater : at.ShippingBindingDalsalorInformation
    {
        public DalsalorShipmentRater(WeltaZo.Core.Shipment shipment) 
            : base(shipment) {}

        /// <summary>
        /// Gets the shipment-level special services for the service, then drops those already on
        /// the shipment, so each one is counted only once.
        /// </summary>
        protected override List<SpecialService> GetMandatorySpecialServices()
        {
            // get the DALSALOR special services
            var specialServices = new DalsalorService(this.Shipment.SiteName, this.GetCarrierServiceCode(this.Shipment)).GetSpecialServices(Shipment);

            var ls = new List<SpecialService>();
            // filter out any already in dynamics
            foreach(var item in  specialServices)
            {
                if(Shipment.HasShipmentSpecialService(item.SpecialServiceName))
                {
                    //skip
                }
                else
                {
                    ls.Add(item);
                }
            }

            return ls;
        }

        protected override WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge DoRating(ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, PackageRate rate, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList)
        {
            var rateFactory = new DalsalorRateFactory();
            // Works on the copy that fK returns, so the delivery-area amounts added below go into
            // baseRate, which is a separate object from the rate passed in.
            PackageRate baseRate = App.Shipping.Support.ShipmentHelpers.fK(rate);
            var service = new DalsalorService(serviceInfo.SiteName, serviceInfo.RequestedService);

            // add the Delivery Area Surcharges to the base rate first
            foreach (var item in specialServiceInfoList)
            {
                if (service.IsDeliveryAreaSurcharge(item.SpecialServiceName))
                {
                    var deliveryAreaVector = rateFactory.CreateSpecialServiceRateCalculator(serviceInfo, item, baseRate, specialServiceInfoList).GetRate();
                    baseRate.PubRate += deliveryAreaVector.PublicCharge;
                    baseRate.NegRate += deliveryAreaVector.NegotiatedCharge;
                }
            }

            // do Fuel Surcharge here
            var rateVector = rateFactory.CreateSpecialServiceRateCalculator(serviceInfo, specialServiceInfo, baseRate, specialServiceInfoList).GetRate();

            return rateVector;

        }
    }
}
