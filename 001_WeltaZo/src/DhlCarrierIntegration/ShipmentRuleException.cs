/*
 * Represents a broken shipment rule as a WeltaZoRuleException: both message constructors pass the
 * message, error code 903 and any inner exception to the base.
 */
using WeltaZo.Integration.Exceptions;
using System;
using System.Runtime.Serialization;

namespace DhlCarrierIntegration
{
    internal class ShipmentRuleException : WeltaZoRuleException
    {
        /// <summary>
        /// ShipmentFaultException uses the same value, so the exception type, not this code,
        /// separates rule errors from faults.
        /// </summary>
        private const int TechnicalErrorCode = 903;

        public ShipmentRuleException(string message) : base(message, TechnicalErrorCode)
        {
        }

        public ShipmentRuleException(string message, Exception innerException) : base(message, TechnicalErrorCode, innerException)
        {
        }

        protected ShipmentRuleException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
