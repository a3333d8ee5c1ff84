/*
 * Common response fields: a ResponseType tag that the derived responses set, plus an error flag
 * and an error message.
 */
namespace TELMELIN.Responses
{
    internal class BaseResponse
    {
        public BaseResponse()
        { }

        public string ResponseType { get; set; }
        public bool Error { get; set; }
        public string ErrorMessage { get; set; }
    }
}
