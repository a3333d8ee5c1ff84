/*
 * Fields shared by the print, rate, ship and void responses: an outcome flag, a message and the
 * transaction id.
 */
namespace WeltaZo.Web.Extensions.RpgActionServices.Responses {
    public class BaseResponse {
        public bool Success { get; set; }
        
        public string Message { get; set; }

        public string TransactionId { get; set; }
    }
}
