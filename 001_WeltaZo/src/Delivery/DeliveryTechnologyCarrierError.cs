/*
 * Defines the delivery area's exception types on top of the integration exception bases. The rule
 * and fault exceptions add a "(deliv)" suffix to the caller's message and always pass the fixed
 * number 903 to their base. The shipping message exception passes the caller's message and number
 * through unchanged. The timeout exception supplies one fixed message. Every class has a protected
 * serialization constructor that forwards to its base.
 */
using WeltaZo.Integration.Exceptions;
using System;
using System.Runtime.Serialization;

namespace Delivery
{
    internal class DeliveryRuleException : WeltaZoRuleException
    {
        const Int32 DeliveryTechnologyExceptionNumber = 903;

        /// <summary>
        /// The suffix is added with no space, so "Bad weight" becomes "Bad weight(deliv)".
        /// </summary>
        public DeliveryRuleException(String message)
            : base($"{message}(deliv)", DeliveryTechnologyExceptionNumber)
        {
        }
        public DeliveryRuleException(String message, Exception innerException)
            : base($"{message}(deliv)", DeliveryTechnologyExceptionNumber, innerException)
        {
        }
        protected DeliveryRuleException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Builds its message and number the same way as DeliveryRuleException, but derives from the
    /// fault base instead of the rule base.
    /// </summary>
    internal class DeliveryFaultException : WeltaZoFaultException
    {
        const Int32 DeliveryTechnologyExceptionNumber = 903;

        public DeliveryFaultException(String message)
            : base($"{message}(deliv)", DeliveryTechnologyExceptionNumber)
        {
        }
        public DeliveryFaultException(String message, Exception innerException)
            : base($"{message}(deliv)", DeliveryTechnologyExceptionNumber, innerException)
        {
        }
        protected DeliveryFaultException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Adds no suffix and no fixed number, so the caller chooses both.
    /// </summary>
    internal class ShippingMessageException : ShippingException
    {
        public ShippingMessageException(String message, int messageNumber) : 
            base(message, messageNumber)
        {
        }
        public ShippingMessageException(String message, int messageNumber, Exception innerException) :
            base(message, messageNumber, innerException)
        {
        }
        protected ShippingMessageException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    internal class ExternalCarrierTimeoutException : ExternalCarrierTimeoutDataAccessException
    {
        private const string DeliveryTechnologyExceptionMessage = "External carrier timeout (deliv)";
        /// <summary>
        /// Takes no arguments, so every instance carries the same message.
        /// </summary>
        public ExternalCarrierTimeoutException()
            : base(DeliveryTechnologyExceptionMessage) 
        {
        }
        protected ExternalCarrierTimeoutException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
