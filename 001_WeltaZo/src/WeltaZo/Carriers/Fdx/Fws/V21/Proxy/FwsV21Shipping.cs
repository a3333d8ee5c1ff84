/*
 * Builds the document parts of a shipment request for a carrier web service and reads the
 * documents that come back. AddRequestedShippingDocuments decides which trade and dangerous-goods
 * documents to request. Each one goes through AddRequestedDocType, which adds the type once and
 * fills its format detail. When electronic trade documents are requested, it also attaches
 * letterhead and signature image usages. AddShippingDocuments copies the returned document parts
 * onto a package. The images are read from a fixed folder under the application base directory. A
 * text file lists the account numbers whose images are uploaded; reads of it go through DataCache
 * under a CachedFwsImageUploadAccount key, and SaveUploadedImageAccounts appends to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Net.Http;
using System.IO;
using WeltaZo.Caching;
using WeltaZo.Common;
using WeltaZo.Integration.DataObjects.Shipping;
using Newtonsoft.Json;
using WeltaZo.Integration.DataObjects.Account;

using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
using System.Data.Common;
using System.Runtime.Serialization.Json;
using System.Runtime.InteropServices.ComTypes;

namespace WeltaZo.Carriers.Fdx.Fws.V21.Proxy
{
    internal sealed class FwsV21Shipping
    {
        /// <summary>
        /// Public so CachedFwsImageUploadAccount can build its file dependency on it; the file
        /// holds one account number per line.
        /// </summary>
        public static readonly string FdxUploadedImageAccounts = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Carrier\UploadImages\FdxUploadedImageAccounts.dat");
        /// <summary>
        /// Letterhead and signature each have a JPG and a PNG path; GetUploadedImageBytes tries the
        /// JPG first and reads the PNG only when no JPG exists.
        /// </summary>
        private static readonly string FwsLetterHeadJpg = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Carrier\UploadImages\LetterHead.jpg");
        private static readonly string FwsLetterHeadPng = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Carrier\UploadImages\LetterHead.png");
        private static readonly string FwsSignatureJpg = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Carrier\UploadImages\Signature.jpg");
        private static readonly string FwsSignaturePng = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Carrier\UploadImages\Signature.png");
        /// <summary>
        /// One shared key instance, so every IsAccountImagesUploaded call looks up the same cache
        /// entry.
        /// </summary>
        private static readonly CachedFwsImageUploadAccount cachedFwsImageUploadAccounts = new CachedFwsImageUploadAccount();

        /// <summary>
        /// Private constructor: the class holds only static members and is never instantiated.
        /// </summary>
        private FwsV21Shipping()
        {
        }

        /// <summary>
        /// A null request returns unchanged. Otherwise the document specification and its type
        /// array are created if missing, because AddRequestedDocType copies that array.
        /// Dangerous-goods documents are chosen from the first source that marks them: shipment
        /// special services, then any package line item, then the shipment dimensions.
        /// </summary>
        public static void AddRequestedShippingDocuments(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, FwsService service, ProcessShipmentRequest request)
        {
            if (request == null) return;
            if (request.RequestedShipment.ShippingDocumentSpecification == null)
            {
                request.RequestedShipment.ShippingDocumentSpecification = new ShippingDocumentSpecification();
            }
            // An empty array, not null, because AddRequestedDocType passes it to the List
            // constructor, which throws on null.
            if (request.RequestedShipment.ShippingDocumentSpecification.ShippingDocumentTypes == null)
                request.RequestedShipment.ShippingDocumentSpecification.ShippingDocumentTypes = new RequestedShippingDocumentType[0];

            if (service.IsUseTradeDocuments)
            {
                AddRequestedDocType(request, RequestedShippingDocumentType.COMMERCIAL_INVOICE);
                AddRequestedDocType(request, RequestedShippingDocumentType.CERTIFICATE_OF_ORIGIN);
                // The USMCA certificate is added only when at least one commodity carries a
                // UsmcaDetail.
                if (CheckUsmcaDetailsInCustomsClearance(request.RequestedShipment.CustomsClearanceDetail))
                {
                    AddRequestedDocType(request, RequestedShippingDocumentType.USMCA_CERTIFICATION_OF_ORIGIN);
                }
            }
            // In this branch and the package-level one, the service flags decide which
            // dangerous-goods documents are added. In the final fallback the flags are not
            // consulted.
            if (CheckRequestedSpecialServicesForDg(request.RequestedShipment.SpecialServicesRequested))
            {
                if (service.HasDgShippersDeclaration)
                {
                    AddRequestedDocType(request, RequestedShippingDocumentType.DANGEROUS_GOODS_SHIPPERS_DECLARATION);
                }
                if (service.HasOp900)
                {
                    AddRequestedDocType(request, RequestedShippingDocumentType.OP_900);
                }
            }
            else if (request.RequestedShipment.RequestedPackageLineItems.Any(x => CheckRequestedSpecialServicesForDg(x.SpecialServicesRequested)))
            {
                if (service.HasDgShippersDeclaration)
                {
                    AddRequestedDocType(request, RequestedShippingDocumentType.DANGEROUS_GOODS_SHIPPERS_DECLARATION);
                }
                if (service.HasOp900)
                {
                    AddRequestedDocType(request, RequestedShippingDocumentType.OP_900);
                }
            }
            else
            {
                // Neither the shipment nor any package requests dangerous goods, so the shipment
                // info and package are inspected instead. Accessible or inaccessible goods add the
                // shippers declaration, and hazardous materials add OP_900; both can be added for
                // one shipment.
                var dim = new ShippingDimensions(shipment.ShipmentInfo, package);
                if (dim.HasDangerousGoods("Inaccessible Dangerous Goods") || dim.HasDangerousGoods("Accessible Dangerous Goods"))
                {
                    AddRequestedDocType(request, RequestedShippingDocumentType.DANGEROUS_GOODS_SHIPPERS_DECLARATION);
                }
                if (dim.HasDangerousGoods("Hazardous Materials"))
                {
                    AddRequestedDocType(request, RequestedShippingDocumentType.OP_900);
                }
            }
        }
        /// <summary>
        /// Special service types are strings here, so each one is compared with the enum name, for
        /// example "DANGEROUS_GOODS". A null services object or a null type list gives false.
        /// </summary>
        private static bool CheckRequestedSpecialServicesForDg(ShipmentSpecialServicesRequested requestedSpecialServices)
        {
            if (!(requestedSpecialServices != null && requestedSpecialServices.SpecialServiceTypes != null)) return false;
            var requestedSsList = requestedSpecialServices.SpecialServiceTypes.ToList();
            return requestedSsList.Any(x => x == ShipmentSpecialServiceType.DANGEROUS_GOODS.ToString());
        }
        /// <summary>
        /// Package-level overload with the same null handling and string comparison, against the
        /// package enum's DANGEROUS_GOODS name.
        /// </summary>
        private static bool CheckRequestedSpecialServicesForDg(PackageSpecialServicesRequested requestSpecialServices)
        {
            if (!(requestSpecialServices != null && requestSpecialServices.SpecialServiceTypes != null)) return false;
            var requestedSsList = requestSpecialServices.SpecialServiceTypes.ToList();
            return requestedSsList.Any(x => x == PackageSpecialServiceType.DANGEROUS_GOODS.ToString());
        }

        /// <summary>
        /// Returns true at the first non-null commodity with a UsmcaDetail. Null entries are
        /// skipped, and a null or empty commodity list gives false.
        /// </summary>
        private static bool CheckUsmcaDetailsInCustomsClearance(CustomsClearanceDetail customsDetails)
        {
            if (customsDetails != null && customsDetails.Commodities != null)
            {
                foreach (var commodity in customsDetails.Commodities)
                {
                    if (commodity != null && commodity.UsmcaDetail != null)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The type array is copied to a list, extended only if the type is absent, and written
        /// back, so calling twice for one type never duplicates it. The matching detail is created
        /// if missing. Its format is overwritten on every call, so a format set earlier by other
        /// code is replaced.
        /// </summary>
        private static void AddRequestedDocType(ProcessShipmentRequest request, RequestedShippingDocumentType docType)
        {
            List<RequestedShippingDocumentType> list = new List<RequestedShippingDocumentType>(request.RequestedShipment.ShippingDocumentSpecification.ShippingDocumentTypes);
            if (!list.Contains(docType))
                list.Add(docType);
            request.RequestedShipment.ShippingDocumentSpecification.ShippingDocumentTypes = list.ToArray();
            // Image usages are set only when the shipment-level services include
            // ELECTRONIC_TRADE_DOCUMENTS; otherwise any existing usages are left as they are.
            if (docType == RequestedShippingDocumentType.COMMERCIAL_INVOICE)
            {
                if (request.RequestedShipment.ShippingDocumentSpecification.CommercialInvoiceDetail == null)
                    request.RequestedShipment.ShippingDocumentSpecification.CommercialInvoiceDetail = new CommercialInvoiceDetail();
                request.RequestedShipment.ShippingDocumentSpecification.CommercialInvoiceDetail.Format = PdfPaperLetter();
                if (UseTradeDocuments(request.RequestedShipment.SpecialServicesRequested))
                {
                    request.RequestedShipment.ShippingDocumentSpecification.CommercialInvoiceDetail.CustomerImageUsages = GetUploadedUsages();
                }
            }
            if (docType == RequestedShippingDocumentType.CERTIFICATE_OF_ORIGIN)
            {
                if (request.RequestedShipment.ShippingDocumentSpecification.CertificateOfOrigin == null)
                    request.RequestedShipment.ShippingDocumentSpecification.CertificateOfOrigin = new CertificateOfOriginDetail();
                request.RequestedShipment.ShippingDocumentSpecification.CertificateOfOrigin.DocumentFormat = PdfPaperLetter();
                if (UseTradeDocuments(request.RequestedShipment.SpecialServicesRequested))
                {
                    request.RequestedShipment.ShippingDocumentSpecification.CertificateOfOrigin.CustomerImageUsages = GetUploadedUsages();
                }
            }
            // The shippers declaration gets a letter-paper PDF format but never customer image
            // usages.
            if (docType == RequestedShippingDocumentType.DANGEROUS_GOODS_SHIPPERS_DECLARATION)
            {
                if (request.RequestedShipment.ShippingDocumentSpecification.DangerousGoodsShippersDeclarationDetail == null)
                    request.RequestedShipment.ShippingDocumentSpecification.DangerousGoodsShippersDeclarationDetail = new DangerousGoodsShippersDeclarationDetail();
                request.RequestedShipment.ShippingDocumentSpecification.DangerousGoodsShippersDeclarationDetail.Format = PdfPaperLetter();
            }
            if (docType == RequestedShippingDocumentType.USMCA_CERTIFICATION_OF_ORIGIN)
            {
                if (request.RequestedShipment.ShippingDocumentSpecification.UsmcaCertificationOfOriginDetail == null)
                    request.RequestedShipment.ShippingDocumentSpecification.UsmcaCertificationOfOriginDetail = new UsmcaCertificationOfOriginDetail();
                request.RequestedShipment.ShippingDocumentSpecification.UsmcaCertificationOfOriginDetail.Format = PdfPaperLetter();
                if (UseTradeDocuments(request.RequestedShipment.SpecialServicesRequested))
                {
                    request.RequestedShipment.ShippingDocumentSpecification.UsmcaCertificationOfOriginDetail.CustomerImageUsages = GetUploadedUsages();
                }
            }
            // OP_900 gets PDF on its own stock type rather than plain letter paper, and no image
            // usages.
            if (docType == RequestedShippingDocumentType.OP_900)
            {
                if (request.RequestedShipment.ShippingDocumentSpecification.Op900Detail == null)
                    request.RequestedShipment.ShippingDocumentSpecification.Op900Detail = new Op900Detail();
                request.RequestedShipment.ShippingDocumentSpecification.Op900Detail.Format  =
                    new ShippingDocumentFormat()
                    {
                        ImageType = ShippingDocumentImageType.PDF,
                        ImageTypeSpecified = true,
                        StockType = ShippingDocumentStockType.OP_900_LL_B,
                        StockTypeSpecified = true
                    };
            }
        }

        /// <summary>
        /// A new instance is built on each call, so the detail objects never share one format
        /// object.
        /// </summary>
        private static ShippingDocumentFormat PdfPaperLetter()
        {
            return new ShippingDocumentFormat()
            {
                ImageType = ShippingDocumentImageType.PDF,
                ImageTypeSpecified = true,
                StockType = ShippingDocumentStockType.PAPER_LETTER,
                StockTypeSpecified = true
            };
        }
        /// <summary>
        /// Check special services code in SpecialServicesRequested if one is "ELECTRONIC_TRADE_DOCUMENTS" , use uploaded images
        /// </summary>
        /// <param name="specialServicesRequested"></param>
        /// <returns></returns>
        private static bool UseTradeDocuments(ShipmentSpecialServicesRequested specialServicesRequested)
        {
            if (specialServicesRequested == null)
            {
                return false;
            }
            if (specialServicesRequested.SpecialServiceTypes == null
                || specialServicesRequested.SpecialServiceTypes.Length == 0)
            {
                return false;
            }
            // Exact, case-sensitive string match against the enum name; any other codes in the
            // array do not matter.
            if (specialServicesRequested.SpecialServiceTypes.Any(
                x => x == ShipmentSpecialServiceType.ELECTRONIC_TRADE_DOCUMENTS.ToString()))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns the usages of the uploaded letterhead and signature images
        /// </summary>
        /// <returns></returns>
        private static CustomerImageUsage[] GetUploadedUsages()
        {
                // IMAGE_1 is the letterhead and IMAGE_2 the signature, the same ids
                // GetUploadedImageBytes uses as keys. Both usages are returned whether or not the
                // image files exist.
                return new CustomerImageUsage[] 
                {
                    new CustomerImageUsage()
                    {
                        Id = ImageId.IMAGE_1,
                        IdSpecified = true,
                        Type = CustomerImageUsageType.LETTER_HEAD,
                        TypeSpecified = true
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
        /// A null or empty array returns at once, and documents without parts are skipped. A
        /// document with several parts adds each part separately, all with the External label.
        /// Returned types not listed in the switch are ignored.
        /// </summary>
        public static void AddShippingDocuments(WeltaZo.Integration.DataObjects.Shipping.Package package, ShippingDocument[] documents)
        {
            if (documents == null || documents.Length == 0) return;
            foreach (var doc in documents)
            {
                if (doc.Parts == null || doc.Parts.Length == 0)
                    continue;
                foreach (var part in doc.Parts)
                {
                    // The switch tests the type of the parent document, so every part of a
                    // document goes to the same index.
                    switch (doc.Type)
                    {
                        case ReturnedShippingDocumentType.COMMERCIAL_INVOICE:
                            ShippingHelper.FwsAddDocument(package, ShippingHelper.FwsShippingDocumentIndexType.CommercialInvoice, LabelType.External, part.Image);
                            break;
                        case ReturnedShippingDocumentType.CERTIFICATE_OF_ORIGIN:
                            ShippingHelper.FwsAddDocument(package, ShippingHelper.FwsShippingDocumentIndexType.CertificateOfOrigin, LabelType.External, part.Image);
                            break;
                        case ReturnedShippingDocumentType.DANGEROUS_GOODS_SHIPPERS_DECLARATION:
                            ShippingHelper.FwsAddDocument(package, ShippingHelper.FwsShippingDocumentIndexType.ShippersDeclarationForDangerousGoods, LabelType.External, part.Image);
                            break;
                        case ReturnedShippingDocumentType.USMCA_CERTIFICATION_OF_ORIGIN:
                            // The returned USMCA certificate is stored under the
                            // NAFTACertificationofOrigin index.
                            ShippingHelper.FwsAddDocument(package, ShippingHelper.FwsShippingDocumentIndexType.NAFTACertificationofOrigin, LabelType.External, part.Image);
                            break;
                        case ReturnedShippingDocumentType.OP_900:
                            ShippingHelper.FwsAddDocument(package, ShippingHelper.FwsShippingDocumentIndexType.OP900, LabelType.External, part.Image);
                            break;
                        case ReturnedShippingDocumentType.PRO_FORMA_INVOICE:
                            ShippingHelper.FwsAddDocument(package, ShippingHelper.FwsShippingDocumentIndexType.ProForma, LabelType.External, part.Image);
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Returns zero, one or two entries: IMAGE_1 from the letterhead and IMAGE_2 from the
        /// signature. A key is absent when neither its JPG nor its PNG exists. The files are read
        /// in full on every call.
        /// </summary>
        public static Dictionary<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.ImageId, byte[]> GetUploadedImageBytes()
        {
            Dictionary<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.ImageId, byte[]> images = new Dictionary<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.ImageId, byte[]>();
            if (File.Exists(FwsLetterHeadJpg))
            {
                images.Add(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.ImageId.IMAGE_1, File.ReadAllBytes(FwsLetterHeadJpg));
            }
            else if (File.Exists(FwsLetterHeadPng))
            {
                images.Add(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.ImageId.IMAGE_1, File.ReadAllBytes(FwsLetterHeadPng));
            }
            if (File.Exists(FwsSignatureJpg))
            {
                images.Add(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.ImageId.IMAGE_2, File.ReadAllBytes(FwsSignatureJpg));
            }
            else if (File.Exists(FwsSignaturePng))
            {
                images.Add(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.ImageId.IMAGE_2, File.ReadAllBytes(FwsSignaturePng));
            }

            return images;
        }
        /// <summary>
        /// GetUploadedImageAccounts is the loader DataCache calls when the entry is missing.
        /// Contains uses exact string equality against trimmed lines, so an argument with
        /// surrounding spaces does not match.
        /// </summary>
        public static bool IsAccountImagesUploaded(string accountNumber)
        {
            return DataCache.Get<IEnumerable<string>>(cachedFwsImageUploadAccounts, new DataCache.Load<IEnumerable<string>>(GetUploadedImageAccounts)).Contains(accountNumber);
        }
        /// <summary>
        /// Returns an empty list when the file does not exist. Each line is trimmed and blank lines
        /// are dropped; repeated account numbers stay in the list.
        /// </summary>
        public static IEnumerable<string> GetUploadedImageAccounts(CacheDependencyKey key)
        {
            List<string> accounts = new List<string>();
            if (File.Exists(FdxUploadedImageAccounts))
            {
                using (FileStream fs = File.Open(FdxUploadedImageAccounts, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (StreamReader sr = new StreamReader(fs))
                {
                    while (!sr.EndOfStream)
                    {
                        string acc = sr.ReadLine().Trim();
                        if (string.IsNullOrEmpty(acc)) continue;
                        accounts.Add(acc);
                    }
                }
            }
            return accounts;
        }
        /// <summary>
        /// Appends one account number as a new line and creates the file on first use. It does not
        /// check whether the number is already listed.
        /// </summary>
        public static void SaveUploadedImageAccounts(string accountNumber)
        {
            // Locking on the interned path string serialises appends within this process, because
            // every caller interns to the same string instance.
            lock (string.Intern(FdxUploadedImageAccounts))
            {
                using (Stream s = File.Open(FdxUploadedImageAccounts, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Read))
                {
                    // OpenOrCreate starts at offset zero, so without moving to the end each write
                    // would overwrite the first line instead of appending.
                    s.Position = s.Length;
                    // Disposing the writer flushes the line before the stream is closed.
                    using (TextWriter tw = new StreamWriter(s))
                    {
                        tw.WriteLine(accountNumber);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Cache key registered under the single name "FwsImageUploadAccounts".
    /// </summary>
    internal class CachedFwsImageUploadAccount : CacheDependencyKey
    {
        public CachedFwsImageUploadAccount() : base(new string[] { "FwsImageUploadAccounts" }) { }

        /// <summary>
        /// When the account file exists, the cache entry depends on it, so a change to the file
        /// expires the cached list. Otherwise the base class supplies the dependency.
        /// </summary>
        public override System.Web.Caching.CacheDependency CreateDependency()
        {
            if (File.Exists(FwsV21Shipping.FdxUploadedImageAccounts))
            {
                return new System.Web.Caching.CacheDependency(FwsV21Shipping.FdxUploadedImageAccounts);
            }
            return base.CreateDependency();
        }
        private string _uploadingAccount;
        public string UploadingAccount
        {
            get { return _uploadingAccount; }
            set { _uploadingAccount = value; }
        }
    }
}
