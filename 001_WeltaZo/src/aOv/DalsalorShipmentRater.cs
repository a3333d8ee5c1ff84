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
        protected override List<SpecialService> gR()
        {
            // get the DALSALOR special services
            var specialServices = new DalsalorService(this.gC.SiteName, this.gQ(this.gC)).GetSpecialServices(gC);

            var ls = new List<SpecialService>();
            // filter out any already in dynamics
            foreach(var item in  specialServices)
            {
                if(gC.HasShipmentSpecialService(item.SpecialServiceName))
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

        protected override WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge jb(ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, PackageRate rate, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList)
        {
            var rateFactory = new DalsalorRateFactory();
            // Works on the copy that gb returns, so the delivery-area amounts added below go into
            // baseRate, which is a separate object from the rate passed in.
            PackageRate baseRate = App.Shipping.Support.ShipmentHelpers.gb(rate);
            var service = new DalsalorService(serviceInfo.SiteName, serviceInfo.RequestedService);

            // add the Delivery Area Surcharges to the base rate first
            foreach (var item in specialServiceInfoList)
            {
                if (service.IsDeliveryAreaSurcharge(item.lk))
                {
                    var deliveryAreaVector = rateFactory.Hn(serviceInfo, item, baseRate, specialServiceInfoList).Og();
                    baseRate.PubRate += deliveryAreaVector.Sa;
                    baseRate.NegRate += deliveryAreaVector.Sd;
                }
            }

            // do Fuel Surcharge here
            var rateVector = rateFactory.Hn(serviceInfo, specialServiceInfo, baseRate, specialServiceInfoList).Og();

            return rateVector;

        }
    }
}
