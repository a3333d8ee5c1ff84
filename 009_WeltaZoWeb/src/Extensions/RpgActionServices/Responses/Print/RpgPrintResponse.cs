/*
 * Print result that echoes the tracking number and workstation name beside the shared fields.
 */
namespace WeltaZo.Web.Extensions.RpgActionServices.Responses.Print {
    public class RpgPrintResponse : BaseResponse {
        public string TrackingNumber { get; set; }

        public string WorkstationName { get; set; }        
    }
}
