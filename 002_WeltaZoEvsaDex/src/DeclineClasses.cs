/*
 * Holds the decline (void) request sent to the host and turns its ShipDeclineResponseType reply
 * into a result and message.
 */
using WeltaZo.Plugins.Extensions;

namespace WeltaZo.EvsaDex
{
    public class DeclineRequestData
    {
        public long MessageID { get; set; }
        public string SourceID { get; set; }
        public string DestinationID { get; set; }
        public string OrderNumber { get; set; }
        public string ShipperID { get; set; }
        public string VoidDescription { get; set; }
    }

    public class DeclineResponseData
    {
        public bool Result;
        public string Message;

        public DeclineResponseData()
        {
        }

        public DeclineResponseData(ShipDeclineResponseType response)
        {
            Result = true;
            // Only status code 100300 sets Result false. The message text is copied as it is,
            // including null.
            if (response.DeclineResponseBody.StatusMsg.StatusCode == 100300L)
            {
                Result = false;
            }
            Message = response.DeclineResponseBody.StatusMsg.MessageText;
        }
    }
}
