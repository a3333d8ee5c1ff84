/*
 * Data contract for a shipment as read back from the service: it repeats the request fields and
 * adds a numeric id, state, tracking number, driver contact, price, estimated distance and
 * timestamps. The class is internal, so only this assembly can use it. RequestBody sits outside
 * the contract and only holds what other code assigns to it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Rsd.Api
{
    [DataContract]
    class ShipmentResponse
    {
        /// <summary>
        /// Has no DataMember attribute, so deserializing a response never fills it and serializing
        /// never writes it.
        /// </summary>
        private string _requestBody;
        public string RequestBody
        {
            get => _requestBody;
            set => _requestBody = value;
        }

        /// <summary>
        /// Numeric id, separate from the string reference_id below; a missing id key leaves it at
        /// 0.
        /// </summary>
        private int _id;

        [DataMember(Name = "id")]
        public int Id
        {
            get => _id;
            set => _id = value;
        }

        private string _referenceId;

        [DataMember(Name = "reference_id")]
        public string ReferenceId
        {
            get => _referenceId;
            set => _referenceId = value;
        }

        private string _description;

        [DataMember(Name = "description")]
        public string Description
        {
            get => _description;
            set => _description = value;
        }

        /// <summary>
        /// Shipment state as a raw string; no set of allowed values is defined in this type.
        /// </summary>
        private string _state;

        [DataMember(Name = "state")]
        public string State
        {
            get => _state;
            set => _state = value;
        }

        private string _alternateId1;

        [DataMember(Name = "alternate_id_1")]
        public string AlternateId1
        {
            get => _alternateId1;
            set => _alternateId1 = value;
        }

        private string _alternateId2;

        [DataMember(Name = "alternate_id_2")]
        public string AlternateId2
        {
            get => _alternateId2;
            set => _alternateId2 = value;
        }

        private IList<Item> _items;

        [DataMember(Name = "items")]
        public IList<Item> Items
        {
            get => _items;
            set => _items = value;
        }

        private PickupLocation _pickupLocation;

        [DataMember(Name = "pickup_location")]
        public PickupLocation PickupLocation
        {
            get => _pickupLocation;
            set => _pickupLocation = value;
        }

        private DeliveryLocation _deliveryLocation;

        [DataMember(Name = "delivery_location")]
        public DeliveryLocation DeliveryLocation
        {
            get => _deliveryLocation;
            set => _deliveryLocation = value;
        }

        private string _pickupAfter;

        [DataMember(Name = "pickup_after")]
        public string PickupAfter
        {
            get => _pickupAfter;
            set => _pickupAfter = value;
        }

        private DeliverBetween _deliverBetween;

        [DataMember(Name = "deliver_between")]
        public DeliverBetween DeliverBetween
        {
            get => _deliverBetween;
            set => _deliverBetween = value;
        }

        /// <summary>
        /// Reuses the request's Options type, so an absent extra_compensation reads back as null.
        /// </summary>
        private Options _options;

        [DataMember(Name = "options")]
        public Options Options
        {
            get => _options;
            set => _options = value;
        }

        /// <summary>
        /// Tracking number and driver stay null until the payload contains them.
        /// </summary>
        private string _trackingNumber;

        [DataMember(Name = "tracking_number")]
        public string TrackingNumber
        {
            get => _trackingNumber;
            set => _trackingNumber = value;
        }

        private Contact _driver;

        [DataMember(Name = "driver")]
        public Contact Driver
        {
            get => _driver;
            set => _driver = value;
        }

        /// <summary>
        /// Price and estimated distance are doubles that stay 0 when their keys are absent, so a
        /// real 0 cannot be told apart from a missing value.
        /// </summary>
        private double _price;

        [DataMember(Name = "price")]
        public double Price
        {
            get => _price;
            set => _price = value;
        }

        private double _estimatedDistance;

        [DataMember(Name = "estimated_distance")]
        public double EstimatedDistance
        {
            get => _estimatedDistance;
            set => _estimatedDistance = value;
        }

        /// <summary>
        /// Created and updated timestamps are kept as the raw strings from the payload, with no
        /// parsing into dates.
        /// </summary>
        private string _createdAt;

        [DataMember(Name = "created_at")]
        public string CreatedAt
        {
            get => _createdAt;
            set => _createdAt = value;
        }

        private string _updatedAt;

        [DataMember(Name = "updated_at")]
        public string UpdatedAt
        {
            get => _updatedAt;
            set => _updatedAt = value;
        }
    }
}
