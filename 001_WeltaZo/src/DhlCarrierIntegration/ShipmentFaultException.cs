/*
 * Represents a shipment fault as a WeltaZoFaultException: both message constructors pass the
 * message, error code 903 and any inner exception to the base.
 */
using WeltaZo.Integration.Exceptions;
using System;
using System.Runtime.Serialization;

namespace DhlCarrierIntegration
{
    internal class ShipmentFaultException : WeltaZoFaultException
    {
        /// <summary>
        /// ShipmentRuleException uses the same 903, so this code alone does not tell a fault from a
        /// rule error.
        /// </summary>
        private const int TechnicalErrorCode = 903;

        public ShipmentFaultException(string message) : base(message, TechnicalErrorCode)
        {
        }

        public ShipmentFaultException(string message, Exception innerException) : base(message, TechnicalErrorCode, innerException)
        {
        }

        protected ShipmentFaultException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
