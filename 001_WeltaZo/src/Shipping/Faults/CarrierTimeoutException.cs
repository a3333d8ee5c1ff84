/*
 * Internal carrier-timeout exception; the public constructor always gives the base class one fixed
 * message, so callers cannot supply their own text.
 */
namespace Shipping.Faults
{
    using WeltaZo.Integration.Exceptions;
    using System.Runtime.Serialization;

    internal class CarrierTimeoutException : ExternalCarrierTimeoutDataAccessException
    {
        private const string TimeoutMessage = "External carrier timeout (Pbi)";

        public CarrierTimeoutException() : base("External carrier timeout (Pbi)")
        {
        }

        /// <summary>
        /// Deserialization constructor that passes the stored data straight to the base.
        /// </summary>
        protected CarrierTimeoutException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
