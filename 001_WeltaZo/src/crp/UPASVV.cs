/*
 * Gathers the documents produced when an account's shipping close runs. For a receipt-page
 * request, FxfCloseDocumentProvider first asks zq.Aa.bh for five named documents, keyed by the
 * close's site, account and numeric close number. Only when that yields nothing does it request
 * the close's documents from the carrier through crq. In that case it returns every recognised
 * type and also saves each one through zq.Aa.bi under the same name. FxfCloseDocumentNames
 * supplies the names shared by both paths, and FxfCloseProcessor only forwards to its base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close;

using CSDL = WeltaZo.Integration.DataObjects.Shipping;

namespace crp
{
    internal class FxfCloseProcessor : DS.Eh
    {
        public FxfCloseProcessor()
        {
        }

        /// <summary>
        /// Adds no behaviour; the override calls the base method with the same arguments.
        /// </summary>
        protected override void En(WeltaZo.Integration.DataObjects.Management.Account account, int closeNumber, DateTime closeDateTime)
        {
            base.En(account, closeNumber, closeDateTime);
        }

    }

    internal class FxfCloseDocumentProvider : DS.DR
    {
        public FxfCloseDocumentProvider()
        {
        }

        /// <summary>
        /// Returns stored documents first and calls the carrier only when the stored lookup
        /// produced none. Only RECEIPT_PAGE triggers the stored lookup, so every other document
        /// type goes straight to the carrier path, which returns all recognised types whatever type
        /// was requested.
        /// </summary>
        protected override IEnumerable<CSDL.CloseCarrierDocument> cR(WeltaZo.Integration.DataObjects.Shipping.CloseSummary summary, WeltaZo.Integration.DataObjects.Shipping.CloseDocumentType closeDocumentType, IEnumerable<WeltaZo.Integration.DataObjects.Shipping.DocumentParameter> documentParameters)
        {
            List<WeltaZo.Integration.DataObjects.Shipping.CloseCarrierDocument> documents =
                new List<WeltaZo.Integration.DataObjects.Shipping.CloseCarrierDocument>();

            if (closeDocumentType == CSDL.CloseDocumentType.RECEIPT_PAGE)
            {
                // Ground Manifest - Unformatted - LIST
                byte[] groundManifestData = this.GetGroundManifestData(summary.SiteName, summary.AccountNumber, summary.CloseNumber);
                // A null result leaves that document out. The manifest is tagged ASCII, while the
                // other four are tagged TIFF_WO_HEADER, the same tags the carrier path uses.
                if (groundManifestData != null)
                {
                    documents.Add(new CSDL.CloseCarrierDocument()
                    {
                        CloseSummary = summary,
                        DocumentName = FxfCloseDocumentNames.GroundManifest,
                        Encoding = CSDL.DocumentEncoding.ASCII,
                        Document = groundManifestData
                    });
                }
                // OP-950 - Compact - FedEx  
                byte[] op950Data = this.GetOp950Data(summary.SiteName, summary.AccountNumber, summary.CloseNumber);
                if (op950Data != null)
                {
                    documents.Add(new CSDL.CloseCarrierDocument()
                    {
                        CloseSummary = summary,
                        DocumentName = FxfCloseDocumentNames.Op950,
                        Encoding = CSDL.DocumentEncoding.TIFF_WO_HEADER,
                        Document = op950Data
                    });
                }

                // Stored documents are listed in this order: manifest, OP950, COD report, detailed
                // delivery manifest, hazardous materials certification. The carrier path places
                // the hazardous materials certification before the COD report.
                byte[] codCompData = this.GetCodReportData(summary.SiteName, summary.AccountNumber, summary.CloseNumber);
                if (codCompData != null)
                {
                    documents.Add(new CSDL.CloseCarrierDocument()
                    {
                        CloseSummary = summary,
                        DocumentName = FxfCloseDocumentNames.CodReport,
                        Encoding = CSDL.DocumentEncoding.TIFF_WO_HEADER,
                        Document = codCompData
                    });
                }

                byte[] detailedDeliveryData = this.GetDetailedDeliveryManifestData(summary.SiteName, summary.AccountNumber, summary.CloseNumber);
                if (detailedDeliveryData != null)
                {
                    documents.Add(new CSDL.CloseCarrierDocument()
                    {
                        CloseSummary = summary,
                        DocumentName = FxfCloseDocumentNames.DetailedDeliveryManifest,
                        Encoding = CSDL.DocumentEncoding.TIFF_WO_HEADER,
                        Document = detailedDeliveryData
                    });
                }

                // Hazardous Materials Certification - Compact - FedEx 
                byte[] hazardousMaterialsCertificationData = this.GetHazardousMaterialsCertificationData(summary.SiteName, summary.AccountNumber, summary.CloseNumber);
                if (hazardousMaterialsCertificationData != null)
                {
                    documents.Add(new CSDL.CloseCarrierDocument()
                    {
                        CloseSummary = summary,
                        DocumentName = FxfCloseDocumentNames.HazardousMaterialsCertification,
                        Encoding = CSDL.DocumentEncoding.TIFF_WO_HEADER,
                        Document = hazardousMaterialsCertificationData
                    });
                }
            }


            
            // A single stored document is enough to skip the carrier call, so a close with only
            // some documents stored returns just those.
            if (documents.Count == 0)
            {
                // If we are here that means we requested a document that was not found in the database so we have to pull if from the carrier server
                documents = GetDocumentsFromCarrier(summary);
            }

            return documents;
        }

        /// <summary>
        /// Each of these helpers opens its own zq.Aa in a using block and asks bh for one name.
        /// Int32.Parse throws a FormatException if the close number is not an integer, and an
        /// ArgumentNullException if it is null.
        /// </summary>
        private byte[] GetGroundManifestData(String siteName, String accountNumber, String closeNumber)
        {
            using (zq.Aa data = new zq.Aa())
            {
                return data.bh(siteName, accountNumber, Int32.Parse(closeNumber), FxfCloseDocumentNames.GroundManifest);
            }
        }

        /// <summary>
        /// Same pattern as GetGroundManifestData, using the OP950 name.
        /// </summary>
        private byte[] GetOp950Data(String siteName, String accountNumber, String closeNumber)
        {
            using (zq.Aa data = new zq.Aa())
            {
                return data.bh(siteName, accountNumber, Int32.Parse(closeNumber), FxfCloseDocumentNames.Op950);
            }
        }

        private byte[] GetHazardousMaterialsCertificationData(String siteName, String accountNumber, String closeNumber)
        {
            using (zq.Aa data = new zq.Aa())
            {
                return data.bh(siteName, accountNumber, Int32.Parse(closeNumber), FxfCloseDocumentNames.HazardousMaterialsCertification);
            }
        }

        private byte[] GetCodReportData(String siteName, String accountNumber, String closeNumber)
        {
            using (zq.Aa data = new zq.Aa())
            {
                return data.bh(siteName, accountNumber, Int32.Parse(closeNumber), FxfCloseDocumentNames.CodReport);
            }
        }

        private byte[] GetDetailedDeliveryManifestData(String siteName, String accountNumber, String closeNumber)
        {
            using (zq.Aa data = new zq.Aa())
            {
                return data.bh(siteName, accountNumber, Int32.Parse(closeNumber), FxfCloseDocumentNames.DetailedDeliveryManifest);
            }
        }

        /// <summary>
        /// Builds an Account from the summary's number, site and carrier abbreviation and passes it
        /// to clN.YS.clO. A null result returns an empty list without any carrier call.
        /// </summary>
        private List<WeltaZo.Integration.DataObjects.Shipping.CloseCarrierDocument> GetDocumentsFromCarrier(WeltaZo.Integration.DataObjects.Shipping.CloseSummary summary)
        {
            List<WeltaZo.Integration.DataObjects.Shipping.CloseCarrierDocument> documents =
                new List<WeltaZo.Integration.DataObjects.Shipping.CloseCarrierDocument>();

            var account = new WeltaZo.Integration.DataObjects.Management.Account() { AccountNumber = summary.AccountNumber, SiteName = summary.SiteName, CarrierAbbreviation = summary.CarrierAbbreviation };
            var accountProperties = clN.YS.clO(account);
            if (accountProperties != null)
            {
                // The crq instance is built from those properties and disposed after the request.
                // Its cR receives the close date and time, not the close number.
                using (crq interalCarrier = new crq(accountProperties))
                {
                    CloseDocument[] data = interalCarrier.cR(summary.SiteName, summary.AccountNumber, summary.CloseDateTime);
                    // A null array yields an empty list. Each type is looked up with
                    // FirstOrDefault, so only the first document of each type is used.
                    if (data != null)
                    {
                        // Ground Manifest - Unformatted - LIST
                        CloseDocument receiptManifest = data.FirstOrDefault(x => x.Type == CloseDocumentType.MANIFEST);
                        if (receiptManifest != null)
                        {
                            // A document with null or empty Parts is skipped entirely: it is
                            // neither returned nor saved.
                            if (receiptManifest.Parts != null && receiptManifest.Parts.Length > 0)
                            {
                                // The manifest is the only type whose parts are all joined, in
                                // order, into one byte array. Example: parts of 100 and 40 bytes
                                // become one 140-byte document.
                                List<byte> dataContent = new List<byte>();
                                foreach (var part in receiptManifest.Parts)
                                {
                                    dataContent.AddRange(part.Image);
                                }

                                documents.Add(new CSDL.CloseCarrierDocument()
                                {
                                    CloseSummary = summary,
                                    DocumentName = FxfCloseDocumentNames.GroundManifest,
                                    Encoding = CSDL.DocumentEncoding.ASCII,
                                    Document = dataContent.ToArray()
                                });
                                // Each document is both returned and saved under the same name
                                // that the stored lookup passes to bh.
                                this.SaveCloseDocument(summary, FxfCloseDocumentNames.GroundManifest, dataContent.ToArray());
                            }
                        }

                        // OP950, hazardous materials, COD and detailed delivery documents keep
                        // only Parts[0]; any later parts are ignored.
                        CloseDocument op950 = data.FirstOrDefault(x => x.Type == CloseDocumentType.OP_950);
                        if (op950 != null)
                        {
                            if (op950.Parts != null && op950.Parts.Length > 0)
                            {
                                documents.Add(new CSDL.CloseCarrierDocument()
                                {
                                    CloseSummary = summary,
                                    DocumentName = FxfCloseDocumentNames.Op950,
                                    Encoding = CSDL.DocumentEncoding.TIFF_WO_HEADER,
                                    Document = op950.Parts[0].Image
                                });
                                this.SaveCloseDocument(summary, FxfCloseDocumentNames.Op950, op950.Parts[0].Image);
                            }
                        }

                        CloseDocument hazmatLabel = data.FirstOrDefault(x => x.Type == CloseDocumentType.HAZARDOUS_MATERIALS_CERTIFICATION);
                        if (hazmatLabel != null)
                        {
                            if (hazmatLabel.Parts != null && hazmatLabel.Parts.Length > 0)
                            {
                                documents.Add(new CSDL.CloseCarrierDocument()
                                {
                                    CloseSummary = summary,
                                    DocumentName = FxfCloseDocumentNames.HazardousMaterialsCertification,
                                    Encoding = CSDL.DocumentEncoding.TIFF_WO_HEADER,
                                    Document = hazmatLabel.Parts[0].Image
                                });
                                this.SaveCloseDocument(summary, FxfCloseDocumentNames.HazardousMaterialsCertification, hazmatLabel.Parts[0].Image);
                            }
                        }

                        CloseDocument codManifest = data.FirstOrDefault(x => x.Type == CloseDocumentType.COD_REPORT);
                        if (codManifest != null)
                        {
                            if (codManifest.Parts != null && codManifest.Parts.Length > 0)
                            {
                                documents.Add(new CSDL.CloseCarrierDocument()
                                {
                                    CloseSummary = summary,
                                    DocumentName = FxfCloseDocumentNames.CodReport,
                                    Encoding = CSDL.DocumentEncoding.TIFF_WO_HEADER,
                                    Document = codManifest.Parts[0].Image
                                });
                                this.SaveCloseDocument(summary, FxfCloseDocumentNames.CodReport, codManifest.Parts[0].Image);
                            }
                        }

                        CloseDocument detailedManifest = data.FirstOrDefault(x => x.Type == CloseDocumentType.DETAILED_DELIVERY_MANIFEST);
                        if (detailedManifest != null)
                        {
                            if (detailedManifest.Parts != null && detailedManifest.Parts.Length > 0)
                            {
                                documents.Add(new CSDL.CloseCarrierDocument()
                                {
                                    CloseSummary = summary,
                                    DocumentName = FxfCloseDocumentNames.DetailedDeliveryManifest,
                                    Encoding = CSDL.DocumentEncoding.TIFF_WO_HEADER,
                                    Document = detailedManifest.Parts[0].Image
                                });
                                this.SaveCloseDocument(summary, FxfCloseDocumentNames.DetailedDeliveryManifest, detailedManifest.Parts[0].Image);
                            }
                        }
                    }
                }
            }

            return documents;
        }

        /// <summary>
        /// Writes one document through zq.Aa.bi, keyed by site, account, close number and name, and
        /// passes a date seven days after today. Convert.ToInt32 throws a FormatException for a
        /// non-numeric close number.
        /// </summary>
        private void SaveCloseDocument(WeltaZo.Integration.DataObjects.Shipping.CloseSummary summary, String docName, byte[] reportData)
        {
            using (zq.Aa data = new zq.Aa())
            {
                data.bi(summary.SiteName, summary.AccountNumber, Convert.ToInt32(summary.CloseNumber), docName, reportData, System.DateTime.Today.AddDays(7));
            }
        }
    }

    /// <summary>
    /// Each constant serves as the DocumentName given to callers and as the name passed to bh and
    /// bi, so stored and carrier-fetched documents carry identical names. Changing a value changes
    /// the name under which new documents are saved and looked up.
    /// </summary>
    internal class FxfCloseDocumentNames
    {
        public const string GroundManifest = "Ground Manifest";
        public const string Op950 = "OP950";
        public const string HazardousMaterialsCertification = "Hazardous Materials Certification";
        public const string CodReport = "Cod Report";
        public const string DetailedDeliveryManifest = "Detailed Delivery Manifest";

        public FxfCloseDocumentNames()
        {
        }
    }
}
