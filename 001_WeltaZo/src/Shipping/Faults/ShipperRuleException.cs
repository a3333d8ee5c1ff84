/*
 * Shipping rule exception built on WeltaZoRuleException; each message constructor passes error
 * code 903 to the base, mirroring the fault exception but on a different base type.
 */
namespace Shipping.Faults
{
    using WeltaZo.Integration.Exceptions;
    using System;
    using System.Runtime.Serialization;

    internal class ShipperRuleException : WeltaZoRuleException
    {
        private const int ErrorCode = 903;

        /// <summary>
        /// The fault exception uses the same code 903, so callers must tell the two apart by type
        /// rather than by code.
        /// </summary>
        public ShipperRuleException(string message) : base(message, 903)
        {
        }

        public ShipperRuleException(string message, Exception innerException) : base(message, 903, innerException)
        {
        }

        protected ShipperRuleException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
