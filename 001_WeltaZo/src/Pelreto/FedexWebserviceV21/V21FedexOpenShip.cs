/*
 * Translates internal shipment values (hazmat packing groups, USMCA origin criteria, incoterm
 * letters, tax and charge codes, payment letters and packaging abbreviations) into FedEx OpenShip
 * proxy enums or strings, and builds the electronic trade document part of a RequestedShipment.
 * The mapping helpers depend only on their argument and fall back to a default value, or to null
 * or an empty string, when nothing matches. HasElectronicTradeDocuments and SetDocumentTypes
 * instead read the shipmentOptions field that this partial class shares. SetDocumentTypes writes
 * into request.ShippingDocumentSpecification and request.SpecialServicesRequested without creating
 * them, so both must already exist before it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FedexOpenShip = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip;
using System.Text.RegularExpressions;
using System.Web.Security;
using System.Xml.Serialization;
using WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip;
using WeltaZo.Integration.DataObjects;
using WeltaZo.Integration.DataObjects.Shipping;

namespace cxP
{
    internal partial class OpenShipmentRequestBuilder
    {
        /// <summary>
        /// Returns ELD Packing Group enum from Hazmat index. ELD is a WeltaZo concept and defined
        /// here as a constant.
        /// </summary>
        /// <param name="hazmatItems">Hazardous materials on current package.</param>
        /// <returns>ELD Packing Group enum as defined in Fedex OpenShip service.</returns>
        private HazardousCommodityPackingGroupType ELD_GetHazardousCommodityPackingGroupTypeFromList(IEnumerable<PackageHazmat> hazmatItems)
        {
            // If no hazmat items return default
            if (hazmatItems != null && hazmatItems.Count() > 0)
            {
                // Group III
                if (hazmatItems.Where(x => !string.IsNullOrEmpty(x.PackingGroup))
                               .Any(x => x.PackingGroup == "III" || x.PackingGroup == "iii" || x.PackingGroup == "3"))
                {
                    // The groups are tested from III down to I, so a package holding items of
                    // several groups reports the highest number: items with "1" and "3" give III,
                    // not I. The text match is exact apart from the spellings listed, so "Iii" or
                    // " 3" matches no group.
                    return HazardousCommodityPackingGroupType.III;
                }
                // Group II
                if (hazmatItems.Where(x => !string.IsNullOrEmpty(x.PackingGroup))
                               .Any(x => x.PackingGroup == "II" || x.PackingGroup == "ii" || x.PackingGroup == "2"))
                {
                    // Reached only when no item matched group III. For example, items "2" and "i"
                    // give II here.
                    return HazardousCommodityPackingGroupType.II;
                }
                // Group I
                if (hazmatItems.Where(x => !string.IsNullOrEmpty(x.PackingGroup))
                               .Any(x => x.PackingGroup == "I" || x.PackingGroup == "i" || x.PackingGroup == "1"))
                {
                    // Reached only when no item matched III or II.
                    return HazardousCommodityPackingGroupType.I;
                }
            }
            // A null or empty list, or a list where no item's PackingGroup matched any spelling,
            // lands here.
            return HazardousCommodityPackingGroupType.DEFAULT;
        }

        /// <summary>
        /// Converts WeltaZo Hazmat packing group value to Fedex OpenShip packing group enum values.
        /// </summary>
        /// <param name="packingGroup">ELD Hazmat packing group enum</param>
        /// <returns>Webservice ready packing group enum</returns>
        private HazardousCommodityPackingGroupType ELD_GetHazardousCommodityPackingGroupTypeFromSingleItem(string packingGroup)
        {
            if (packingGroup.Equals("I", StringComparison.InvariantCultureIgnoreCase) || packingGroup == "1")
            {
                return HazardousCommodityPackingGroupType.I;
            }
            else if (packingGroup.Equals("II", StringComparison.InvariantCultureIgnoreCase) || packingGroup == "2")
            {
                return HazardousCommodityPackingGroupType.II;
            }
            else if (packingGroup.Equals("III", StringComparison.InvariantCultureIgnoreCase) || packingGroup == "3")
            {
                return HazardousCommodityPackingGroupType.III;
            }
            // Any other text, including an empty string or "IV", falls back to DEFAULT.
            return HazardousCommodityPackingGroupType.DEFAULT;
        }

        /// <summary>
        /// Check the available option to see if electronic trade documents is available.
        /// </summary>
        private bool HasElectronicTradeDocuments()
        {
            // This is a case-sensitive substring test on each option's ServiceName, so an option
            // named "Electronic Trade Document Upload - Commercial Invoice" alone is enough to
            // return true.
            return shipmentOptions.Any(x => x.ServiceName.Contains("Electronic Trade Document"));
        }
        /// <summary>
        /// Null is treated as an empty string, and the value is upper-cased first, so "d", "D",
        /// "4"… resolve by the table: for example "1", "01" and "d" all give D. Anything not
        /// listed, such as "06" or "", yields null rather than a default code.
        /// </summary>
        private UsmcaOriginCriterionCode? ParseUsmcaOriginCriterionCode(string value) => (value ?? string.Empty).ToUpper() switch
        {
              "01" or "1" or "D" => UsmcaOriginCriterionCode.D,
              "02" or "2" or "B" => UsmcaOriginCriterionCode.B,
              "03" or "3" or "A" => UsmcaOriginCriterionCode.A,
              "04" or "4" or "C" => UsmcaOriginCriterionCode.C,
              "05" or "5" or "E" => UsmcaOriginCriterionCode.E,
              _ => null
        };
        /// <summary>
        /// Sets shipping documents if Electronic Trade Document options are set. Populates ETD concrete document values within request. Includes
        /// in special services and shipping documents array.
        /// </summary>
        /// <param name="request">OpenShip shipment request</param>
        /// <param name="specialServices">Shipment special services</param>
        private void SetDocumentTypes(RequestedShipment request, List<string> specialServices)
        {
            // The first list collects the document types to request, the second collects
            // references to documents already uploaded, and the third collects the types to print
            // as copies. The three lists are filled together for each selected document and are
            // applied to the request only at the end.
            var requestedShippingDocumentTypeList = new List<RequestedShippingDocumentType>();
            var docReferences = new List<UploadDocumentReferenceDetail>();
            var copiesToPrint = new List<RequestedShippingDocumentType>();

            // Set Certificate of origin / USMCA Certificate of Origin
            if (shipmentOptions.ContainsName("Electronic Trade Document - Certificate Of Origin"))
            {
                // If USMCA Certificate of Origin is supported, USMCA_CERTIFICATION_OF_ORIGIN
                // is the requested shipment. Otherwise, CERTIFICATE_OF_ORIGIN
                // is the requested shipment.
                if (cyC())
                {
                    // This branch fills UsmcaCertificationOfOriginDetail and leaves
                    // docSpec.CertificateOfOrigin untouched. The else branch does the opposite, so
                    // only one of the two details is set in a single call.
                    requestedShippingDocumentTypeList.Add(RequestedShippingDocumentType.USMCA_CERTIFICATION_OF_ORIGIN);

                    // Pull the ShippingDocumentSpecification it was provisioned on init.
                    var docSpec = request.ShippingDocumentSpecification;

                    // Set USMCA Certificate of Origin detail
                    docSpec.UsmcaCertificationOfOriginDetail = new UsmcaCertificationOfOriginDetail
                    {
                        BlanketPeriod = null,
                        CertifierSpecification = UsmcaCertifierSpecificationType.EXPORTER,
                        CertifierSpecificationSpecified = true,
                        // FedEx asked that these be defined so image upload does not error
                        // (these numbers are arbitrary)
                        CustomerImageUsages = new CustomerImageUsage[]
                        {
                            new CustomerImageUsage
                            {
                                // The same pair of image usages, IMAGE_4 as letterhead and IMAGE_5
                                // as signature, is repeated in each document detail this method
                                // builds.
                                Id = ImageId.IMAGE_4,
                                IdSpecified = true,
                                Type = CustomerImageUsageType.LETTER_HEAD,
                                TypeSpecified = true
                            },
                            new CustomerImageUsage
                            {
                                Id = ImageId.IMAGE_5,
                                IdSpecified = true,
                                Type = CustomerImageUsageType.SIGNATURE,
                                TypeSpecified = true
                            }
                        },
                        Format = null,
                        ImporterSpecification = UsmcaImporterSpecificationType.VARIOUS,
                        ImporterSpecificationSpecified = true,
                        Producer = null,
                        // FedEx said that this was a requirement
                        ProducerSpecification = UsmcaProducerSpecificationType.AVAILABLE_UPON_REQUEST,
                        ProducerSpecificationSpecified = true
                    };

                    // Set as copy to print as generated document
                    copiesToPrint.Add(RequestedShippingDocumentType.USMCA_CERTIFICATION_OF_ORIGIN);
                    // The upload is found under a separate option name. Its SecondValue carries
                    // the uploaded document id, which is passed through unchanged as DocumentId.
                    var certificateOfOrigin = shipmentOptions.FindByName("Electronic Trade Document Upload - Certificate Of Origin");

                    // If an option was selected with an upload index. Set as document reference.
                    if (certificateOfOrigin != null && !String.IsNullOrEmpty(certificateOfOrigin.SecondValue))
                    {
                        // When no upload option exists or its SecondValue is empty, no reference
                        // is added. The certificate is still requested and still listed as a copy
                        // to print.
                        docReferences.Add(new UploadDocumentReferenceDetail
                        {
                            DocumentId = certificateOfOrigin.SecondValue,
                            DocumentProducer = UploadDocumentProducerType.CUSTOMER,
                            DocumentProducerSpecified = true,
                            DocumentType = UploadDocumentType.USMCA_CERTIFICATION_OF_ORIGIN,
                            DocumentTypeSpecified = true,
                            DocumentIdProducer = UploadDocumentIdProducer.CUSTOMER,
                            DocumentIdProducerSpecified = true
                        });
                    }
                }
                else
                {
                    // This is the path taken when cyC() returns false.
                    requestedShippingDocumentTypeList.Add(RequestedShippingDocumentType.CERTIFICATE_OF_ORIGIN);

                    // Here the plain CertificateOfOrigin detail is set, and any detail already on
                    // the spec is replaced.
                    var docSpec = request.ShippingDocumentSpecification;
                    docSpec.CertificateOfOrigin = new CertificateOfOriginDetail
                    {
                        // Create CertificateOfOrigin detail with sample CustomerImageUsage
                        // FedEx asked that these be defined so image upload does not error
                        // (these numbers are arbitrary)
                        CustomerImageUsages = new CustomerImageUsage[]
                        {
                            new CustomerImageUsage
                            {
                                Id = ImageId.IMAGE_4,
                                IdSpecified = true,
                                Type = CustomerImageUsageType.LETTER_HEAD,
                                TypeSpecified = true
                            },
                            new CustomerImageUsage
                            {
                                Id = ImageId.IMAGE_5,
                                IdSpecified = true,
                                Type = CustomerImageUsageType.SIGNATURE,
                                TypeSpecified = true
                            }
                        }
                    };

                    copiesToPrint.Add(RequestedShippingDocumentType.CERTIFICATE_OF_ORIGIN);
                    // This looks up the same upload option name as the USMCA branch, but the
                    // reference is tagged as CERTIFICATE_OF_ORIGIN instead of
                    // USMCA_CERTIFICATION_OF_ORIGIN.
                    var certificateOfOrigin = shipmentOptions.FindByName("Electronic Trade Document Upload - Certificate Of Origin");
                    if (certificateOfOrigin != null && !String.IsNullOrEmpty(certificateOfOrigin.SecondValue))
                    {
                        // The document id comes from SecondValue. The producer and id producer are
                        // both marked as CUSTOMER, matching the other upload references.
                        docReferences.Add(new UploadDocumentReferenceDetail
                        {
                            DocumentId = certificateOfOrigin.SecondValue,
                            DocumentProducer = UploadDocumentProducerType.CUSTOMER,
                            DocumentProducerSpecified = true,
                            DocumentType = UploadDocumentType.CERTIFICATE_OF_ORIGIN,
                            DocumentTypeSpecified = true,
                            DocumentIdProducer = UploadDocumentIdProducer.CUSTOMER,
                            DocumentIdProducerSpecified = true
                        });
                    }
                }
            }

            // Set Commercial Invoice
            if (shipmentOptions.ContainsName("Electronic Trade Document - Commercial Invoice"))
            {
                // The commercial invoice is handled independently of the certificate of origin, so
                // both can be requested in one shipment.
                requestedShippingDocumentTypeList.Add(RequestedShippingDocumentType.COMMERCIAL_INVOICE);

                // Pull the ShippingDocumentSpecification it was provisioned on init.
                var docSpec = request.ShippingDocumentSpecification;

                // Create CommercialInvoice detail with sample CustomerImageUsage
                docSpec.CommercialInvoiceDetail = new CommercialInvoiceDetail
                {
                    CustomerImageUsages = new CustomerImageUsage[]
                    {
                        new CustomerImageUsage
                        {
                            Id = ImageId.IMAGE_4,
                            IdSpecified = true,
                            Type = CustomerImageUsageType.LETTER_HEAD,
                            TypeSpecified = true
                        },
                        new CustomerImageUsage
                        {
                            Id = ImageId.IMAGE_5,
                            IdSpecified = true,
                            Type = CustomerImageUsageType.SIGNATURE,
                            TypeSpecified = true
                        }
                    }
                };

                // The invoice is printed as a copy whether or not an uploaded version is
                // referenced below.
                copiesToPrint.Add(RequestedShippingDocumentType.COMMERCIAL_INVOICE);
                // The uploaded invoice is keyed by its own option name, separate from the option
                // that requests the invoice.
                var commercialInvoice = shipmentOptions.FindByName("Electronic Trade Document Upload - Commercial Invoice");
                if (commercialInvoice != null && !String.IsNullOrEmpty(commercialInvoice.SecondValue))
                {
                    docReferences.Add(new UploadDocumentReferenceDetail
                    {
                        DocumentId = commercialInvoice.SecondValue,
                        DocumentProducer = UploadDocumentProducerType.CUSTOMER,
                        DocumentProducerSpecified = true,
                        DocumentType = UploadDocumentType.COMMERCIAL_INVOICE,
                        DocumentTypeSpecified = true,
                        DocumentIdProducer = UploadDocumentIdProducer.CUSTOMER,
                        DocumentIdProducerSpecified = true
                    });
                }
            }

            // Set Proforma Invoice
            if (shipmentOptions.ContainsName("Electronic Trade Document - Pro forma Invoice"))
            {
                // The pro forma invoice gets no detail object on the document specification. It is
                // only requested, listed for printing, and optionally referenced.
                requestedShippingDocumentTypeList.Add(RequestedShippingDocumentType.PRO_FORMA_INVOICE);
                copiesToPrint.Add(RequestedShippingDocumentType.PRO_FORMA_INVOICE);
                
                // The same upload pattern applies: a reference is added only when the option is
                // present and its SecondValue is non-empty.
                var proformaInvoice = shipmentOptions.FindByName("Electronic Trade Document Upload - Pro forma Invoice");
                if (proformaInvoice != null && !String.IsNullOrEmpty(proformaInvoice.SecondValue))
                {
                    docReferences.Add(new UploadDocumentReferenceDetail
                    {
                        DocumentId = proformaInvoice.SecondValue,
                        DocumentProducer = UploadDocumentProducerType.CUSTOMER,
                        DocumentProducerSpecified = true,
                        DocumentType = UploadDocumentType.PRO_FORMA_INVOICE,
                        DocumentTypeSpecified = true,
                        DocumentIdProducer = UploadDocumentIdProducer.CUSTOMER,
                        DocumentIdProducerSpecified = true
                    });
                }
            }

            // if we actually added documents to our request.
            if (requestedShippingDocumentTypeList.Count > 0)
            {
                // Add other document request types before appending as we may have 
                // added in at this point.
                requestedShippingDocumentTypeList.AddRange(request.ShippingDocumentSpecification.ShippingDocumentTypes);
                // Append document request types to all document types to be requested.
                request.ShippingDocumentSpecification.ShippingDocumentTypes = requestedShippingDocumentTypeList.ToArray();

                // By this point, the newly added types sit ahead of those already on the
                // specification. Existing types [X] plus an added [COMMERCIAL_INVOICE] become
                // [COMMERCIAL_INVOICE, X]. AddRange needs ShippingDocumentTypes to be non-null.
                // The enum's ToString gives its member name, which is appended to specialServices
                // on each call. The EtdDetail assigned next replaces any earlier one. When none of
                // the three ETD options is present, nothing on the request changes.
                specialServices.Add(FedexOpenShip.ShipmentSpecialServiceType.ELECTRONIC_TRADE_DOCUMENTS.ToString());

                // Build new ETD Detail with document references and copies to print array.
                request.SpecialServicesRequested.EtdDetail = new EtdDetail
                {
                    DocumentReferences = docReferences.ToArray(),
                    RequestedDocumentCopies = copiesToPrint.ToArray()
                };

            }
        }
        /// <summary>
        /// Returns true if destination country given validates to North America.
        /// </summary>
        /// <param name="country">Country for validation specified.</param>
        /// <returns>True if includes North America, false if otherwise</returns>
        private bool ELD_IsNorthAmerica(string country)
        {
            // A null or empty country returns false without calling the lookup.
            if (!String.IsNullOrEmpty(country))
            {
                // The input may be in any form the country lookup resolves. Only the resolved
                // two-letter code is compared, ignoring case, against US, MX and CA.
                string result = RatingLookups.CountryLookup.ResolveCountry(country).IsoAlpha2;
                if (result.Equals("US", StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
                else if (result.Equals("MX", StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
                else if (result.Equals("CA", StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Convert ELD Incoterm constant value to incoterm code.
        /// </summary>
        /// <param name="optionValue">Constant code for Incoterm.</param>
        /// <returns>Explicit Incoterm code.</returns>
        private string ELD_GetIncotermCode(string optionValue)
        {
            // Each letter is upper-cased before comparison, so "p" and "P" both give "DDP". The
            // combined results such as "CFR_OR_CPT" are returned as plain strings, not enum
            // values.
            if (!String.IsNullOrEmpty(optionValue))
            {
                if (optionValue.ToUpper() == "F")
                {
                    return "CFR_OR_CPT";
                }
                else if (optionValue.ToUpper() == "I")
                {
                    return "CIF_OR_CIP";
                }
                else if (optionValue.ToUpper() == "P")
                {
                    return "DDP";
                }
                else if (optionValue.ToUpper() == "U")
                {
                    return "DDU";
                }
                else if (optionValue.ToUpper() == "W")
                {
                    return "EXW";
                }
                else if (optionValue.ToUpper() == "B")
                {
                    return "FOB_OR_FCA";
                }
            }
            // An empty string, not null, signals an unknown or missing letter. For example, "X"
            // and "" both land here.
            return String.Empty;
        }

        /// <summary>
        /// Converts WeltaZo constants for TaxesOrMiscellaneousChargeType to FedEx Proxy Entity
        /// </summary>
        /// <param name="typeValue">WeltaZo constant for TaxesOrMiscellaneousChargeType</param>
        /// <returns>Proxy entity of type TaxesOrMiscellaneousChargeType</returns>
        private TaxesOrMiscellaneousChargeType? ELD_GetTaxesOrMiscellaneousChargeType(string typeValue)
        {
            // The match is exact on two-digit text: "01" maps to royalties, but "1" does not. A
            // null string does not throw in a switch; it simply falls through to null.
            switch (typeValue)
            {
                case "01":
                    return TaxesOrMiscellaneousChargeType.ROYALTIES_AND_LICENSE_FEES;
                case "02":
                    return TaxesOrMiscellaneousChargeType.HANDLING_FEES;
                case "03":
                    return TaxesOrMiscellaneousChargeType.COMMISSIONS;
                case "04":
                    return TaxesOrMiscellaneousChargeType.DISCOUNTS;
                case "05":
                    return TaxesOrMiscellaneousChargeType.TAXES;
                case "06":
                    return TaxesOrMiscellaneousChargeType.OTHER;
            }
            // Null means no mapping exists. Callers receive a nullable value and must handle that
            // case.
            return null;
        }

        /// <summary>
        /// Converts WeltaZo constants to Fedex Proxy entities PaymentType
        /// </summary>
        /// <param name="paymentType">Single uppercase leter constant: S, R, T</param>
        /// <returns>Proxy entity of type PaymentType</returns>
        private PaymentType ELD_GetPaymentType(string paymentType)
        {
            // paymentType must not be null, since Equals is called on it. Only "T" and "R", in
            // either case, are recognised.
            if (paymentType.Equals("T", StringComparison.InvariantCultureIgnoreCase))
            {
                return PaymentType.THIRD_PARTY;
            }
            else if (paymentType.Equals("R", StringComparison.InvariantCultureIgnoreCase))
            {
                return PaymentType.RECIPIENT;
            }
            // Any other value, including "S", an empty string or an unknown letter, becomes
            // SENDER.
            return PaymentType.SENDER;
        }

        /// <summary>
        /// Converts WeltaZo constants for PhysicalPackagingType to FedEx Proxy Entity
        /// </summary>
        /// <param name="packaging">3 letter abbreviated packaging type</param>
        /// <returns>Fedex proxy entity type PhysicalPackagingType</returns>
        private PhysicalPackagingType ELD_GetPhysicalPackaging(string packaging)
        {
            // Each code is matched ignoring case, so "plt" and "PLT" give the same result. Note
            // that PAL maps to PAIL while PLT maps to PALLET, and BXT maps to BUCKET.
            if (!String.IsNullOrEmpty(packaging))
            {
                if (packaging.Equals("BAG", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.BAG;
                }
                else if (packaging.Equals("BBL", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.BARREL;
                }
                else if (packaging.Equals("BDL", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.BUNDLE;
                }
                else if (packaging.Equals("BOX", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.BOX;
                }
                else if (packaging.Equals("BSK", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.BASKET;
                }
                else if (packaging.Equals("BXT", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.BUCKET;
                }
                else if (packaging.Equals("CAS", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.CASE;
                }
                else if (packaging.Equals("CNT", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.CONTAINER;
                }
                else if (packaging.Equals("CRT", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.CRATE;
                }
                else if (packaging.Equals("CTN", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.CARTON;
                }
                else if (packaging.Equals("CYL", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.CYLINDER;
                }
                else if (packaging.Equals("DRM", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.DRUM;
                }
                else if (packaging.Equals("ENV", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.ENVELOPE;
                }
                else if (packaging.Equals("PAL", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.PAIL;
                }
                else if (packaging.Equals("PCS", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.PIECE;
                }
                else if (packaging.Equals("PLT", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.PALLET;
                }
                else if (packaging.Equals("REL", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.REEL;
                }
                else if (packaging.Equals("ROL", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.ROLL;
                }
                else if (packaging.Equals("SKD", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.SKID;
                }
                else if (packaging.Equals("TBE", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.TUBE;
                }
                else if (packaging.Equals("TNK", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.TANK;
                }
            }
            // A null or empty value, or any unrecognised abbreviation such as "XYZ", defaults to
            // BOX, the same result as an explicit "BOX".
            return PhysicalPackagingType.BOX;
        }
    }
}
