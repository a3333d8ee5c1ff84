/*
 * Builds the list of shipping documents a ship request asks for, and stores the documents that
 * come back. AddShippingDocuments decides which document types to request from the service flags,
 * the customs commodities, the shipment- and package-level special services and, as a fallback,
 * the shipment's reference names. It then calls AddShippingDocument once per type, which adds the
 * type only if it is missing and fills that type's detail with a format and optional image usages.
 * After the reply, StoreShippingDocuments saves every returned part under an index for its type.
 * The letterhead and signature images are read from files under the application base directory. A
 * text file lists the accounts whose images were uploaded: it is appended under a lock and read
 * through a cache keyed by FwsImageUploadAccountsCacheKey, which offers a dependency on that file.
 */
using System.Linq;

namespace dalneNor {
    internal sealed class FwsShippingDocuments {
        /// <summary>
        /// Public because FwsImageUploadAccountsCacheKey builds its file dependency from it. Like
        /// the image paths below, it is joined to the application base directory with backslash
        /// separators.
        /// </summary>
        public static readonly string UploadedImageAccountsPath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Carrier\\UploadImages\\FdxUploadedImageAccounts.dat");
        /// <summary>
        /// For each image, GetUploadImages checks the JPG path before the PNG path, so a JPG wins
        /// when both exist.
        /// </summary>
        private static readonly string LetterHeadJpgPath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Carrier\\UploadImages\\LetterHead.jpg");
        private static readonly string LetterHeadPngPath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Carrier\\UploadImages\\LetterHead.png");
        private static readonly string SignatureJpgPath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Carrier\\UploadImages\\Signature.jpg");
        private static readonly string SignaturePngPath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Carrier\\UploadImages\\Signature.png");
        /// <summary>
        /// One shared key instance, so every IsImageUploadedAccount call looks up the same cache
        /// entry.
        /// </summary>
        private static readonly FwsImageUploadAccountsCacheKey UploadedImageAccountsCacheKey = new FwsImageUploadAccountsCacheKey();

        /// <summary>
        /// Every member is static, and the private constructor stops instances from being created.
        /// </summary>
        private FwsShippingDocuments() {
        }

        /// <summary>
        /// Mutates the request in place and returns at once for a null request. RequestedShipment
        /// must be set, since it is dereferenced without a check. Calling it twice adds no
        /// duplicate types, because AddShippingDocument skips types already present.
        /// </summary>
        public static void AddShippingDocuments(
                    WeltaZo.Core.Shipment shipment,
            WeltaZo.Integration.DataObjects.Shipping.Package package,
            crw.cto service,
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ProcessShipmentRequest request) {
            if (request == null) {
                return;
            }

            // The specification and an empty types array must exist before any AddShippingDocument
            // call, because that method copies the array into a List, and the List constructor
            // throws on null.
            if (request.RequestedShipment.ShippingDocumentSpecification == null) {
                request.RequestedShipment.ShippingDocumentSpecification
                    = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShippingDocumentSpecification();
            }

            if (request.RequestedShipment.ShippingDocumentSpecification.ShippingDocumentTypes == null) {
                request.RequestedShipment.ShippingDocumentSpecification.ShippingDocumentTypes
                    = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RequestedShippingDocumentType[0];
            }

            // International services always get a commercial invoice and a certificate of origin.
            // The NAFTA certificate is added only when at least one commodity carries a
            // NaftaDetail.
            if (service.IsInternational) {
                AddShippingDocument(request, WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RequestedShippingDocumentType.COMMERCIAL_INVOICE);
                AddShippingDocument(request, WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RequestedShippingDocumentType.CERTIFICATE_OF_ORIGIN);

                if (HasNaftaDetail(request.RequestedShipment.CustomsClearanceDetail)) {
                    AddShippingDocument(request, WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RequestedShippingDocumentType.NAFTA_CERTIFICATE_OF_ORIGIN);
                }
            }

            // Three-way choice, checked in order: a DANGEROUS_GOODS special service on the
            // shipment, then on any package line item, then dangerous-goods reference names. The
            // first two branches pick documents from service.ctC and service.bTA alone. For
            // example, a shipment with no DANGEROUS_GOODS entry whose second of three line items
            // has one takes the second branch.
            if (HasDangerousGoods(request.RequestedShipment.SpecialServicesRequested)) {
                if (service.ctC) {
                    AddShippingDocument(request, WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RequestedShippingDocumentType.DANGEROUS_GOODS_SHIPPERS_DECLARATION);
                }

                if (service.bTA) {
                    AddShippingDocument(request, WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RequestedShippingDocumentType.OP_900);
                }
            } else if (request.RequestedShipment.RequestedPackageLineItems.Any(x => HasDangerousGoods(x.SpecialServicesRequested))) {
                if (service.ctC) {
                    AddShippingDocument(request, WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RequestedShippingDocumentType.DANGEROUS_GOODS_SHIPPERS_DECLARATION);
                }

                if (service.bTA) {
                    AddShippingDocument(request, WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RequestedShippingDocumentType.OP_900);
                }
            } else {
                // If HazMat requirement is not specified through service fields,
                // check the attributes for it.
                App.Shipping.Support.ShipmentReferenceLookup req = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo, package);
                // Either dangerous-goods name adds the shippers declaration. The "Hazardous
                // Materials" check below is independent, so one shipment can get both documents.
                if ((req.ContainsName("Inaccessible Dangerous Goods") || req.ContainsName("Accessible Dangerous Goods"))) {
                    AddShippingDocument(request, WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RequestedShippingDocumentType.DANGEROUS_GOODS_SHIPPERS_DECLARATION);
                }

                if (req.ContainsName("Hazardous Materials")) {
                    AddShippingDocument(request, WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RequestedShippingDocumentType.OP_900);
                }
            }
        }

        /// <summary>
        /// Special service types are held as strings, so each entry is compared with the enum
        /// value's name. A null wrapper or a null array counts as no dangerous goods.
        /// </summary>
        private static bool HasDangerousGoods(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipmentSpecialServicesRequested requestedSpecialServices) {
            if (requestedSpecialServices != null && requestedSpecialServices.SpecialServiceTypes != null) {
                return requestedSpecialServices.SpecialServiceTypes.Any(
                    x => x == WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipmentSpecialServiceType.DANGEROUS_GOODS.ToString());
            }

            return false;
        }

        /// <summary>
        /// Package-level version of the check above, picked by parameter type. It compares against
        /// the package enum's DANGEROUS_GOODS name.
        /// </summary>
        private static bool HasDangerousGoods(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PackageSpecialServicesRequested requestSpecialServices) {
            if (requestSpecialServices != null && requestSpecialServices.SpecialServiceTypes != null) {
                return requestSpecialServices.SpecialServiceTypes.Any(
                    x
                    => x
                    == WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PackageSpecialServiceType.DANGEROUS_GOODS.ToString());
            }

            return false;
        }

        /// <summary>
        /// Returns true at the first commodity with a non-null NaftaDetail. Null commodities are
        /// skipped through the null-conditional, and missing customs details or commodities give
        /// false.
        /// </summary>
        private static bool HasNaftaDetail(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.CustomsClearanceDetail customsDetails) {
            if (customsDetails != null && customsDetails.Commodities != null) {
                foreach (WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Commodity c in customsDetails.Commodities) {
                    if (c?.NaftaDetail != null) {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Copies the types into a list, adds docType only if it is absent, and writes a new array
        /// back. For example, [COMMERCIAL_INVOICE] plus CERTIFICATE_OF_ORIGIN becomes
        /// [COMMERCIAL_INVOICE, CERTIFICATE_OF_ORIGIN], and adding COMMERCIAL_INVOICE again leaves
        /// it unchanged. The detail setup below runs on every call, even when the type was already
        /// listed.
        /// </summary>
        private static void AddShippingDocument(
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ProcessShipmentRequest request,
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RequestedShippingDocumentType docType) {
            // Adds Document if not already added.
            System.Collections.Generic.List<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RequestedShippingDocumentType> list
                = new System.Collections.Generic.List<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RequestedShippingDocumentType>(
                    request.RequestedShipment.ShippingDocumentSpecification.ShippingDocumentTypes);
            if (!list.Contains(docType)) {
                list.Add(docType);
            }

            // The array is replaced even when nothing was added, so callers holding the old array
            // reference will not see later changes.
            request.RequestedShipment.ShippingDocumentSpecification.ShippingDocumentTypes = list.ToArray();

            // Each detail object is created only when missing, which keeps fields set elsewhere.
            // Its Format, however, is overwritten on every call with a fresh PDF, paper-letter
            // format.
            if (docType == WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RequestedShippingDocumentType.COMMERCIAL_INVOICE) {
                if (request.RequestedShipment.ShippingDocumentSpecification.CommercialInvoiceDetail == null) {
                    request.RequestedShipment.ShippingDocumentSpecification.CommercialInvoiceDetail
                        = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.CommercialInvoiceDetail();
                }

                request.RequestedShipment.ShippingDocumentSpecification.CommercialInvoiceDetail.Format = CreateDocumentFormat();
                // Image usages are set only when ELECTRONIC_TRADE_DOCUMENTS is requested on the
                // shipment. Otherwise any existing CustomerImageUsages is left as it was.
                if (HasElectronicTradeDocuments(request.RequestedShipment.SpecialServicesRequested)) {
                    request.RequestedShipment.ShippingDocumentSpecification.CommercialInvoiceDetail.CustomerImageUsages = CreateCustomerImageUsages();
                }
            }

            if (docType == WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RequestedShippingDocumentType.CERTIFICATE_OF_ORIGIN) {
                if (request.RequestedShipment.ShippingDocumentSpecification.CertificateOfOrigin == null) {
                    request.RequestedShipment.ShippingDocumentSpecification.CertificateOfOrigin
                        = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.CertificateOfOriginDetail();
                }

                request.RequestedShipment.ShippingDocumentSpecification.CertificateOfOrigin.DocumentFormat = CreateDocumentFormat();
                if (HasElectronicTradeDocuments(request.RequestedShipment.SpecialServicesRequested)) {
                    request.RequestedShipment.ShippingDocumentSpecification.CertificateOfOrigin.CustomerImageUsages = CreateCustomerImageUsages();
                }
            }

            // The shippers declaration gets only a format, never customer image usages.
            if (docType == WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RequestedShippingDocumentType.DANGEROUS_GOODS_SHIPPERS_DECLARATION) {
                if (request.RequestedShipment.ShippingDocumentSpecification.DangerousGoodsShippersDeclarationDetail == null) {
                    request.RequestedShipment.ShippingDocumentSpecification.DangerousGoodsShippersDeclarationDetail
                        = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.DangerousGoodsShippersDeclarationDetail();
                }

                request.RequestedShipment.ShippingDocumentSpecification.DangerousGoodsShippersDeclarationDetail.Format = CreateDocumentFormat();
            }

            if (docType == WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RequestedShippingDocumentType.NAFTA_CERTIFICATE_OF_ORIGIN) {
                if (request.RequestedShipment.ShippingDocumentSpecification.NaftaCertificateOfOriginDetail == null) {
                    request.RequestedShipment.ShippingDocumentSpecification.NaftaCertificateOfOriginDetail
                        = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.NaftaCertificateOfOriginDetail();
                }

                request.RequestedShipment.ShippingDocumentSpecification.NaftaCertificateOfOriginDetail.Format = CreateDocumentFormat();
                if (HasElectronicTradeDocuments(request.RequestedShipment.SpecialServicesRequested)) {
                    request.RequestedShipment.ShippingDocumentSpecification.NaftaCertificateOfOriginDetail.CustomerImageUsages = CreateCustomerImageUsages();
                }
            }

            // OP_900 uses a TEXT image on OP_900_LG_B stock instead of the PDF, paper-letter
            // format from CreateDocumentFormat.
            if (docType == WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RequestedShippingDocumentType.OP_900) {
                if (request.RequestedShipment.ShippingDocumentSpecification.Op900Detail == null) {
                    request.RequestedShipment.ShippingDocumentSpecification.Op900Detail
                        = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Op900Detail();
                }

                request.RequestedShipment.ShippingDocumentSpecification.Op900Detail.Format
                    = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShippingDocumentFormat {
                          ImageType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShippingDocumentImageType.TEXT,
                          ImageTypeSpecified = true,
                          StockType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShippingDocumentStockType.OP_900_LG_B,
                          StockTypeSpecified = true
                      };
            }
        }

        /// <summary>
        /// Returns a new instance on each call, so separate details never share one format object.
        /// Each value is set together with its Specified flag.
        /// </summary>
        private static WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShippingDocumentFormat CreateDocumentFormat() {
            return new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShippingDocumentFormat {
                       ImageType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShippingDocumentImageType.PDF,
                       ImageTypeSpecified = true,
                       StockType = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShippingDocumentStockType.PAPER_LETTER,
                       StockTypeSpecified = true
                   };
        }

        /// <summary>
        /// A null wrapper, a null array or an empty array gives false. Otherwise the result is true
        /// only when an entry equals the ELECTRONIC_TRADE_DOCUMENTS name.
        /// </summary>
        private static bool HasElectronicTradeDocuments(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipmentSpecialServicesRequested specialServicesRequested) {
            if (specialServicesRequested == null) {
                return false;
            }

            if (specialServicesRequested.SpecialServiceTypes == null || specialServicesRequested.SpecialServiceTypes.Length == 0) {
                return false;
            }

            if (specialServicesRequested.SpecialServiceTypes.Any(
                x => x == WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShipmentSpecialServiceType.ELECTRONIC_TRADE_DOCUMENTS.ToString())) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// IMAGE_1 is marked as letterhead and IMAGE_2 as signature. These are the same ids under
        /// which GetUploadImages keys the letterhead and signature file bytes.
        /// </summary>
        private static WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.CustomerImageUsage[] CreateCustomerImageUsages() {
            return new[] {
                       new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.CustomerImageUsage {
                           Id = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ImageId.IMAGE_1,
                           IdSpecified = true,
                           Type = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.CustomerImageUsageType.LETTER_HEAD,
                           TypeSpecified = true
                       },
                       new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.CustomerImageUsage {
                           Id = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ImageId.IMAGE_2,
                           IdSpecified = true,
                           Type = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.CustomerImageUsageType.SIGNATURE,
                           TypeSpecified = true
                       }
                   };
        }

        /// <summary>
        /// Returns on a null or empty array, and skips documents without parts. Each part is saved
        /// separately, so a document with two parts calls SaveShippingDocument twice with the same
        /// index type. Document types not handled in the switch are dropped.
        /// </summary>
        public static void StoreShippingDocuments(
            WeltaZo.Integration.DataObjects.Shipping.Package package,
            WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShippingDocument[] documents) {
            if (documents == null || documents.Length == 0) {
                return;
            }

            foreach (WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShippingDocument doc in documents) {
                if (doc.Parts != null && doc.Parts.Length > 0) {
                    foreach (WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ShippingDocumentPart part in doc.Parts) {
                        // Maps each returned document type to its storage index. Every case passes
                        // LabelType.Epl2, whatever image type was requested.
                        switch (doc.Type) {
                            case WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ReturnedShippingDocumentType.COMMERCIAL_INVOICE:
                                WeltaZo.Integration.Helpers.FreightLabelStorage.SaveShippingDocument(
                                    package,
                                    WeltaZo.Integration.Helpers.FreightLabelStorage.FwsShippingDocumentIndexType.CommercialInvoice,
                                    WeltaZo.Integration.DataObjects.Shipping.LabelType.Epl2,
                                    part.Image);
                                break;
                            case WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ReturnedShippingDocumentType.CERTIFICATE_OF_ORIGIN:
                                WeltaZo.Integration.Helpers.FreightLabelStorage.SaveShippingDocument(
                                    package,
                                    WeltaZo.Integration.Helpers.FreightLabelStorage.FwsShippingDocumentIndexType.CertificateOfOrigin,
                                    WeltaZo.Integration.DataObjects.Shipping.LabelType.Epl2,
                                    part.Image);
                                break;
                            case WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ReturnedShippingDocumentType.DANGEROUS_GOODS_SHIPPERS_DECLARATION:
                                WeltaZo.Integration.Helpers.FreightLabelStorage.SaveShippingDocument(
                                    package,
                                    WeltaZo.Integration.Helpers.FreightLabelStorage.FwsShippingDocumentIndexType.ShippersDeclarationForDangerousGoods,
                                    WeltaZo.Integration.DataObjects.Shipping.LabelType.Epl2,
                                    part.Image);
                                break;
                            case WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ReturnedShippingDocumentType.NAFTA_CERTIFICATE_OF_ORIGIN:
                                WeltaZo.Integration.Helpers.FreightLabelStorage.SaveShippingDocument(
                                    package,
                                    WeltaZo.Integration.Helpers.FreightLabelStorage.FwsShippingDocumentIndexType.NAFTACertificationofOrigin,
                                    WeltaZo.Integration.DataObjects.Shipping.LabelType.Epl2,
                                    part.Image);
                                break;
                            case WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ReturnedShippingDocumentType.OP_900:
                                WeltaZo.Integration.Helpers.FreightLabelStorage.SaveShippingDocument(
                                    package,
                                    WeltaZo.Integration.Helpers.FreightLabelStorage.FwsShippingDocumentIndexType.OP900,
                                    WeltaZo.Integration.DataObjects.Shipping.LabelType.Epl2,
                                    part.Image);
                                break;
                            // Pro forma invoices are stored under the ProForma index, though
                            // AddShippingDocuments never puts that type in the request.
                            case WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ReturnedShippingDocumentType.PRO_FORMA_INVOICE:
                                WeltaZo.Integration.Helpers.FreightLabelStorage.SaveShippingDocument(
                                    package,
                                    WeltaZo.Integration.Helpers.FreightLabelStorage.FwsShippingDocumentIndexType.ProForma,
                                    WeltaZo.Integration.DataObjects.Shipping.LabelType.Epl2,
                                    part.Image);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the files on every call, with no caching. A missing image leaves its key out, so
        /// the dictionary can be empty. For example, if only LetterHead.png and Signature.jpg
        /// exist, the result holds IMAGE_1 with the PNG bytes and IMAGE_2 with the JPG bytes.
        /// </summary>
        public static System.Collections.Generic.Dictionary<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.ImageId, byte[]> GetUploadImages() {
            System.Collections.Generic.Dictionary<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.ImageId, byte[]> images
                = new System.Collections.Generic.Dictionary<WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.ImageId, byte[]>();
            if (System.IO.File.Exists(LetterHeadJpgPath)) {
                images.Add(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.ImageId.IMAGE_1, System.IO.File.ReadAllBytes(LetterHeadJpgPath));
            } else if (System.IO.File.Exists(LetterHeadPngPath)) {
                images.Add(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.ImageId.IMAGE_1, System.IO.File.ReadAllBytes(LetterHeadPngPath));
            }

            if (System.IO.File.Exists(SignatureJpgPath)) {
                images.Add(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.ImageId.IMAGE_2, System.IO.File.ReadAllBytes(SignatureJpgPath));
            } else if (System.IO.File.Exists(SignaturePngPath)) {
                images.Add(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.ImageId.IMAGE_2, System.IO.File.ReadAllBytes(SignaturePngPath));
            }

            return images;
        }

        /// <summary>
        /// Matches with exact, case-sensitive string equality against the trimmed lines of the
        /// file. The accountNumber argument itself is not trimmed, so " 123" will not match a
        /// stored "123".
        /// </summary>
        public static bool IsImageUploadedAccount(string accountNumber) {
            return cwp.CacheManager.GetOrLoad<System.Collections.Generic.IEnumerable<string>>(UploadedImageAccountsCacheKey, LoadUploadedImageAccounts).Contains(accountNumber);
        }

        /// <summary>
        /// A missing file gives an empty list. Lines are trimmed, blank lines are skipped, and
        /// duplicates are kept. The key parameter matches the loader signature that
        /// IsImageUploadedAccount passes to GetOrLoad.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<string> LoadUploadedImageAccounts(cwp.CacheKey key) {
            System.Collections.Generic.List<string> accounts = new System.Collections.Generic.List<string>();
            if (System.IO.File.Exists(UploadedImageAccountsPath)) {
                // Both this reader and AddUploadedImageAccount share the file for reading only, so
                // while one of them has it open, the other's File.Open throws an IOException.
                using (
                    System.IO.FileStream fs = System.IO.File.Open(
                                  UploadedImageAccountsPath,
                                  System.IO.FileMode.Open,
                                  System.IO.FileAccess.Read,
                                  System.IO.FileShare.Read)) {
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(fs)) {
                        while (!sr.EndOfStream) {
                            // EndOfStream is checked first, so ReadLine does not return null here
                            // and Trim is safe.
                            string line = sr.ReadLine().Trim();
                            if (!string.IsNullOrEmpty(line)) {
                                accounts.Add(line);
                            }
                        }
                    }
                }
            }

            return accounts;
        }

        /// <summary>
        /// Locks on the interned path string, so every caller in this process that locks the same
        /// path string is serialized. The lock does not reach other processes. Accounts are not
        /// checked for duplicates, so adding one twice appends a second line.
        /// </summary>
        public static void AddUploadedImageAccount(string accountNumber) {
            string fileName = UploadedImageAccountsPath;
            lock (string.Intern(fileName)) {
                using (
                    System.IO.Stream s = System.IO.File.Open(
                                             UploadedImageAccountsPath,
                                             System.IO.FileMode.OpenOrCreate,
                                             System.IO.FileAccess.Write,
                                             System.IO.FileShare.Read)) {
                    // OpenOrCreate starts at position zero, so without this seek the new line
                    // would overwrite the start of the existing list instead of appending.
                    s.Position = s.Length;
                    using (System.IO.TextWriter tw = new System.IO.StreamWriter(s)) {
                        tw.WriteLine(accountNumber);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Cache key under the fixed name "FwsImageUploadAccounts", which ties the cached account list
    /// to the accounts file.
    /// </summary>
    internal class FwsImageUploadAccountsCacheKey : cwp.CacheKey {
        private string tag;

        public FwsImageUploadAccountsCacheKey()
            : base("FwsImageUploadAccounts") {
        }

        /// <summary>
        /// Returns a file dependency only if the file exists when it is asked for. Otherwise the
        /// base class's dependency is used, so a list loaded before the file existed is not tied to
        /// the file.
        /// </summary>
        public override System.Web.Caching.CacheDependency GetDependency() {
            if (System.IO.File.Exists(FwsShippingDocuments.UploadedImageAccountsPath)) {
                return new System.Web.Caching.CacheDependency(FwsShippingDocuments.UploadedImageAccountsPath);
            }

            return base.GetDependency();
        }

        public string Tag {
            get => this.tag;
            set => this.tag = value;
        }
    }
}
