/*
 * Supplies a shipping account's end-of-day close documents for one close summary. For a
 * NIGHTRELEASE request it first reads up to five named documents from the local closing-document
 * store, keyed by site name, account number and close number, and skips any that are absent. If
 * that yields nothing, or the request is of another type, it asks the carrier service to reprint
 * the close by date-time. Each document type found is turned into a CloseCarrierDocument and
 * written back to the store, so a later request can be answered from storage. The ground manifest
 * is tagged as a byte stream and the other four as Base64.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using zq;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using FxfClose = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close;

namespace cnr
{
    /// <summary>
    /// Implements the base class's close-document hook for this carrier. It keeps no state between
    /// calls.
    /// </summary>
    internal class FxfCloseDocumentProvider : WeltaZo.Component.System.CloseDocumentBase
    {
        /// <summary>
        /// Builds the document list in two stages: stored copies first, then the carrier reprint
        /// only if the first stage found nothing. The documentParameters argument is not read here.
        /// </summary>
        protected override IEnumerable<CloseCarrierDocument> GetCloseDocuments(CloseSummary summary, CloseDocumentType closeDocumentType, IEnumerable<DocumentParameter> documentParameters)
        {
            List<CloseCarrierDocument> list = new List<CloseCarrierDocument>();
            // Only NIGHTRELEASE looks in the local store. For any other type the list stays empty,
            // so the carrier reprint below always runs.
            if (closeDocumentType == CloseDocumentType.NIGHTRELEASE)
            {
                // A null result means nothing is stored under this name for the close, and the
                // document is simply left out.
                byte[] array = this.GetGroundManifest(summary.SiteName, summary.AccountNumber, summary.CloseNumber);
                if (array != null)
                {
                    // Only the ground manifest is tagged BYTESTREAM. The bytes are passed through
                    // unchanged whatever the tag says.
                    list.Add(new CloseCarrierDocument
                    {
                        CloseSummary = summary,
                        DocumentName = "Ground Manifest",
                        Encoding = DocumentEncoding.BYTESTREAM,
                        Document = array
                    });
                }
                // The OP950, COD report, delivery manifest and hazmat certificate are each looked
                // up the same way and tagged BASE64.
                byte[] array2 = this.GetOp950(summary.SiteName, summary.AccountNumber, summary.CloseNumber);
                if (array2 != null)
                {
                    list.Add(new CloseCarrierDocument
                    {
                        CloseSummary = summary,
                        DocumentName = "OP950",
                        Encoding = DocumentEncoding.BASE64,
                        Document = array2
                    });
                }
                byte[] array3 = this.GetCodReport(summary.SiteName, summary.AccountNumber, summary.CloseNumber);
                if (array3 != null)
                {
                    list.Add(new CloseCarrierDocument
                    {
                        CloseSummary = summary,
                        DocumentName = "Cod Report",
                        Encoding = DocumentEncoding.BASE64,
                        Document = array3
                    });
                }
                byte[] array4 = this.GetDetailedDeliveryManifest(summary.SiteName, summary.AccountNumber, summary.CloseNumber);
                if (array4 != null)
                {
                    list.Add(new CloseCarrierDocument
                    {
                        CloseSummary = summary,
                        DocumentName = "Detailed Delivery Manifest",
                        Encoding = DocumentEncoding.BASE64,
                        Document = array4
                    });
                }
                byte[] array5 = this.GetHazardousMaterialsCertification(summary.SiteName, summary.AccountNumber, summary.CloseNumber);
                if (array5 != null)
                {
                    list.Add(new CloseCarrierDocument
                    {
                        CloseSummary = summary,
                        DocumentName = "Hazardous Materials Certification",
                        Encoding = DocumentEncoding.BASE64,
                        Document = array5
                    });
                }
            }
            // The fallback runs only when the list is empty. If even one document was stored, no
            // reprint is requested, and the partial set from storage is returned as it is.
            if (list.Count<CloseCarrierDocument>() == 0)
            {
                list = this.RequestCloseDocuments(summary);
            }
            return list;
        }

        /// <summary>
        /// Each getter opens and disposes its own store connection and differs only in the document
        /// name. int.Parse throws FormatException if closeNumber is null or not numeric, and
        /// OverflowException if it is outside the int range.
        /// </summary>
        private byte[] GetGroundManifest(string siteName, string accountNumber, string closeNumber)
        {
            using (WeltaZo.DataAccess.ClosingDocumentCollection aa = new WeltaZo.DataAccess.ClosingDocumentCollection())
            {
                return aa.ReceiveClosingDocument(siteName, accountNumber, int.Parse(closeNumber), "Ground Manifest");
            }
        }

        /// <summary>
        /// Same lookup as the ground manifest, under the OP950 name.
        /// </summary>
        private byte[] GetOp950(string siteName, string accountNumber, string closeNumber)
        {
            using (WeltaZo.DataAccess.ClosingDocumentCollection aa = new WeltaZo.DataAccess.ClosingDocumentCollection())
            {
                return aa.ReceiveClosingDocument(siteName, accountNumber, int.Parse(closeNumber), "OP950");
            }
        }

        /// <summary>
        /// Same lookup, under the hazardous materials certification name.
        /// </summary>
        private byte[] GetHazardousMaterialsCertification(string siteName, string accountNumber, string closeNumber)
        {
            using (WeltaZo.DataAccess.ClosingDocumentCollection aa = new WeltaZo.DataAccess.ClosingDocumentCollection())
            {
                return aa.ReceiveClosingDocument(siteName, accountNumber, int.Parse(closeNumber), "Hazardous Materials Certification");
            }
        }

        /// <summary>
        /// Same lookup, under the COD report name.
        /// </summary>
        private byte[] GetCodReport(string siteName, string accountNumber, string closeNumber)
        {
            using (WeltaZo.DataAccess.ClosingDocumentCollection aa = new WeltaZo.DataAccess.ClosingDocumentCollection())
            {
                return aa.ReceiveClosingDocument(siteName, accountNumber, int.Parse(closeNumber), "Cod Report");
            }
        }

        /// <summary>
        /// Same lookup, under the detailed delivery manifest name.
        /// </summary>
        private byte[] GetDetailedDeliveryManifest(string siteName, string accountNumber, string closeNumber)
        {
            using (WeltaZo.DataAccess.ClosingDocumentCollection aa = new WeltaZo.DataAccess.ClosingDocumentCollection())
            {
                return aa.ReceiveClosingDocument(siteName, accountNumber, int.Parse(closeNumber), "Detailed Delivery Manifest");
            }
        }

        /// <summary>
        /// Fetches the close from the carrier and returns the documents it contains, saving each
        /// one locally. It returns an empty list when the account has no carrier properties or the
        /// reprint returns null.
        /// </summary>
        private List<CloseCarrierDocument> RequestCloseDocuments(CloseSummary summary)
        {
            List<CloseCarrierDocument> list = new List<CloseCarrierDocument>();
            // The carrier account settings are looked up from the summary's account number, site
            // and carrier abbreviation. They are needed to build the service client.
            FxfAccountProperties fxfAccountProperties = WeltaZo.Integration.BusinessObjects.Carriers.Fedex.ManagementDataAccessLayer.GetAccountProperties(new Account
            {
                AccountNumber = summary.AccountNumber,
                SiteName = summary.SiteName,
                CarrierAbbreviation = summary.CarrierAbbreviation
            });
            if (fxfAccountProperties != null)
            {
                // The client is created from the account settings and disposed once the reprint
                // has been handled.
                using (FxfServiceClient cnC = new FxfServiceClient(fxfAccountProperties))
                {
                    // The reprint is keyed by the close date-time, unlike the local store, which
                    // uses the close number.
                    FxfClose.CloseDocument[] array = cnC.Reprint(summary.SiteName, summary.AccountNumber, summary.CloseDateTime);
                    if (array != null)
                    {
                        // Only the first manifest-typed document is used. A document with null or
                        // empty Parts is treated as absent.
                        FxfClose.CloseDocument closeDocument = array.FirstOrDefault((FxfClose.CloseDocument x) => x.Type == FxfClose.CloseDocumentType.MANIFEST);
                        if (closeDocument != null && closeDocument.Parts != null && closeDocument.Parts.Length != 0)
                        {
                            // Every part image of the manifest is joined in order. For example,
                            // parts of 100, 200 and 50 bytes give one 350-byte document.
                            List<byte> list2 = new List<byte>();
                            foreach (FxfClose.ShippingDocumentPart shippingDocumentPart in closeDocument.Parts)
                            {
                                list2.AddRange(shippingDocumentPart.Image);
                            }
                            list.Add(new CloseCarrierDocument
                            {
                                CloseSummary = summary,
                                DocumentName = "Ground Manifest",
                                Encoding = DocumentEncoding.BYTESTREAM,
                                Document = list2.ToArray()
                            });
                            // A second ToArray call builds a new array for storage, separate from
                            // the one placed in the returned list.
                            this.SaveReport(summary, "Ground Manifest", list2.ToArray());
                        }
                        // For the OP950 and the three document types after it, only Parts[0] is
                        // kept. Any further parts are dropped, unlike the manifest, which joins
                        // all its parts.
                        FxfClose.CloseDocument closeDocument2 = array.FirstOrDefault((FxfClose.CloseDocument x) => x.Type == FxfClose.CloseDocumentType.OP_950);
                        if (closeDocument2 != null && closeDocument2.Parts != null && closeDocument2.Parts.Length != 0)
                        {
                            list.Add(new CloseCarrierDocument
                            {
                                CloseSummary = summary,
                                DocumentName = "OP950",
                                Encoding = DocumentEncoding.BASE64,
                                Document = closeDocument2.Parts[0].Image
                            });
                            this.SaveReport(summary, "OP950", closeDocument2.Parts[0].Image);
                        }
                        // The hazardous materials certification is handled like the OP950.
                        FxfClose.CloseDocument closeDocument3 = array.FirstOrDefault((FxfClose.CloseDocument x) => x.Type == FxfClose.CloseDocumentType.HAZARDOUS_MATERIALS_CERTIFICATION);
                        if (closeDocument3 != null && closeDocument3.Parts != null && closeDocument3.Parts.Length != 0)
                        {
                            list.Add(new CloseCarrierDocument
                            {
                                CloseSummary = summary,
                                DocumentName = "Hazardous Materials Certification",
                                Encoding = DocumentEncoding.BASE64,
                                Document = closeDocument3.Parts[0].Image
                            });
                            this.SaveReport(summary, "Hazardous Materials Certification", closeDocument3.Parts[0].Image);
                        }
                        // The COD report is handled like the OP950.
                        FxfClose.CloseDocument closeDocument4 = array.FirstOrDefault((FxfClose.CloseDocument x) => x.Type == FxfClose.CloseDocumentType.COD_REPORT);
                        if (closeDocument4 != null && closeDocument4.Parts != null && closeDocument4.Parts.Length != 0)
                        {
                            list.Add(new CloseCarrierDocument
                            {
                                CloseSummary = summary,
                                DocumentName = "Cod Report",
                                Encoding = DocumentEncoding.BASE64,
                                Document = closeDocument4.Parts[0].Image
                            });
                            this.SaveReport(summary, "Cod Report", closeDocument4.Parts[0].Image);
                        }
                        // The detailed delivery manifest is handled like the OP950.
                        FxfClose.CloseDocument closeDocument5 = array.FirstOrDefault((FxfClose.CloseDocument x) => x.Type == FxfClose.CloseDocumentType.DETAILED_DELIVERY_MANIFEST);
                        if (closeDocument5 != null && closeDocument5.Parts != null && closeDocument5.Parts.Length != 0)
                        {
                            list.Add(new CloseCarrierDocument
                            {
                                CloseSummary = summary,
                                DocumentName = "Detailed Delivery Manifest",
                                Encoding = DocumentEncoding.BASE64,
                                Document = closeDocument5.Parts[0].Image
                            });
                            this.SaveReport(summary, "Detailed Delivery Manifest", closeDocument5.Parts[0].Image);
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Writes one document to the local store under the given name, so that GetCloseDocuments
        /// can later find it by the same name.
        /// </summary>
        private void SaveReport(CloseSummary summary, string docName, byte[] reportData)
        {
            using (WeltaZo.DataAccess.ClosingDocumentCollection aa = new WeltaZo.DataAccess.ClosingDocumentCollection())
            {
                // Convert.ToInt32 returns 0 for a null close number, where int.Parse in the
                // getters would throw. The last argument is midnight seven days after today,
                // whatever time the save happens.
                aa.StoreClosingDocument(summary.SiteName, summary.AccountNumber, Convert.ToInt32(summary.CloseNumber), docName, reportData, DateTime.Today.AddDays(7.0));
            }
        }
    }
}
