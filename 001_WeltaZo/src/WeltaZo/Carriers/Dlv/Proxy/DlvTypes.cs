/*
 * Typed request and response shapes for a delivery carrier's HTTP API, meant for a data contract
 * serializer. Each DataMember has no Name, so the snake_case property name is the wire name and
 * renaming a property changes the serialized payload. Callers build a DeliveryEstimateOrder, wrap
 * it in DeliveryEstimateOrderWithId or DeliveryEstimateOrderWithAlias to add a store key, and read
 * DeliveryEstimate or Delivery replies. Nested Store, Package, TimeWindow, Customer and Driver
 * objects are shared across these shapes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Dlv.Proxy
{
    /// <summary>
    /// A store as the carrier reports it, embedded in both DeliveryEstimate and Delivery.
    /// </summary>
    [DataContract()]
    internal class Store
    {
        [DataMember()]
        public string id { get; set; }

        /// <summary>
        /// Kept beside id because an estimate request may name the store by either key; each
        /// matches the extra field on one of the two order wrappers.
        /// </summary>
        [DataMember()]
        public string id_alias { get; set; }

        [DataMember()]
        public string name { get; set; }

        [DataMember()]
        public string phone { get; set; }

        [DataMember()]
        public string suite_number { get; set; }

        [DataMember()]
        public string address_line_1 { get; set; }

        [DataMember()]
        public string address_line_2 { get; set; }

        [DataMember()]
        public string address_city { get; set; }

        [DataMember()]
        public string address_state { get; set; }

        [DataMember()]
        public string address_zipcode { get; set; }

        [DataMember()]
        public string type { get; set; }

        /// <summary>
        /// Non-nullable, so a reply without these members deserializes them as false, the same as
        /// an explicit false.
        /// </summary>
        [DataMember()]
        public bool offers_delivery { get; set; }

        [DataMember()]
        public bool offers_fetches { get; set; }

        [DataMember()]
        public string metro_id { get; set; }

    }

    /// <summary>
    /// Estimate request that names the store by its id. With data contract serialization,
    /// base-class members are written before this class's own member, so the payload has
    /// customer_zipcode, packages, ready_by, then store_id.
    /// </summary>
    [DataContract()]
    internal class DeliveryEstimateOrderWithId : DeliveryEstimateOrder
    {
        public DeliveryEstimateOrderWithId(DeliveryEstimateOrder order)
        {
            // Fills the inherited members from the given order through SetPropertiesFrom, typed to
            // the base class; store_id is left null and must be set by the caller.
            this.SetPropertiesFrom<DeliveryEstimateOrder>(order);
        }

        [DataMember()]
        public string store_id { get; set; }
    }

    /// <summary>
    /// Same request as the id variant, but keyed by the store's alias and serialized as
    /// store_id_alias.
    /// </summary>
    [DataContract()]
    internal class DeliveryEstimateOrderWithAlias : DeliveryEstimateOrder
    {
        public DeliveryEstimateOrderWithAlias(DeliveryEstimateOrder order)
        {
            this.SetPropertiesFrom<DeliveryEstimateOrder>(order);
        }

        [DataMember()]
        public string store_id_alias { get; set; }
    }

    /// <summary>
    /// Base estimate request; it has no store key of its own, so it is sent only through one of the
    /// two wrappers above.
    /// </summary>
    [DataContract()]
    internal class DeliveryEstimateOrder
    {
        [DataMember()]
        public string customer_zipcode { get; set; }

        /// <summary>
        /// Timestamps here and in the reply types stay strings; no parsing or time zone handling
        /// happens in these types.
        /// </summary>
        [DataMember()]
        public string ready_by { get; set; }

        [DataMember()]
        public List<Package> packages { get; set; }
    }

    [DataContract()]
    internal class Package
    {
        [DataMember()]
        public string name { get; set; }

        /// <summary>
        /// Price is a string, so its numeric format is whatever the caller writes.
        /// </summary>
        [DataMember()]
        public string price { get; set; }

        [DataMember()]
        public string SKU { get; set; }

        /// <summary>
        /// Dimensions and weight are nullable so an unknown value serializes as null rather than as
        /// a misleading 0.
        /// </summary>
        [DataMember()]
        public Nullable<float> height { get; set; }

        [DataMember()]
        public Nullable<float> width { get; set; }

        [DataMember()]
        public Nullable<float> depth { get; set; }

        [DataMember()]
        public Nullable<float> weight { get; set; }
    }

    [DataContract()]
    internal class DeliveryEstimate
    {
        [DataMember()]
        public string id { get; set; }

        /// <summary>
        /// Written with @ because object is a C# keyword; the serialized name is still object.
        /// </summary>
        [DataMember()]
        public string @object { get; set; }

        [DataMember()]
        public string ready_by { get; set; }

        [DataMember()]
        public List<TimeWindow> delivery_windows { get; set; }

        [DataMember()]
        public List<UnavailableWindow> unavailable_windows { get; set; }

        [DataMember()]
        public Store store { get; set; }

        [DataMember()]
        public string customer_zipcode { get; set; }

        [DataMember()]
        public List<Package> packages { get; set; }

        /// <summary>
        /// A plain float, so a reply that omits distance reads as 0.
        /// </summary>
        [DataMember()]
        public float distance { get; set; }
    }

    [DataContract()]
    internal class TimeWindow
    {
        [DataMember()]
        public string id { get; set; }

        [DataMember()]
        public string starts_at { get; set; }

        [DataMember()]
        public string ends_at { get; set; }

        [DataMember()]
        public string expires_at { get; set; }
    }

    /// <summary>
    /// Unlike TimeWindow it has no id, since these windows are only reported and never chosen.
    /// </summary>
    [DataContract()]
    internal class UnavailableWindow
    {
        [DataMember()]
        public string starts_at { get; set; }

        [DataMember()]
        public string ends_at { get; set; }

        [DataMember()]
        public string expires_at { get; set; }
    }

    [DataContract()]
    internal class Customer
    {
        [DataMember()]
        public string first_name { get; set; }

        [DataMember()]
        public string last_name { get; set; }

        [DataMember()]
        public string business_name { get; set; }

        [DataMember()]
        public string phone { get; set; }

        [DataMember()]
        public string email { get; set; }

        [DataMember()]
        public string address_line_1 { get; set; }

        [DataMember()]
        public string address_line_2 { get; set; }

        [DataMember()]
        public string address_city { get; set; }

        [DataMember()]
        public string address_state { get; set; }

        [DataMember()]
        public string address_zipcode { get; set; }
    }

    [DataContract()]
    internal class Driver
    {
        [DataMember()]
        public string name { get; set; }

        [DataMember()]
        public string photo_url { get; set; }

        [DataMember()]
        public Nullable<float> longitude { get; set; }

        [DataMember()]
        public Nullable<float> latitude { get; set; }
    }

    /// <summary>
    /// A delivery record as returned by the carrier, including status, driver, customer, store and
    /// packages.
    /// </summary>
    [DataContract()]
    internal class Delivery
    {
        [DataMember()]
        public string id { get; set; }

        [DataMember()]
        public string @object { get; set; }

        [DataMember()]
        public string tracking_code { get; set; }

        [DataMember()]
        public string order_reference { get; set; }

        [DataMember()]
        public string status { get; set; }

        [DataMember()]
        public Driver driver { get; set; }

        [DataMember()]
        public string estimated_delivery_at { get; set; }

        [DataMember()]
        public string delivered_at { get; set; }

        [DataMember()]
        public string ready_by { get; set; }

        [DataMember()]
        public TimeWindow delivery_window { get; set; }

        [DataMember()]
        public Customer customer { get; set; }

        [DataMember()]
        public Store store { get; set; }

        /// <summary>
        /// Typed as object, so the concrete runtime type after deserialization depends on the
        /// serializer and the payload.
        /// </summary>
        [DataMember()]
        public object origin_comments { get; set; }

        [DataMember()]
        public bool store_signature_required { get; set; }

        [DataMember()]
        public object destination_comments { get; set; }

        [DataMember()]
        public string customer_signature_type { get; set; }

        /// <summary>
        /// Non-nullable int; an absent value reads as 0.
        /// </summary>
        [DataMember()]
        public int age_required { get; set; }

        [DataMember()]
        public object webhook_url { get; set; }

        [DataMember()]
        public List<Package> packages { get; set; }

        [DataMember()]
        public ExceptionMessage exception { get; set; }

        /// <summary>
        /// The signature can arrive both here and inside proof_of_delivery; the two members are
        /// filled independently.
        /// </summary>
        [DataMember()]
        public ProofOfDelivery proof_of_delivery { get; set; }

        [DataMember()]
        public DestinationSignature destination_signature { get; set; }

    }

    [DataContract()]
    internal class ProofOfDelivery
    {
        [DataMember()]
        public string delivery_photo_url { get; set; }

        [DataMember()]
        public DestinationSignature destination_signature { get; set; }
    }
}
