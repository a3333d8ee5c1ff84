namespace bNP
{
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
    using bQt;
#endif
    using WeltaZo.Integration.Exceptions;
    using System;
    /// <summary>
    /// Rule error for this carrier, always using error number 903.
    /// </summary>
    internal class PbiRuleException : WeltaZoRuleException
    {
        private const int ErrorNumber = 903;

        /// <summary>
        /// The message gets "(Pbi)" appended directly, with no space before it.
        /// </summary>
        public PbiRuleException(string errorMessage) : base(errorMessage + "(Pbi)", PbiRuleException.ErrorNumber) { }
        public PbiRuleException(string errorMessage, Exception innerException) : base(errorMessage + "(Pbi)", PbiRuleException.ErrorNumber, innerException) { }
    }
}
