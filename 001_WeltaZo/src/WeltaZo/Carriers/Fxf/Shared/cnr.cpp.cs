/*
 * Prepares the trade-document part of a carrier ship request, and supports the image-upload and
 * service-code lookups that go with it. AddShippingDocuments checks whether the shipper and
 * recipient country codes differ. If they do, it passes each needed document type to
 * AddShippingDocument, which adds the type to the request's list without duplicating it and fills
 * the matching detail with a PDF letter format. When electronic trade documents are requested,
 * that detail also gets letter-head and signature image references, and GetUploadImages reads the
 * matching image bytes from disk under the same IMAGE_1 and IMAGE_2 slots. A flat file of account
 * numbers, one per line, is loaded into a cache through ImageUploadAccountsCacheKey and appended
 * to by AddImageUploadAccount, while FxfServiceMap turns a service code into an FxfServiceMapping
 * of ship and rate enum values, caching each lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WeltaZo.Carriers.Fxf.Shared
{
    /// <summary>
    /// Static-only helper: the private constructor blocks instances, and all state lives in the
    /// static path fields and the one shared cache key.
    /// </summary>
    internal sealed class FxfShippingDocuments
    {
        /// <summary>
        /// Flat text file with one account number per line, resolved under the application base
        /// directory. It is public because ImageUploadAccountsCacheKey builds its file dependency
        /// from the same path.
        /// </summary>
        public static readonly string UploadedImageAccountsFile = System.IO.Path.Combine(
            System.AppDomain.CurrentDomain.BaseDirectory,
            "Carrier\\UploadImages\\FdxUploadedImageAccounts.dat");

        /// <summary>
        /// The JPG letter-head image is preferred; the PNG path below is used only when this file
        /// is absent.
        /// </summary>
        private static readonly string LetterHeadJpgPath = System.IO.Path.Combine(
            System.AppDomain.CurrentDomain.BaseDirectory,
            "Carrier\\UploadImages\\LetterHead.jpg");

        /// <summary>
        /// Fallback letter-head image, read only when LetterHeadJpgPath does not exist.
        /// </summary>
        private static readonly string LetterHeadPngPath = System.IO.Path.Combine(
            System.AppDomain.CurrentDomain.BaseDirectory,
            "Carrier\\UploadImages\\LetterHead.png");

        /// <summary>
        /// The JPG signature image is preferred over the PNG one, in the same way as the letter
        /// head.
        /// </summary>
        private static readonly string SignatureJpgPath = System.IO.Path.Combine(
            System.AppDomain.CurrentDomain.BaseDirectory,
            "Carrier\\UploadImages\\Signature.jpg");

        /// <summary>
        /// Fallback signature image, read only when SignatureJpgPath does not exist.
        /// </summary>
        private static readonly string SignaturePngPath = System.IO.Path.Combine(
            System.AppDomain.CurrentDomain.BaseDirectory,
            "Carrier\\UploadImages\\Signature.png");

        /// <summary>
        /// A single key instance is shared by every IsImageUploadAccount call, so all lookups hit
        /// the same cache entry.
        /// </summary>
        private static readonly ImageUploadAccountsCacheKey UploadAccountsCacheKey;

        private FxfShippingDocuments()
        {
        }

        /// <summary>
        /// Creates the shared cache key once, before the first static member of the class is used.
        /// </summary>
        static FxfShippingDocuments()
        {
            UploadAccountsCacheKey = new ImageUploadAccountsCacheKey();
        }

        /// <summary>
        /// Mutates the request in place and returns nothing. The shipment and service arguments are
        /// not read here. A null request is ignored, but a non-null request must already carry
        /// RequestedShipment with shipper and recipient addresses, because those are dereferenced
        /// directly.
        /// </summary>
        public static void AddShippingDocuments(WeltaZo.Core.Shipment shipment, clh.clw service, WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ProcessShipmentRequest request)
        {
            if (request == null)
            {
                return;
            }

            //  Initialize Document Detail object if not already initialized
            if (request.RequestedShipment.ShippingDocumentSpecification == null)
            {
                // Creates the specification lazily so that later steps can assume it exists. An
                // existing specification, with whatever it already holds, is kept.
                request.RequestedShipment.ShippingDocumentSpecification =
                    new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShippingDocumentSpecification();
            }

            if (request.RequestedShipment.ShippingDocumentSpecification.ShippingDocumentTypes == null)
            {
                // An empty array rather than null lets AddShippingDocument copy the current list
                // into a List without a null check.
                request.RequestedShipment.ShippingDocumentSpecification.ShippingDocumentTypes =
                    new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RequestedShippingDocumentType[0];
            }

            // Request a COI and CO only if cross border
            if (
                request.RequestedShipment.Shipper.Address.CountryCode !=
                request.RequestedShipment.Recipient.Address.CountryCode)
            {
                // Adds the commercial invoice before the certificate of origin, so a request that
                // started with an empty list ends with [COMMERCIAL_INVOICE,
                // CERTIFICATE_OF_ORIGIN], followed by USMCA_CERTIFICATION_OF_ORIGIN when that
                // applies. Shipments whose two country codes are equal get no documents added.
                AddShippingDocument(request,
                    WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RequestedShippingDocumentType.COMMERCIAL_INVOICE);
                AddShippingDocument(request,
                    WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RequestedShippingDocumentType.CERTIFICATE_OF_ORIGIN);

                // The USMCA certification is requested only for cross-border shipments with at
                // least one commodity that carries a UsmcaDetail.
                if (HasUsmcaCommodities(request.RequestedShipment.CustomsClearanceDetail))
                {
                    AddShippingDocument(request,
                        WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RequestedShippingDocumentType.USMCA_CERTIFICATION_OF_ORIGIN);
                }
            }
        }

        /// <summary>
        /// Returns true on the first commodity with a non-null UsmcaDetail. A null detail, a null
        /// commodity array or null entries all count as none, giving false.
        /// </summary>
        private static bool HasUsmcaCommodities(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.CustomsClearanceDetail customsDetails)
        {
            if (customsDetails != null && customsDetails.Commodities != null)
            {
                foreach (var commodity in customsDetails.Commodities)
                {
                    if (commodity != null && commodity.UsmcaDetail != null)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Adds one document type and configures its detail object. The type list is rebuilt rather
        /// than edited because the request holds it as a fixed-size array. Calling this twice with
        /// the same type leaves one entry in the list, but the detail's format is assigned again on
        /// each call.
        /// </summary>
        private static void AddShippingDocument(
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ProcessShipmentRequest request,
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RequestedShippingDocumentType docType)
        {
            // Copies the current array into a growable list. This relies on AddShippingDocuments
            // having already replaced a null array with an empty one.
            var docTypes =
                new System.Collections.Generic.List
                    <WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RequestedShippingDocumentType>(
                    request.RequestedShipment.ShippingDocumentSpecification.ShippingDocumentTypes);
            // Contains keeps the list free of duplicates. For example, adding COMMERCIAL_INVOICE
            // to [COMMERCIAL_INVOICE] leaves a single entry.
            if (!docTypes.Contains(docType))
            {
                docTypes.Add(docType);
            }

            // Writes a new array back even when nothing was added, so the request never shares the
            // list's internal buffer.
            request.RequestedShipment.ShippingDocumentSpecification.ShippingDocumentTypes = docTypes.ToArray();

            // Each branch below reuses an existing detail object and overwrites only its format,
            // plus the image usages where they apply. Other fields already set on the detail are
            // left as they were.
            if (docType ==
                WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RequestedShippingDocumentType.COMMERCIAL_INVOICE)
            {
                if (request.RequestedShipment.ShippingDocumentSpecification.CommercialInvoiceDetail == null)
                {
                    request.RequestedShipment.ShippingDocumentSpecification.CommercialInvoiceDetail =
                        new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.CommercialInvoiceDetail();
                }

                // The format is replaced on every call, so any format set earlier by a caller on
                // this detail is lost.
                request.RequestedShipment.ShippingDocumentSpecification.CommercialInvoiceDetail.Format = CreatePdfLetterFormat();

                // Image usages are set only when electronic trade documents are requested.
                // Otherwise whatever CustomerImageUsages already held stays unchanged.
                if (HasElectronicTradeDocuments(request.RequestedShipment.SpecialServicesRequested))
                {
                    request.RequestedShipment.ShippingDocumentSpecification.CommercialInvoiceDetail.CustomerImageUsages =
                        CreateCustomerImageUsages();
                }
            }
            // The certificate of origin follows the same pattern as the invoice but stores its
            // format in DocumentFormat, not Format.
            if (docType ==
                WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RequestedShippingDocumentType.CERTIFICATE_OF_ORIGIN
                )
            {
                if (request.RequestedShipment.ShippingDocumentSpecification.CertificateOfOrigin == null)
                {
                    request.RequestedShipment.ShippingDocumentSpecification.CertificateOfOrigin =
                        new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.CertificateOfOriginDetail();
                }

                request.RequestedShipment.ShippingDocumentSpecification.CertificateOfOrigin.DocumentFormat = CreatePdfLetterFormat();

                if (HasElectronicTradeDocuments(request.RequestedShipment.SpecialServicesRequested))
                {
                    request.RequestedShipment.ShippingDocumentSpecification.CertificateOfOrigin.CustomerImageUsages =
                        CreateCustomerImageUsages();
                }
            }
            // The dangerous-goods declaration gets the PDF letter format but never customer image
            // usages.
            if (docType ==
                WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RequestedShippingDocumentType.
                    DANGEROUS_GOODS_SHIPPERS_DECLARATION)
            {
                if (
                    request.RequestedShipment.ShippingDocumentSpecification.DangerousGoodsShippersDeclarationDetail ==
                    null)
                {
                    request.RequestedShipment.ShippingDocumentSpecification.DangerousGoodsShippersDeclarationDetail =
                        new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship
                            .DangerousGoodsShippersDeclarationDetail();
                }

                request.RequestedShipment.ShippingDocumentSpecification.DangerousGoodsShippersDeclarationDetail.Format =
                    CreatePdfLetterFormat();
            }
            // The USMCA certification takes the same PDF format and conditional letter-head and
            // signature usages as the invoice.
            if (docType ==
                WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RequestedShippingDocumentType.USMCA_CERTIFICATION_OF_ORIGIN)
            {
                if (request.RequestedShipment.ShippingDocumentSpecification.UsmcaCertificationOfOriginDetail == null)
                {
                    request.RequestedShipment.ShippingDocumentSpecification.UsmcaCertificationOfOriginDetail =
                        new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.UsmcaCertificationOfOriginDetail();
                }

                request.RequestedShipment.ShippingDocumentSpecification.UsmcaCertificationOfOriginDetail.Format =
                    CreatePdfLetterFormat();

                if (HasElectronicTradeDocuments(request.RequestedShipment.SpecialServicesRequested))
                {
                    request.RequestedShipment.ShippingDocumentSpecification.UsmcaCertificationOfOriginDetail
                               .CustomerImageUsages =
                        CreateCustomerImageUsages();
                }
            }
            // OP_900 is the one type here that uses a TEXT image on OP_900_LG_B stock instead of
            // the shared PDF letter format, and it gets no image usages.
            if (docType ==
                WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RequestedShippingDocumentType.OP_900)
            {
                if (request.RequestedShipment.ShippingDocumentSpecification.Op900Detail == null)
                {
                    request.RequestedShipment.ShippingDocumentSpecification.Op900Detail =
                        new global::WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Op900Detail();
                }

                // Each ...Specified flag is set with its value; without the flag the matching enum
                // value would not be marked as supplied.
                request.RequestedShipment.ShippingDocumentSpecification.Op900Detail.Format =
                    new global::WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShippingDocumentFormat()
                    {
                        ImageType = global::WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShippingDocumentImageType.TEXT,
                        ImageTypeSpecified = true,
                        StockType = global::WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShippingDocumentStockType.OP_900_LG_B,
                        StockTypeSpecified = true,
                    };
            }
        }

        /// <summary>
        /// Returns a new object on every call, so the detail types never share one format instance
        /// and changing one detail's format cannot alter another's.
        /// </summary>
        private static WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShippingDocumentFormat CreatePdfLetterFormat()
        {
            return new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShippingDocumentFormat()
            {
                ImageType =
                    WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship
                        .ShippingDocumentImageType.PDF,
                ImageTypeSpecified = true,
                StockType =
                    WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship
                        .ShippingDocumentStockType.PAPER_LETTER,
                StockTypeSpecified = true,
            };
        }

        /// <summary>
        /// Special service types arrive as strings, so the enum member is converted with ToString
        /// and compared with ordinal, case-sensitive string equality. A null holder or a null or
        /// empty array gives false before the scan runs.
        /// </summary>
        private static bool HasElectronicTradeDocuments(
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipmentSpecialServicesRequested
                specialServicesRequested)
        {
            if (specialServicesRequested == null)
            {
                return false;
            }
            if (specialServicesRequested.SpecialServiceTypes == null ||
                specialServicesRequested.SpecialServiceTypes.Length == 0)
            {
                return false;
            }
            // Any stops at the first matching entry; duplicate entries make no difference to the
            // result.
            if (specialServicesRequested.SpecialServiceTypes.Any(x =>
                x == WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipmentSpecialServiceType.ELECTRONIC_TRADE_DOCUMENTS.ToString()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Pairs IMAGE_1 with the letter head and IMAGE_2 with the signature. GetUploadImages
        /// stores the image bytes under the IMAGE_1 and IMAGE_2 members of the separate
        /// UploadDocument enum, so the two sides match only by these member names.
        /// </summary>
        private static WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.CustomerImageUsage[] CreateCustomerImageUsages()
        {
            return new []
            {
                new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.CustomerImageUsage()
                {
                    Id = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ImageId.IMAGE_1,
                    IdSpecified = true,

                    Type = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.CustomerImageUsageType.LETTER_HEAD,
                    TypeSpecified = true,
                },
                new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.CustomerImageUsage()
                {
                    Id = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ImageId.IMAGE_2,
                    IdSpecified = true,

                    Type = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.CustomerImageUsageType.SIGNATURE,
                    TypeSpecified = true,
                },
            };
        }

        /// <summary>
        /// Builds a fresh dictionary from disk on each call, with no caching. A key is present only
        /// when at least one file for that image exists, so the result is empty when neither image
        /// is on disk.
        /// </summary>
        public static System.Collections.Generic.Dictionary
            <WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.ImageId, byte[]> GetUploadImages()
        {
            var images = new System.Collections.Generic.Dictionary
                <WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.ImageId, byte[]>();

            // The else-if gives JPG priority. When both LetterHead.jpg and LetterHead.png exist,
            // only the JPG is read, which keeps Add from failing on a duplicate IMAGE_1 key.
            if (System.IO.File.Exists(LetterHeadJpgPath))
            {
                images.Add(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.ImageId.IMAGE_1,
                    System.IO.File.ReadAllBytes(LetterHeadJpgPath));
            }
            else if (System.IO.File.Exists(LetterHeadPngPath))
            {
                images.Add(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.ImageId.IMAGE_1,
                    System.IO.File.ReadAllBytes(LetterHeadPngPath));
            }

            // Signature lookup repeats the same JPG-then-PNG order under IMAGE_2.
            if (System.IO.File.Exists(SignatureJpgPath))
            {
                images.Add(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.ImageId.IMAGE_2,
                    System.IO.File.ReadAllBytes(SignatureJpgPath));
            }
            else if (System.IO.File.Exists(SignaturePngPath))
            {
                images.Add(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.ImageId.IMAGE_2,
                    System.IO.File.ReadAllBytes(SignaturePngPath));
            }

            // Each value holds the whole file read in one call; nothing checks image size or
            // format.
            return images;
        }

        /// <summary>
        /// Exact, case-sensitive match against the cached list. Entries were trimmed on load but
        /// accountNumber is not, so " 123" does not match a stored "123".
        /// </summary>
        public static bool IsImageUploadAccount(string accountNumber)
        {
            // GetOrLoad receives the shared key and this class's loader; the loader's result is
            // what Contains searches.
            return cwp.CacheManager.GetOrLoad<System.Collections.Generic.IEnumerable<string>>(UploadAccountsCacheKey, LoadImageUploadAccounts)
                      .Contains(accountNumber);
        }

        /// <summary>
        /// Loader passed to the cache; the key argument is not used. A missing file yields an empty
        /// list, so every account then tests false rather than throwing.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<string> LoadImageUploadAccounts(cwp.CacheKey key)
        {
            var accounts = new System.Collections.Generic.List<string>();

            // The check and the open are separate steps, so the file could disappear between them,
            // and then Open throws.
            if (System.IO.File.Exists(UploadedImageAccountsFile))
            {
                // Opens read-only and shares only reading. While this stream is open, an attempt
                // to open the file for writing, as AddImageUploadAccount does, fails because write
                // access is not shared.
                using (System.IO.FileStream fileStream
                    = System.IO.File.Open(UploadedImageAccountsFile, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare
                        .Read))
                {
                    using (var streamReader = new System.IO.StreamReader(fileStream))
                    {
                        while (!streamReader.EndOfStream)
                        {
                            // Trimming removes surrounding spaces and stray carriage returns. A
                            // line "  123  " is stored as "123".
                            var account = streamReader.ReadLine()
                                                       .Trim();
                            // Blank or all-space lines are dropped. Repeated account numbers are
                            // kept as separate entries, which does not change the result of
                            // Contains.
                            if (!string.IsNullOrEmpty(account))
                            {
                                accounts.Add(account);
                            }
                        }
                    }
                }
            }

            return accounts;
        }

        /// <summary>
        /// Appends one line and does not check whether the account is already listed, so calling it
        /// twice writes the number twice.
        /// </summary>
        public static void AddImageUploadAccount(string accountNumber)
        {
            // Interning gives one string instance per path value, so every caller in this process
            // locks the same object and appends run one at a time. The lock does not cover other
            // processes or the reader in LoadImageUploadAccounts.
            lock (string.Intern(UploadedImageAccountsFile))
            {
                // OpenOrCreate makes the file on first use. Write access with only reading shared
                // blocks a second writer from opening it at the same time.
                using (var fileStream
                    = System.IO.File.Open(UploadedImageAccountsFile, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write,
                        System.IO.FileShare.Read))
                {
                    // Go to the end of the file
                    fileStream.Position = fileStream.Length;
                    // Disposing the writer flushes the line and closes the underlying file stream
                    // as well, so the outer using then only repeats the close.
                    using (System.IO.TextWriter sw = new System.IO.StreamWriter(fileStream))
                    {
                        sw.WriteLine(accountNumber);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Cache key for the account list. It is built from a single fixed part, so all instances name
    /// the same entry.
    /// </summary>
    internal class ImageUploadAccountsCacheKey : cwp.CacheKey
    {
        private string tag;

        /// <summary>
        /// The key parts are a one-element array holding a fixed text, so the key does not vary
        /// with any account.
        /// </summary>
        public ImageUploadAccountsCacheKey()
            : base(new[] { "FwsImageUploadAccounts" })
        {
        }

        /// <summary>
        /// When the file exists, the entry depends on it, and System.Web.Caching signals the
        /// dependency when the file changes. Otherwise the key falls back to the base dependency.
        /// </summary>
        public override System.Web.Caching.CacheDependency GetDependency()
        {
            if (System.IO.File.Exists(FxfShippingDocuments.UploadedImageAccountsFile))
            {
                return new System.Web.Caching.CacheDependency(FxfShippingDocuments.UploadedImageAccountsFile);
            }
            return base.GetDependency();
        }

        /// <summary>
        /// Plain settable text kept with the key; nothing in this class reads it.
        /// </summary>
        public string Tag
        {
            get
            {
                return this.tag;
            }
            set
            {
                this.tag = value;
            }
        }
    }

    /// <summary>
    /// Static-only lookup of service mappings; both constructors are empty and the private one
    /// blocks instances.
    /// </summary>
    internal sealed class FxfServiceMap
    {
        static FxfServiceMap()
        {
        }

        private FxfServiceMap()
        {
        }

        /// <summary>
        /// Builds a new key per call from the code exactly as given and lets the cache accessor
        /// call LoadServiceMapping when the entry is absent. An unknown code makes the loader
        /// throw.
        /// </summary>
        public static FxfServiceMapping Get(string carrierServiceCode)
        {
            return
                App.Shipping.Support.CacheAccessor.GetOrLoad<FxfServiceMapping>(new FxfServiceMapCacheKey(carrierServiceCode), LoadServiceMapping);
        }

        /// <summary>
        /// Recovers the service code from the key; any key of another type is rejected with an
        /// exception rather than a null result.
        /// </summary>
        private static FxfServiceMapping LoadServiceMapping(App.Shipping.Support.CacheKey key)
        {
            var k = key as FxfServiceMapCacheKey;
            if (k == null)
            {
                throw new System.Exception("Invalid cache key for FXF service map");
            }

            // Case-insensitive match that takes the first entry found. For example, "fxfltlpa"
            // resolves to the FXFLTLPA entry with FEDEX_FREIGHT_PRIORITY and GUARANTEED_MORNING.
            var map = GetServiceMappings()
                .FirstOrDefault(x => string.Compare(x.ServiceCode, k.ServiceCode, true) == 0);

            // Fails instead of returning null, so callers of Get never receive a null mapping for
            // a code that is not in the table.
            if (map == null)
            {
                throw new System.Exception("Invalid FXF ServiceCode");
            }

            return map;
        }

        private static System.Collections.Generic.IEnumerable<FxfServiceMapping> GetServiceMappings()
        {
            // Seven fixed entries, rebuilt on each call. All of them share the FXFR carrier code,
            // YOUR_PACKAGING and the FEDEX tracking type and differ only in service type and
            // guarantee. Entries without a guarantee leave both guarantee fields null.
            return new[]
                   {
                       new FxfServiceMapping
                       {
                           // The first three codes map to FEDEX_FREIGHT_ECONOMY with no guarantee,
                           // GUARANTEED_MORNING and GUARANTEED_DATE in turn. The next four map to
                           // FEDEX_FREIGHT_PRIORITY in the same order, and FXFLTLPP likewise sets
                           // no guarantee.
                           ServiceCode = "FXFLTLE",
                           ShipCarrierCode = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship
                                 .CarrierCodeType.FXFR,
                           ShipPackagingType = WeltaZo.Carriers.Fxf.Transaction.V21
                                    .Proxy.Ship.PackagingType.YOUR_PACKAGING,
                           ShipServiceType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ServiceType
                                    .FEDEX_FREIGHT_ECONOMY,
                           TrackingIdType = WeltaZo.Carriers.Fxf.Transaction.V21
                                    .Proxy.Ship.TrackingIdType.FEDEX,
                           RateCarrierCode = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.CarrierCodeType.FXFR,
                           RatePackagingType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.PackagingType.YOUR_PACKAGING,
                           RateServiceType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.ServiceType
                                    .FEDEX_FREIGHT_ECONOMY
                       },
                       new FxfServiceMapping
                       {
                           ServiceCode = "FXFLTLEA",
                           ShipCarrierCode = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship
                                 .CarrierCodeType.FXFR,
                           ShipPackagingType = WeltaZo.Carriers.Fxf.Transaction.V21
                                    .Proxy.Ship.PackagingType.YOUR_PACKAGING,
                           ShipServiceType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ServiceType
                                    .FEDEX_FREIGHT_ECONOMY,
                           TrackingIdType = WeltaZo.Carriers.Fxf.Transaction.V21
                                    .Proxy.Ship.TrackingIdType.FEDEX,
                           RateCarrierCode = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.CarrierCodeType.FXFR,
                           RatePackagingType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.PackagingType.YOUR_PACKAGING,
                           RateServiceType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.ServiceType
                                    .FEDEX_FREIGHT_ECONOMY,
                           ShipFreightGuarantee = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.FreightGuaranteeType.GUARANTEED_MORNING,
                           RateFreightGuarantee = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.FreightGuaranteeType.GUARANTEED_MORNING
                       },
                       new FxfServiceMapping
                       {
                           ServiceCode = "FXFLTLEC",
                           ShipCarrierCode = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship
                                 .CarrierCodeType.FXFR,
                           ShipPackagingType = WeltaZo.Carriers.Fxf.Transaction.V21
                                    .Proxy.Ship.PackagingType.YOUR_PACKAGING,
                           ShipServiceType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ServiceType
                                    .FEDEX_FREIGHT_ECONOMY,
                           TrackingIdType = WeltaZo.Carriers.Fxf.Transaction.V21
                                    .Proxy.Ship.TrackingIdType.FEDEX,
                           RateCarrierCode = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.CarrierCodeType.FXFR,
                           RatePackagingType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.PackagingType.YOUR_PACKAGING,
                           RateServiceType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.ServiceType
                                    .FEDEX_FREIGHT_ECONOMY,
                           ShipFreightGuarantee = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.FreightGuaranteeType.GUARANTEED_DATE,
                           RateFreightGuarantee = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.FreightGuaranteeType.GUARANTEED_DATE
                       },
                       new FxfServiceMapping
                       {
                           ServiceCode = "FXFLTLP",
                           ShipCarrierCode = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship
                                 .CarrierCodeType.FXFR,
                           ShipPackagingType = WeltaZo.Carriers.Fxf.Transaction.V21
                                    .Proxy.Ship.PackagingType.YOUR_PACKAGING,
                           ShipServiceType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ServiceType
                                    .FEDEX_FREIGHT_PRIORITY,
                           TrackingIdType = WeltaZo.Carriers.Fxf.Transaction.V21
                                    .Proxy.Ship.TrackingIdType.FEDEX,
                           RateCarrierCode = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.CarrierCodeType.FXFR,
                           RatePackagingType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.PackagingType.YOUR_PACKAGING,
                           RateServiceType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.ServiceType
                                    .FEDEX_FREIGHT_PRIORITY
                       },
                       new FxfServiceMapping
                       {
                           ServiceCode = "FXFLTLPA",
                           ShipCarrierCode = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship
                                 .CarrierCodeType.FXFR,
                           ShipPackagingType = WeltaZo.Carriers.Fxf.Transaction.V21
                                    .Proxy.Ship.PackagingType.YOUR_PACKAGING,
                           ShipServiceType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ServiceType
                                    .FEDEX_FREIGHT_PRIORITY,
                           TrackingIdType = WeltaZo.Carriers.Fxf.Transaction.V21
                                    .Proxy.Ship.TrackingIdType.FEDEX,
                           RateCarrierCode = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.CarrierCodeType.FXFR,
                           RatePackagingType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.PackagingType.YOUR_PACKAGING,
                           RateServiceType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.ServiceType
                                    .FEDEX_FREIGHT_PRIORITY,
                           ShipFreightGuarantee = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.FreightGuaranteeType.GUARANTEED_MORNING,
                           RateFreightGuarantee = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.FreightGuaranteeType.GUARANTEED_MORNING
                       },
                       new FxfServiceMapping
                       {
                           ServiceCode = "FXFLTLPC",
                           ShipCarrierCode = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship
                                 .CarrierCodeType.FXFR,
                           ShipPackagingType = WeltaZo.Carriers.Fxf.Transaction.V21
                                    .Proxy.Ship.PackagingType.YOUR_PACKAGING,
                           ShipServiceType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ServiceType
                                    .FEDEX_FREIGHT_PRIORITY,
                           TrackingIdType = WeltaZo.Carriers.Fxf.Transaction.V21
                                    .Proxy.Ship.TrackingIdType.FEDEX,
                           RateCarrierCode = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.CarrierCodeType.FXFR,
                           RatePackagingType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.PackagingType.YOUR_PACKAGING,
                           RateServiceType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.ServiceType
                                    .FEDEX_FREIGHT_PRIORITY,
                           ShipFreightGuarantee = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.FreightGuaranteeType.GUARANTEED_DATE,
                           RateFreightGuarantee = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.FreightGuaranteeType.GUARANTEED_DATE
                       },
                       new FxfServiceMapping
                       {
                           ServiceCode = "FXFLTLPP",
                           ShipCarrierCode = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship
                                 .CarrierCodeType.FXFR,
                           ShipPackagingType = WeltaZo.Carriers.Fxf.Transaction.V21
                                    .Proxy.Ship.PackagingType.YOUR_PACKAGING,
                           ShipServiceType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ServiceType
                                    .FEDEX_FREIGHT_PRIORITY,
                           TrackingIdType = WeltaZo.Carriers.Fxf.Transaction.V21
                                    .Proxy.Ship.TrackingIdType.FEDEX,
                           RateCarrierCode = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.CarrierCodeType.FXFR,
                           RatePackagingType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.PackagingType.YOUR_PACKAGING,
                           RateServiceType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.ServiceType
                                    .FEDEX_FREIGHT_PRIORITY
                       },
                   };
        }
    }

    /// <summary>
    /// Holds one service code's values twice, once as Ship proxy enums and once as Rate proxy
    /// enums, since the two proxies define separate enum types. The setters do not check the
    /// values, so keeping the paired fields in step is up to the code that fills them in.
    /// </summary>
    internal class FxfServiceMapping
    {
        private string serviceCode;
        private WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.TrackingIdType trackingIdType;
        private WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.CarrierCodeType shipCarrierCode;
        private WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ServiceType shipServiceType;
        private WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PackagingType shipPackagingType;
        /// <summary>
        /// Nullable so that a service with no freight guarantee can leave the value unset; null
        /// means no guarantee was given.
        /// </summary>
        private System.Nullable
            <WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.FreightGuaranteeType> shipFreightGuarantee;
        private WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.CarrierCodeType rateCarrierCode;
        private WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.ServiceType rateServiceType;
        private WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.PackagingType ratePackagingType;
        /// <summary>
        /// Rate counterpart of shipFreightGuarantee, set to the matching member in each entry that
        /// has a guarantee.
        /// </summary>
        private System.Nullable
            <WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.FreightGuaranteeType> rateFreightGuarantee;

        /// <summary>
        /// Compared case-insensitively by LoadServiceMapping.
        /// </summary>
        public string ServiceCode
        {
            get
            {
                return this.serviceCode;
            }
            set
            {
                this.serviceCode = value;
            }
        }

        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.TrackingIdType TrackingIdType
        {
            get
            {
                return this.trackingIdType;
            }
            set
            {
                this.trackingIdType = value;
            }
        }

        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.CarrierCodeType ShipCarrierCode
        {
            get
            {
                return this.shipCarrierCode;
            }
            set
            {
                this.shipCarrierCode = value;
            }
        }

        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ServiceType ShipServiceType
        {
            get
            {
                return this.shipServiceType;
            }
            set
            {
                this.shipServiceType = value;
            }
        }

        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PackagingType ShipPackagingType
        {
            get
            {
                return this.shipPackagingType;
            }
            set
            {
                this.shipPackagingType = value;
            }
        }

        public System.Nullable
            <WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.FreightGuaranteeType> ShipFreightGuarantee
        {
            get
            {
                return this.shipFreightGuarantee;
            }
            set
            {
                this.shipFreightGuarantee = value;
            }
        }

        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.CarrierCodeType RateCarrierCode
        {
            get
            {
                return this.rateCarrierCode;
            }
            set
            {
                this.rateCarrierCode = value;
            }
        }

        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.ServiceType RateServiceType
        {
            get
            {
                return this.rateServiceType;
            }
            set
            {
                this.rateServiceType = value;
            }
        }

        public WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.PackagingType RatePackagingType
        {
            get
            {
                return this.ratePackagingType;
            }
            set
            {
                this.ratePackagingType = value;
            }
        }

        public System.Nullable
            <WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.FreightGuaranteeType> RateFreightGuarantee
        {
            get
            {
                return this.rateFreightGuarantee;
            }
            set
            {
                this.rateFreightGuarantee = value;
            }
        }
    }

    /// <summary>
    /// Cache key for one service mapping, keeping the code so the loader can read it back after the
    /// cache hands over the key.
    /// </summary>
    internal class FxfServiceMapCacheKey : App.Shipping.Support.CacheKey
    {
        private readonly string serviceCode;

        /// <summary>
        /// The key parts are the code plus a fixed suffix, so each distinct code string gets its
        /// own cache entry, apart from the account-list key.
        /// </summary>
        public FxfServiceMapCacheKey(string carrierServiceCode)
            : base(new[] { carrierServiceCode, "fws.servicemap" })
        {
            this.serviceCode = carrierServiceCode;
        }

        public string ServiceCode
        {
            get
            {
                return this.serviceCode;
            }
        }
    }
}
