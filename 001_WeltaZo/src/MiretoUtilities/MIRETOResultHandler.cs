using System;
using WeltaZo.Integration.Exceptions;

namespace MiretoUtilities
{
    /// <summary>
    /// Reports a rule failure as a WeltaZoRuleException with code 903; the protected constructor
    /// follows the .NET pattern for rebuilding it from serialized data.
    /// </summary>
    internal class RuleViolationException : WeltaZoRuleException
    {
        /// <summary>
        /// ShipperFaultException uses the same value, 903, so the code alone cannot tell these two
        /// failures apart; the exception type must.
        /// </summary>
        private const int ErrorCode = 903;

        public RuleViolationException(string message) : base(message, ErrorCode)
        {
        }

        public RuleViolationException(string message, System.Exception innerException) : base(message, ErrorCode, innerException)
        {
        }

        protected RuleViolationException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Has the same three constructors as RuleViolationException but derives from
    /// WeltaZoFaultException, so handlers for fault types catch it and handlers for rule types do
    /// not.
    /// </summary>
    internal class ShipperFaultException : WeltaZoFaultException
    {
        private const int ErrorCode = 903;

        public ShipperFaultException(string message) : base(message, ErrorCode)
        {
        }

        public ShipperFaultException(string message, System.Exception innerException) : base(message, ErrorCode, innerException)
        {
        }

        protected ShipperFaultException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }

    internal class CarrierTimeoutException : ExternalCarrierTimeoutDataAccessException
    {
        private const string TimeoutMessage = "External carrier timeout (MIRETO)";
        /// <summary>
        /// Takes no message, so every instance built here carries the fixed TimeoutMessage text.
        /// </summary>
        public CarrierTimeoutException()
            : base(TimeoutMessage)
        {
        }

        protected CarrierTimeoutException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
