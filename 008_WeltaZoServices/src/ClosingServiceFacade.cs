/*
 * Wraps a ClosingService it creates itself and passes closing, close-number, EDI and summary
 * requests through unchanged. GetCloseDocuments is the one method that alters results. When the
 * caller sets LabelsAsPdf, it rewrites qualifying Base64 documents in the returned array as PDFs,
 * in place. The qualifying test and the conversion are protected virtual methods, so a subclass
 * can change which documents are converted or how. Dispose releases the wrapped service the same
 * way the other facades do.
 */
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Services.Labels;
using System;

namespace WeltaZo.Services
{
    public class ClosingServiceFacade : IClosingService, IDisposable
    {
        private bool disposed = false;

        private readonly IClosingService actualService;

        public ClosingServiceFacade()
        {
            actualService = new ClosingService();
        }

        //Implement each method from original service
        public CloseCarrierResponse CloseCarrier(CloseCarrierRequest request)
        {
            return actualService.CloseCarrier(request);
        }

        public CloseAccountResponse CloseAccount(CloseAccountRequest request)
        {
            return actualService.CloseAccount(request);
        }

        public CloseCarrierResponse CloseCarrierReference(CloseCarrierReferenceRequest request)
        {
            return actualService.CloseCarrierReference(request);
        }

        public CloseCarrierResponse CloseCarrierTrackingNumbers(CloseCarrierTrackingNumbersRequest request)
        {
            return actualService.CloseCarrierTrackingNumbers(request);
        }

        public ListCloseNumbersResponse ListCloseNumbers(ListCloseNumbersRequest request)
        { 
            return actualService.ListCloseNumbers(request);
        }

        public ShippingResponse CreateCloseEdi(CreateCloseEdiRequest request)
        {
            return actualService.CreateCloseEdi(request);
        }

        public CloseSummaryResponse GetCloseSummary(CloseSummaryRequest request)
        {
            return actualService.GetCloseSummary(request);
        }

        public GetCloseDocumentsResponse GetCloseDocuments(GetCloseDocumentsRequest request)
        {
            // The response is returned untouched if it is null, reports no successful
            // ShippingResponse, or holds no documents. That means conversion only runs on a
            // successful result, and the loop below never sees a null array.
            var response = actualService.GetCloseDocuments(request);

            // Check if we need to process the documents
            if (response == null || response.ShippingResponse == null || !response.ShippingResponse.Result)
                return response;

            if (response.Documents == null || response.Documents.Length == 0)
                return response;

            //Convert to pdf...
            if (request.LabelsAsPdf)
            {
                // Each document is converted in place inside response.Documents, so the caller
                // gets the same array back. Documents that fail the test keep their original bytes
                // and encoding. Every conversion uses the Thermal4x6 label type.
                foreach (var document in response.Documents)
                {
                    if (CloseCarrierDocumentSupportsConversion(document))
                        ConvertLabelDocument(LabelType.Thermal4x6, document);
                }
            }

            return response;
        }

        /// <summary>
        /// Only Base64 documents qualify. The DALSALOR name must match in full, ignoring case. The PBS
        /// name is a prefix, so any label name beginning with it matches.
        /// </summary>
        protected virtual bool CloseCarrierDocumentSupportsConversion(CloseCarrierDocument document)
        {
            if (document != null && document.Encoding == DocumentEncoding.Base64 && !string.IsNullOrEmpty(document.DocumentName))
            {
                // Example: "dalsalor summary barcode" matches here, but "DALSALOR Summary Barcode
                // 2" does not, because the whole name must be equal.
                if (document.DocumentName.Equals("DALSALOR Summary Barcode", StringComparison.OrdinalIgnoreCase))
                    return true;

                // Example: "PBS Container Label 2" matches, since only the start of the name is
                // compared.
                if (document.DocumentName.StartsWith("PBS Container Label", StringComparison.OrdinalIgnoreCase))
                    return true;
            }

            return false;
        }

        protected virtual void ConvertLabelDocument(LabelType requested, CloseCarrierDocument document)
        {
            // The checks are repeated here so the method is safe to call outside
            // GetCloseDocuments. A document that is empty, missing, or not Base64 is left
            // unchanged.
            if (document == null || document.Document == null || document.Document.Length == 0 || document.Encoding != DocumentEncoding.Base64)
                return;

            // Any label type other than Thermal4x6 falls through and leaves the document as it
            // was.
            if (requested == LabelType.Thermal4x6)
            {
                if (requested == LabelType.Thermal4x6)
                {
                    //Convert
                    using (var converter = new DSZplConverter())
                    {
                        // The converter's output replaces the document bytes. The encoding is
                        // switched to Pdf at the same time, so a later call sees a non-Base64
                        // document and returns without converting it again.
                        document.Document = converter.FourBySix203dpiConvertToPdf(document.Document);
                        document.Encoding = DocumentEncoding.Pdf;
                    }
                }

                return;
            }
        }

        // Implement IDisposable pattern
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposing a second time does nothing, because disposed is already set. On the finalizer
        /// path, disposing is false, so the wrapped service is left alone.
        /// </summary>
        public void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Clean up any resources being used by the actual service
                    using (actualService) { }
                }
            }
            disposed = true;
        }

        ~ClosingServiceFacade()
        {
            Dispose(false);
        }
    }
}
