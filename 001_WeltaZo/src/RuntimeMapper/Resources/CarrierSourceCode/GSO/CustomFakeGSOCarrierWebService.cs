#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.CarrierWebServices;
#endif
using WeltaZo.Integration.DataObjects.Management;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.ShippingServices;
#endif
using WeltaZo.Integration.DataObjects.Shipping;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.CarrierServices.SupportServices;
#endif
using System;

namespace RuntimeMapper.Resources.CarrierSourceCode.GSO
{
    class CustomFakeGSOCarrierWebService : IGSOCarrierWebService
    {
        protected Account account;
        public CustomFakeGSOCarrierWebService(Account account)
        {
            this.account = account;
        }

        /// <summary>
        /// Units round up with no half-pound floor. Example: 2.2 lb with COD gives 3*1.50 + 1.00 +
        /// 1.50 = 7.00.
        /// </summary>
        public CarrierResponse CreateShipment(WeltaZo.Integration.Managers.Site site, WeltaZo.Core.Shipment shipment, Package package, cau service, string trackingNumber)
        {
            //Rough calculation
            int units = Convert.ToInt32(Math.Ceiling(package.ActualWeight));
            App.Shipping.Support.ShipmentReferenceLookup packageAccessorialList = new App.Shipping.Support.ShipmentReferenceLookup(package);
            decimal codFee = packageAccessorialList.ContainsName("Collect On Delivery") ? 1.50m : 0m;
            decimal declaredValueFee = packageAccessorialList.ContainsName("Declared Value") ? 1.50m : 0m;
            decimal signatureFee = packageAccessorialList.ContainsName("Adult Signature Required") || packageAccessorialList.ContainsName("Signature Required") ? 1.50m : 0m;
            decimal FuelSurcharge = 1.0m;
            return new CarrierResponse
            {
                FuelSurchargeAmount = FuelSurcharge,
                Zone = 2,
                TransportationAmount = (units * 1.50m) + FuelSurcharge + codFee + declaredValueFee + signatureFee,
                CodFee = codFee,
                Units = units,
                ExpectedDeliveryDate = package.ShipDateTime.Date.AddDays(2)
            };
        }
        public void VoidShipment(string trackingNumber) { }

        /// <summary>
        /// Passes only a declared-value flag, 1 or 0, into the rough rate; weight is passed as 0,
        /// so units are always 0. COD and signature fees are added afterwards.
        /// </summary>
        public GsoRatesAndTransitResult PackageRate(WeltaZo.Integration.Managers.Site site, WeltaZo.Core.Shipment shipment, Package package, cau service)
        {
            App.Shipping.Support.ShipmentReferenceLookup packageAccessorialList = new App.Shipping.Support.ShipmentReferenceLookup(package);

            decimal declaredValue = packageAccessorialList.ContainsName("Declared Value") ? 1.00m : 0.00m;
            var gsoRateAndTransit = this.PackageRate(string.Empty, string.Empty, string.Empty, 0.00m, 0, 0, 0, DateTime.Now, declaredValue);

            decimal codFee = packageAccessorialList.ContainsName("Collect On Delivery") ? 1.50m : 0m;
            decimal signatureFee = packageAccessorialList.ContainsName("Adult Signature Required") || packageAccessorialList.ContainsName("Signature Required") ? 1.50m : 0m;
            gsoRateAndTransit.TransportationAmount += codFee + signatureFee;

            return gsoRateAndTransit;
        }
        /// <summary>
        /// Example: weight 2.5 with a declared value gives 3*1.50 + 1.00 + 1.50 = 7.00. Zone is
        /// always 2.
        /// </summary>
        public GsoRatesAndTransitResult PackageRate(string serviceTypeCode, string fromZip, string shipToZip, decimal weight, int length, int width, int height, DateTime shipdate, decimal declaredValue)
        {
            //Rough calculation
            int units = Convert.ToInt32(Math.Ceiling(weight));
            decimal fieldSurchargeAmount = 1.0m;
            decimal declaredValueFee = declaredValue > 0 ? 1.50m : 0m;
            return new GsoRatesAndTransitResult
            {
                TransportationAmount = (units * 1.50m) + fieldSurchargeAmount + declaredValueFee,
                Zone = 2,
                Units = units
            };
        }

        public void GetTransitTime()
        {
            throw new NotSupportedException();
        }
    }
}
