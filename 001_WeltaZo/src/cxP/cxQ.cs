/*
 * Adds cleanup of stored shipping documents to the shipment close, and supplies the documents
 * shown after a close. coO runs the base close first, then clears the site's shipping documents,
 * logging any cleanup error instead of rethrowing it. coP answers a Print request by reading five
 * named documents from the closing document store, keyed by site, account and close number. When
 * none are found, or for any other document type, it asks the carrier through crq for the close
 * date's documents, returns them, and stores each one under the name the Print path reads. The
 * document names are the keys shared by storing and reading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using WeltaZo.Integration.DataObjects.Shipping;

namespace cxP
{
    internal class coO : WeltaZo.CarrierCoreServices.ShipmentClose
    {
        public coO()
        {
        }
        protected override void Close(WeltaZo.Integration.DataObjects.Management.Account account, Int32 closeNumber, DateTime closeDateTime)
        {
            // The base close runs first and outside the try, so its exceptions still reach the
            // caller. Only the cleanup below is guarded.
            base.Close(account, closeNumber, closeDateTime);

            try
            {
                // Only the site name is passed, so the cleanup is keyed by site, not by account or
                // close number.
                using (var UploadReport = new zq.ShippingDocumentTBL())
                {
                    UploadReport.CleanupShippingDocuments(account.SiteName);
                }
            }
            catch(Exception excep) { new WeltaZo.Integration.Resources.Logging.SimpleLogging().Log(excep); }

        }
    }

    internal class coP : WeltaZo.Component.System.CloseDocumentBase
    {
        public coP()
        {
        }

        protected override IEnumerable<WeltaZo.Integration.DataObjects.Shipping.CloseCarrierDocument> GetCloseDocuments(CloseSummary summary, CloseDocumentType closeDocumentType, IEnumerable<DocumentParameter> documentParameters)
        {
            var carrierDocList = new List<CloseCarrierDocument>();

            // Only Print reads from the store. For any other type the list stays empty, so the
            // carrier fallback below always runs.
            if (closeDocumentType == CloseDocumentType.Print)
            {
                // A null result leaves that document out of the list. Ground Manifest is labelled
                // Text and the other four Base64.
                var groundManifest = coQ(summary.SiteName, summary.AccountNumber, summary.CloseNumber);
                if (groundManifest != null)
                {
                    carrierDocList.Add(new CloseCarrierDocument { CloseSummary = summary, DocumentName = "Ground Manifest", Encoding = DocumentEncoding.Text, Document = groundManifest });
                }

                var op950 = coR(summary.SiteName, summary.AccountNumber, summary.CloseNumber);
                if (op950 != null)
                {
                    carrierDocList.Add(new CloseCarrierDocument { CloseSummary = summary, DocumentName = "OP950", Encoding = DocumentEncoding.Base64, Document = op950 });
                }

                var codReport = coT(summary.SiteName, summary.AccountNumber, summary.CloseNumber);
                if (codReport != null)
                {
                    carrierDocList.Add(new CloseCarrierDocument { CloseSummary = summary, DocumentName = "Cod Report", Encoding = DocumentEncoding.Base64, Document = codReport });
                }

                var detailDeliveryReport = coU(summary.SiteName, summary.AccountNumber, summary.CloseNumber);
                if (detailDeliveryReport != null)
                {
                    carrierDocList.Add(new CloseCarrierDocument { CloseSummary = summary, DocumentName = "Detailed Delivery Manifest", Encoding = DocumentEncoding.Base64, Document = detailDeliveryReport });
                }

                var hazardousMaterialsCertification = coS(summary.SiteName, summary.AccountNumber, summary.CloseNumber);
                if (hazardousMaterialsCertification != null)
                {
                    carrierDocList.Add(new CloseCarrierDocument { CloseSummary = summary, DocumentName = "Hazardous Materials Certification", Encoding = DocumentEncoding.Base64, Document = hazardousMaterialsCertification });
                }
            }


            
            // The fallback runs only when none of the five lookups returned data, so a single
            // stored document is enough to skip the carrier call even if others are missing.
            // Example: a close with only OP950 stored returns a one-item list.
            if (carrierDocList.Count() == 0)
            {
                carrierDocList = coV(summary);
            }

            return carrierDocList;
        }

        /// <summary>
        /// Each lookup opens its own WeltaZo.DataAccess.ClosingDocument. Int32.Parse throws on a null or non-numeric close
        /// number. The document name must match, letter for letter, the name used when it was
        /// stored.
        /// </summary>
        private byte[] coQ(string siteName, string accountNumber, string closeNumber)
        {
            using (var UploadReport = new WeltaZo.DataAccess.ClosingDocumentCollection())
            {
                return UploadReport.ReceiveClosingDocument(siteName, accountNumber, Int32.Parse(closeNumber), "Ground Manifest");
            }
        }

        private byte[] coR(string siteName, string accountNumber, string closeNumber)
        {
            using (var UploadReport = new WeltaZo.DataAccess.ClosingDocumentCollection())
            {
                return UploadReport.ReceiveClosingDocument(siteName, accountNumber, Int32.Parse(closeNumber), "OP950");
            }
        }

        /// <summary>
        /// Among the code here, cwV.ProcessClose stores neither Hazardous Materials Certification
        /// nor Cod Report. Only coV's uploads through coW write these two names.
        /// </summary>
        private byte[] coS(string siteName, string accountNumber, string closeNumber)
        {
            using (var UploadReport = new WeltaZo.DataAccess.ClosingDocumentCollection())
            {
                return UploadReport.ReceiveClosingDocument(siteName, accountNumber, Int32.Parse(closeNumber), "Hazardous Materials Certification");
            }
        }

        private byte[] coT(string siteName, string accountNumber, string closeNumber)
        {
            using (var UploadReport = new WeltaZo.DataAccess.ClosingDocumentCollection())
            {
                return UploadReport.ReceiveClosingDocument(siteName, accountNumber, Int32.Parse(closeNumber), "Cod Report");
            }
        }

        private byte[] coU(string siteName, string accountNumber, string closeNumber)
        {
            using (var UploadReport = new WeltaZo.DataAccess.ClosingDocumentCollection())
            {
                return UploadReport.ReceiveClosingDocument(siteName, accountNumber, Int32.Parse(closeNumber), "Detailed Delivery Manifest");
            }
        }

        /// <summary>
        /// Builds the document list straight from the carrier and stores each document found. It
        /// returns an empty list when no account properties are found for the summary's account or
        /// when the carrier returns null.
        /// </summary>
        private List<CloseCarrierDocument> coV(CloseSummary summary)
        {
            var carrierDocList = new List<CloseCarrierDocument>();

            var fdxProps = DSFdx.FdxAccountData.GetAccountProperties(new WeltaZo.Integration.DataObjects.Management.Account { AccountNumber = summary.AccountNumber, SiteName = summary.SiteName, CarrierAbbreviation = summary.CarrierAbbreviation });
            if (fdxProps != null)
            {
                using (var fwsConnection = new crq(fdxProps))
                {

                    // Documents are fetched by the summary's close date, not by close number.
                    // Nothing in this method catches, so a failure inside crq or the store reaches
                    // the caller.
                    var closeDocs = fwsConnection.cR(summary.SiteName, summary.AccountNumber, summary.CloseDateTime);
                    if (closeDocs != null)
                    {
                        // Ground Manifest
                        var groundManifest = closeDocs.FirstOrDefault(x => x.Type == WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType.MANIFEST);
                        if (groundManifest != null && groundManifest.Parts != null && groundManifest.Parts.Length > 0)
                        {
                            var manifestReport = new List<byte>();
                            // Parts was null-checked above. All part images are joined in order:
                            // for example, parts of 100 and 40 bytes give one 140-byte text
                            // document.
                            foreach (var part in groundManifest.Parts)
                            {
                                manifestReport.AddRange(part.Image);
                            }

                            // ToArray runs twice, once for the list and once for the store, which
                            // gives two separate arrays holding the same bytes.
                            carrierDocList.Add(new CloseCarrierDocument { CloseSummary = summary, DocumentName = "Ground Manifest", Encoding = DocumentEncoding.Text, Document = manifestReport.ToArray() });

                            // Upload the document here
                            coW(summary, "Ground Manifest", manifestReport.ToArray());
                        }

                        // OP950
                        var op950 = closeDocs.FirstOrDefault(x => x.Type == WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType.OP_950);
                        if (op950 != null && op950.Parts != null && op950.Parts.Length > 0)
                        {
                            // For OP950 and the three types below, only the first part's image is
                            // used.
                            carrierDocList.Add(new CloseCarrierDocument { CloseSummary = summary, DocumentName = "OP950", Encoding = DocumentEncoding.Base64, Document = op950.Parts[0].Image });

                            // Upload the document here                            
                            coW(summary, "OP950", op950.Parts[0].Image);
                        }

                        //HAZARDOUS_MATERIALS_CERTIFICATION
                        var hazardousMaterialsCertification = closeDocs.FirstOrDefault(x => x.Type == WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType.HAZARDOUS_MATERIALS_CERTIFICATION);
                        // Documents are added here in the order Ground Manifest, OP950, Hazardous
                        // Materials Certification, Cod Report, Detailed Delivery Manifest. The
                        // Print path lists Cod Report and Detailed Delivery Manifest before the
                        // hazardous certificate.
                        if (hazardousMaterialsCertification != null && hazardousMaterialsCertification.Parts != null && hazardousMaterialsCertification.Parts.Length > 0)
                        {
                            carrierDocList.Add(new CloseCarrierDocument { CloseSummary = summary, DocumentName = "Hazardous Materials Certification", Encoding = DocumentEncoding.Base64, Document = hazardousMaterialsCertification.Parts[0].Image });

                            // Upload the document here                            
                            coW(summary, "Hazardous Materials Certification", hazardousMaterialsCertification.Parts[0].Image);
                        }

                        // COD_REPORT
                        var codDocument = closeDocs.FirstOrDefault(x => x.Type == WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType.COD_REPORT);
                        if (codDocument != null && codDocument.Parts != null && codDocument.Parts.Length > 0)
                        {
                            carrierDocList.Add(new CloseCarrierDocument { CloseSummary = summary, DocumentName = "Cod Report", Encoding = DocumentEncoding.Base64, Document = codDocument.Parts[0].Image });

                            // Upload the document here                            
                            coW(summary, "Cod Report", codDocument.Parts[0].Image);
                        }

                        // DETAILED_DELIVERY_MANIFEST
                        var detailedManifest = closeDocs.FirstOrDefault(x => x.Type == WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.CloseDocumentType.DETAILED_DELIVERY_MANIFEST);
                        if (detailedManifest != null && detailedManifest.Parts != null && detailedManifest.Parts.Length > 0)
                        {
                            carrierDocList.Add(new CloseCarrierDocument { CloseSummary = summary, DocumentName = "Detailed Delivery Manifest", Encoding = DocumentEncoding.Base64, Document = detailedManifest.Parts[0].Image });

                            // Upload the document here                            
                            coW(summary, "Detailed Delivery Manifest", detailedManifest.Parts[0].Image);
                        }
                    }
                }
            }

            return carrierDocList;
        }

        /// <summary>
        /// Stores one document per call using its own collection instance. Convert.ToInt32 throws
        /// on non-numeric close numbers. The last argument is today plus seven days: run at any
        /// hour on day 0, it gives midnight starting day 7, while cwV.ProcessClose passes the last
        /// second of day 44.
        /// </summary>
        private void coW(CloseSummary summary, string docName, byte[] reportData)
        {
            using (var UploadReport = new WeltaZo.DataAccess.ClosingDocumentCollection())
            {
                UploadReport.StoreClosingDocument(summary.SiteName, summary.AccountNumber,
                    Convert.ToInt32(summary.CloseNumber), docName, reportData, DateTime.Today.AddDays(7));
            }
        }
    }
}
