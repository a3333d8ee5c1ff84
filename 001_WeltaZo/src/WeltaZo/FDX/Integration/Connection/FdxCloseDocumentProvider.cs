/*
 * Supplies the close documents for a close summary. It reads them from stored reports first and,
 * when none are found, asks the carrier to reprint them. GetCarrierDocuments looks up five report
 * names for the Manifest document type. It wraps each report it finds in a CloseCarrierDocument,
 * marking the ground manifest as Text and the rest as Pdf. If that yields nothing,
 * ReprintCloseDocuments fetches the documents from the carrier by close date, returns them and
 * saves each one. Because of that save, a later call for the same close is served from storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Integration.Close;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.FDX.Integration.DataAccess;
using WeltaZo.FDX.Integration.Services;
using Fws = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close;

namespace WeltaZo.FDX.Integration.Connection
{
    /// <summary>
    /// Provides the close documents of the carrier
    /// </summary>
    internal class FdxCloseDocumentProvider : CloseDocumentProviderBase
    {
        public FdxCloseDocumentProvider()
        {
        }

        /// <summary>
        /// Any document type other than Manifest skips the stored lookup, leaves the list empty and
        /// so always goes to the reprint path. That path returns every document type the carrier
        /// sends back, whatever closeDocumentType asked for.
        /// </summary>
        protected override IEnumerable<CloseCarrierDocument> GetCarrierDocuments(CloseSummary summary, CloseDocumentType closeDocumentType, IEnumerable<DocumentParameter> documentParameters)
        {
            List<CloseCarrierDocument> documents = new List<CloseCarrierDocument>();

            if (closeDocumentType == CloseDocumentType.Manifest)
            {
                // Each lookup opens and disposes its own data-access instance, so a Manifest
                // request opens up to five of them. The order of these blocks sets the order of
                // the returned list: ground manifest, OP950, COD report, delivery manifest, then
                // hazmat certification.
                byte[] groundManifest = GetGroundManifest(summary.SiteName, summary.AccountNumber, summary.CloseNumber);
                if (groundManifest != null)
                {
                    documents.Add(new CloseCarrierDocument() { CloseSummary = summary, DocumentName = "Ground Manifest", Encoding = DocumentEncoding.Text, Document = groundManifest });
                }

                byte[] op950 = GetOp950(summary.SiteName, summary.AccountNumber, summary.CloseNumber);
                if (op950 != null)
                {
                    documents.Add(new CloseCarrierDocument() { CloseSummary = summary, DocumentName = "OP950", Encoding = DocumentEncoding.Pdf, Document = op950 });
                }

                byte[] codReport = GetCodReport(summary.SiteName, summary.AccountNumber, summary.CloseNumber);
                if (codReport != null)
                {
                    documents.Add(new CloseCarrierDocument() { CloseSummary = summary, DocumentName = "Cod Report", Encoding = DocumentEncoding.Pdf, Document = codReport });
                }

                byte[] deliveryManifest = GetDetailedDeliveryManifest(summary.SiteName, summary.AccountNumber, summary.CloseNumber);
                if (deliveryManifest != null)
                {
                    documents.Add(new CloseCarrierDocument() { CloseSummary = summary, DocumentName = "Detailed Delivery Manifest", Encoding = DocumentEncoding.Pdf, Document = deliveryManifest });
                }

                byte[] hazmatCertification = GetHazardousMaterialsCertification(summary.SiteName, summary.AccountNumber, summary.CloseNumber);
                if (hazmatCertification != null)
                {
                    documents.Add(new CloseCarrierDocument() { CloseSummary = summary, DocumentName = "Hazardous Materials Certification", Encoding = DocumentEncoding.Pdf, Document = hazmatCertification });
                }
            }

            // Nothing stored, ask the carrier to reprint the documents
            if (documents.Count == 0)
            {
                // The reprint runs only when no stored document was found at all, so a partial
                // stored set is returned as it is. For example, if a close stored only the ground
                // manifest and OP950, the COD report and hazmat certification are not fetched.
                documents = ReprintCloseDocuments(summary);
            }

            return documents;
        }

        /// <summary>
        /// int.Parse throws ArgumentNullException on a null close number and FormatException on
        /// non-numeric text. The save side uses Convert.ToInt32, which maps null to 0 instead of
        /// throwing.
        /// </summary>
        private byte[] GetGroundManifest(string siteName, string accountNumber, string closeNumber)
        {
            using (CloseReportDataAccess reportDataAccess = new CloseReportDataAccess())
            {
                // Callers treat a null return as "not stored" and leave that document out.
                return reportDataAccess.GetReport(siteName, accountNumber, int.Parse(closeNumber), "Ground Manifest");
            }
        }

        private byte[] GetOp950(string siteName, string accountNumber, string closeNumber)
        {
            using (CloseReportDataAccess reportDataAccess = new CloseReportDataAccess())
            {
                return reportDataAccess.GetReport(siteName, accountNumber, int.Parse(closeNumber), "OP950");
            }
        }

        private byte[] GetHazardousMaterialsCertification(string siteName, string accountNumber, string closeNumber)
        {
            using (CloseReportDataAccess reportDataAccess = new CloseReportDataAccess())
            {
                return reportDataAccess.GetReport(siteName, accountNumber, int.Parse(closeNumber), "Hazardous Materials Certification");
            }
        }

        private byte[] GetCodReport(string siteName, string accountNumber, string closeNumber)
        {
            using (CloseReportDataAccess reportDataAccess = new CloseReportDataAccess())
            {
                return reportDataAccess.GetReport(siteName, accountNumber, int.Parse(closeNumber), "Cod Report");
            }
        }

        private byte[] GetDetailedDeliveryManifest(string siteName, string accountNumber, string closeNumber)
        {
            using (CloseReportDataAccess reportDataAccess = new CloseReportDataAccess())
            {
                return reportDataAccess.GetReport(siteName, accountNumber, int.Parse(closeNumber), "Detailed Delivery Manifest");
            }
        }

        /// <summary>
        /// Looks up the account properties using a temporary Account built from the summary's
        /// account number, site and carrier abbreviation. If those properties are null, or the
        /// carrier returns null, the result is an empty list.
        /// </summary>
        private List<CloseCarrierDocument> ReprintCloseDocuments(CloseSummary summary)
        {
            List<CloseCarrierDocument> documents = new List<CloseCarrierDocument>();

            FdxAccountProperties accountProperties = FdxAccountDataAccess.GetAccountProperties(new Account() { AccountNumber = summary.AccountNumber, SiteName = summary.SiteName, CarrierAbbreviation = summary.CarrierAbbreviation });
            if (accountProperties != null)
            {
                using (FdxService fdxService = new FdxService(accountProperties))
                {
                    // The reprint is keyed by site, account and the summary's CloseDateTime, not
                    // by the close number.
                    Fws.CloseDocument[] closeDocuments = fdxService.ReprintGroundCloseDocuments(summary.SiteName, summary.AccountNumber, summary.CloseDateTime);
                    if (closeDocuments != null)
                    {
                        // Ground manifest
                        Fws.CloseDocument manifest = closeDocuments.FirstOrDefault(x => x.Type == Fws.CloseDocumentType.MANIFEST);
                        // Unlike the other types here, the manifest needs a non-empty Parts array,
                        // and all of its parts are joined; the other types keep only their first
                        // part.
                        if (manifest != null && manifest.Parts != null && manifest.Parts.Length != 0)
                        {
                            List<byte> manifestBytes = new List<byte>();
                            foreach (Fws.ShippingDocumentPart part in manifest.Parts)
                            {
                                manifestBytes.AddRange(part.Image);
                            }
                            documents.Add(new CloseCarrierDocument() { CloseSummary = summary, DocumentName = "Ground Manifest", Encoding = DocumentEncoding.Text, Document = manifestBytes.ToArray() });
                            // ToArray builds a second array, so the saved bytes are a separate
                            // copy from the returned document's bytes.
                            SaveCloseDocument(summary, "Ground Manifest", manifestBytes.ToArray());
                        }

                        // OP950
                        Fws.CloseDocument op950 = closeDocuments.FirstOrDefault(x => x.Type == Fws.CloseDocumentType.OP_950);
                        if (op950 != null && op950.Parts != null && op950.Parts.Length != 0)
                        {
                            documents.Add(new CloseCarrierDocument() { CloseSummary = summary, DocumentName = "OP950", Encoding = DocumentEncoding.Pdf, Document = op950.Parts[0].Image });
                            // For the single-part types, the same image array is both returned and
                            // saved.
                            SaveCloseDocument(summary, "OP950", op950.Parts[0].Image);
                        }

                        // Hazardous materials certification
                        Fws.CloseDocument hazmatCertification = closeDocuments.FirstOrDefault(x => x.Type == Fws.CloseDocumentType.HAZARDOUS_MATERIALS_CERTIFICATION);
                        if (hazmatCertification != null && hazmatCertification.Parts != null && hazmatCertification.Parts.Length != 0)
                        {
                            documents.Add(new CloseCarrierDocument() { CloseSummary = summary, DocumentName = "Hazardous Materials Certification", Encoding = DocumentEncoding.Pdf, Document = hazmatCertification.Parts[0].Image });
                            SaveCloseDocument(summary, "Hazardous Materials Certification", hazmatCertification.Parts[0].Image);
                        }

                        // COD report
                        Fws.CloseDocument codReport = closeDocuments.FirstOrDefault(x => x.Type == Fws.CloseDocumentType.COD_REPORT);
                        if (codReport != null && codReport.Parts != null && codReport.Parts.Length != 0)
                        {
                            documents.Add(new CloseCarrierDocument() { CloseSummary = summary, DocumentName = "Cod Report", Encoding = DocumentEncoding.Pdf, Document = codReport.Parts[0].Image });
                            SaveCloseDocument(summary, "Cod Report", codReport.Parts[0].Image);
                        }

                        // Detailed delivery manifest
                        Fws.CloseDocument deliveryManifest = closeDocuments.FirstOrDefault(x => x.Type == Fws.CloseDocumentType.DETAILED_DELIVERY_MANIFEST);
                        if (deliveryManifest != null && deliveryManifest.Parts != null && deliveryManifest.Parts.Length != 0)
                        {
                            documents.Add(new CloseCarrierDocument() { CloseSummary = summary, DocumentName = "Detailed Delivery Manifest", Encoding = DocumentEncoding.Pdf, Document = deliveryManifest.Parts[0].Image });
                            SaveCloseDocument(summary, "Detailed Delivery Manifest", deliveryManifest.Parts[0].Image);
                        }
                    }
                }
            }

            return documents;
        }

        /// <summary>
        /// Stores a reprinted document so later requests find it without calling the carrier again.
        /// Each save opens its own data-access instance. The expiry is midnight seven days from
        /// today, for example midnight of day 8 when Today is day 1. That is shorter than the
        /// 45-day expiry used by the original close.
        /// </summary>
        private void SaveCloseDocument(CloseSummary summary, string docName, byte[] reportData)
        {
            using (CloseReportDataAccess reportDataAccess = new CloseReportDataAccess())
            {
                reportDataAccess.SaveReport(summary.SiteName, summary.AccountNumber, Convert.ToInt32(summary.CloseNumber), docName, reportData, DateTime.Today.AddDays(7));
            }
        }
    }
}
