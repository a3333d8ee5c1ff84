/*
 * Holds the shipment-completion request sent to the host service and turns the host's reply into a
 * pass/fail result with a message. CompleteRequestData is filled field by field before it is
 * posted. CompleteResponseData's second constructor reads a ShipCompleteResponseType.
 */
using WeltaZo.Plugins.Extensions;

namespace WeltaZo.EvsaDex
{
    public class CompleteRequestData
    {
        public long MessageID { get; set; }
        public string SourceID { get; set; }
        public string DestinationID { get; set; }
        public string OrderNumber { get; set; }
        public string ShipperID { get; set; }
        public string DateShipped { get; set; }
        public string EstimatedDeliveryDate { get; set; }
        public double PackageWeight { get; set; }
        public string PackageWeightUnits { get; set; }
        public double ActualShippingCost { get; set; }
        public string TrackingNumber { get; set; }
        public string ActualShippingMethod { get; set; }
        public string ActualCarrier { get; set; }
    }

    public class CompleteResponseData
    {
        public bool Result;
        public string Message;

        public CompleteResponseData()
        {
        }

        public CompleteResponseData(ShipCompleteResponseType response)
        {
            Result = true;

            // A missing response, body or status gives Result false with a fixed message, and
            // nothing further is read.
            if (response == null || response.CompleteResponseBody == null)
            {
                Result = false;
                Message = "Ship Complete Failed: No data returned";
                return;
            }

            if (response.CompleteResponseBody.StatusMsg == null)
            {
                Result = false;
                Message = "Ship Complete Failed: No status returned";
                return;
            }

            // Only status code 100200 marks failure; any other code leaves Result true.
            if (response.CompleteResponseBody.StatusMsg.StatusCode == 100200L)
            {
                Result = false;
            }

            // Null or empty message text becomes string.Empty, so Message is not null once this
            // line runs.
            Message = !string.IsNullOrEmpty(response.CompleteResponseBody.StatusMsg.MessageText)
                ? response.CompleteResponseBody.StatusMsg.MessageText
                : string.Empty;
        }
    }
}
