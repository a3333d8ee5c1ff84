/*
 * Void request: a required tracking number and a transaction id that defaults to empty.
 */
using System.ComponentModel.DataAnnotations;

namespace WeltaZo.Web.Extensions.RpgActionServices.Requests.Void {
    public class RpgVoidRequest {
        [Required]
        public string TrackingNumber { get; set; }

        public string TransactionId { get; set; } = "";
    }
}
