/*
 * Turns an incoming RPG ship request and a chosen site service into a ShipRequest for the
 * integration layer. CreateShipment drives the work. MakeShipRequest builds the billing, delivery
 * and signature options, and SelectShipmentInfo builds the addresses, references and packages.
 * Optional special services for delivery instructions, unboxed packages and insurance are then
 * attached to the shipment or to single packages. Those services come from a DataSet of available
 * services, cached per site and service code with an expiry twelve minutes ahead, and are built
 * into SpecialService objects row by row. SetExportInfo is a separate step that a caller runs on a
 * shipment that is already built, to add export data and commodity lines by merging request values
 * with cached site and carrier defaults.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using WeltaZo.Integration;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Plugins.Settings;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;
using RpgShipRequest = WeltaZo.Web.Extensions.RpgActionServices.Requests.Ship.RpgShipRequest;
using RpgPackage = WeltaZo.Web.Extensions.RpgActionServices.Requests.Ship.Package;

namespace WeltaZo.Web.Extensions.RpgActionServices
{
    /// <summary>
    /// Holds one request and one site service for its whole life, and nearly every method reads
    /// these two fields, so building a shipment for another request means making a new instance.
    /// </summary>
    internal class RpgShipmentCreator
    {
        /// <summary>
        /// The caller's request; addresses, references, package values, instruction text and export
        /// data are all copied from it into the output.
        /// </summary>
        private readonly RpgShipRequest inputShipRequest;

        /// <summary>
        /// Supplies the carrier abbreviation and service code for the requested service, and
        /// together with the site name forms the cache key for available special services; it is
        /// also attached to every SpecialService built here.
        /// </summary>
        private readonly SiteService siteService;

        internal RpgShipmentCreator(RpgShipRequest inputShipRequest, SiteService siteService)
        {
            this.inputShipRequest = inputShipRequest;
            this.siteService = siteService;
        }

        /// <summary>
        /// Order matters here: the Shipment, with its packages, must be assigned before any special
        /// service is attached, because the attach methods write into shipRequest.Shipment and its
        /// Packages array.
        /// </summary>
        internal ShipRequest CreateShipment()
        {
            ShipRequest shipRequest = MakeShipRequest();

            shipRequest.Shipment = SelectShipmentInfo();

            // Instruction services are only looked up when the request carries text; if the site
            // service offers none of the instruction services, nothing is added.
            if (!string.IsNullOrEmpty(inputShipRequest.SpecialInstructions))
            {
                SpecialService specialService = GetSpecialInstructionsSpecialService(siteService, inputShipRequest.SiteName);
                if (specialService != null)
                {
                    // The row's flag decides whether the instructions land on every package or
                    // once on the shipment.
                    AddSpecialServiceToShipRequest(shipRequest, specialService);
                }
            }

            // The availability check here is only a gate; SetPackageUnboxed repeats the lookup for
            // each package, and packages whose IsUnboxed indicator is false are left alone.
            if (inputShipRequest.Packages.Any((RpgPackage x) => WeltaZo.Integration.Helpers.GetIndicator(x.IsUnboxed)) && GetIsUnboxedSpecialService(siteService, inputShipRequest.SiteName) != null)
            {
                SetPackageUnboxed(inputShipRequest, shipRequest);
            }

            // Insurance is keyed on the summed declared value. Example with packages of 60 and 80:
            // the total is 140, so a shipment-level insurance service is added for 140, while a
            // package-level one adds nothing because neither package exceeds 100.
            decimal totalDeclaredValue = inputShipRequest.Packages.Sum((RpgPackage x) => x.DeclaredValue);
            if (totalDeclaredValue > 0m)
            {
                SpecialService insuranceSpecialService = GetInsuranceSpecialService(siteService, inputShipRequest.SiteName);
                if (insuranceSpecialService != null)
                {
                    // The row's ShipmentPackageFlag decides the level: a shipment service gets the
                    // total, a package service is set package by package.
                    if (insuranceSpecialService.SpecialServiceType == SpecialServiceType.Shipment)
                    {
                        SetShipmentInsurance(shipRequest, insuranceSpecialService, totalDeclaredValue);
                    }
                    else
                    {
                        // Package-level insurance ignores the total and checks each package
                        // against the same threshold of 100.
                        SetPackageInsurance(inputShipRequest, shipRequest);
                    }
                }
            }

            return shipRequest;
        }

        /// <summary>
        /// Builds the top-level request with labels and PDF output turned off, and with billing,
        /// residential, Saturday and signature options taken from the request.
        /// </summary>
        private ShipRequest MakeShipRequest()
        {
            // IsSaturdayDelivery comes from the in-hand date, not the ship date: an in-hand date
            // that falls on a Saturday sets it and an empty one clears it, while DateTime.Parse
            // throws FormatException on text it cannot read.
            ShipRequest shipRequest = new ShipRequest
            {
                ShipBehavior = new ShipShipmentBehavior
                {
                    IncludeLabels = false,
                    LabelsAsPdf = false,
                    ShipDateTime = new ShipShipmentBehaviorShipDateTime
                    {
                        Date = Helpers.ConvertStringToDateTime(inputShipRequest.ShipDate)
                    }
                },
                SimpleShippingOptions = new SimpleShippingOptions
                {
                    BillingAccountNumber = inputShipRequest.BillingAccountNumber,
                    BillingType = SelectBillingType(inputShipRequest.BillingType),
                    IsResidentialDelivery = WeltaZo.Integration.Helpers.GetIndicator(inputShipRequest.IsResidentialDelivery),
                    IsSaturdayDelivery = (string.IsNullOrEmpty(inputShipRequest.InHandDate) ? false : (DateTime.Parse(inputShipRequest.InHandDate).DayOfWeek == DayOfWeek.Saturday)),
                    SignatureOption = SeletSignatureOption(inputShipRequest.SignatureOption)
                }
            };

            // Billing address detail and billing country are only set when a BillTo block is
            // present; otherwise both stay unset.
            if (inputShipRequest.BillTo != null)
            {
                shipRequest.SimpleShippingOptions.BillingAddressDetail = new BillingAddressDetail
                {
                    AddressLine1 = inputShipRequest.BillTo?.AddressLine1,
                    AddressLine2 = inputShipRequest.BillTo?.AddressLine2,
                    City = inputShipRequest.BillTo?.City,
                    CompanyName = inputShipRequest.BillTo?.CompanyName,
                    PostalCode = inputShipRequest.BillTo?.PostalCode,
                    State = inputShipRequest.BillTo?.State
                };
                shipRequest.SimpleShippingOptions.BillingCountry = inputShipRequest.BillTo?.CountryCode;
            }

            return shipRequest;
        }

        /// <summary>
        /// Builds the shipment body. ShipTo is dereferenced directly, so it must be present, while
        /// every ShipFrom field uses null propagation and comes out null when ShipFrom is missing.
        /// </summary>
        private Shipment SelectShipmentInfo()
        {
            // The ShipTo country code is turned into a name by CountryHelper and its postal code
            // is formatted for that country, whereas ShipFrom keeps the raw code as its country
            // name and always has its postal code formatted as US. A blank workstation name falls
            // back to ServiceClient.
            Shipment shipment = new Shipment
            {
                InhandDate = ((!string.IsNullOrEmpty(inputShipRequest.InHandDate)) ? new ShipmentInhandDate
                {
                    Date = DateTime.Parse(inputShipRequest.InHandDate)
                } : null),
                ShipmentIdentifier = new ShipmentIdentifier
                {
                    SiteName = inputShipRequest.SiteName,
                    OrderNumber = inputShipRequest.OrderNumber,
                    ShipmentNumber = inputShipRequest.ShipmentNumber
                },
                RequestedService = new RequestedService
                {
                    Item = new SiteService
                    {
                        CarrierAbbreviation = siteService.CarrierAbbreviation,
                        SiteServiceCode = siteService.SiteServiceCode
                    }
                },
                ShipToAddress = new Address
                {
                    AddressLine1 = inputShipRequest.ShipTo.AddressLine1,
                    AddressLine2 = inputShipRequest.ShipTo.AddressLine2,
                    AddressLine3 = inputShipRequest.ShipTo.AddressLine3,
                    AddressType = AddressType.Customer,
                    City = inputShipRequest.ShipTo.City,
                    CompanyName = inputShipRequest.ShipTo.CompanyName,
                    ContactName = inputShipRequest.ShipTo.ContactName,
                    CountryName = CountryHelper.GetCountryName(inputShipRequest.ShipTo.CountryCode, false),
                    EmailAddress = inputShipRequest.ShipTo.EmailAddress,
                    PhoneNumber = inputShipRequest.ShipTo.PhoneNumber,
                    PostalCode = Helpers.FormatZip(inputShipRequest.ShipTo.CountryCode, inputShipRequest.ShipTo.PostalCode),
                    State = inputShipRequest.ShipTo.State,
                    ReferenceNumber = inputShipRequest.ShipToReference
                },
                ShipFromAddress = new Address
                {
                    AddressLine1 = inputShipRequest.ShipFrom?.AddressLine1,
                    AddressLine2 = inputShipRequest.ShipFrom?.AddressLine2,
                    AddressLine3 = inputShipRequest.ShipFrom?.AddressLine3,
                    AddressType = AddressType.ShipFrom,
                    City = inputShipRequest.ShipFrom?.City,
                    CompanyName = inputShipRequest.ShipFrom?.CompanyName,
                    ContactName = inputShipRequest.ShipFrom?.ContactName,
                    CountryName = inputShipRequest.ShipFrom?.CountryCode,
                    CustomerName = "",
                    EmailAddress = inputShipRequest.ShipFrom?.EmailAddress,
                    FaxNumber = null,
                    PhoneNumber = inputShipRequest.ShipFrom?.PhoneNumber,
                    PostalCode = Helpers.FormatZip("US", inputShipRequest.ShipFrom?.PostalCode),
                    ReferenceNumber = "",
                    State = inputShipRequest.ShipFrom?.State
                },
                ShipmentHandlingCharge = inputShipRequest.ShipmentHandlingCharge,
                ShippedAtWorkstation = (string.IsNullOrEmpty(inputShipRequest.WorkstationName) ? "ServiceClient" : inputShipRequest.WorkstationName),
                Reference = new ShipmentReference
                {
                    ReferenceS1 = inputShipRequest.ReferenceS1,
                    ReferenceS2 = inputShipRequest.ReferenceS2,
                    ReferenceS3 = inputShipRequest.ReferenceS3,
                    ReferenceS4 = inputShipRequest.ReferenceS4,
                    ShippedByUserName = SelectShippedBy()
                }
            };

            // Packages are emitted in PackageNumber order, each tagged with the same site, order
            // and shipment numbers as the shipment identifier, and later steps find them again by
            // PackageNumber.
            List<Package> packages = new List<Package>();
            foreach (RpgPackage package in inputShipRequest.Packages.OrderBy((RpgPackage x) => x.PackageNumber))
            {
                Package item = new Package
                {
                    PackageIdentifier = new PackageIdentifier
                    {
                        SiteName = inputShipRequest.SiteName,
                        OrderNumber = inputShipRequest.OrderNumber,
                        ShipmentNumber = inputShipRequest.ShipmentNumber,
                        PackageNumber = package.PackageNumber
                    },
                    ActualWeight = package.ActualWeight,
                    Length = package.DimLength,
                    Width = package.DimWidth,
                    Height = package.DimHeight,
                    Reference = new PackageReference
                    {
                        ReferenceP1 = package.ReferenceP1,
                        ReferenceP2 = package.ReferenceP2
                    }
                };
                packages.Add(item);
            }

            shipment.Packages = packages.ToArray();
            // The label count always equals the number of packages built, which is zero if the
            // request had none.
            shipment.PackageCountForLabels = shipment.Packages.Length;
            return shipment;
        }

        /// <summary>
        /// Returns the RpgActionShippedBy app setting, which is null when that key is missing from
        /// configuration.
        /// </summary>
        internal string SelectShippedBy()
        {
            return ConfigurationManager.AppSettings["RpgActionShippedBy"];
        }

        /// <summary>
        /// Adds export data to a shipment already built by SelectShipmentInfo. It casts
        /// RequestedService.Item to SiteService and writes the commodities into Packages[0], so
        /// that array must hold at least one package. MakeShipmentExport reads the instance field,
        /// not this parameter.
        /// </summary>
        internal void SetExportInfo(Shipment shipment, RpgShipRequest inputShipRequest)
        {
            string carrierAbbreviation = ((SiteService)shipment.RequestedService.Item).CarrierAbbreviation;
            // Export defaults are cached per site and carrier, with LoadShipmentExportDefaults
            // passed in as the loader for that key.
            Dictionary<string, string> defaults = CacheManager.Get(new ShipmentExportDefaultsSiteCarrierCacheKey(inputShipRequest.SiteName, carrierAbbreviation), LoadShipmentExportDefaults);
            shipment.ShipmentExport = MakeShipmentExport(defaults);
            // The single AESExemptionOrNumber field is read either as an exemption legend or as a
            // transaction number. Example: NO EEI 30.37(a) counts as an exemption, so the status
            // becomes Exempt and FormatAesExemption normalises the legend.
            if (IsAesExemption(inputShipRequest.ExportInfo.AESExemptionOrNumber))
            {
                shipment.ShipmentExport.AESFilingStatus = AESFilingStatus.Exempt;
                shipment.ShipmentExport.AESExemptionLegend = FormatAesExemption(inputShipRequest.ExportInfo.AESExemptionOrNumber);
                shipment.ShipmentExport.FTSRExcemptionNumber = inputShipRequest.ExportInfo.AESExemptionOrNumber;
            }
            else
            {
                // For a transaction number, a filing status from the defaults is kept when one is
                // set, and Direct is used only when the defaults gave none.
                if (!shipment.ShipmentExport.AESFilingStatus.HasValue)
                {
                    shipment.ShipmentExport.AESFilingStatus = AESFilingStatus.Direct;
                }
                shipment.ShipmentExport.AESTransNumber = inputShipRequest.ExportInfo.AESExemptionOrNumber;
                // In both branches the raw input also overwrites the FTSR number that
                // MakeShipmentExport took from the defaults.
                shipment.ShipmentExport.FTSRExcemptionNumber = inputShipRequest.ExportInfo.AESExemptionOrNumber;
            }
            // Each export item becomes one commodity line with invoice line number 1 and unit EA.
            // Null and empty values get different substitutes: a null part number becomes Part 1,
            // a null country of origin stays null, and an empty description stays empty.
            List<PackageCommodity> list = new List<PackageCommodity>();
            foreach (WeltaZo.Web.Extensions.RpgActionServices.Requests.Ship.Item item in inputShipRequest.ExportInfo.Items)
            {
                PackageCommodity item2 = new PackageCommodity
                {
                    PartNumber = FormatExportElement(item.PartNumber, "Part 1", "Part 1", 35),
                    InvoiceLineNumber = 1,
                    CommodityDesc = FormatExportElement(item.Description, string.Empty, string.Empty, 32),
                    CommodityQuantity = item.Quantity,
                    CommodityValue = item.Value,
                    CommodityUOM = "EA",
                    CommodityWeight = item.Weight,
                    CountryOfManufacture = FormatExportElement(item.CountryOfOrigin, null, string.Empty, 100),
                    HarmonizedCode = FormatExportElement(item.HSTariffCode, string.Empty, string.Empty, 12)
                };
                list.Add(item2);
            }
            // All commodity lines go on the first package only, replacing any list it had; the
            // other packages get none.
            shipment.Packages[0].PackageCommodityList = list.ToArray();
        }

        /// <summary>
        /// Normalises an exemption legend by upper-casing it, removing spaces and prefixing NOEEI
        /// when it then starts with 30. Example: 30.37 (f) becomes 30.37(F) and then NOEEI30.37(F),
        /// while NO EEI 30.37(a) becomes NOEEI30.37(A) and gets no prefix. Null or empty input
        /// returns the fixed NOEEI30.37(a) legend.
        /// </summary>
        private string FormatAesExemption(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return "NOEEI30.37(a)";
            }
            string text = value.ToUpper().Replace(" ", "");
            if (text.StartsWith("30"))
            {
                return "NOEEI" + text;
            }
            return text;
        }

        /// <summary>
        /// Treats the value as an exemption when it starts with NOEEI or NO EEI, or contains 30.3
        /// or 30.4 anywhere. The checks are case-sensitive, so noeei with no section number does
        /// not match, and null or blank input is never an exemption.
        /// </summary>
        private bool IsAesExemption(string input)
        {
            if (!string.IsNullOrWhiteSpace(input))
            {
                if (input.StartsWith("NOEEI"))
                {
                    return true;
                }
                if (input.StartsWith("NO EEI"))
                {
                    return true;
                }
                if (input.Contains("30.3") || input.Contains("30.4"))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Fills the export block almost entirely from the cached defaults. Only the reason for
        /// export, ultimate destination, commodity origin country, description of goods,
        /// destination control statement and exemption legend let a non-empty request value win,
        /// through GetExportValueInputOrDefault.
        /// </summary>
        private ShipmentExport MakeShipmentExport(Dictionary<string, string> defaultValues)
        {
            ShipmentExport shipmentExport = new ShipmentExport();
            shipmentExport.ExporterIdentificationNumber = new IdentificationNumber
            {
                Number = Helpers.GetValue(defaultValues, "ExporterEIN"),
                Type = CarrierCodeConverter.GetIdentificationNumberType(Helpers.GetValue(defaultValues, "ExporterIDType"))
            };
            shipmentExport.SenderIdentificationNumber = new IdentificationNumber
            {
                Number = Helpers.GetValue(defaultValues, "SenderEIN"),
                Type = CarrierCodeConverter.GetIdentificationNumberType(Helpers.GetValue(defaultValues, "SenderIDType"))
            };
            // Unlike the exporter and sender numbers, the recipient number's type is fixed to EIN
            // rather than read from the defaults.
            shipmentExport.RecipientIdentificationNumber = new IdentificationNumber
            {
                Number = Helpers.GetValue(defaultValues, "RecipientEIN"),
                Type = IdentificationNumberType.EIN
            };
            shipmentExport.IsPartiesRelated = WeltaZo.Integration.Helpers.GetIndicator(Helpers.GetValue(defaultValues, "PartiesRelated"));
            shipmentExport.ReasonForExport = GetExportValueInputOrDefault(defaultValues, "ReasonForExport", inputShipRequest.ExportInfo.ContentType);
            shipmentExport.TermsOfShipment = Helpers.GetOptionalEnumValue<TermsOfShipment>(Helpers.GetValue(defaultValues, "TermsOfShipment"));
            shipmentExport.UltimateDestinationCountryName = GetExportValueInputOrDefault(defaultValues, "CountryOfUltimateDestination", inputShipRequest.ShipTo.CountryCode);
            shipmentExport.CurrencyType = Helpers.FormatCurrencyType(Helpers.GetValue(defaultValues, "CurrencyType"));
            shipmentExport.CurrencyRate = Helpers.GetValue(defaultValues, "CurrencyRate");
            // Items[0] is read here, so ExportInfo.Items must hold at least one entry, and only
            // the first item's country of origin is used for the whole shipment.
            shipmentExport.CommodityOrigin = new ShipmentExportCommodityOrigin
            {
                CountryName = GetExportValueInputOrDefault(defaultValues, "CommodityOriginCountry", inputShipRequest.ExportInfo.Items[0].CountryOfOrigin),
                Code = Helpers.GetValue(defaultValues, "COCode"),
                Type = Helpers.GetOptionalEnumValue<CommodityOriginType>(Helpers.GetValue(defaultValues, "COType"))
            };
            shipmentExport.DescriptionOfGoods = GetExportValueInputOrDefault(defaultValues, "DescriptionOfGoods", inputShipRequest.ExportInfo.DescriptionOfGoods);
            shipmentExport.FTSRExcemptionNumber = Helpers.GetValue(defaultValues, "FTSRExcemptionNumber");
            shipmentExport.XTNSuffixNumber = Helpers.GetValue(defaultValues, "XTNSuffixNumber");
            shipmentExport.IsDocumentsOnly = WeltaZo.Integration.Helpers.GetIndicator(Helpers.GetValue(defaultValues, "DocumentsOnlyFlag"));
            shipmentExport.DocumentType = Helpers.GetDocumentTypeValue(Helpers.GetValue(defaultValues, "DocumentType"));
            shipmentExport.IsNAFTA = WeltaZo.Integration.Helpers.GetIndicator(Helpers.GetValue(defaultValues, "NAFTAFlag"));
            shipmentExport.CommercialInvoiceFlag = WeltaZo.Integration.Helpers.GetIndicator(Helpers.GetValue(defaultValues, "CIFlag"));
            shipmentExport.CommercialInvoice = new ShipmentExportCommercialInvoice
            {
                FreightCharge = StringsAndNumbers.GetOptionalDecimal(Helpers.GetValue(defaultValues, "CIFreightCharge")),
                FreightChargeType = Helpers.GetOptionalEnumValue<FreightChargeType>(Helpers.GetValue(defaultValues, "CIFreightChargeType")),
                InsuranceCharge = StringsAndNumbers.GetOptionalDecimal(Helpers.GetValue(defaultValues, "CIInsuranceCharge")),
                InsuranceChargeType = Helpers.GetOptionalEnumValue<FreightChargeType>(Helpers.GetValue(defaultValues, "CIInsuranceChargeType")),
                MiscCharge = Helpers.GetValue(defaultValues, "CIMiscCharge"),
                OtherCharge = StringsAndNumbers.GetOptionalDecimal(Helpers.GetValue(defaultValues, "CIOtherCharge")),
                DiscountRebate = StringsAndNumbers.GetOptionalDecimal(Helpers.GetValue(defaultValues, "CIDiscountRebate")),
                InvoiceNumber = Helpers.GetValue(defaultValues, "CINumber"),
                InvoiceType = Helpers.GetOptionalEnumValue<CommercialInvoiceType>(Helpers.GetValue(defaultValues, "CIType")),
                DeclarationStatement = Helpers.GetValue(defaultValues, "CIDeclarationStatement"),
                DestControlStatement = GetExportValueInputOrDefault(defaultValues, "CIDestControlStatement", inputShipRequest.ExportInfo.DestinationControlStatement),
                AdditionalComments = Helpers.GetValue(defaultValues, "CIAdditionalComments")
            };
            // These AES values are only starting points; SetExportInfo overwrites the status,
            // legend or transaction number afterwards from the request.
            shipmentExport.AESFilingStatus = Helpers.GetOptionalEnumValue<AESFilingStatus>(Helpers.GetValue(defaultValues, "AESFilingStatus"));
            shipmentExport.AESTransNumber = Helpers.GetValue(defaultValues, "AESTransNumber");
            shipmentExport.AESExemptionLegend = GetExportValueInputOrDefault(defaultValues, "AESExemptionLegend", inputShipRequest.ExportInfo.AESExemptionOrNumber);
            shipmentExport.IsRoutedTransaction = WeltaZo.Integration.Helpers.GetIndicator(Helpers.GetValue(defaultValues, "RoutedTransIndicator"));
            // PMT is passed to GetEnumValue as the default export information code.
            shipmentExport.ExportInformationCode = Helpers.GetEnumValue(Helpers.GetValue(defaultValues, "ExportInformationCode"), ExportInformationCode.PMT);
            shipmentExport.IsPowerOfAttorney = WeltaZo.Integration.Helpers.GetIndicator(Helpers.GetValue(defaultValues, "PowerOfAttorney"));
            shipmentExport.PackagingType = Helpers.GetValue(defaultValues, "PackagingType");
            shipmentExport.USStateofOriginCode = Helpers.GetValue(defaultValues, "USStateofOriginCode");
            shipmentExport.UltimateConsigneeType = Helpers.GetValue(defaultValues, "UltimateConsigneeType");
            shipmentExport.AcSmtPowerOfAttorneyCategoryCd = Helpers.GetValue(defaultValues, "AcSmtPowerOfAttorneyCategoryCd");
            shipmentExport.ForeignDomesticOriginInd = Helpers.GetFirstValueOrEmpty(Helpers.GetValue(defaultValues, "ForeignDomesticOriginInd"), "D");
            shipmentExport.LicenseType = Helpers.GetValue(defaultValues, "LicenseType");
            shipmentExport.LicenseLineValue = StringsAndNumbers.GetOptionalDecimal(Helpers.GetValue(defaultValues, "LicenseLineValue"));
            shipmentExport.DDTCEligiblePartyCertificationInd = Helpers.GetValue(defaultValues, "DDTCEligiblePartyCertificationInd");
            shipmentExport.DDTCQuantity = StringsAndNumbers.GetNumberOrZero(Helpers.GetValue(defaultValues, "DDTCQuantity"));
            shipmentExport.DDTCRegistrationNum = Helpers.GetValue(defaultValues, "DDTCRRegistrationNum");
            shipmentExport.DDTCSignificantMilitaryEquipmentSMEInd = Helpers.GetValue(defaultValues, "DDTCSignificantMilitaryEquipmentSMEInd");
            shipmentExport.DDTCUnitofMeasureCode = Helpers.GetValue(defaultValues, "DDTCUnitofMeasureCode");
            shipmentExport.DDTCUSMLCategoryCode = Helpers.GetValue(defaultValues, "DDTCUSMLCategoryCode");
            return shipmentExport;
        }

        /// <summary>
        /// Cache loader for export defaults; a key of any other type yields an empty dictionary, so
        /// GetExportValueInputOrDefault then falls back to the request value or an empty string.
        /// </summary>
        private Dictionary<string, string> LoadShipmentExportDefaults(CacheKey key)
        {
            if (!(key is ShipmentExportDefaultsSiteCarrierCacheKey shipmentExportDefaultsSiteCarrierCacheKey))
            {
                return new Dictionary<string, string>();
            }
            return International.GetDefaults(ObjectType.ServiceClient, shipmentExportDefaultsSiteCarrierCacheKey.SiteName, shipmentExportDefaultsSiteCarrierCacheKey.CarrierAbbreviation);
        }

        /// <summary>
        /// The request value wins when it is non-empty, then the default stored under lookupKey,
        /// then an empty string. Example: an empty DescriptionOfGoods with a default of Parts
        /// returns Parts, and with no default it returns an empty string.
        /// </summary>
        private string GetExportValueInputOrDefault(Dictionary<string, string> defaultValues, string lookupKey, string inputValue)
        {
            if (!string.IsNullOrEmpty(inputValue))
            {
                return inputValue;
            }
            if (defaultValues.TryGetValue(lookupKey, out var value))
            {
                return value;
            }
            return string.Empty;
        }

        /// <summary>
        /// Picks a substitute by the kind of missing value: null returns nullValue, an empty string
        /// returns emptyValue, and anything else is passed to Helpers.StringOfText with maxLength.
        /// </summary>
        private string FormatExportElement(string value, string nullValue, string emptyValue, int maxLength)
        {
            if (value == null)
            {
                return nullValue;
            }
            if (value.Length == 0)
            {
                return emptyValue;
            }
            return Helpers.StringOfText(value, maxLength);
        }

        private SignatureOption SeletSignatureOption(string sig)
        {
            if (!string.IsNullOrWhiteSpace(sig))
            {
                if (sig.StartsWith("A", StringComparison.OrdinalIgnoreCase))
                {
                    return SignatureOption.AdultSignature;
                }
                if (sig.StartsWith("D", StringComparison.OrdinalIgnoreCase))
                {
                    return SignatureOption.DirectSignature;
                }
                if (sig.StartsWith("I", StringComparison.OrdinalIgnoreCase))
                {
                    return SignatureOption.IndirectSignature;
                }
            }
            return SignatureOption.NoSignature;
        }

        /// <summary>
        /// Maps a billing code by its first letter, ignoring case: T gives ThirdParty, R gives
        /// Recipient and C gives CreditCard. Every other value, including null or blank, bills the
        /// sender.
        /// </summary>
        private SimpleShippingOptionBillingType SelectBillingType(string code)
        {
            if (!string.IsNullOrWhiteSpace(code))
            {
                if (code.StartsWith("T", StringComparison.OrdinalIgnoreCase))
                {
                    return SimpleShippingOptionBillingType.ThirdParty;
                }
                if (code.StartsWith("R", StringComparison.OrdinalIgnoreCase))
                {
                    return SimpleShippingOptionBillingType.Recipient;
                }
                if (code.StartsWith("C", StringComparison.OrdinalIgnoreCase))
                {
                    return SimpleShippingOptionBillingType.CreditCard;
                }
                return SimpleShippingOptionBillingType.Sender;
            }
            return SimpleShippingOptionBillingType.Sender;
        }

        /// <summary>
        /// Returns true only when the state and ZIP parse and fall in the US_PR_VC or FPO_APO
        /// category; a failed parse returns false.
        /// </summary>
        internal bool DestinationApoFpoPTFAS(string shipToState, string shipToZip)
        {
            if (StandardPostalServiceStateZipCodeInfo.TryParse(shipToState, shipToZip, out var info) && (info.StateCategory == StandardPostalServiceStateZipCodeInfo.Category.US_PR_VC || info.StateCategory == StandardPostalServiceStateZipCodeInfo.Category.FPO_APO))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Chooses one instruction service by a fixed preference: Delivery Instructions, then
        /// Shipping Instructions, then Special Instructions. The DataSet shares its cache key with
        /// the unboxed and insurance lookups, so all three reuse one load per site and service
        /// code.
        /// </summary>
        private SpecialService GetSpecialInstructionsSpecialService(SiteService siteService, string siteName)
        {
            SpecialService specialService = null;
            DataSet dataSet = CacheManager.Get(new AvailableSpecialServiceLookupCacheKey(siteName, siteService.SiteServiceCode), LoadSpecialServicesAvailable, DateTime.Now.AddMinutes(12.0));
            if (!AppHelper.HasRows(dataSet))
            {
                return null;
            }
            DataRow firstMatchFromResults = GetFirstMatchFromResults(dataSet.Tables[0], "Delivery Instructions");
            if (firstMatchFromResults != null)
            {
                specialService = ConvertToShippingSpecialService(firstMatchFromResults);
            }
            else
            {
                DataRow firstMatchFromResults2 = GetFirstMatchFromResults(dataSet.Tables[0], "Shipping Instructions");
                if (firstMatchFromResults2 != null)
                {
                    specialService = ConvertToShippingSpecialService(firstMatchFromResults2);
                }
                else
                {
                    DataRow firstMatchFromResults3 = GetFirstMatchFromResults(dataSet.Tables[0], "Special Instructions");
                    if (firstMatchFromResults3 != null)
                    {
                        specialService = ConvertToShippingSpecialService(firstMatchFromResults3);
                    }
                }
            }
            // The request's instruction text goes into the parameter whose description is
            // Description. The break only leaves the inner loop, so each option gets at most one
            // such value.
            if (specialService != null)
            {
                SpecialServiceOption[] specialServiceOptions = specialService.SpecialServiceOptions;
                foreach (SpecialServiceOption specialServiceOption in specialServiceOptions)
                {
                    SpecialServiceParameter[] specialServiceParameters = specialServiceOption.SpecialServiceParameters;
                    foreach (SpecialServiceParameter specialServiceParameter in specialServiceParameters)
                    {
                        if (specialServiceParameter.Description == "Description")
                        {
                            specialServiceParameter.Value = inputShipRequest.SpecialInstructions;
                            break;
                        }
                    }
                }
            }
            return specialService;
        }

        /// <summary>
        /// For carrier FDX a Nonstandard Container row is preferred. Every carrier then tries
        /// Unboxed Parcel and Additional Handling in that order, and null means none of them is
        /// offered.
        /// </summary>
        private SpecialService GetIsUnboxedSpecialService(SiteService siteService, string siteName)
        {
            DataSet dataSet = CacheManager.Get(new AvailableSpecialServiceLookupCacheKey(siteName, siteService.SiteServiceCode), LoadSpecialServicesAvailable, DateTime.Now.AddMinutes(12.0));
            if (!AppHelper.HasRows(dataSet))
            {
                return null;
            }
            if (siteService.CarrierAbbreviation == "FDX")
            {
                DataRow firstMatchFromResults = GetFirstMatchFromResults(dataSet.Tables[0], "Nonstandard Container");
                if (firstMatchFromResults != null)
                {
                    return ConvertToShippingSpecialService(firstMatchFromResults);
                }
            }
            DataRow firstMatchFromResults2 = GetFirstMatchFromResults(dataSet.Tables[0], "Unboxed Parcel");
            if (firstMatchFromResults2 != null)
            {
                return ConvertToShippingSpecialService(firstMatchFromResults2);
            }
            DataRow firstMatchFromResults3 = GetFirstMatchFromResults(dataSet.Tables[0], "Additional Handling");
            if (firstMatchFromResults3 != null)
            {
                return ConvertToShippingSpecialService(firstMatchFromResults3);
            }
            return null;
        }

        /// <summary>
        /// The preference order is Insurance, then Declared Value, then Asset Protection. Each call
        /// builds a fresh SpecialService, which lets SetPackageInsurance set a different amount for
        /// each package without one value overwriting another.
        /// </summary>
        private SpecialService GetInsuranceSpecialService(SiteService siteService, string siteName)
        {
            DataSet dataSet = CacheManager.Get(new AvailableSpecialServiceLookupCacheKey(siteName, siteService.SiteServiceCode), LoadSpecialServicesAvailable, DateTime.Now.AddMinutes(12.0));
            if (!AppHelper.HasRows(dataSet))
            {
                return null;
            }
            DataRow firstMatchFromResults = GetFirstMatchFromResults(dataSet.Tables[0], "Insurance");
            if (firstMatchFromResults != null)
            {
                return ConvertToShippingSpecialService(firstMatchFromResults);
            }
            DataRow firstMatchFromResults2 = GetFirstMatchFromResults(dataSet.Tables[0], "Declared Value");
            if (firstMatchFromResults2 != null)
            {
                return ConvertToShippingSpecialService(firstMatchFromResults2);
            }
            DataRow firstMatchFromResults3 = GetFirstMatchFromResults(dataSet.Tables[0], "Asset Protection");
            if (firstMatchFromResults3 != null)
            {
                return ConvertToShippingSpecialService(firstMatchFromResults3);
            }
            return null;
        }

        /// <summary>
        /// Cache loader for available special services; a key of any other type yields an empty
        /// DataSet, which callers check with AppHelper.HasRows before reading Tables[0].
        /// </summary>
        private DataSet LoadSpecialServicesAvailable(CacheKey key)
        {
            if (key is AvailableSpecialServiceLookupCacheKey availableSpecialServiceLookupCacheKey)
            {
                return new DataServices().ListSpecialServicesAvailable(availableSpecialServiceLookupCacheKey.SiteName, availableSpecialServiceLookupCacheKey.SiteServiceCode);
            }
            return new DataSet();
        }

        /// <summary>
        /// Returns the first row whose SpecialServiceName equals the given name, using a
        /// DataTable.Select filter expression, or null when the table is null or empty or has no
        /// match.
        /// </summary>
        private DataRow GetFirstMatchFromResults(DataTable results, string specialServiceName)
        {
            if (results == null || results.Rows.Count == 0)
            {
                return null;
            }
            DataRow[] array = results.Select($"SpecialServiceName='{specialServiceName}'");
            if (array == null || array.Length == 0)
            {
                return null;
            }
            return array[0];
        }

        /// <summary>
        /// Builds an active SpecialService from one row. A ShipmentPackageFlag of P makes it
        /// package-level, and any other value, including empty, makes it shipment-level.
        /// </summary>
        private SpecialService ConvertToShippingSpecialService(DataRow row)
        {
            SpecialService specialService = new SpecialService
            {
                IsActive = true,
                SpecialServiceName = row["SpecialServiceName"].ToString(),
                SpecialServiceType = ((row["ShipmentPackageFlag"].ToString() == "P") ? SpecialServiceType.Package : SpecialServiceType.Shipment),
                SiteName = inputShipRequest.SiteName,
                SiteService = siteService,
                ReferenceAddressRule = "",
                ReferenceAddressDescription = ""
            };
            // Up to four parameters are created, Amount and Value1 to Value3, each only when its
            // description column is non-empty; a rule of R in either case marks it required. The
            // description text is what later code matches on, such as Amount for insurance or
            // Description for instructions.
            List<SpecialServiceParameter> list = new List<SpecialServiceParameter>();
            if (!string.IsNullOrEmpty(row["SSAmountDesc"].ToString()))
            {
                list.Add(new SpecialServiceParameter
                {
                    Name = "Amount",
                    Description = row["SSAmountDesc"].ToString(),
                    IsRequired = string.Compare(row["SSAmountRule"].ToString(), "R", ignoreCase: true) == 0
                });
            }
            if (!string.IsNullOrEmpty(row["SSValue1Desc"].ToString()))
            {
                list.Add(new SpecialServiceParameter
                {
                    Name = "Value1",
                    Description = row["SSValue1Desc"].ToString(),
                    IsRequired = string.Compare(row["SSValue1Rule"].ToString(), "R", ignoreCase: true) == 0
                });
            }
            if (!string.IsNullOrEmpty(row["SSValue2Desc"].ToString()))
            {
                list.Add(new SpecialServiceParameter
                {
                    Name = "Value2",
                    Description = row["SSValue2Desc"].ToString(),
                    IsRequired = string.Compare(row["SSValue2Rule"].ToString(), "R", ignoreCase: true) == 0
                });
            }
            if (!string.IsNullOrEmpty(row["SSValue3Desc"].ToString()))
            {
                list.Add(new SpecialServiceParameter
                {
                    Name = "Value3",
                    Description = row["SSValue3Desc"].ToString(),
                    IsRequired = string.Compare(row["SSValue3Rule"].ToString(), "R", ignoreCase: true) == 0
                });
            }
            // Every service gets exactly one option, and that option's parameter array is null
            // rather than empty when the row defined no parameters.
            specialService.SpecialServiceOptions = new SpecialServiceOption[1]
            {
                new SpecialServiceOption
                {
                    Name = "",
                    SpecialServiceParameters = ((list.Count == 0) ? null : list.ToArray()),
                    Value = ""
                }
            };
            return specialService;
        }

        /// <summary>
        /// Shipment-level insurance is added only when the total exceeds 100, so a total of exactly
        /// 100 or less leaves the shipment uninsured. The amount is written with decimal.ToString
        /// and so follows the current culture's number format.
        /// </summary>
        private void SetShipmentInsurance(ShipRequest shipRequest, SpecialService specialService, decimal totalDeclaredValue)
        {
            if (!(totalDeclaredValue <= 100m))
            {
                SpecialServiceOption[] specialServiceOptions = specialService.SpecialServiceOptions;
                foreach (SpecialServiceOption specialServiceOption in specialServiceOptions)
                {
                    SpecialServiceParameter[] specialServiceParameters = specialServiceOption.SpecialServiceParameters;
                    foreach (SpecialServiceParameter specialServiceParameter in specialServiceParameters)
                    {
                        if (specialServiceParameter.Description == "Amount")
                        {
                            specialServiceParameter.Value = totalDeclaredValue.ToString();
                            break;
                        }
                    }
                }
                // Appends rather than replaces, so a shipment-level instruction service added
                // earlier stays on the shipment.
                List<SpecialService> list = new List<SpecialService>();
                if (shipRequest.Shipment.SpecialServices != null)
                {
                    list.AddRange(shipRequest.Shipment.SpecialServices);
                }
                list.Add(specialService);
                shipRequest.Shipment.SpecialServices = list.ToArray();
            }
        }

        /// <summary>
        /// Walks the request packages in input order and insures each one whose declared value
        /// exceeds 100, using that package's own value as the amount.
        /// </summary>
        private void SetPackageInsurance(RpgShipRequest inputRequest, ShipRequest shipRequest)
        {
            foreach (RpgPackage package in inputRequest.Packages)
            {
                if (package.DeclaredValue <= 100m)
                {
                    continue;
                }
                // The lookup runs again for each qualifying package, so every package receives its
                // own SpecialService object with its own Amount.
                SpecialService insuranceSpecialService = GetInsuranceSpecialService(siteService, inputShipRequest.SiteName);
                if (insuranceSpecialService == null)
                {
                    continue;
                }
                SpecialServiceOption[] specialServiceOptions = insuranceSpecialService.SpecialServiceOptions;
                foreach (SpecialServiceOption specialServiceOption in specialServiceOptions)
                {
                    SpecialServiceParameter[] specialServiceParameters = specialServiceOption.SpecialServiceParameters;
                    foreach (SpecialServiceParameter specialServiceParameter in specialServiceParameters)
                    {
                        if (specialServiceParameter.Description == "Amount")
                        {
                            specialServiceParameter.Value = package.DeclaredValue.ToString();
                            break;
                        }
                    }
                }
                // The target package is found by PackageNumber. With duplicate numbers only the
                // first built package matches, and a package with no match is skipped.
                Package package2 = shipRequest.Shipment.Packages.FirstOrDefault((Package x) => x.PackageIdentifier.PackageNumber == package.PackageNumber);
                if (package2 != null)
                {
                    List<SpecialService> list = new List<SpecialService>();
                    if (package2.SpecialServices != null)
                    {
                        list.AddRange(package2.SpecialServices);
                    }
                    list.Add(insuranceSpecialService);
                    package2.SpecialServices = list.ToArray();
                }
            }
        }

        /// <summary>
        /// Attaches an unboxed service to each package whose IsUnboxed indicator is set, matching
        /// built packages by PackageNumber as SetPackageInsurance does.
        /// </summary>
        private void SetPackageUnboxed(RpgShipRequest inputRequest, ShipRequest shipRequest)
        {
            foreach (RpgPackage package in inputRequest.Packages)
            {
                if (!WeltaZo.Integration.Helpers.GetIndicator(package.IsUnboxed))
                {
                    continue;
                }
                // Looked up again for each package, so the resulting object is not shared between
                // packages, unlike in AddSpecialServiceToShipRequest.
                SpecialService isUnboxedSpecialService = GetIsUnboxedSpecialService(siteService, inputShipRequest.SiteName);
                if (isUnboxedSpecialService != null)
                {
                    Package package2 = shipRequest.Shipment.Packages.FirstOrDefault((Package x) => x.PackageIdentifier.PackageNumber == package.PackageNumber);
                    if (package2 != null)
                    {
                        List<SpecialService> list = new List<SpecialService>();
                        if (package2.SpecialServices != null)
                        {
                            list.AddRange(package2.SpecialServices);
                        }
                        list.Add(isUnboxedSpecialService);
                        package2.SpecialServices = list.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// A package-level service is appended to every package, all of them sharing the same
        /// SpecialService instance. A shipment-level one is appended to the shipment's list, and
        /// the array is created when it is still null.
        /// </summary>
        private void AddSpecialServiceToShipRequest(ShipRequest shipRequest, SpecialService specialService)
        {
            if (specialService.SpecialServiceType == SpecialServiceType.Package)
            {
                Package[] packages = shipRequest.Shipment.Packages;
                foreach (Package package in packages)
                {
                    if (package.SpecialServices == null)
                    {
                        package.SpecialServices = new SpecialService[1] { specialService };
                        continue;
                    }
                    List<SpecialService> list = new List<SpecialService>();
                    list.AddRange(package.SpecialServices);
                    list.Add(specialService);
                    package.SpecialServices = list.ToArray();
                }
            }
            else if (shipRequest.Shipment.SpecialServices == null)
            {
                shipRequest.Shipment.SpecialServices = new SpecialService[1] { specialService };
            }
            else
            {
                List<SpecialService> list2 = new List<SpecialService>();
                list2.AddRange(shipRequest.Shipment.SpecialServices);
                list2.Add(specialService);
                shipRequest.Shipment.SpecialServices = list2.ToArray();
            }
        }
    }
}
