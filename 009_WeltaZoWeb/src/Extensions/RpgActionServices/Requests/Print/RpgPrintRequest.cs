/*
 * Print request: the tracking number and workstation name are required, and the transaction id
 * defaults to empty.
 */
using System.ComponentModel.DataAnnotations;

namespace WeltaZo.Web.Extensions.RpgActionServices.Requests.Print {
    public class RpgPrintRequest {
        [Required]
        public string TrackingNumber { get; set; }
                
        [Required]
        public string WorkstationName { get; set; }

        public string TransactionId { get; set; } = "";
    }
}
