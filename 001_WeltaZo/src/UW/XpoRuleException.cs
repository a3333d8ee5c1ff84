/*
 * Rule-type counterpart of XpoFaultException with the same code 903 and the same "(XPO API)"
 * message suffix, but derived from WeltaZoRuleException.
 */
namespace UW
{
    using System;

    using WeltaZo.Integration.Exceptions;

    internal class XpoRuleException : WeltaZoRuleException
    {
        private static int ErrorCode = 903;

        public XpoRuleException(string errorMessage)
            : base(message: $"{errorMessage}(XPO API)", number: ErrorCode) { }

        public XpoRuleException(string errorMessage, Exception innerException)
            : base(message: $"{errorMessage}(XPO API)", number: ErrorCode, innerException: innerException) { }
    }
}
