/*
 * Request body sent to the carrier for a rate quote. FsdRateRequestGenerator.Execute fills it in,
 * and it is serialized with the lower-case property names as JSON keys.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace WeltaZo.Carriers.Fsd
{
    /// <summary>
    /// Members left null are written as JSON null, because the DataMember attributes keep the
    /// serializer's default of emitting default values.
    /// </summary>
    [DataContract]
    internal class FsdRateRequest
    {
        private Service _mService;
        private PickupDetail _mPickupDetail;
        private DeliveryDetail _mDeliveryDetail;
        private Shipper _mShipper;
        /// <summary>
        /// The generator always puts exactly one package here.
        /// </summary>
        private List<Package> _mPackages;
        private TotalDeclaredValue _mTotalDeclaredValue;
        private Vendor _vendor;

        [DataMember]
        public Service service
        {
            get { return _mService; }
            set { _mService = value; }
        }

        [DataMember]
        public PickupDetail pickupDetail
        {
            get { return _mPickupDetail; }
            set { _mPickupDetail = value; }
        }

        [DataMember]
        public DeliveryDetail deliveryDetail 
        {
            get { return _mDeliveryDetail; }
            set { _mDeliveryDetail = value; }
        }

        [DataMember]
        public Shipper shipper
        {
            get { return _mShipper; }
            set { _mShipper = value; }
        }

        [DataMember]
        public List<Package> packages
        {
            get { return _mPackages; }
            set { _mPackages = value; }
        }

        /// <summary>
        /// Always set by the generator, with an amount of 0 when no positive declared value is
        /// given.
        /// </summary>
        [DataMember]
        public TotalDeclaredValue totalDeclaredValue
        {
            get { return _mTotalDeclaredValue; }
            set { _mTotalDeclaredValue = value; }
        }

        /// <summary>
        /// The generator sets an empty Vendor object here.
        /// </summary>
        [DataMember]
        public Vendor vendor
        {
            get { return _vendor; }
            set { _vendor = value; }
        }
    }
}
