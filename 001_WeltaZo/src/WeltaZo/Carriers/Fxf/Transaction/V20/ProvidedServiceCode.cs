using System;

namespace WeltaZo.Carriers.Fxf.Transaction.V20
{
    /// <summary>
    /// maps an FXF service code to the corresponding proxy enum values
    /// </summary>
    internal class ProvidedServiceCode
    {
        /// <summary>
        /// the FXF service code
        /// </summary>
        public string CarrierServiceCode { get; set; }

        /// <summary>
        /// tracking id type used by the ship proxy
        /// </summary>
        public Proxy.Ship.TrackingIdType TrackingCarrierCode { get; set; }

        /// <summary>
        /// carrier code used by the ship proxy
        /// </summary>
        public Proxy.Ship.CarrierCodeType ShippingCarrierCode { get; set; }

        /// <summary>
        /// service type used by the ship proxy
        /// </summary>
        public Proxy.Ship.ServiceType ShippingServiceType { get; set; }

        /// <summary>
        /// packaging type used by the ship proxy
        /// </summary>
        public Proxy.Ship.PackagingType ShippingPackagingType { get; set; }

        /// <summary>
        /// optional freight guarantee used by the ship proxy
        /// </summary>
        public Nullable<Proxy.Ship.FreightGuaranteeType> ShippingFreightGuaranteeType { get; set; }

        /// <summary>
        /// carrier code used by the rate proxy
        /// </summary>
        public Proxy.Rate.CarrierCodeType RateCarrierCode { get; set; }

        /// <summary>
        /// service type used by the rate proxy
        /// </summary>
        public Proxy.Rate.ServiceType RateServiceType { get; set; }

        /// <summary>
        /// packaging type used by the rate proxy
        /// </summary>
        public Proxy.Rate.PackagingType RatePackagingType { get; set; }

        /// <summary>
        /// optional freight guarantee used by the rate proxy
        /// </summary>
        public Nullable<Proxy.Rate.FreightGuaranteeType> RateFreightGuaranteeType { get; set; }
    }
}
