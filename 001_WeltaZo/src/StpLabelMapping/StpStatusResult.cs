/*
 * Wraps a ship response by passing its error code, as a string, to the base Add with key 0.
 */
using App.Shipping.Support;

namespace StpLabelMapping
{
    internal class StpStatusResult: ResponseBase
    {
        public StpStatusResult(ShipResponse response)
        {
            base.Add(0, response.ErrorCode.ToString());
        }

    }
}
