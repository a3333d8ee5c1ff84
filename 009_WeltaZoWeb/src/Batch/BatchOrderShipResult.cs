/*
 * Carries the outcome for one batch row: assigned service, rate, tracking number, response code
 * and message, plus label content with its port and type, all as strings.
 */
using System;

namespace WeltaZo.Web.Batch
{
    [Serializable]
    public class BatchOrderShipResult
    {
        public string AssignedServiceCode { get; set; }
        public string Rate { get; set; }
        public string BatchID { get; set; }
        public string TrackingNumber { get; set; }
        public string ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public string LabelContent { get; set; }
        public string LabelPort { get; set; }
        public string LabelType { get; set; }
    }
}
