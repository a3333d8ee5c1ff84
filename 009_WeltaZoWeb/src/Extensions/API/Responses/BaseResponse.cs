/*
 * Common response fields: success flag, message, and the caller's transaction id.
 */
using WeltaZo.Web.Extensions.API.Requests;

namespace WeltaZo.Web.Extensions.API.Responses
{
    public class BaseResponse
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public string TransactionId { get; set; }
    }
}
