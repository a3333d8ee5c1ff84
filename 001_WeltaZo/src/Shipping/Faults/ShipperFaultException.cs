/*
 * Shipping fault exception built on WeltaZoFaultException; each message constructor passes error
 * code 903 to the base, and the two-argument overload also keeps the underlying cause.
 */
namespace Shipping.Faults
{
    using WeltaZo.Integration.Exceptions;
    using System;
    using System.Runtime.Serialization;

    internal class ShipperFaultException : WeltaZoFaultException
    {
        private const int ErrorCode = 903;

        public ShipperFaultException(string message) : base(message, 903)
        {
        }

        public ShipperFaultException(string message, Exception innerException) : base(message, 903, innerException)
        {
        }

        /// <summary>
        /// This deserialization path passes no code itself and defers entirely to the base.
        /// </summary>
        protected ShipperFaultException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
