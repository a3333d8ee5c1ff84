/*
 * Error body holding a message, an optional transaction id and a map of string keys to arrays of
 * error texts. Neither constructor sets Errors, and the parameterless one leaves every property
 * null for object-initializer use, as VoidService does.
 */
using System.Collections.Generic;

namespace WeltaZo.Web.Extensions.API.Responses
{
    public class ErrorResponse
    {
        public ErrorResponse(string message, string transactionId = null)
        {
            Message = message;
            TransactionId = transactionId;
        }

        public ErrorResponse()
        {
        }

        /// <summary>
        ///  Message giving specific details about the problem encountered.
        /// </summary>
        public string Message { get; set; }

        public string TransactionId { get; set; }

        public IDictionary<string, string[]> Errors { get; set; }
    }
}
