using System;
using System.Linq;
using WeltaZo.Integration.DataObjects.Shipping;
using ShippingServices;

namespace WeltaZo.Services
{
    /// <summary>
    /// The closing operations over CloseService: closing a carrier's accounts (all, one, by
    /// reference or by tracking numbers), the closed accounts, the transmit of a close and its
    /// summaries and documents. An account's failure to close is answered in its account response
    /// (CloseService); the other answers hold their fault in the same response type.
    /// </summary>
    public class ClosingService : IClosingService
    {
        public CloseCarrierResponse CloseCarrierReference(CloseCarrierReferenceRequest request)
        {
            return CloseService.CloseByReference(request.SiteName, request.CarrierAbbreviation, request.ReferenceField, request.ReferenceValue, request.CloseReference1, request.CloseReference2);
        }

        public CloseCarrierResponse CloseCarrierTrackingNumbers(CloseCarrierTrackingNumbersRequest request)
        {
            return CloseService.CloseByTrackingNumbers(request.SiteName, request.CarrierAbbreviation, request.TrackingNumbers, request.CloseMode, request.CloseReference1, request.CloseReference2);
        }

        public CloseCarrierResponse CloseCarrier(CloseCarrierRequest request)
        {
            return CloseService.CloseAllAccounts(request.SiteName, request.CarrierAbbreviation);
        }

        public CloseAccountResponse CloseAccount(CloseAccountRequest request)
        {
            return CloseService.CloseAccount(request.AccountIdentifier);
        }

        public ListCloseNumbersResponse ListCloseNumbers(ListCloseNumbersRequest request)
        {
            return Answer(() =>
            {
                return new ListCloseNumbersResponse
                {
                    ShippingResponse = ShippingResponseBuilder.GetSuccess(),
                    CloseNumbers = CloseService.GetClosedAccounts(request.AccountIdentifier, request.DateFilter).ToArray()
                };
            });
        }

        public ShippingResponse CreateCloseEdi(CreateCloseEdiRequest request)
        {
            return Answer(() =>
            {
                CloseService.TransmitClose(request.ClosedAccount, request.SendEdiToCarrier, request.SendExistingEdi);
                return ShippingResponseBuilder.GetSuccess();
            });
        }

        public CloseSummaryResponse GetCloseSummary(CloseSummaryRequest request)
        {
            return Answer(() =>
            {
                return new CloseSummaryResponse
                {
                    ShippingResponse = ShippingResponseBuilder.GetSuccess(),
                    CloseSummaries = CloseService.GetCloseSummaries(request.SiteName, request.CarrierAbbreviation, request.AccountNumber, request.CloseNumber, request.CloseDate, request.CloseSummaryTransmitStatus).ToArray()
                };
            });
        }

        public GetCloseDocumentsResponse GetCloseDocuments(GetCloseDocumentsRequest request)
        {
            return Answer(() =>
            {
                return new GetCloseDocumentsResponse
                {
                    ShippingResponse = ShippingResponseBuilder.GetSuccess(),
                    Documents = CloseService.GetCloseDocuments(request).ToArray()
                };
            });
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// The answer of the operation, or on a failure the same response type holding the fault.
        /// </summary>
        private static T Answer<T>(Func<T> operation)
        {
            try
            {
                return operation();
            }
            catch (Exception ex)
            {
                return ShippingResponseBuilder.CreateFaultResponse<T>(ex);
            }
        }
    }
}
