/*
 * Defines the data-contract body of a shipment request as a flat set of serializable properties,
 * whose nested objects carry the service, the two parties, pickup and delivery, the packages and
 * optional extras.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Fsd
{
    /// <summary>
    /// Only members marked DataMember are serialized. Because no Name is given, the wire names are
    /// the camelCase property names exactly as written, so renaming a property changes the payload.
    /// </summary>
    [DataContract]
    internal class FsdShipRequest
    {
        [DataMember]
        public string trackingNumber { get; set; }

        /// <summary>
        /// Nullable, so the date can be left without a value instead of being forced to zero.
        /// </summary>
        [DataMember]
        public long? lastModifiedDate { get; set; }

        [DataMember]
        public Service service { get; set; }
        
        [DataMember]
        public string category { get; set; }
        
        [DataMember]
        public PickupDetail pickupDetail { get; set; }
        
        [DataMember]
        public DeliveryDetail deliveryDetail { get; set; }
        
        [DataMember]
        public Shipper shipper { get; set; }
        
        [DataMember]
        public Recipient recipient { get; set; }
        
        [DataMember]
        public TotalDeclaredValue totalDeclaredValue { get; set; }
        
        /// <summary>
        /// Packages are held as a List, so they keep the order in which they are added.
        /// </summary>
        [DataMember]
        public List<Package> packages { get; set; }

        [DataMember]
        public string contentDescription { get; set; }

        [DataMember]
        public DisplayImage displayImage { get; set; }

        [DataMember]
        public ExternalReferences externalReferences { get; set; }

        [DataMember]
        public Notifications notifications { get; set; }

        [DataMember]
        public VisibilityReleases visibilityReleases { get; set; }

        [DataMember]
        public Vendor vendor { get; set; }
    }
}
