/*
 * Timeout exception for the Pos carrier that always passes one fixed message to its base. The
 * protected constructor rebuilds an instance from serialization data.
 */
using WeltaZo.Integration.Exceptions;
using System.Runtime.Serialization;

namespace UspsPosExceptions
{
    internal class PosCarrierTimeoutException : ExternalCarrierTimeoutDataAccessException
    {
        private const string _errorMessage = "External carrier timeout (Pos)";

        public PosCarrierTimeoutException()
            : base(_errorMessage)
        {
        }

        protected PosCarrierTimeoutException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {            
        }
    }
}
