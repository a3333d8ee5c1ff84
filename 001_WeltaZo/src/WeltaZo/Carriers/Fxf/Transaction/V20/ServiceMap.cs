/*
 * Maps a freight service code string to a ProvidedServiceCode holding the matching ship and rate
 * proxy enum values. GetProvidedServiceCode goes through ServiceToProviderCache with a
 * ServiceCodeCacheKey, and its lambda builds the value from the key by searching the table from
 * SourceData. Matching ignores case, and an unknown code raises an exception rather than returning
 * null. The table has seven entries, all with FXFR carrier, YOUR_PACKAGING and FEDEX tracking;
 * they differ only in service type and optional freight guarantee.
 */
using WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WeltaZo.Carriers.Fxf.Transaction.V20
{
    /// <summary>
    /// provides mapping between FXF service codes and corresponding proxy values
    /// </summary>
    sealed class ServiceMap
    {
        static ServiceMap() { }
        /// <summary>
        /// Only static members exist, so the private constructor stops instances from being
        /// created.
        /// </summary>
        private ServiceMap() { }

        /// <summary>
        /// Gets mapping of FXF service code to proxy data objects and enum values for the corresponding service
        /// </summary>
        /// <param name="carrierServiceCode">the current service code</param>
        /// <returns>mapping of FXF service code to proxy data objects and enum values for the corresponding service</returns>
        public static ProvidedServiceCode GetProvidedServiceCode(string carrierServiceCode)
        {
            // The cache key combines the service code with "fws.servicemap"; the lambda receives
            // the key object and returns the entry to store for it.
            return ServiceToProviderCache.Get(
                new ServiceCodeCacheKey(carrierServiceCode),
                x => {
                    // The lambda gets the key as a base type, so it casts back to
                    // ServiceCodeCacheKey to read CarrierServiceCode.
                    var mapping = x as ServiceCodeCacheKey;

                    // Any other key type cannot carry a service code, so it fails at once with an
                    // exception.
                    if (mapping == null) throw new Exception("Invalid cache key for FXF service map");

                    // The comparison ignores case, so "fxfltlp" matches "FXFLTLP". A null or empty
                    // code matches no entry. SourceData builds a new array on every call, and
                    // FirstOrDefault returns the first match.
                    var result = SourceData().FirstOrDefault(y => string.Compare(y.CarrierServiceCode, mapping.CarrierServiceCode, ignoreCase: true) == 0);

                    // An unmatched code throws instead of returning null, so callers always get a
                    // filled ProvidedServiceCode or an exception.
                    if (result == null) throw new Exception("Invalid FXF ServiceCode");

                    return result;
                    });
        }

        /// <summary>
        /// Gets map of FXF mapped service codes and their corresponding FXF and proxy mapping data objects and enum values
        /// </summary>
        private static IEnumerable<ProvidedServiceCode> SourceData()
        {
            // Each entry sets the ship and rate fields to the same values. The guarantee
            // properties are nullable and stay null on the three entries that set no guarantee
            // (FXFLTLE, FXFLTLP, FXFLTLPP). Codes ending in A carry GUARANTEED_MORNING and codes
            // ending in C carry GUARANTEED_DATE.
            return new[]
            {
                new ProvidedServiceCode
                {
                    // The first three codes use FEDEX_FREIGHT_ECONOMY; the last four, from FXFLTLP
                    // on, use FEDEX_FREIGHT_PRIORITY.
                    CarrierServiceCode = "FXFLTLE",
                    ShippingCarrierCode = CarrierCodeType.FXFR,
                    ShippingPackagingType = PackagingType.YOUR_PACKAGING,
                    ShippingServiceType = ServiceType.FEDEX_FREIGHT_ECONOMY,
                    TrackingCarrierCode = TrackingIdType.FEDEX,

                    RateCarrierCode = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.CarrierCodeType.FXFR,
                    RatePackagingType = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.PackagingType.YOUR_PACKAGING,
                    RateServiceType = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.ServiceType.FEDEX_FREIGHT_ECONOMY
                },
                new ProvidedServiceCode
                {
                    CarrierServiceCode = "FXFLTLEA",
                    ShippingCarrierCode = CarrierCodeType.FXFR,
                    ShippingPackagingType = PackagingType.YOUR_PACKAGING,
                    ShippingServiceType = ServiceType.FEDEX_FREIGHT_ECONOMY,
                    TrackingCarrierCode = TrackingIdType.FEDEX,

                    ShippingFreightGuaranteeType = FreightGuaranteeType.GUARANTEED_MORNING,

                    RateCarrierCode = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.CarrierCodeType.FXFR,
                    RatePackagingType = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.PackagingType.YOUR_PACKAGING,
                    RateServiceType = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.ServiceType.FEDEX_FREIGHT_ECONOMY,
                    RateFreightGuaranteeType = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.FreightGuaranteeType.GUARANTEED_MORNING
                },
                new ProvidedServiceCode
                {
                    CarrierServiceCode = "FXFLTLEC",
                    ShippingCarrierCode = CarrierCodeType.FXFR,
                    ShippingPackagingType = PackagingType.YOUR_PACKAGING,
                    ShippingServiceType = ServiceType.FEDEX_FREIGHT_ECONOMY,
                    TrackingCarrierCode = TrackingIdType.FEDEX,

                    ShippingFreightGuaranteeType = FreightGuaranteeType.GUARANTEED_DATE,

                    RateCarrierCode = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.CarrierCodeType.FXFR,
                    RatePackagingType = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.PackagingType.YOUR_PACKAGING,
                    RateServiceType = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.ServiceType.FEDEX_FREIGHT_ECONOMY,
                    RateFreightGuaranteeType = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.FreightGuaranteeType.GUARANTEED_DATE
                },
                new ProvidedServiceCode
                {
                    CarrierServiceCode = "FXFLTLP",
                    ShippingCarrierCode = CarrierCodeType.FXFR,
                    ShippingPackagingType = PackagingType.YOUR_PACKAGING,
                    ShippingServiceType = ServiceType.FEDEX_FREIGHT_PRIORITY,
                    TrackingCarrierCode = TrackingIdType.FEDEX,

                    RateCarrierCode = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.CarrierCodeType.FXFR,
                    RatePackagingType = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.PackagingType.YOUR_PACKAGING,
                    RateServiceType = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.ServiceType.FEDEX_FREIGHT_PRIORITY
                },
                new ProvidedServiceCode
                {
                    CarrierServiceCode = "FXFLTLPA",
                    ShippingCarrierCode = CarrierCodeType.FXFR,
                    ShippingPackagingType = PackagingType.YOUR_PACKAGING,
                    ShippingServiceType = ServiceType.FEDEX_FREIGHT_PRIORITY,
                    TrackingCarrierCode = TrackingIdType.FEDEX,

                    ShippingFreightGuaranteeType = FreightGuaranteeType.GUARANTEED_MORNING,

                    RateCarrierCode = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.CarrierCodeType.FXFR,
                    RatePackagingType = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.PackagingType.YOUR_PACKAGING,
                    RateServiceType = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.ServiceType.FEDEX_FREIGHT_PRIORITY,
                    RateFreightGuaranteeType = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.FreightGuaranteeType.GUARANTEED_MORNING
                },
                new ProvidedServiceCode
                {
                    CarrierServiceCode = "FXFLTLPC",
                    ShippingCarrierCode = CarrierCodeType.FXFR,
                    ShippingPackagingType = PackagingType.YOUR_PACKAGING,
                    ShippingServiceType = ServiceType.FEDEX_FREIGHT_PRIORITY,
                    TrackingCarrierCode = TrackingIdType.FEDEX,

                    ShippingFreightGuaranteeType = FreightGuaranteeType.GUARANTEED_DATE,

                    RateCarrierCode = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.CarrierCodeType.FXFR,
                    RatePackagingType = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.PackagingType.YOUR_PACKAGING,
                    RateServiceType = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.ServiceType.FEDEX_FREIGHT_PRIORITY,
                    RateFreightGuaranteeType = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.FreightGuaranteeType.GUARANTEED_DATE
                },
                new ProvidedServiceCode
                {
                    CarrierServiceCode = "FXFLTLPP",
                    ShippingCarrierCode = CarrierCodeType.FXFR,
                    ShippingPackagingType = PackagingType.YOUR_PACKAGING,
                    ShippingServiceType = ServiceType.FEDEX_FREIGHT_PRIORITY,
                    TrackingCarrierCode = TrackingIdType.FEDEX,

                    RateCarrierCode = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.CarrierCodeType.FXFR,
                    RatePackagingType = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.PackagingType.YOUR_PACKAGING,
                    RateServiceType = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate.ServiceType.FEDEX_FREIGHT_PRIORITY
                }
            };
        }
    }
}
