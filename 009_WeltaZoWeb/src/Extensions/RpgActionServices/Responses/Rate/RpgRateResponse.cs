/*
 * Rate result: the requested service beside the service actually rated and its name, the two rates
 * PubRate and NegRate, and an integer zone, added to the shared fields.
 */
namespace WeltaZo.Web.Extensions.RpgActionServices.Responses.Rate {
    public class RpgRateResponse : BaseResponse {

        public string SiteName { get; set; }

        public string RequestedService { get; set; }

        public string ActualService { get; set; }

        public string ActualServiceName { get; set; }

        public decimal PubRate { get; set; }

        public decimal NegRate { get; set; }

        public int Zone { get; set; } 

    }
}
