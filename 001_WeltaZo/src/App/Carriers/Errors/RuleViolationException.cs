namespace App.Carriers.Errors
{
    using System;
    using System.Runtime.Serialization;
    using WeltaZo.Integration.Exceptions;

    /// <summary>
    /// Exception that is thrown when a carrier call violates a rule.
    /// </summary>
    internal class RuleViolationException : WeltaZoRuleException
    {
        /// <summary>
        /// Standardized exception code.
        /// </summary>
        private const int NewErrorCode = 903;

        /// <summary>
        /// Initializes a new instance of the <see cref="RuleViolationException"/> class.
        /// </summary>
        /// <param name="message">Custom message for the exception.</param>
        public RuleViolationException(string message)
            : base(message, NewErrorCode)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RuleViolationException"/> class.
        /// </summary>
        /// <param name="message">Custom message for the exception.</param>
        /// <param name="innerException">Inner exception to be wrapped in this instance.</param>
        public RuleViolationException(string message, Exception innerException)
            : base(message, NewErrorCode, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RuleViolationException"/> class.
        /// </summary>
        /// <param name="info">Serialization information for the exception.</param>
        /// <param name="context">Streaming context for the exception.</param>
        protected RuleViolationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
