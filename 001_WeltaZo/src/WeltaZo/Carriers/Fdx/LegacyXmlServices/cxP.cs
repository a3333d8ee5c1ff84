/*
 * Builds the shipping-document part of a ConfirmOpenShipmentRequest, stores the documents that
 * come back, and manages the letterhead and signature images and the list of accounts recorded as
 * having them uploaded. AddShippingDocuments picks which document types to request and passes each
 * one to AddShippingDocumentType. That method adds the type once and sets its format and, when
 * EdtRequestTypeSpecified is set, image usages that point at IMAGE_1 and IMAGE_2.
 * GetUploadedImages reads image files for those same two IDs. The account list is a text file with
 * one account per line: AddUploadedImageAccount appends to it, and IsImageUploadedForAccount reads
 * it through cly using a key whose dependency is tied to that file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using crw;
using UploadDocument = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument;
using System.IO;
using System.Web.Caching;
using WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip;
using cwp;
using clz = cwp.CacheKey;
using cly = cwp.CacheManager;

namespace WeltaZo.Carriers.Fdx.LegacyXmlServices
{
    sealed class FwsOpenShipDocuments
    {
        /// <summary>
        /// Public because UploadedImageAccountsCacheKey builds its file dependency from this same
        /// path. Every path here is resolved under the application's base directory, not the
        /// current working directory.
        /// </summary>
        public static readonly string UploadedImageAccountsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Carrier\UploadImages\FdxUploadedImageAccounts.dat");
        private static readonly string LetterHeadJpgFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Carrier\UploadImages\LetterHead.jpg");
        private static readonly string LetterHeadPngFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Carrier\UploadImages\LetterHead.png");
        private static readonly string SignatureJpgFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Carrier\UploadImages\Signature.jpg");
        private static readonly string SignaturePngFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Carrier\UploadImages\Signature.png");

        /// <summary>
        /// A single shared key instance, so every IsImageUploadedForAccount call asks cly for the
        /// same entry.
        /// </summary>
        private static readonly UploadedImageAccountsCacheKey uploadedImageAccountsKey = new UploadedImageAccountsCacheKey();

        /// <summary>
        /// All members are static; the private constructor stops anyone creating instances.
        /// </summary>
        private FwsOpenShipDocuments()
        {
        }

        /// <summary>
        /// Changes request in place and returns quietly when request is null. IsNaftaOrUSMCA only
        /// has an effect when service.IsInternational is true. Example: an international, NAFTA
        /// shipment with no dangerous goods appends COMMERCIAL_INVOICE, CERTIFICATE_OF_ORIGIN and
        /// USMCA_CERTIFICATION_OF_ORIGIN, in that order, after any types already requested.
        /// </summary>
        public static void AddShippingDocuments(cto service, ConfirmOpenShipmentRequest request, bool IsDangerousGoodsOrHazardousMaterials, bool IsNaftaOrUSMCA)
        {
            if (request == null)
            {
                return;
            }

            // Both defaults are needed because AddShippingDocumentType copies
            // ShippingDocumentTypes into a List, and the List constructor throws on a null array.
            if (request.ShippingDocumentSpecification == null)
            {
                request.ShippingDocumentSpecification = new ShippingDocumentSpecification();
            }
            if (request.ShippingDocumentSpecification.ShippingDocumentTypes == null)
            {
                request.ShippingDocumentSpecification.ShippingDocumentTypes = new RequestedShippingDocumentType[0];
            }
            if (service.IsInternational)//Commercial Invoice
            {
                AddShippingDocumentType(request, RequestedShippingDocumentType.COMMERCIAL_INVOICE);
                AddShippingDocumentType(request, RequestedShippingDocumentType.CERTIFICATE_OF_ORIGIN);
                if (IsNaftaOrUSMCA)
                {
                    AddShippingDocumentType(request, RequestedShippingDocumentType.USMCA_CERTIFICATION_OF_ORIGIN);
                }
            }
            // Checked apart from the international branch, so a domestic shipment can still get
            // dangerous-goods documents when the matching service.ctC or service.bTA flag is set.
            if (IsDangerousGoodsOrHazardousMaterials)
            {
                if (service.ctC)//Shippers Declaration for dangerous Goods(aka Dangerous Goods Shippers Declaration)
                {
                    AddShippingDocumentType(request, RequestedShippingDocumentType.DANGEROUS_GOODS_SHIPPERS_DECLARATION);
                }
                if (service.bTA)//OP900
                {
                    AddShippingDocumentType(request, RequestedShippingDocumentType.OP_900);
                }
            }
        }

        /// <summary>
        /// Rebuilds the array through a list so a type that is already present is not added twice.
        /// The type's detail is still set up on every call, so its Format is replaced each time,
        /// along with its CustomerImageUsages when EdtRequestTypeSpecified is true.
        /// </summary>
        private static void AddShippingDocumentType(ConfirmOpenShipmentRequest request, RequestedShippingDocumentType docType)
        {
            List<RequestedShippingDocumentType> docTypes = new List<RequestedShippingDocumentType>(request.ShippingDocumentSpecification.ShippingDocumentTypes);
            if (!docTypes.Contains(docType))
            {
                docTypes.Add(docType);
            }
            request.ShippingDocumentSpecification.ShippingDocumentTypes = docTypes.ToArray();

            if (docType == RequestedShippingDocumentType.COMMERCIAL_INVOICE)
            {
                if (request.ShippingDocumentSpecification.CommercialInvoiceDetail == null)
                {
                    request.ShippingDocumentSpecification.CommercialInvoiceDetail = new CommercialInvoiceDetail();
                }
                request.ShippingDocumentSpecification.CommercialInvoiceDetail.Format = GetPaperLetterPdfFormat();
                // Without EdtRequestTypeSpecified, any CustomerImageUsages already on the detail
                // stay as they were.
                if (request.EdtRequestTypeSpecified)
                {
                    request.ShippingDocumentSpecification.CommercialInvoiceDetail.CustomerImageUsages = GetCustomerImageUsages();
                }
            }
            if (docType == RequestedShippingDocumentType.CERTIFICATE_OF_ORIGIN)
            {
                if (request.ShippingDocumentSpecification.CertificateOfOrigin == null)
                {
                    request.ShippingDocumentSpecification.CertificateOfOrigin = new CertificateOfOriginDetail();
                }
                request.ShippingDocumentSpecification.CertificateOfOrigin.DocumentFormat = GetPaperLetterPdfFormat();
                if (request.EdtRequestTypeSpecified)
                {
                    request.ShippingDocumentSpecification.CertificateOfOrigin.CustomerImageUsages = GetCustomerImageUsages();
                }
            }
            // The dangerous goods declaration never gets image usages, even on EDT requests.
            if (docType == RequestedShippingDocumentType.DANGEROUS_GOODS_SHIPPERS_DECLARATION)
            {
                if (request.ShippingDocumentSpecification.DangerousGoodsShippersDeclarationDetail == null)
                {
                    request.ShippingDocumentSpecification.DangerousGoodsShippersDeclarationDetail = new DangerousGoodsShippersDeclarationDetail();
                }
                request.ShippingDocumentSpecification.DangerousGoodsShippersDeclarationDetail.Format = GetPaperLetterPdfFormat();
            }
            if (docType == RequestedShippingDocumentType.USMCA_CERTIFICATION_OF_ORIGIN)
            {
                if (request.ShippingDocumentSpecification.UsmcaCertificationOfOriginDetail == null)
                {
                    request.ShippingDocumentSpecification.UsmcaCertificationOfOriginDetail = new UsmcaCertificationOfOriginDetail();
                }
                request.ShippingDocumentSpecification.UsmcaCertificationOfOriginDetail.Format = GetPaperLetterPdfFormat();
                if (request.EdtRequestTypeSpecified)
                {
                    request.ShippingDocumentSpecification.UsmcaCertificationOfOriginDetail.CustomerImageUsages = GetCustomerImageUsages();
                }
            }
            if (docType == RequestedShippingDocumentType.OP_900)
            {
                if (request.ShippingDocumentSpecification.Op900Detail == null)
                {
                    request.ShippingDocumentSpecification.Op900Detail = new Op900Detail();
                }
                // OP_900 uses its own stock type, OP_900_LL_B, instead of the paper-letter format
                // the other documents share.
                request.ShippingDocumentSpecification.Op900Detail.Format = new ShippingDocumentFormat()
                {
                    ImageType = ShippingDocumentImageType.PDF,
                    ImageTypeSpecified = true,
                    StockType = ShippingDocumentStockType.OP_900_LL_B,
                    StockTypeSpecified = true,
                };
            }
        }

        /// <summary>
        /// Returns a new object on each call, so no two document details share one format instance.
        /// </summary>
        private static ShippingDocumentFormat GetPaperLetterPdfFormat()
        {
            return new ShippingDocumentFormat()
            {
                ImageType = ShippingDocumentImageType.PDF,
                ImageTypeSpecified = true,
                StockType = ShippingDocumentStockType.PAPER_LETTER,
                StockTypeSpecified = true,
            };
        }

        /// <summary>
        /// Letterhead is IMAGE_1 and signature is IMAGE_2, the same IDs GetUploadedImages uses.
        /// There the IDs belong to the UploadDocument enum rather than this OpenShip one, so the
        /// two must be kept in step by hand.
        /// </summary>
        private static CustomerImageUsage[] GetCustomerImageUsages()
        {
            return new CustomerImageUsage[]
            {
                new CustomerImageUsage()
                {
                    Id = ImageId.IMAGE_1,
                    IdSpecified = true,
                    Type = CustomerImageUsageType.LETTER_HEAD,
                    TypeSpecified = true,
                },
                new CustomerImageUsage()
                {
                    Id = ImageId.IMAGE_2,
                    IdSpecified = true,
                    Type = CustomerImageUsageType.SIGNATURE,
                    TypeSpecified = true
                }
            };
        }

        /// <summary>
        /// Does nothing for a null or empty array, and skips documents that have no parts. Each
        /// part is saved on its own under the same index type, so a commercial invoice with two
        /// parts leads to two SaveShippingDocument calls, both with CommercialInvoice. Returned
        /// types the switch does not list are dropped without notice. Every save uses
        /// LabelType.Label.
        /// </summary>
        public static void SaveShippingDocuments(WeltaZo.Integration.DataObjects.Shipping.Package package, ShippingDocument[] documents)
        {
            if (documents == null || documents.Length == 0) return;
            foreach (ShippingDocument doc in documents)
            {
                if (doc.Parts == null || doc.Parts.Length == 0)
                {
                    continue;
                }

                foreach (ShippingDocumentPart part in doc.Parts)
                {
                    switch (doc.Type)
                    {
                        case ReturnedShippingDocumentType.COMMERCIAL_INVOICE:
                            WeltaZo.Integration.Helpers.FreightLabelStorage.SaveShippingDocument(package, WeltaZo.Integration.Helpers.FreightLabelStorage.FwsShippingDocumentIndexType.CommercialInvoice,
                                WeltaZo.Integration.DataObjects.Shipping.LabelType.Label, part.Image);
                            break;
                        case ReturnedShippingDocumentType.CERTIFICATE_OF_ORIGIN:
                            WeltaZo.Integration.Helpers.FreightLabelStorage.SaveShippingDocument(package, WeltaZo.Integration.Helpers.FreightLabelStorage.FwsShippingDocumentIndexType.CertificateOfOrigin,
                                WeltaZo.Integration.DataObjects.Shipping.LabelType.Label, part.Image);
                            break;
                        case ReturnedShippingDocumentType.DANGEROUS_GOODS_SHIPPERS_DECLARATION:
                            WeltaZo.Integration.Helpers.FreightLabelStorage.SaveShippingDocument(package, WeltaZo.Integration.Helpers.FreightLabelStorage.FwsShippingDocumentIndexType.ShippersDeclarationForDangerousGoods,
                                WeltaZo.Integration.DataObjects.Shipping.LabelType.Label, part.Image);
                            break;
                        // USMCA documents are stored under the NAFTACertificationofOrigin index
                        // type.
                        case ReturnedShippingDocumentType.USMCA_CERTIFICATION_OF_ORIGIN:
                            WeltaZo.Integration.Helpers.FreightLabelStorage.SaveShippingDocument(package, WeltaZo.Integration.Helpers.FreightLabelStorage.FwsShippingDocumentIndexType.NAFTACertificationofOrigin,
                                WeltaZo.Integration.DataObjects.Shipping.LabelType.Label, part.Image);
                            break;
                        case ReturnedShippingDocumentType.OP_900:
                            WeltaZo.Integration.Helpers.FreightLabelStorage.SaveShippingDocument(package, WeltaZo.Integration.Helpers.FreightLabelStorage.FwsShippingDocumentIndexType.OP900,
                                WeltaZo.Integration.DataObjects.Shipping.LabelType.Label, part.Image);
                            break;
                        case ReturnedShippingDocumentType.PRO_FORMA_INVOICE:
                            WeltaZo.Integration.Helpers.FreightLabelStorage.SaveShippingDocument(package, WeltaZo.Integration.Helpers.FreightLabelStorage.FwsShippingDocumentIndexType.ProForma,
                                WeltaZo.Integration.DataObjects.Shipping.LabelType.Label, part.Image);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// For each image, JPG wins over PNG. When neither file exists the key is left out, so the
        /// dictionary can hold zero, one or two entries. The files are read from disk on every
        /// call.
        /// </summary>
        public static Dictionary<UploadDocument.ImageId, byte[]> GetUploadedImages()
        {
            Dictionary<UploadDocument.ImageId, byte[]> uploadedImages = new Dictionary<UploadDocument.ImageId, byte[]>();
            if (File.Exists(LetterHeadJpgFile))
            {
                uploadedImages.Add(UploadDocument.ImageId.IMAGE_1, File.ReadAllBytes(LetterHeadJpgFile));
            }
            else if (File.Exists(LetterHeadPngFile))
            {
                uploadedImages.Add(UploadDocument.ImageId.IMAGE_1, File.ReadAllBytes(LetterHeadPngFile));
            }

            if (File.Exists(SignatureJpgFile))
            {
                uploadedImages.Add(UploadDocument.ImageId.IMAGE_2, File.ReadAllBytes(SignatureJpgFile));
            }
            else if (File.Exists(SignaturePngFile))
            {
                uploadedImages.Add(UploadDocument.ImageId.IMAGE_2, File.ReadAllBytes(SignaturePngFile));
            }
            return uploadedImages;
        }

        /// <summary>
        /// Matching uses exact string equality against lines that were trimmed when loaded, but
        /// accountNumber itself is not trimmed here, so " 123" does not match a stored "123".
        /// Repeated lines in the file make no difference to the result.
        /// </summary>
        public static bool IsImageUploadedForAccount(string accountNumber)
        {
            return cly.GetOrLoad<IEnumerable<string>>(uploadedImageAccountsKey, LoadUploadedImageAccounts).Contains(accountNumber);
        }

        /// <summary>
        /// Loader that cly calls for the account list; the key argument is not read. A missing file
        /// gives an empty list, so every account then reports false. Lines that are blank or only
        /// whitespace are skipped.
        /// </summary>
        public static IEnumerable<string> LoadUploadedImageAccounts(clz key)
        {
            List<string> accounts = new List<string>();
            if (File.Exists(UploadedImageAccountsFile))
            {
                using (Stream fs = File.Open(UploadedImageAccountsFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (StreamReader reader = new StreamReader(fs))
                {
                    while (!reader.EndOfStream)
                    {
                        string accountNumber = reader.ReadLine().Trim();
                        if (!string.IsNullOrEmpty(accountNumber))
                        {
                            accounts.Add(accountNumber);
                        }
                    }
                }
            }
            return accounts;
        }

        public static void AddUploadedImageAccount(string accountNumber)
        {
            // string.Intern gives every caller in the process the same lock object for this path,
            // so appends made through this method happen one at a time.
            lock (string.Intern(UploadedImageAccountsFile))
            {
                // OpenOrCreate creates the file the first time an account is added.
                using (Stream fs = File.Open(UploadedImageAccountsFile, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Read))
                {
                    // Moving to the end makes the write an append; without it, the new line would
                    // overwrite the start of the file.
                    fs.Position = fs.Length;
                    // Disposing the writer flushes the line and also closes fs. There is no check
                    // for an existing entry, so calling this twice for one account writes it
                    // twice, which IsImageUploadedForAccount tolerates.
                    using (TextWriter writer = new StreamWriter(fs))
                    {
                        writer.WriteLine(accountNumber);
                    }
                }
            }
        }
    }

    class UploadedImageAccountsCacheKey : clz
    {
        /// <summary>
        /// When the account file exists, returns a System.Web.Caching file dependency, so a change
        /// to the file can invalidate the cached list. Otherwise it falls back to whatever the base
        /// class returns.
        /// </summary>
        public override CacheDependency GetDependency()
        {
            if (File.Exists(FwsOpenShipDocuments.UploadedImageAccountsFile))
            {
                return new CacheDependency(FwsOpenShipDocuments.UploadedImageAccountsFile);
            }
            return base.GetDependency();
        }

        private string tag;
        public string Tag
        {
            get => tag;
            set => tag = value;
        }

        /// <summary>
        /// Passes one fixed name to the base constructor, so every instance of this key stands for
        /// the same entry.
        /// </summary>
        public UploadedImageAccountsCacheKey() : base(new string[] { "FwsOpenShipImageUploadAccounts" })
        {
        }
    }
}
