/*
 * Data contracts for the rate reply: FsdRateResponse holds a list of ShipmentRate entries, each
 * carrying a ShippingService, and the JSON reader fills them through their public properties. The
 * DataMember attributes set no Name, so the lower-case property names are the JSON keys, and
 * renaming a property changes the wire format. FsdRate reads serviceType, chargeDetails,
 * totalWeight and pricingZone; the other members are filled but not read there.
 */
using System.Collections.Generic;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace WeltaZo.Carriers.Fsd
{
    /// <summary>
    /// One shipping service inside a rate entry; FsdRate compares serviceType with the site's
    /// service code, ignoring case, to choose the rate it returns.
    /// </summary>
    [DataContract]
    internal class ShippingService
    {
        private string _serviceType;
        private string _signatureService;
        private object _specialServices;
        private object _restrictions;

        [DataMember]
        public string serviceType
        {
            get { return _serviceType; }
            set { _serviceType = value; }
        }

        [DataMember]
        public string signatureService
        {
            get { return _signatureService; }
            set { _signatureService = value; }
        }

        /// <summary>
        /// Typed as object so any JSON shape is accepted here; the same holds for restrictions and
        /// for the two estimated times in ShipmentRate.
        /// </summary>
        [DataMember]
        public object specialServices
        {
            get { return _specialServices; }
            set { _specialServices = value; }
        }

        [DataMember]
        public object restrictions
        {
            get { return _restrictions; }
            set { _restrictions = value; }
        }
    }

    [DataContract]
    internal class ShipmentRate
    {
        private List<ChargeDetail> _chargeDetails;
        private ShippingService _shippingService;
        private object _estPickupTime;
        private object _estDeliveryTime;
        private string _pricingZone;
        private PackageWeight _totalWeight;
        private int _pieces;

        [DataMember]
        public List<ChargeDetail> chargeDetails
        {
            get { return _chargeDetails; }
            set { _chargeDetails = value; }
        }

        [DataMember]
        public ShippingService shippingService
        {
            get { return _shippingService; }
            set { _shippingService = value; }
        }

        [DataMember]
        public object estPickupTime
        {
            get { return _estPickupTime; }
            set { _estPickupTime = value; }
        }

        [DataMember]
        public object estDeliveryTime
        {
            get { return _estDeliveryTime; }
            set { _estDeliveryTime = value; }
        }

        [DataMember]
        public string pricingZone
        {
            get { return _pricingZone; }
            set { _pricingZone = value; }
        }

        [DataMember]
        public PackageWeight totalWeight
        {
            get { return _totalWeight; }
            set { _totalWeight = value; }
        }

        /// <summary>
        /// A missing key leaves this at 0, since no member is marked as required.
        /// </summary>
        [DataMember]
        public int pieces
        {
            get { return _pieces; }
            set { _pieces = value; }
        }
    }
}
