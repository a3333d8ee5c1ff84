namespace App.Carriers.Errors
{
    using System;
    using System.Runtime.Serialization;
    using WeltaZo.Integration.Exceptions;

    /// <summary>
    /// Exception that indicates a fault was identified during a carrier call.
    /// </summary>
    internal class CarrierFaultException : WeltaZoFaultException
    {
        /// <summary>
        /// Standardized exception code.
        /// </summary>
        private const int NewErrorCode = 903;

        /// <summary>
        /// Initializes a new instance of the <see cref="CarrierFaultException"/> class.
        /// </summary>
        /// <param name="message">Custom message for the exception.</param>
        public CarrierFaultException(string message)
            : base(message, NewErrorCode)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CarrierFaultException"/> class.
        /// </summary>
        /// <param name="message">Custom message for the exception.</param>
        /// <param name="innerException">Inner exception to be wrapped in this instance.</param>
        public CarrierFaultException(string message, Exception innerException)
            : base(message, NewErrorCode, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CarrierFaultException"/> class.
        /// </summary>
        /// <param name="info">Serialization information for the exception.</param>
        /// <param name="context">Streaming context for the exception.</param>
        protected CarrierFaultException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Exception that is thrown if the external carrier request is timed out.
    /// </summary>
    internal class CarrierTimeoutException : ExternalCarrierTimeoutDataAccessException
    {
        #region Fields

        /// <summary>
        /// Exception message.
        /// </summary>
        private const string MessagePrefix = "External carrier timeout (Rsd)";

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CarrierTimeoutException"/> class.
        /// </summary>
        public CarrierTimeoutException()
            : base(MessagePrefix)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CarrierTimeoutException"/> class.
        /// </summary>
        /// <param name="info">Serialization information for the exception.</param>
        /// <param name="context">Streaming context for the exception.</param>
        protected CarrierTimeoutException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }

    /// <summary>
    /// Exception thrown when a Roadie rate request returns HTTP 429 (Too Many Requests).
    /// </summary>
    internal class RateLimitExceededException : ExternalCarrierTimeoutDataAccessException
    {
        /// <summary>
        /// Message prefix.
        /// </summary>
        private const string MessagePrefix = "Roadie API returned 429 - Too Many Requests. Retry After";

        /// <summary>
        /// Initializes a new instance of the <see cref="RateLimitExceededException"/> class.
        /// </summary>
        /// <param name="retryAfter">The Retry-After value from the response header.</param>
        public RateLimitExceededException(string retryAfter)
            : base($"{MessagePrefix} {retryAfter}")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RateLimitExceededException"/> class.
        /// </summary>
        /// <param name="info">Serialization information for the exception.</param>
        /// <param name="context">Streaming context for the exception.</param>
        protected RateLimitExceededException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
