/*
 * Reports a void's outcome as an integer code and a message.
 */
namespace WeltaZo.Web.Batch
{
    public class VoidResult
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
    }
}
