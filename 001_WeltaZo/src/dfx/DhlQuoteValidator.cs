/*
 * Checks whether a DHL quote response offers a product code. It flattens the GlobalProductCode of
 * every quoted shipment across all booking details and tests for an exact, case-sensitive match.
 */
namespace dfx
{
    using System;
    using System.Linq;
    using WeltaZo.Carriers.Dhl.Proxy.ValidateResponse;

    internal sealed class DhlQuoteValidator
    {
        static DhlQuoteValidator()
        {
        }

        private DhlQuoteValidator()
        {
        }

        public static bool IsServiceAvailable(DCTResponseGetQuoteResponse validateResult, string serviceTypeCode)
        {
            if (validateResult.BkgDetails.Select(x => x.QtdShp.Select(y => y.GlobalProductCode)).SelectMany(x => x).ToList().Contains(serviceTypeCode))
            {
                return true;
            }

            return false;
        }
    }
}
