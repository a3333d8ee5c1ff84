/*
 * Turns the stored close manifests of a close summary into carrier documents: GetCloseDocuments
 * asks GetManifestDocuments for the raw manifests, which a ManifestProvider looks up by site name,
 * the close manifest document name and close number, and each byte array is wrapped as a
 * hexadecimal-encoded CloseCarrierDocument.
 */
using System.Collections.Generic;
using CloseDocuments;
using WeltaZo.Integration.DataObjects.Shipping;
using Manifests;


namespace DhlIntegration.Documents
{
    class DhlCloseDocumentProvider : CloseDocumentProviderBase
    {
        public DhlCloseDocumentProvider() : base()
        {

        }

        /// <summary>
        /// Every returned document carries the same summary and document name, so several manifests
        /// for one close differ only by content; when no manifests are found, the result is an
        /// empty list.
        /// </summary>
        protected override IEnumerable<CloseCarrierDocument> GetCloseDocuments(CloseSummary summary, CloseDocumentType closeDocumentType, IEnumerable<DocumentParameter> documentParameters)
        {
            // Create an output collection to return to the caller.
            List<CloseCarrierDocument> result = new List<CloseCarrierDocument>();

            // Get the documents.
            foreach (byte[] document in GetManifestDocuments(summary))
            {
                // Add the document to the collection of close documents, using the close manifest document name.
                result.Add(
                new CloseCarrierDocument()
                {
                    CloseSummary = summary,
                    DocumentName = DhlDocumentNames.CloseManifest,
                    Encoding = DocumentEncoding.Hexadecimal,
                    Document = document
                });
            }

            return result;
        }

        protected IEnumerable<byte[]> GetManifestDocuments(CloseSummary summary)
        {
            using (ManifestProvider manifestProvider = new ManifestProvider())
            {
                return manifestProvider.GetManifests(summary.SiteName, DhlDocumentNames.CloseManifest, summary.CloseNumber, 0);
            }
        }
    }
}
