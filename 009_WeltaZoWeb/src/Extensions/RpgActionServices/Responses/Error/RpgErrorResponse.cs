/*
 * Error reply with only a success flag and a message; it does not derive from BaseResponse.
 */
namespace WeltaZo.Web.Extensions.RpgActionServices.Responses.Error {
    public class RpgErrorResponse {
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
