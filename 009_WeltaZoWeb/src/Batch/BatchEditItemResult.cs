/*
 * Pairs a response code with a message, both kept as strings.
 */
using System;

namespace WeltaZo.Web.Batch
{
    [Serializable]
    public class BatchEditItemResult
    {
        public string ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
    }
}
