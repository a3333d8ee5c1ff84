/*
 * Wraps a PackageRate result with an integer response code and a message.
 */
using WeltaZo.Integration.DataObjects.Rating;

namespace WeltaZo.Web.Batch
{
    public class RateResult
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public PackageRate Result { get; set; }
    }
}
