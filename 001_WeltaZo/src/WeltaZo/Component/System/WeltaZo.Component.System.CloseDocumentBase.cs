/*
 * Produces the documents for a carrier close. The public GetCloseDocuments looks up the close
 * summary, checks that the requested document type fits that summary's carrier, then asks the
 * protected GetCloseDocuments for the documents. Each step is virtual, so a carrier-specific
 * subclass can replace it. The base version returns one empty placeholder document.
 */
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using App.Shipping.Support;

namespace WeltaZo.Component.System
{
    internal class CloseDocumentBase : ShippingServices.CloseDocumentProvider
    {
        #region Constructors and Destructors

        public CloseDocumentBase()
        {
        }

        #endregion

        #region Methods

        public override IEnumerable<CloseCarrierDocument> GetCloseDocuments(GetCloseDocumentsRequest closeDocumentsRequest)
        {
            var summary = this.GetCloseSummary(closeDocumentsRequest.SiteName, closeDocumentsRequest.CarrierAbbreviation, closeDocumentsRequest.AccountNumber, closeDocumentsRequest.CloseNumber);
            this.ValidateInput(summary, closeDocumentsRequest.CloseDocumentType);
            return GetCloseDocuments(summary, closeDocumentsRequest.CloseDocumentType, closeDocumentsRequest.DocumentParameters);
        }

        protected virtual CloseSummary GetCloseSummary(string siteName, string carrierAbbreviation, string accountNumber, string closeNumber)
        {
            // Looks up summaries by site, carrier, account and close number through rN.xV.dC. A
            // null or empty result throws a not-found exception; when several match, only the
            // first is used.
            List<CloseSummary> summary = rN.xV.dC(siteName, carrierAbbreviation, accountNumber, closeNumber, null, default(CloseSummaryTransmitStatus));
            if (summary == null || summary.Count == 0)
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, "Close Summary");
            }
            return summary.First();
        }

        protected virtual void ValidateInput(CloseSummary summary, CloseDocumentType closeDocumentType)
        {
            // Guards against an override of GetCloseSummary that returns null.
            if (summary == null) 
            { 
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "Close Summary"); 
            }
            // A close report is accepted for any carrier. Any other type must have an enum name
            // that starts with the summary's carrier abbreviation, ignoring case. An empty
            // abbreviation matches every name.
            if (closeDocumentType != CloseDocumentType.CloseReport && !closeDocumentType.ToString().StartsWith(summary.CarrierAbbreviation, StringComparison.InvariantCultureIgnoreCase))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Mismatched, summary.CarrierAbbreviation, closeDocumentType.ToString());
            }
        }

        protected virtual IEnumerable<CloseCarrierDocument> GetCloseDocuments(CloseSummary summary, CloseDocumentType closeDocumentType, IEnumerable<DocumentParameter> documentParameters)
        {
            // Ignores the document parameters and returns a single document with no bytes, an
            // empty name and encoding 0.
            return new CloseCarrierDocument[]
            { 
                new CloseCarrierDocument()
                {
                    CloseSummary = summary,
                    Document = new byte[0],
                    DocumentName = string.Empty,
                    Encoding = 0
                }
            };
        }

        #endregion
    }
}
