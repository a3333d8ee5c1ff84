/*
 * Represents a timed-out Dhl carrier call, always built with one fixed message that the
 * parameterless constructor passes to the carrier timeout base exception.
 */
using WeltaZo.Integration.Exceptions;
using System.Runtime.Serialization;

namespace DhlCarrierIntegration
{
    internal class DhlCarrierTimeoutException : ExternalCarrierTimeoutDataAccessException
    {
        private const string TimeoutMessage = "External carrier timeout (Dhl)";

        public DhlCarrierTimeoutException() : base(TimeoutMessage)
        {
        }

        /// <summary>
        /// Rebuilds a serialized instance, taking its state from info rather than from the fixed
        /// message.
        /// </summary>
        protected DhlCarrierTimeoutException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
