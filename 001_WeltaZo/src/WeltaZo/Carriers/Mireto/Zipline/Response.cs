/*
 * Data contracts that DataContractJsonSerializer reads from and writes to the carrier's JSON
 * bodies: order and status replies, errors, cancellations and access tokens. Each property takes
 * its JSON member name from DataMember, so a property name can differ from its wire name. No
 * member is marked required, so a member missing from the JSON leaves its property at null or 0.
 * The reply classes share a status plus payload shape and differ in the payload type they read.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Mireto.Zipline
{
    /// <summary>
    /// Order fixes the serialized sequence as name, code, address, phoneNumber. The other classes
    /// set no Order, so the serializer writes their members in its default alphabetical order.
    /// </summary>
    [DataContract]
    internal class Store
    {
        [DataMember(Name = "name", Order = 0)]
        public string Name { get; set; }
        [DataMember(Name = "code", Order = 1)]
        public string Code { get; set; }
        [DataMember(Name = "address", Order = 2)]
        public Address Address { get; set; }
        [DataMember(Name = "phoneNumber", Order = 3)]
        public string PhoneNumber { get; set; }
    }

    /// <summary>
    /// A body of this shape can also be read as ErrorResponse, because the serializer ignores JSON
    /// members that a contract does not declare.
    /// </summary>
    [DataContract]
    public class OrderResponse
    {
        [DataMember(Name = "status")]
        public string Status { get; set; }
        [DataMember(Name = "payload")]
        public Payload Payload { get; set; }
    }

    [DataContract]
    public class Payload
    {
        [DataMember(Name = "id")]
        public string Id { get; set; }
        [DataMember(Name = "trackingRef")]
        public string TrackingRef { get; set; }
        /// <summary>
        /// Read from the JSON string form of the URL; it stays null when the member is absent.
        /// </summary>
        [DataMember(Name = "trackingUrl")]
        public System.Uri TrackingUrl { get; set; }
        [DataMember(Name = "status")]
        public string Status { get; set; }
        /// <summary>
        /// StatusTime is kept as raw text. TStatusTime is a separate numeric member that stays 0
        /// when absent.
        /// </summary>
        [DataMember(Name = "statusTime")]
        public string StatusTime { get; set; }
        [DataMember(Name = "tStatusTime")]
        public long TStatusTime { get; set; }
        [DataMember(Name = "errorCode")]
        public string ErrorCode { get; set; }
        [DataMember(Name = "errorMessage")]
        public string ErrorMessage { get; set; }
    }

    [DataContract]
    public class StatusResponse
    {
        [DataMember(Name = "status")]
        public string Status { get; set; }

        /// <summary>
        /// The property is named Info, but it still binds to the JSON member "payload".
        /// </summary>
        [DataMember(Name = "payload")]
        public StatusInfo Info { get; set; }
    }

    [DataContract]
    public class StatusInfo
    {
        [DataMember(Name = "trackingRef")]
        public string TrackingRef { get; set; }

        [DataMember(Name = "status")]
        public string Status { get; set; }

        [DataMember(Name = "message")]
        public string Message { get; set; }

        /// <summary>
        /// Numeric members default to 0 when missing, so an absent distance or price looks the same
        /// as a real 0.
        /// </summary>
        [DataMember(Name = "distanceInMeters")]
        public double DistanceInMeters { get; set; }

        [DataMember(Name = "price")]
        public double Price { get; set; }

        /// <summary>
        /// Both dates are kept as strings and are not parsed here.
        /// </summary>
        [DataMember(Name = "deliveryDate")]
        public string DeliveryDate { get; set; }

        [DataMember(Name = "estimatedDeliveryAt")]
        public string EstimatedDeliveryAt { get; set; }

        [DataMember(Name = "errorCode")]
        public string ErrorCode { get; set; }

        [DataMember(Name = "errorMessage")]
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// Has the same status and payload shape as OrderResponse, but its payload holds only the error
    /// fields.
    /// </summary>
    [DataContract]
    internal class ErrorResponse
    {
        [DataMember(Name = "status")]
        public string Status { get; set; }

        [DataMember(Name = "payload")]
        public ErrorPayload Payload { get; set; }
    }

    [DataContract]
    internal class ErrorPayload
    {
        [DataMember(Name = "errorCode")]
        public string ErrorCode { get; set; }

        [DataMember(Name = "errorMessage")]
        public string ErrorMessage { get; set; }
    }

    [DataContract]
    internal class CancelResponse
    {
        /// <summary>
        /// Unlike the other replies, this one maps "success" onto Status and "data" onto Payload.
        /// </summary>
        [DataMember(Name = "success")]
        public string Status { get; set; }

        [DataMember(Name = "data")]
        public CancelPayload Payload { get; set; }
    }

    [DataContract]
    internal class CancelPayload
    {
        [DataMember(Name = "message")]
        public string Message { get; set; }
        [DataMember(Name = "orderStatus")]
        public string OrderStatus { get; set; }
        /// <summary>
        /// Billable is read as a string rather than a bool, so callers compare its text.
        /// </summary>
        [DataMember(Name = "billable")]
        public string Billable { get; set; }
    }

    [DataContract]
    internal class AccessTokenResponse
    {
        [DataMember(Name = "accessToken")]
        public string AccessToken { get; set; }

        [DataMember(Name = "tokenType")]
        public string TokenType { get; set; }

        /// <summary>
        /// ExpiresIn is a string, so callers must parse it to get a number.
        /// </summary>
        [DataMember(Name = "expiresIn")]
        public string ExpiresIn { get; set; }

        [DataMember(Name = "refreshToken")]
        public string RefreshToken { get; set; }

        /// <summary>
        /// Scope is read from a JSON array and is null when the member is absent.
        /// </summary>
        [DataMember(Name = "scope")]
        public string[] Scope { get; set; }
    }

    [DataContract]
    internal class AccessTokenError
    {
        /// <summary>
        /// Like CancelResponse, this reads the "success" member, here into a property of that name.
        /// </summary>
        [DataMember(Name = "success")]
        public string Success { get; set; }

        [DataMember(Name = "error")]
        public string Error { get; set; }
    }
}
