using System.Runtime.Serialization;
using System.Collections.Generic;

namespace WeltaZo.Carriers.Fsd
{
    /// <summary>
    /// Initialize a new instance of <see cref="FsdShipResponse"/>
    /// </summary>
    [DataContract]
    internal class FsdShipResponse
    {
        /// <summary>
        /// Gets or sets the unique identifier for the package or envelope that was generated
        /// </summary>
        [DataMember]
        public string trackingNumber { get; set; }

        /// <summary>
        /// Gets or sets the time the shipment was created, in milliseconds since January 1st, 1970.
        /// </summary>
        [DataMember]
        public long shipmentCreateDate { get; set; }

        /// <summary>
        /// Gets or sets the list of available labels
        /// </summary>
        [DataMember]
        public List<Label> labels { get; set; }

        /// <summary>
        /// Gets or sets the service under which this shipment will be shipped
        /// </summary>
        [DataMember]
        public Service service { get; set; }

        /// <summary>
        /// Gets or sets the pricing zone for the shipment
        /// </summary>
        [DataMember]
        public string pricingZone { get; set; }

        /// <summary>
        /// Gets or sets the amount
        /// </summary>
        [DataMember]
        public CurrencyAmount chargeAmount { get; set; }

        /// <summary>
        /// Gets or sets the individual charges which account for the total package rate
        /// </summary>
        [DataMember]
        public List<ChargeDetail> chargeDetails { get; set; }

        /// <summary>
        /// Gets or sets the weight of an object in the specified units
        /// </summary>
        [DataMember]
        public PackageWeight totalWeight { get; set; }

        /// <summary>
        /// Gets or sets the number of packages included in the shipment
        /// </summary>
        [DataMember]
        public int totalPackageCount { get; set; }

        /// <summary>
        /// Gets or sets the references linked to the shipment for reporting purposes
        /// </summary>
        [DataMember]
        public List<Package> packages { get; set; }

        /// <summary>
        /// Gets or sets the estimated time the package will be picked up, in milliseconds since January 1st, 1970
        /// </summary>
        [DataMember]
        public long estPickupTime { get; set; }

        /// <summary>
        /// Gets or sets the estimated time the package will be delivered, in milliseconds since January 1st, 1970
        /// </summary>
        [DataMember]
        public long estDeliveryTime { get; set; }

        /// <summary>
        /// Gets or sets the references linked to the shipment for reporting purposes
        /// </summary>
        [DataMember]
        public ShipmentReferences externalReferences { get; set; }
    }
}
