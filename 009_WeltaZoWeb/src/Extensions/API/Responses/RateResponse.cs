/*
 * Rate result for one site: requested versus actual service, the PubRate and NegRate amounts, and
 * the zone.
 */
namespace WeltaZo.Web.Extensions.API.Responses
{
    public class RateResponse : BaseResponse
    {

        public string SiteName { get; set; }

        public string RequestedService { get; set; }

        public string ActualService { get; set; }

        public string ActualServiceName { get; set; }

        public decimal PubRate { get; set; }

        public decimal NegRate { get; set; }

        public int Zone { get; set; }        
    }
}
