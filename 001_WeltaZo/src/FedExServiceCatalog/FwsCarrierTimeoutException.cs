/*
 * Defines a timeout exception for the FWS carrier that derives from the shared external-carrier
 * timeout type and always passes a fixed message.
 */
using System.Runtime.Serialization;
using WeltaZo.Integration.Exceptions;

namespace FedExServiceCatalog
{
    internal class FwsCarrierTimeoutException : ExternalCarrierTimeoutDataAccessException
    {
        private const string DefaultMessage = "External carrier timeout (FWS)";

        public FwsCarrierTimeoutException()
            : base("External carrier timeout (FWS)")
        {
        }

        /// <summary>
        /// Deserialization constructor that hands the stored exception state to the base type.
        /// </summary>
        protected FwsCarrierTimeoutException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
