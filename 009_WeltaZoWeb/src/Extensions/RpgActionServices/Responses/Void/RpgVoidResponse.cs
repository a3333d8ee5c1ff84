/*
 * Void result that echoes the tracking number beside the shared fields.
 */
using System;

namespace WeltaZo.Web.Extensions.RpgActionServices.Responses.Void
{
    public class RpgVoidResponse : BaseResponse
    {
        public string TrackingNumber { get; set; }

    }
}
