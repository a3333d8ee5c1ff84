/*
 * Defines the GSO error types. A rule exception and a fault exception each append "(GSO
 * WebServices)" to the message and pass error number 903 to their base. Two subclasses add fixed
 * messages, one for no response and one for an unavailable delivery service.
 */
using System;
using WeltaZo.Integration.Exceptions;

namespace RuntimeMapper.Resources.CarrierSourceCode.GSO
{
    class GsoWebServiceRuleException : WeltaZoRuleException
    {
        /// <summary>
        /// A message of "Unauthorized" becomes "Unauthorized(GSO WebServices)", with no space
        /// before the suffix.
        /// </summary>
        public GsoWebServiceRuleException(string errorMessage)
            : base(string.Format("{0}(GSO WebServices)", errorMessage), errorNumber)
        {
        }

        public GsoWebServiceRuleException(string errorMessage, Exception innerException)
            : base(string.Format("{0}(GSO WebServices)", errorMessage), errorNumber, innerException)
        {
        }

        /// <summary>
        /// Static initializers run before any instance is built, so the base constructors receive
        /// 903 even though the field is declared after them.
        /// </summary>
        private static int errorNumber = 903;
    }

    class GsoWebServiceFaultException : WeltaZoFaultException
    {
        public GsoWebServiceFaultException(string errorMessage)
            : base(string.Format("{0}(GSO WebServices)", errorMessage), errorNumber)
        {
        }

        public GsoWebServiceFaultException(string errorMessage, Exception innerException)
            : base(string.Format("{0}(GSO WebServices)", errorMessage), errorNumber, innerException)
        {
        }

        private static int errorNumber = 903;
    }

    class GsoNoResponseException : GsoWebServiceFaultException
    {
        private const string Message = "Transation failed. No response from server.";

        public GsoNoResponseException()
            : base(Message)
        {
        }
    }

    class GsoServiceNotAvailableException : GsoWebServiceRuleException
    {
        private const string Message = "Delivery service is not available to the destination";

        public GsoServiceNotAvailableException()
            : base(Message)
        {
        }
    }
}
