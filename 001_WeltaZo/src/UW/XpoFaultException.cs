/*
 * Exception for XPO API faults, carrying code 903 and with "(XPO API)" appended directly to the
 * message, so "Timeout" becomes "Timeout(XPO API)".
 */
namespace UW
{
    using System;

    using WeltaZo.Integration.Exceptions;

    internal class XpoFaultException : WeltaZoFaultException
    {
        private static int ErrorCode = 903;

        public XpoFaultException(string errorMessage)
            : base(message: $"{errorMessage}(XPO API)", number: ErrorCode) { }

        public XpoFaultException(string errorMessage, Exception innerException)
            : base(message: $"{errorMessage}(XPO API)", number: ErrorCode, innerException: innerException) { }
    }
}
