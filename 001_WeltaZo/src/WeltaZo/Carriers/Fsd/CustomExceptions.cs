/*
 * Defines this carrier's error types and a generic wrapper for HTTP replies. Rule and fault
 * exceptions each append a fixed service suffix to the message and pass error code 903 to their
 * base class. Each has an overload that keeps an inner exception. The empty-response and
 * delivery-unavailable exceptions derive from those two and supply fixed text, so a catch of the
 * broader fault or rule type also catches them. FsdResponse<T> copies status from an
 * HttpWebResponse when one is given and carries a typed payload beside error fields that no
 * constructor here sets.
 */
namespace WeltaZo.Carriers.Fsd
{
    using System;

    using WeltaZo.Integration.DataObjects.Shipping;
    using WeltaZo.Integration.Exceptions;

    // CHANGE: Rule Exception Class
    internal class FsdRuleException : WeltaZoRuleException
    {
        /// <summary>
        /// Passed to the base as the error code; FsdFaultException below uses the same 903, so the
        /// code alone does not tell a rule error from a fault.
        /// </summary>
        private static int errorCode = 903;
        // HELP: Legacy formatting. Probably should be changed but no compelling reason.
        public FsdRuleException(string errorMessage)
            : base($"{errorMessage}(FedEx SameDay City WebServices)", errorCode)
        {
        }

        // NU805: Base constructor overload with innerException.
        public FsdRuleException(string errorMessage, Exception innerException)
            : base($"{errorMessage}(FedEx SameDay City WebServices)", errorCode, innerException)
        {
        }
    }

    // CHANGE: Fault Exception Class
    internal class FsdFaultException : WeltaZoFaultException
    {
        private static int errorCode = 903;
        // HELP: Legacy formatting. Probably should be changed but no compelling reason.
        public FsdFaultException(string errorMessage)
            : base($"{errorMessage}(FedEx SameDay City WebServices)", errorCode)
        {
        }

        // NU805: Base constructor overload with innerException.
        public FsdFaultException(string errorMessage, Exception innerException)
            : base($"{errorMessage}(FedEx SameDay City WebServices)", errorCode, innerException)
        {
        }
    }

    // CHANGE: Returns Empty Response Error
    internal class FsdEmptyResponseException : FsdFaultException
    {
        /// <summary>
        /// Goes up through FsdFaultException, which appends the service suffix, so the final
        /// message is this text followed by that suffix.
        /// </summary>
        private const string EmptyResponseMessage = "Transation failed. No repsonse from server.";

        public FsdEmptyResponseException()
            : base(EmptyResponseMessage)
        {
        }
    }

    // NU805: HELP: FSD Delivery Options-Unavailable Delivery Options Exception Class.
    internal class FsdDeliveryUnavailableException : FsdRuleException
    {
        /// <summary>
        /// Derives from FsdRuleException, so the base appends the service suffix and code 903, and
        /// a handler for rule exceptions also receives this one.
        /// </summary>
        private const string UnavailableMessage = "Delivery service is not available to the destination";

        public FsdDeliveryUnavailableException()
            : base(UnavailableMessage)
        {
        }
    }
    
    ////////////////////////////////////////////////////////////////////////////////
    // Generic response class.    
    //
    internal sealed class FsdResponse<T>
    {
        /// <summary>
        /// Stays at default(HttpStatusCode), numeric zero, when built from a message or from a null
        /// response.
        /// </summary>
        public System.Net.HttpStatusCode StatusCode;
        public string StatusMessage;
        /// <summary>
        /// ErrorCode, ErrorCategory and ErrorDescription are set by no constructor here; they
        /// remain null until a caller assigns them.
        /// </summary>
        public string ErrorCode;
        public string ErrorCategory;
        public string ErrorDescription;
        private T responseObject;

        public T ResponseObject
        {
            get { return this.responseObject; }
            set { this.responseObject = value; }
        }

        public FsdResponse(System.Net.HttpWebResponse response)
        {
            // A null response leaves StatusCode and StatusMessage at their defaults instead of
            // throwing.
            if (response != null)
            {
                this.StatusCode = response.StatusCode;
                this.StatusMessage = response.StatusDescription;
            }
        }

        /// <summary>
        /// Used when there is no HTTP response at all; only the message is set and the payload
        /// stays default(T).
        /// </summary>
        public FsdResponse(string message)
        {
            this.StatusMessage = message;
        }

        public FsdResponse(System.Net.HttpWebResponse response, T responseObject)
        {
            if (response != null)
            {
                this.StatusCode = response.StatusCode;
                this.StatusMessage = response.StatusDescription;
            }

            // The payload is stored even when response is null, so an instance can carry data with
            // no status.
            this.ResponseObject = responseObject;
        }
    }
} // WeltaZo.Carriers.Fsd
