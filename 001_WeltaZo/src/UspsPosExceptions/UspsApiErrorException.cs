/*
 * Turns a USPS API ErrorResponse into a rule exception with number 903, building the message
 * before the base constructor runs. BuildMessage chooses the text: the default for a missing
 * response or error, one parenthesized part per listed error, or otherwise the top-level code and
 * message.
 */
using WeltaZo.Carriers.Pos.Api.ResponseModels;
using WeltaZo.Integration.Exceptions;
using System.Runtime.Serialization;

namespace UspsPosExceptions
{
    internal class UspsApiErrorException : WeltaZoRuleException
    {
        private const string DefaultErrorMessage = "(UspsApi) Transaction failed";
        private const int ExceptionNumber = 903;

        protected UspsApiErrorException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public UspsApiErrorException(ErrorResponse errorResponse)
            : base(BuildMessage(errorResponse), ExceptionNumber)
        {
        }

        private static string BuildMessage(ErrorResponse errorResponse)
        {
            // A null response or a null Error yields the default text instead of throwing.
            if (errorResponse == null || errorResponse.Error == null)
            {
                return DefaultErrorMessage;
            }

            if (errorResponse.Error.Errors != null && errorResponse.Error.Errors.Count > 0)
            {
                var error = "";
                foreach (var errorMessage in errorResponse.Error.Errors)
                {
                    // Parts are joined with no separator, so one error with Detail "x" and
                    // Parameter "p" plus one with only Title "t" give "(UspsApi) (x - p)(t)".
                    error += "(" + DescribeError(errorMessage) + ")";
                }

                return "(UspsApi) " + error;
            }

            // This is reached only when the Errors list is null or empty.
            return "(UspsApi) (" + errorResponse.Error.Code + ") " + errorResponse.Error.Message;
        }

        private static string DescribeError(ErrorMessage errorMessage)
        {
            if (errorMessage.Code == "160054")
            {
                return "Package dimensions and/or weight not valid for the selected service.";
            }

            // Detail is used only together with a non-empty Source.Parameter; otherwise the text
            // falls back to Title, then to the default.
            if (!string.IsNullOrEmpty(errorMessage.Detail) && errorMessage.Source != null && !string.IsNullOrEmpty(errorMessage.Source.Parameter))
            {
                return errorMessage.Detail + " - " + errorMessage.Source.Parameter;
            }

            if (!string.IsNullOrEmpty(errorMessage.Title))
            {
                return errorMessage.Title;
            }

            return DefaultErrorMessage;
        }
    }
}
