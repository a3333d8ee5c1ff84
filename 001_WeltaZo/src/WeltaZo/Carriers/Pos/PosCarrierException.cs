/*
 * Defines three exception types for the POS carrier. Their string constructors append a numeric
 * code in parentheses to the message: 903 for general carrier errors, 908 for API failures and 907
 * for merchant token failures. PosApiException can also build its message from a deserialized
 * error response, joining one parenthesized entry for each listed error.
 */
using WeltaZo.Integration.Exceptions;

namespace WeltaZo.Carriers.Pos
{
    internal class PosCarrierException : CarrierModuleException
    {
        #region Members
        private string detail;

        private const int ErrorCode = 903;
        #endregion Members

        #region Constructors
        /// <summary>
        /// For example, the message "Lookup failed" becomes "Lookup failed(903)", with no space
        /// before the code.
        /// </summary>
        public PosCarrierException(string message)
            : base(message + "(" + ErrorCode + ")", null)
        {

        }
        #endregion Constructors

        #region Properties
        public string Detail
        {
            get { return detail; }
            private set { detail = value; }
        }
        #endregion Properties
    }

    internal class PosApiException : CarrierModuleException
    {
        #region Members
        private string detail;

        private const int ErrorCode = 908;
        private const string DefaultErrorMessage = "(UspsApi) Transaction failed";
        #endregion Members

        #region Constructors
        public PosApiException(string message)
            : base(message + "(" + ErrorCode + ")", null)
        { }
        public PosApiException(string message, System.Exception innerException)
            : base(message + "(" + ErrorCode + ")", innerException)
        { }

        /// <summary>
        /// Unlike the string constructors, this one does not append the 908 code; the whole message
        /// comes from GetErrorMessage, and no inner exception is passed.
        /// </summary>
        public PosApiException(WeltaZo.Carriers.Pos.Api.ResponseModels.ErrorResponse errorResponse)
            : base(GetErrorMessage(errorResponse))
        { }
        /// <summary>
        /// Chooses the message in this order: the default text when the response or its error is
        /// missing; otherwise one parenthesized entry per listed error, so two errors give
        /// "(UspsApi) (first)(second)"; otherwise the error's code and message.
        /// </summary>
        private static string GetErrorMessage(WeltaZo.Carriers.Pos.Api.ResponseModels.ErrorResponse errorResponse)
        {
            if (errorResponse == null ||
                errorResponse.Error == null)
                return DefaultErrorMessage;

            if (errorResponse.Error.Errors != null &&
                errorResponse.Error.Errors.Count > 0)
            {
                var sb = "";
                foreach (var err in errorResponse.Error.Errors)
                {
                    sb += ("(" + GetMoreInfo(err) + ")");
                }

                return "(UspsApi) " + sb;
            }

            return $"(UspsApi) ({errorResponse.Error.Code}) {errorResponse.Error.Message}";
        }
        /// <summary>
        /// Returns the first usable text for one error: a fixed sentence for code 160054, then the
        /// detail joined to the offending parameter, then the title, then the default message. The
        /// default already starts with "(UspsApi)", so a joined message containing it shows that
        /// prefix twice.
        /// </summary>
        private static string GetMoreInfo(WeltaZo.Carriers.Pos.Api.ResponseModels.ErrorMessage errorMessage)
        {
            if (errorMessage.Code == "160054")
            {
                return "Package dimensions and/or weight not valid for the selected service.";
            }

            // The detail and the source parameter must both be present; a detail without a
            // parameter falls through to the title.
            if (!string.IsNullOrEmpty(errorMessage.Detail) &&
                errorMessage.Source != null &&
                !string.IsNullOrEmpty(errorMessage.Source.Parameter))
            {
                return $"{errorMessage.Detail} - {errorMessage.Source.Parameter}";
            }

            if (!string.IsNullOrEmpty(errorMessage.Title))
            {
                return errorMessage.Title;
            }

            return DefaultErrorMessage;
        }
        #endregion Constructors

        #region Properties
        public string Detail
        {
            get { return detail; }
            private set { detail = value; }
        }
        #endregion Properties
    }

    internal class PosMerchantTokenException : CarrierModuleException
    {
        #region Members
        private string detail;

        private const int ErrorCode = 907;
        #endregion Members

        #region Constructors
        public PosMerchantTokenException(string message)
            : base(message + "(" + ErrorCode + ")", null)
        {

        }
        public PosMerchantTokenException(string message, System.Exception innerException)
            : base(message + "(" + ErrorCode + ")", innerException)
        { }
        #endregion Constructors

        #region Properties
        public string Detail
        {
            get { return detail; }
            private set { detail = value; }
        }
        #endregion Properties
    }
}
