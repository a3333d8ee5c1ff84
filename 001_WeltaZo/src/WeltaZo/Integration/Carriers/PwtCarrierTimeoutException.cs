/*
 * Signals a PWT carrier timeout with a fixed message, relying on its base type for serialization.
 */
using System.Runtime.Serialization;
using WeltaZo.Integration.Exceptions;

namespace WeltaZo.Integration.Carriers
{
    internal class PwtCarrierTimeoutException : ExternalCarrierTimeoutDataAccessException
    {
        private const string DefaultMessage = "External carrier timeout (PWT)";

        /// <summary>
        /// Callers cannot supply their own message; every instance uses the fixed text.
        /// </summary>
        public PwtCarrierTimeoutException() : base(DefaultMessage) { }

        protected PwtCarrierTimeoutException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
