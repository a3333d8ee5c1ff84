/*
 * Represents an FWS external carrier timeout, built either with a fixed default message or from
 * serialized data.
 */
using System.Runtime.Serialization;
using WeltaZo.Integration.Exceptions;

namespace App.Fws.Exceptions
{
    internal class CarrierTimeoutException : ExternalCarrierTimeoutDataAccessException
    {
        private const string DefaultMessage = "External carrier timeout (FWS)";

        /// <summary>
        /// Takes no arguments, so every instance built here carries the same default message.
        /// </summary>
        public CarrierTimeoutException() : base(DefaultMessage)
        {
        }

        /// <summary>
        /// Passes the serialized state unchanged to the base type's matching constructor.
        /// </summary>
        protected CarrierTimeoutException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
