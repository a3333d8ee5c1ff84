/*
 * Rule exception that adds a fixed suffix to every message and always reports error number 904.
 */
namespace WeltaZo.Integration.Logic.Carrier.Xpo
{
    using System;
    using WeltaZo.Integration.Exceptions;

    internal class XpoRuleException : WeltaZoRuleException
    {
        /// <summary>
        /// For example, "Missing weight" becomes "Missing weight(DALSALOR)", with no space before
        /// the suffix.
        /// </summary>
        public XpoRuleException(string errorMessage) : base(string.Format("{0}(DALSALOR)", errorMessage), ErrorNumber)
        { }

        public XpoRuleException(string errorMessage, Exception innerException) :
            base(string.Format("{0}(DALSALOR)", errorMessage), ErrorNumber, innerException)
        { }

        /// <summary>
        /// Static, so its value is set before any constructor passes it to the base.
        /// </summary>
        private static int ErrorNumber = 904;
    }
}
