using System;

namespace WeltaZo.Integration.DataObjects.Shipping {
    /// <summary>
    /// The closing operations, served by the web service, its SOAP client proxy and the in-process facade.
    /// </summary>
    public interface IClosingService : IDisposable {
        CloseCarrierResponse CloseCarrierReference(CloseCarrierReferenceRequest request);
        CloseCarrierResponse CloseCarrierTrackingNumbers(CloseCarrierTrackingNumbersRequest request);
        CloseCarrierResponse CloseCarrier(CloseCarrierRequest request);
        CloseAccountResponse CloseAccount(CloseAccountRequest request);
        ListCloseNumbersResponse ListCloseNumbers(ListCloseNumbersRequest request);
        ShippingResponse CreateCloseEdi(CreateCloseEdiRequest request);
        CloseSummaryResponse GetCloseSummary(CloseSummaryRequest request);
        GetCloseDocumentsResponse GetCloseDocuments(GetCloseDocumentsRequest request);
    }
}
