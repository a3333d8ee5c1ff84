/*
 * Supplies the documents for a manifest close: the stored SCAN form bytes and a ZPL over-label
 * built from the close's summary data. GetCloseDocuments answers only the carrier-manifest and
 * SCAN-form document types, and it returns both documents for either one. GetScanForm reads back
 * what ScanFormCloser stored. GetOverLabel formats the label through OverLabelFormatter.
 */
using System;
using System.Collections.Generic;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources.Logging;

namespace bfo
{
    using at = DS;

    internal class ManifestClosingProvider : WeltaZo.Component.System.CloseDocumentBase
    {
        /// <summary>
        /// Twenty-six zeros are used when a close has no tracking number, because
        /// OverLabelFormatter.Format throws on an empty one; every part split from this number is
        /// zeros.
        /// </summary>
        protected readonly string emptyTrackingNumber = new string('0', 26);

        public ManifestClosingProvider() : base()
        { }
        
        protected override IEnumerable<CloseCarrierDocument> GetCloseDocuments(CloseSummary summary, CloseDocumentType closeDocumentType, IEnumerable<DocumentParameter> documentParameters)
        {
            List<CloseCarrierDocument> documents = new List<CloseCarrierDocument>();

            // Any other document type yields an empty list.
            if (closeDocumentType == CloseDocumentType.CarrierManifest || closeDocumentType == CloseDocumentType.ScanForm)
            {
                // When no stored form comes back (null), the document gets an empty byte array
                // instead of null.
                documents.Add(new CloseCarrierDocument
                {
                    CloseSummary = summary,

                    DocumentName = EllaVel.Shipping.USPS.Pwt.PwtScanResult.DocumentName,
                    Encoding = DocumentEncoding.Default,
                    Document = GetScanForm(summary) ?? new byte[0]
                });

                documents.Add(new CloseCarrierDocument
                {
                    CloseSummary = summary,

                    DocumentName = string.Format("{0} {1}", EllaVel.Shipping.USPS.Pwt.PwtScanResult.DocumentName, "Over-Label"),         
                    Encoding = DocumentEncoding.Text,
                    
                    // ZPL format expected
                    Document = GetOverLabel(summary) ?? new byte[0]
                });

            }

            return documents;
        }
        
        protected byte[] GetScanForm(CloseSummary summary)
        {
            using (WeltaZo.DataAccess.ClosingDocumentCollection proc = new WeltaZo.DataAccess.ClosingDocumentCollection())
            {
                // The lookup key (site, account, close number, document name) matches the one
                // ScanFormCloser.CreateScanForm stores under, so this reads the form that close
                // created.
                return proc.ReceiveClosingDocument(summary.SiteName, summary.AccountNumber, App.Shipping.Support.ShipmentHelpers.fr(summary.CloseNumber), EllaVel.Shipping.USPS.Pwt.PwtScanResult.DocumentName);
            }
        }
        
        protected byte[] GetOverLabel(CloseSummary summary)
        {
            CloseLabelData rslt = AccountUtil.CloseData.GetCloseSummary(summary.SiteName, summary.CloseNumber, summary.AccountNumber);

            // An empty ship date stays empty, so AppendReferences leaves the field out. Otherwise
            // the date is parsed with DateTime.Parse under the current culture and rewritten in
            // MM/dd/yyyy form.
            OverLabelFormatter.ReferenceField shipDate = new OverLabelFormatter.ReferenceField()
            {
                Text = "Ship Date:",
                Value = string.IsNullOrEmpty(rslt.ShipDate) ? string.Empty : DateTime.Parse(rslt.ShipDate).ToString("MM/dd/yyyy")
            };

            // A null or empty count likewise leaves this reference off the label.
            OverLabelFormatter.ReferenceField packageCount = new OverLabelFormatter.ReferenceField()
            {
                Text = "Package Count:",
                Value = rslt.PackageCount
            };

            string trackingNumber = rslt.TrackingNumber;
            if (string.IsNullOrEmpty(trackingNumber))
            {
                trackingNumber = emptyTrackingNumber;
            }

            string overlabel = OverLabelFormatter.Format(trackingNumber, shipDate, OverLabelFormatter.Position.BottomLeft, packageCount);

            // ASCII encoding turns any non-ASCII character into '?'.
            return System.Text.Encoding.ASCII.GetBytes(overlabel);
        }
    }
}
