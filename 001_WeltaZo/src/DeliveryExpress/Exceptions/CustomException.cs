/*
 * Defines four internal exception types for the DeliveryExpress integration. Two of them wrap the
 * WeltaZo rule and fault bases with a fixed error category. The other two derive from the external
 * carrier timeout base and build their message from constants.
 */
using WeltaZo.Integration.Exceptions;
using System;
using System.Runtime.Serialization;

namespace DeliveryExpress.Exceptions
{
    internal class ShipperRuleViolationException : WeltaZoRuleException
    {
        /// <summary>
        /// Both message constructors pass this category to the base; the serialization constructor
        /// instead restores state from info.
        /// </summary>
        private const int SystemErrorCategory = 903;

        public ShipperRuleViolationException(string message) : base(message, SystemErrorCategory) { }

        public ShipperRuleViolationException(string message, Exception innerException) : base(message, SystemErrorCategory, innerException) { }

        protected ShipperRuleViolationException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    internal class ShipperFaultException : WeltaZoFaultException
    {
        private const int SystemErrorCategory = 903;

        public ShipperFaultException(string message) : base(message, SystemErrorCategory) { }

        public ShipperFaultException(string message, Exception innerException) : base(message, SystemErrorCategory, innerException) { }

        protected ShipperFaultException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }
    /// <summary>
    /// Takes no arguments, so every instance carries the same fixed message and no inner exception.
    /// </summary>
    internal class CarrierTimeoutException : ExternalCarrierTimeoutDataAccessException
    {
        private const string Message = "External carrier timeout (Del)";
        public CarrierTimeoutException() : base(Message) { }
        protected CarrierTimeoutException(SerializationInfo info, StreamingContext context) : base(info, context) { }

    }

    /// <summary>
    /// Shares the timeout base type, so any handler catching that base also catches rate-limit
    /// failures.
    /// </summary>
    internal class CarrierRateLimitException : ExternalCarrierTimeoutDataAccessException
    {
        private const string Message = "DeliveryExpress API returned 429 - Too Many Requests. Retry After";
        /// <summary>
        /// For example, retryAfter "30" yields a message ending "Retry After 30".
        /// </summary>
        public CarrierRateLimitException(string retryAfter) : base($"{Message} {retryAfter}") { }
        protected CarrierRateLimitException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

}
