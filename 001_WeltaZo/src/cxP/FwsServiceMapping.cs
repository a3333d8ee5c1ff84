/*
 * Holds, for one carrier service code, the matching enum values needed by two separate proxy
 * namespaces, Ship and Rate, which define same-named types. It is a plain mutable holder: each
 * property only reads or writes its backing field with no checks, so callers set whatever
 * combination they need and nothing ties the Ship and Rate values together.
 */
using System;
using System.Web.Services.Protocols;

using WeltaZo.Integration;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate;
using cqW = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
using Newtonsoft.Json;

namespace cxP {
    internal class FwsServiceMapping {
        private string carrierServiceCode;

        /// <summary>
        /// Both proxy namespaces are imported above and both define CarrierCodeType, ServiceType
        /// and the like, so unqualified names would be ambiguous; that is why each field is written
        /// with its full namespace.
        /// </summary>
        private WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.CarrierCodeType shipCarrierCode;
        private WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ServiceType shipServiceType;
        private WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PackagingType shipPackagingType;
        /// <summary>
        /// Nullable so that "no indicia" can be recorded; it starts as null, while the other enum
        /// fields start at their enum's zero value when never set.
        /// </summary>
        private System.Nullable<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.SmartPostIndiciaType> shipSmartPostIndicia;
        private WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.TrackingIdType shipTrackingIdType;

        /// <summary>
        /// The Rate side mirrors the Ship side but has no tracking id type.
        /// </summary>
        private WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.CarrierCodeType rateCarrierCode;
        private WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.ServiceType rateServiceType;
        private WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.PackagingType ratePackagingType;
        private System.Nullable<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.SmartPostIndiciaType> rateSmartPostIndicia;


        /// <summary>
        /// The setter takes any string, null included, and nothing here validates it.
        /// </summary>
        public string CarrierServiceCode { get { return carrierServiceCode; } set { carrierServiceCode = value; } }
        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.CarrierCodeType ShipCarrierCode { get { return shipCarrierCode; } set { shipCarrierCode = value; } }
        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ServiceType ShipServiceType { get { return shipServiceType; } set { shipServiceType = value; } }
        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PackagingType ShipPackagingType { get { return shipPackagingType; } set { shipPackagingType = value; } }
        public System.Nullable<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.SmartPostIndiciaType> ShipSmartPostIndicia { get { return shipSmartPostIndicia; } set { shipSmartPostIndicia = value; } }
        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.TrackingIdType ShipTrackingIdType { get { return shipTrackingIdType; } set { shipTrackingIdType = value; } }

        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.CarrierCodeType RateCarrierCode { get { return rateCarrierCode; } set { rateCarrierCode = value; } }
        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.ServiceType RateServiceType { get { return rateServiceType; } set { rateServiceType = value; } }
        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.PackagingType RatePackagingType { get { return ratePackagingType; } set { ratePackagingType = value; } }
        public System.Nullable<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.SmartPostIndiciaType> RateSmartPostIndicia { get { return rateSmartPostIndicia; } set { rateSmartPostIndicia = value; } }
    }
}
