/*
 * Shipping fault exception. Every constructor passes error code 903 to the shared fault base,
 * which takes a message, an optional inner exception, or serialization data.
 */
using System;
using WeltaZo.Integration.Exceptions;
using System.Runtime.Serialization;

namespace App.Shipping
{
    [Serializable()]
    class ShipFaultException : WeltaZo.Integration.Exceptions.WeltaZoFaultException
    {
        /// <summary>
        /// Shares code 903 with ShipRuleException.
        /// </summary>
        const int errorCode = 903;
        public ShipFaultException(string message) : base(message, errorCode) { }
        public ShipFaultException(string message, Exception innerException) : base(message, errorCode, innerException) { }
        protected ShipFaultException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
