/*
 * Fills the shipping-document part of a ship request and handles the letterhead and signature
 * images those documents can point to. SetShippingDocuments acts only when the shipper and
 * recipient country codes differ. For each document type it asks for, SetShippingDocDetails adds
 * the type once, gives its detail a default format and, when electronic trade documents are
 * requested, links image ids IMAGE_1 and IMAGE_2. CreateUploadingImages reads image files under
 * those same ids. A text file of account numbers marks accounts whose images are already uploaded;
 * IsImageUploadedForAccount reads it through RequestCache with the shared ApiCache, and
 * AddUploadedImageAccount appends to it.
 */
using WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Track;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;

namespace WeltaZo.Carriers.Fxf.Transaction.V20
{
    /// <summary>
    /// provides utilities for handling shipment calls to the web service proxy
    /// </summary>
    internal sealed class ProviderShipmentApis
    {
        /// <summary>
        /// Holds one account number per line under the application base directory.
        /// LoadUploadedImageAccounts reads it, AddUploadedImageAccount appends to it, and ApiCache
        /// builds its file dependency on it when it exists.
        /// </summary>
        public static readonly string UploadImageAccountsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Carrier\\UploadImages\\FdxUploadedImageAccounts.dat");

        /// <summary>
        /// Letterhead and signature each have a JPG and a PNG path; CreateUploadingImages tries the
        /// JPG first and falls back to the PNG.
        /// </summary>
        static readonly string letterHeadJpgFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Carrier\\UploadImages\\LetterHead.jpg");
        static readonly string letterHeadPngFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Carrier\\UploadImages\\LetterHead.png");
        static readonly string signatureJpgFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Carrier\\UploadImages\\Signature.jpg");
        static readonly string signaturePngFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Carrier\\UploadImages\\Signature.png");

        /// <summary>
        /// A single static instance shared by every call, passed to RequestCache as the key for the
        /// cached account list.
        /// </summary>
        static readonly ApiCache apiCache = new ApiCache();

        /// <summary>
        /// Every member is static, so the private constructor stops instances from being created.
        /// </summary>
        private ProviderShipmentApis() { }

        /// <summary>
        /// requests that the correct set of shipping documents be generated
        /// </summary>
        /// <param name="shipment">the current shipment</param>
        /// <param name="service">the current service</param>
        /// <param name="request">the shipment request</param>
        public static void SetShippingDocuments(Core.Shipment shipment, CarrierService service, Proxy.Ship.ProcessShipmentRequest request)
        {
            // A null request leaves nothing to fill, so the method returns without doing anything.
            if (request == null)
                return;

            // Creating the specification and an empty type array here lets SetShippingDocDetails
            // copy the array into a list without null checks.
            if (request.RequestedShipment.ShippingDocumentSpecification == null)
                request.RequestedShipment.ShippingDocumentSpecification = new Proxy.Ship.ShippingDocumentSpecification();

            if (request.RequestedShipment.ShippingDocumentSpecification.ShippingDocumentTypes == null)
                request.RequestedShipment.ShippingDocumentSpecification.ShippingDocumentTypes = new Proxy.Ship.RequestedShippingDocumentType[0];

            // see https://www.fedex.com/businessdocuments/technicalresources/sourcecode/webservices_archive/admin_backup_code/source_code_download.html
            // for additional documentation

            if (request.RequestedShipment.Shipper.Address.CountryCode != request.RequestedShipment.Recipient.Address.CountryCode)
            {
                // Runs only for cross-border shipments, for example shipper "US" and recipient
                // "CA"; with equal country codes no document type is added and the request keeps
                // whatever it already had.
                SetShippingDocDetails(request, Proxy.Ship.RequestedShippingDocumentType.COMMERCIAL_INVOICE); // CommercialInvoiceDetail
                SetShippingDocDetails(request, Proxy.Ship.RequestedShippingDocumentType.CERTIFICATE_OF_ORIGIN); // CertificateOfOriginDetail

                // The NAFTA certificate is added on top of the two documents above, only when
                // HasNaftaCommodities finds a commodity with NAFTA detail.
                if (HasNaftaCommodities(request.RequestedShipment.CustomsClearanceDetail)) // only valid if any commodity has NAFTA detail
                    SetShippingDocDetails(request, Proxy.Ship.RequestedShippingDocumentType.NAFTA_CERTIFICATE_OF_ORIGIN); // NaftaCertificateOfOriginDetail
            }
        }

        /// <summary>
        /// Returns false for null details or a null commodity list, skips null entries, and returns
        /// true at the first commodity that has NaftaDetail.
        /// </summary>
        private static bool HasNaftaCommodities(Proxy.Ship.CustomsClearanceDetail customsDetails)
        {
            if (customsDetails != null && customsDetails.Commodities != null)
            {
                foreach (Proxy.Ship.Commodity commodity in customsDetails.Commodities)
                {
                    if (commodity != null && commodity.NaftaDetail != null)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each call handles one document type: it registers the type in the requested list, then
        /// creates that type's detail object if missing and sets its format; other fields of an
        /// existing detail stay untouched.
        /// </summary>
        private static void SetShippingDocDetails(Proxy.Ship.ProcessShipmentRequest request, Proxy.Ship.RequestedShippingDocumentType docType)
        {
            // add document type to requested list
            List<Proxy.Ship.RequestedShippingDocumentType> types = new List<Proxy.Ship.RequestedShippingDocumentType>(request.RequestedShipment.ShippingDocumentSpecification.ShippingDocumentTypes);
            // The Contains check keeps the list free of duplicates, so calling twice with
            // COMMERCIAL_INVOICE still leaves one entry.
            if (!types.Contains(docType))
                types.Add(docType);
            // The array is replaced by a new one on every call rather than edited in place.
            request.RequestedShipment.ShippingDocumentSpecification.ShippingDocumentTypes = types.ToArray();

            // set documents details
            if (docType == Proxy.Ship.RequestedShippingDocumentType.COMMERCIAL_INVOICE)
            {
                if (request.RequestedShipment.ShippingDocumentSpecification.CommercialInvoiceDetail == null)
                    request.RequestedShipment.ShippingDocumentSpecification.CommercialInvoiceDetail = new Proxy.Ship.CommercialInvoiceDetail();

                // Format is overwritten with the PDF-on-letter-paper default even when the detail
                // object already existed.
                request.RequestedShipment.ShippingDocumentSpecification.CommercialInvoiceDetail.Format = GetDefaultCommercialInvoiceDetail();

                // Image usages are attached only when ELECTRONIC_TRADE_DOCUMENTS appears among the
                // requested special services; otherwise CustomerImageUsages keeps its previous
                // value.
                if (HasElectronicTradeDocumentsSpecialService(request.RequestedShipment.SpecialServicesRequested))
                    request.RequestedShipment.ShippingDocumentSpecification.CommercialInvoiceDetail.CustomerImageUsages = CreateLetterHeadAndSignature();
            }

            if (docType == Proxy.Ship.RequestedShippingDocumentType.CERTIFICATE_OF_ORIGIN)
            {
                if (request.RequestedShipment.ShippingDocumentSpecification.CertificateOfOrigin == null)
                    request.RequestedShipment.ShippingDocumentSpecification.CertificateOfOrigin = new Proxy.Ship.CertificateOfOriginDetail();

                // Certificate of origin stores its format in DocumentFormat rather than Format,
                // with the same default.
                request.RequestedShipment.ShippingDocumentSpecification.CertificateOfOrigin.DocumentFormat = GetDefaultCommercialInvoiceDetail();

                if (HasElectronicTradeDocumentsSpecialService(request.RequestedShipment.SpecialServicesRequested))
                    request.RequestedShipment.ShippingDocumentSpecification.CertificateOfOrigin.CustomerImageUsages = CreateLetterHeadAndSignature();
            }

            // Dangerous goods declaration gets only the default format; no image usages are
            // attached.
            if (docType == Proxy.Ship.RequestedShippingDocumentType.DANGEROUS_GOODS_SHIPPERS_DECLARATION)
            {
                if (request.RequestedShipment.ShippingDocumentSpecification.DangerousGoodsShippersDeclarationDetail == null)
                    request.RequestedShipment.ShippingDocumentSpecification.DangerousGoodsShippersDeclarationDetail = new Proxy.Ship.DangerousGoodsShippersDeclarationDetail();

                request.RequestedShipment.ShippingDocumentSpecification.DangerousGoodsShippersDeclarationDetail.Format = GetDefaultCommercialInvoiceDetail();
            }

            if (docType == Proxy.Ship.RequestedShippingDocumentType.NAFTA_CERTIFICATE_OF_ORIGIN)
            {
                if (request.RequestedShipment.ShippingDocumentSpecification.NaftaCertificateOfOriginDetail == null)
                    request.RequestedShipment.ShippingDocumentSpecification.NaftaCertificateOfOriginDetail = new Proxy.Ship.NaftaCertificateOfOriginDetail();

                request.RequestedShipment.ShippingDocumentSpecification.NaftaCertificateOfOriginDetail.Format = GetDefaultCommercialInvoiceDetail();

                if (HasElectronicTradeDocumentsSpecialService(request.RequestedShipment.SpecialServicesRequested))
                    request.RequestedShipment.ShippingDocumentSpecification.NaftaCertificateOfOriginDetail.CustomerImageUsages = CreateLetterHeadAndSignature();
            }

            // OP_900 is the one type that gets a different format: TEXT image on OP_900_LG_B stock
            // instead of the PDF default.
            if (docType == Proxy.Ship.RequestedShippingDocumentType.OP_900)
            {
                if (request.RequestedShipment.ShippingDocumentSpecification.Op900Detail == null)
                    request.RequestedShipment.ShippingDocumentSpecification.Op900Detail = new Proxy.Ship.Op900Detail();

                request.RequestedShipment.ShippingDocumentSpecification.Op900Detail.Format = new Proxy.Ship.ShippingDocumentFormat
                {
                    ImageType = Proxy.Ship.ShippingDocumentImageType.TEXT,
                    ImageTypeSpecified = true,
                    StockType = Proxy.Ship.ShippingDocumentStockType.OP_900_LG_B,
                    StockTypeSpecified = true
                };
            }
        }

        /// <summary>
        /// Builds a fresh object on every call so that no two details share one format instance.
        /// </summary>
        private static Proxy.Ship.ShippingDocumentFormat GetDefaultCommercialInvoiceDetail()
        {
            return new Proxy.Ship.ShippingDocumentFormat
            {
                ImageType = Proxy.Ship.ShippingDocumentImageType.PDF,
                ImageTypeSpecified = true,
                StockType = Proxy.Ship.ShippingDocumentStockType.PAPER_LETTER,
                StockTypeSpecified = true
            };
        }

        /// <summary>
        /// Returns false for null services or an empty type list.
        /// </summary>
        private static bool HasElectronicTradeDocumentsSpecialService(Proxy.Ship.ShipmentSpecialServicesRequested specialServicesRequested)
        {
            if (specialServicesRequested == null)
                return false;

            if (specialServicesRequested.SpecialServiceTypes == null || specialServicesRequested.SpecialServiceTypes.Length == 0)
                return false;

            // SpecialServiceTypes holds strings, so the enum value is compared by its ToString
            // name.
            if (specialServicesRequested.SpecialServiceTypes.Any(x=> x == Proxy.Ship.ShipmentSpecialServiceType.ELECTRONIC_TRADE_DOCUMENTS.ToString()))
                return true;

            return false;
        }

        /// <summary>
        /// IMAGE_1 is the letterhead and IMAGE_2 the signature, the same ids CreateUploadingImages
        /// uses as keys; the Specified flags mark each value as present for serialization.
        /// </summary>
        private static Proxy.Ship.CustomerImageUsage[] CreateLetterHeadAndSignature()
        {
            return new Proxy.Ship.CustomerImageUsage[] {
                    new Proxy.Ship.CustomerImageUsage
                    {
                        Id = Proxy.Ship.ImageId.IMAGE_1,
                        IdSpecified = true,
                        Type = Proxy.Ship.CustomerImageUsageType.LETTER_HEAD,
                        TypeSpecified = true
                    },
                    new Proxy.Ship.CustomerImageUsage
                    {
                        Id = Proxy.Ship.ImageId.IMAGE_2,
                        IdSpecified = true,
                        Type = Proxy.Ship.CustomerImageUsageType.SIGNATURE,
                        TypeSpecified = true
                    }
             };
        }

        /// <summary>
        /// Gets a mapping of image ids and bytes to upload to FedEx
        /// </summary>
        /// <returns>mapping</returns>
        /// <remarks>
        /// This method processes every request, so the client must check 
        /// the uploaded accounts file first to skip a call to this method if unnecessary
        /// </remarks>
        public static Dictionary<Proxy.UploadDocument.ImageId, byte[]> CreateUploadingImages()
        {
            // Holds at most two entries, one per image id, and stays empty when none of the four
            // files exists.
            var imagesToUpload =
                   new Dictionary<Proxy.UploadDocument.ImageId, byte[]>();

            // The else branch means the JPG wins when both exist: with LetterHead.jpg and
            // LetterHead.png present, only the JPG bytes are read.
            if (File.Exists(letterHeadJpgFile))
                imagesToUpload.Add(Proxy.UploadDocument.ImageId.IMAGE_1, File.ReadAllBytes(letterHeadJpgFile));
            else if (File.Exists(letterHeadPngFile))
                imagesToUpload.Add(Proxy.UploadDocument.ImageId.IMAGE_1, File.ReadAllBytes(letterHeadPngFile));

            // The signature follows the same JPG-then-PNG order, independent of which letterhead
            // file was found.
            if (File.Exists(signatureJpgFile))
                imagesToUpload.Add(Proxy.UploadDocument.ImageId.IMAGE_2, File.ReadAllBytes(signatureJpgFile));
            else if (File.Exists(signaturePngFile))
                imagesToUpload.Add(Proxy.UploadDocument.ImageId.IMAGE_2, File.ReadAllBytes(signaturePngFile));

            return imagesToUpload;
        }

        /// <summary>
        /// checks whether the images have already been uploaded for the given account
        /// </summary>
        /// <param name="accountNumber">the account number</param>
        /// <returns>true when the account is listed in the uploaded accounts file</returns>
        public static bool IsImageUploadedForAccount(string accountNumber)
        {
            // Enumerable.Contains uses default string equality, so the given account number must
            // match a trimmed line exactly, case included.
            return RequestCache.Get<IEnumerable<string>>(apiCache, LoadUploadedImageAccounts).Contains(accountNumber);
        }

        /// <summary>
        /// reads the account numbers listed in the uploaded accounts file
        /// </summary>
        /// <param name="key">the cache key</param>
        /// <returns>the listed account numbers</returns>
        public static IEnumerable<string> LoadUploadedImageAccounts(CacheBase key)
        {
            // With no file the list stays empty, so no account counts as uploaded.
            var accounts = new List<string>();

            if (File.Exists(UploadImageAccountsFile))
            {
                // FileShare.Read lets other readers open the file at the same time.
                using (FileStream stream = File.Open(UploadImageAccountsFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (StreamReader reader = new StreamReader(stream))
                {
                    while (!reader.EndOfStream)
                    {
                        // Lines are trimmed and blank ones skipped, so stray whitespace or empty
                        // lines add no entries.
                        string line = reader.ReadLine().Trim();
                        if (!string.IsNullOrEmpty(line))
                            accounts.Add(line);
                    }
                }
            }

            return accounts;
        }

        /// <summary>
        /// appends an account number to the uploaded accounts file
        /// </summary>
        /// <param name="accountNumber">the account number</param>
        public static void AddUploadedImageAccount(string accountNumber)
        {
            // string.Intern returns one shared instance for the path, so every caller in the
            // process locks the same object and appends run one at a time.
            lock (string.Intern(UploadImageAccountsFile))
            {
                // OpenOrCreate creates the file on the first append.
                using (Stream stream = File.Open(UploadImageAccountsFile, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Read))
                {
                    // Moving to the end makes the write append instead of overwriting from the
                    // start.
                    stream.Position = stream.Length;
                    using (TextWriter writer = new StreamWriter(stream))
                    {
                        // Writes one line per call without checking for an existing entry; a
                        // repeated account adds another line, which the lookup still matches.
                        writer.WriteLine(accountNumber);
                    }
                }
            }
        }
    }
}
