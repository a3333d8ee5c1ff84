/*
 * Builds the close documents for an account close. It first lets the base class produce the
 * documents. For a regular or Saturday close summary, it then overwrites the first document with a
 * report fetched from the closing-document store. That report is looked up by site, account number
 * and the close number after ShipmentHelpers.fr converts it. Other document types, and an empty or
 * null result from the base class, are passed through unchanged.
 */
using at;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using Fz;
using NE;
using System;
using System.Collections.Generic;
using System.Linq;

namespace aLe
{
    internal class StpCloseManager : WeltaZo.Component.System.CloseDocumentBase
    {
        #region protected/private methods
        protected override IEnumerable<CloseCarrierDocument> GetCloseDocuments(CloseSummary summary, CloseDocumentType closeDocumentType, IEnumerable<DocumentParameter> documentParameters)
        {
            var docs = base.GetCloseDocuments(summary, closeDocumentType, documentParameters);
            if (docs != null && docs.Count() > 0)
            {
                // Only the two close-summary types are replaced. Other document types keep
                // whatever content the base class generated.
                if (closeDocumentType == CloseDocumentType.SaturdayCloseSummary || closeDocumentType == CloseDocumentType.CloseSummary)
                {
                    // Only the first document is rewritten, even when the base class returns
                    // several.
                    var closeSummary = docs.First();
                    closeSummary.DocumentName = aMK.aML;
                    closeSummary.Encoding = DocumentEncoding.NotApplicable;
                    // A missing report becomes an empty byte array, so callers get a document with
                    // no content rather than a null.
                    closeSummary.Document = this.GetSummaryReport(summary) ?? new byte[] { };
                }
            }
            return docs;
        }

        protected byte[] GetSummaryReport(CloseSummary summary)
        {
            // The collection is disposed as soon as the single lookup returns, so no connection is
            // held between calls.
            using (var stp = new WeltaZo.DataAccess.ClosingDocumentCollection())
            {
                return stp.ReceiveClosingDocument(summary.SiteName, summary.AccountNumber, App.Shipping.Support.ShipmentHelpers.fr(summary.CloseNumber), aMK.aML);
            }
        }
        #endregion
    }
}
