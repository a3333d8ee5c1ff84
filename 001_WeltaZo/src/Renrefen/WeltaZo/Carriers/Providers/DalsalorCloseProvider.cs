using System;
using System.Collections.Generic;
using System.Linq;

using WeltaZo.Integration.DataObjects.Shipping;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using Renrefen.WeltaZo.Carriers.Providers.Shipping;
#endif

namespace Renrefen.WeltaZo.Carriers.Providers
{
	/// <summary>
	/// Close provider that produces the DALSALOR summary barcode document
	/// </summary>
	internal class DalsalorCloseProvider : global::WeltaZo.Component.System.CloseDocumentBase
	{
        public DalsalorCloseProvider()
        {
        }

        protected override IEnumerable<CloseCarrierDocument> GetCloseDocuments(CloseSummary summary, CloseDocumentType closeDocumentType, IEnumerable<DocumentParameter> documentParameters)
        {
            var documents = base.GetCloseDocuments(summary, closeDocumentType, documentParameters);

            // Documents are only changed when the base class returned at least one.
            if (documents != null
                && documents.Count() > 0)
            {
                if (closeDocumentType == CloseDocumentType.DalsalorPickupDropOff
                    || closeDocumentType == CloseDocumentType.CarrierBarcode)
                {
                    // Only the first document is replaced, and the rest are returned untouched.
                    var pickupSummary = documents.First();
                    pickupSummary.DocumentName = "DALSALOR Summary Barcode";
                    pickupSummary.Encoding = DocumentEncoding.Binary;
                    pickupSummary.Document = GenerateSummaryDocument(summary);
                }
            }

            return documents;
        }

        /// <summary>
        /// Creates the barcoode document for an DALSALOR Summary.
        /// </summary>
        protected byte[] GenerateSummaryDocument(CloseSummary summary)
        {
            // The key is built from the site, account and close number, so the same close always
            // gives the same barcode.
            var zpl = (new awD.PickupSummaryReportLabel(awD.PickupSummaryReportRepository.Load(summary.SiteName, summary.AccountNumber, summary.CloseNumber))).ToString();
            // ZPL is sent to the printer as ASCII bytes, which is why the encoding is marked
            // Binary.
            return System.Text.Encoding.ASCII.GetBytes(zpl);
        }
	}
}
