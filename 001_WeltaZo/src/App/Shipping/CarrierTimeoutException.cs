/*
 * Signals that an external carrier timed out. It uses the shared carrier-timeout base with a fixed
 * message, and has the serialization constructor needed to rebuild it.
 */
using System;
using System.Runtime.Serialization;

namespace App.Shipping
{
    [Serializable]
    class CarrierTimeoutException : WeltaZo.Integration.Exceptions.ExternalCarrierTimeoutDataAccessException
    {
        private const string MESSAGE = "External carrier timeout (Cal)";
        public CarrierTimeoutException() : base(MESSAGE) { }
        protected CarrierTimeoutException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
