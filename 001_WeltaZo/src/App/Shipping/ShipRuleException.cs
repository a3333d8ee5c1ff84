/*
 * Shipping rule exception. Every constructor passes error code 903 to the shared rule base, which
 * takes a message, an optional inner exception, or serialization data.
 */
using System;
using WeltaZo.Integration.Exceptions;
using System.Runtime.Serialization;

namespace App.Shipping
{
    [Serializable()]
    class ShipRuleException : WeltaZo.Integration.Exceptions.WeltaZoRuleException
    {
        /// <summary>
        /// Same code as ShipFaultException.
        /// </summary>
        const int errorCode = 903;
        public ShipRuleException(string message) : base(message, errorCode) { }
        public ShipRuleException(string message, System.Exception innerException) : base(message, errorCode, innerException) { }
        protected ShipRuleException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
