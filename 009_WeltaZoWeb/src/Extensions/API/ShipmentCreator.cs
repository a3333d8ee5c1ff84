/*
 * Turns an incoming ship request into a new carrier-ready ShipRequest, together with its shipment,
 * packages and any special services. CreateShipment drives the whole flow. It first lets
 * CustomerPreferenceHelper bind preferences onto the input. MakeShipRequest then builds the
 * billing and label options, and SelectShipmentInfo builds the addresses, references and packages.
 * After that, special instructions, unboxed handling and insurance are attached as special
 * services. Those services come from a cached table of the special services available for the site
 * and service code, and ConvertToShippingSpecialService turns each table row into a service
 * object. SetExportInfo separately fills a shipment's export section from cached per-site,
 * per-carrier defaults, with values from the request taking priority where the code allows it.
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
using WeltaZo.Web.Core.Engine.PeripheralObjects;
using WeltaZo.Web.Extensions.API.Requests.Ship;
using WeltaZo.Web.Extensions.API.Utility;
using WeltaZo.Web.Management;

namespace WeltaZo.Web.Extensions.API
{
  /// <summary>
  /// Every helper reads the same two fields set in the constructor, so one instance serves exactly
  /// one input request and one chosen service.
  /// </summary>
  internal class ShipmentCreator
  {
    /// <summary>
    /// Source of nearly every value copied into the output. The output is always a separate
    /// ShipRequest built by MakeShipRequest, never this object.
    /// </summary>
    protected readonly ShipRequest inputShipRequest;
    /// <summary>
    /// Chosen carrier service. Its CarrierAbbreviation and SiteServiceCode become the
    /// RequestedService, key the special-service lookups, and are stored on every SpecialService
    /// this class builds.
    /// </summary>
    protected readonly SiteService siteService; 

    internal ShipmentCreator(ShipRequest inputShipRequest, SiteService siteService)
    {
      this.inputShipRequest = inputShipRequest;
      this.siteService = siteService;
    }

    /// <summary>
    /// Order matters here. The shipment must exist on shipRequest before any special service is
    /// attached, because every attach step writes into shipRequest.Shipment or its Packages.
    /// </summary>
    internal ShipRequest CreateShipment()
    {
      // Runs before anything reads the input, so any changes it makes to inputShipRequest are seen
      // by every later step.
      CustomerPreferenceHelper.BindToShipRequest(inputShipRequest);

      var shipRequest = MakeShipRequest();
      shipRequest.Shipment = SelectShipmentInfo();

      // A special-instructions service is added only when the text is non-empty and the site and
      // service actually offer one of the instruction services.
      if (!string.IsNullOrEmpty(inputShipRequest.SpecialInstructions))
      {
        var specialInstructionSpecialService = GetSpecialInstructionsSpecialService(siteService, inputShipRequest.SiteName);
        if (specialInstructionSpecialService != null)
        {
          AddSpecialServiceToShipRequest(shipRequest, specialInstructionSpecialService);
        }
      }

      // The lookup here only decides whether to go ahead. SetPackageUnboxed repeats the lookup for
      // each flagged package and gives each one its own service object.
      if (inputShipRequest.Packages.Any(x => Integration.Helpers.GetIndicator(x.IsUnboxed)) && GetIsUnboxedSpecialService(siteService, inputShipRequest.SiteName) != null)
        SetPackageUnboxed(inputShipRequest, shipRequest );

      // Sums DeclaredValue over all packages, e.g. 60 + 50 gives 110. When the sum is zero or
      // negative, no insurance lookup happens at all.
      var totalDeclaredValue = inputShipRequest.Packages.Sum(x => x.DeclaredValue);
      if (totalDeclaredValue > 0m)
      {
        var insuranceSpecialService = GetInsuranceSpecialService(siteService, inputShipRequest.SiteName);
        if (insuranceSpecialService != null)
        {
          // The row's ShipmentPackageFlag decides the level. A shipment-level service gets the
          // total, e.g. 110. Package-level insurance is judged per package against 100, so with 60
          // and 50 neither package gets any.
          if(insuranceSpecialService.SpecialServiceType == SpecialServiceType.Shipment )
            SetShipmentInsurance(shipRequest, insuranceSpecialService, totalDeclaredValue);
          else
            SetPackageInsurance(inputShipRequest, shipRequest);
        }
      }

      return shipRequest;
    }

    /// <summary>
    /// Builds the outer request: label behaviour, ship date, billing, residential and Saturday
    /// flags, signature option and an optional bill-to address. The Shipment itself is left for
    /// SelectShipmentInfo.
    /// </summary>
    private ShipRequest MakeShipRequest()
    {
      var workstationName = inputShipRequest.WorkstationName;
      var siteName = inputShipRequest.SiteName;

      ShipShipmentBehavior shipBehavior = new ShipShipmentBehavior
      {
        IncludeLabels = true,
        LabelsAsPdf = false,
        ShipDateTime = new ShipShipmentBehaviorShipDateTime
        {
          Date = Helpers.ConvertStringToDateTime(inputShipRequest.ShipDate)
        }
      };

      // PDF labels need both a workstation and a site name, plus a label printer whose peripheral
      // name equals "Pdf" ignoring case. In every other case LabelsAsPdf stays false.
      if (!string.IsNullOrEmpty(workstationName) && !string.IsNullOrEmpty(siteName))
      {
        WorkStation labelPrinter = WorkstationPeripheralHelper.GetLabelPrinter(siteName, workstationName);
        if ((labelPrinter != null) && !string.IsNullOrWhiteSpace(labelPrinter.PeripheralName))
        {
          shipBehavior.LabelsAsPdf = labelPrinter.PeripheralName.Equals("Pdf", StringComparison.CurrentCultureIgnoreCase);
        }
      }

      // Saturday delivery is derived only from InHandDate falling on a Saturday. A non-empty
      // InHandDate that DateTime.Parse cannot read throws here.
      var shipReq = new ShipRequest
      {
        ShipBehavior = shipBehavior,
        SimpleShippingOptions = new SimpleShippingOptions
        {
          BillingAccountNumber = inputShipRequest.BillingAccountNumber,
          BillingType = SelectBillingType(inputShipRequest.BillingType),
          IsResidentialDelivery = Integration.Helpers.GetIndicator(inputShipRequest.IsResidentialDelivery),
          IsSaturdayDelivery =
            !string.IsNullOrEmpty(inputShipRequest.InHandDate) &&
            DateTime.Parse(inputShipRequest.InHandDate).DayOfWeek == DayOfWeek.Saturday,
          SignatureOption = SelectSignatureOption(inputShipRequest.SignatureOption),
        },
      };

      // Without a BillTo, BillingAddressDetail and BillingCountry stay unset and billing relies on
      // the account number and type alone.
      if (inputShipRequest.BillTo != null)
      {
        shipReq.SimpleShippingOptions.BillingAddressDetail = new BillingAddressDetail
        {
          AddressLine1 = inputShipRequest.BillTo?.AddressLine1,
          AddressLine2 = inputShipRequest.BillTo?.AddressLine2,
          City = inputShipRequest.BillTo?.City,
          CompanyName = inputShipRequest.BillTo?.CompanyName,
          PostalCode = inputShipRequest.BillTo?.PostalCode,
          State = inputShipRequest.BillTo?.State,
        };
        
        shipReq.SimpleShippingOptions.BillingCountry = inputShipRequest.BillTo?.CountryCode;
      }

      return shipReq;
    }

    /// <summary>
    /// ShipTo is dereferenced directly, so it must be present; ShipFrom is read through
    /// null-conditional access and may be missing. ShipTo gets a country name from CountryHelper
    /// and a postal code formatted for its own country. ShipFrom keeps the raw country code in
    /// CountryName and always has its postal code formatted as "US".
    /// </summary>
    private Integration.DataObjects.Shipping.Shipment SelectShipmentInfo()
    {

      // The same shipment number goes into the shipment identifier and into every package
      // identifier below, so they always agree.
      var shipmentNumber = SelectShipmentNumber(
        inputShipRequest.SiteName, inputShipRequest.OrderNumber, inputShipRequest.ShipmentNumber);

      // ShippedAtWorkstation falls back to "ServiceClient" when the request names no workstation.
      var shipment = new Integration.DataObjects.Shipping.Shipment
      {
        InhandDate = !string.IsNullOrEmpty(inputShipRequest.InHandDate) ? new ShipmentInhandDate { Date = DateTime.Parse(inputShipRequest.InHandDate) } : null,
        ShipmentIdentifier = new ShipmentIdentifier
        {
          SiteName = inputShipRequest.SiteName,
          OrderNumber = inputShipRequest.OrderNumber,
          ShipmentNumber = shipmentNumber
        },
        RequestedService = new RequestedService
        {
          Item = new SiteService
          {
            CarrierAbbreviation = siteService.CarrierAbbreviation,
            SiteServiceCode = siteService.SiteServiceCode
          }
        },
        ShipToAddress = new Integration.DataObjects.Shipping.Address
        {
          AddressLine1 = inputShipRequest.ShipTo.AddressLine1,
          AddressLine2 = inputShipRequest.ShipTo.AddressLine2,
          AddressLine3 = inputShipRequest.ShipTo.AddressLine3,
          AddressType = AddressType.Ship,
          City = inputShipRequest.ShipTo.City,
          CompanyName = inputShipRequest.ShipTo.CompanyName,
          ContactName = inputShipRequest.ShipTo.ContactName,
          CountryName = Plugins.Helpers.CountryHelper.GetCountryName(inputShipRequest.ShipTo.CountryCode, false), 
          EmailAddress = inputShipRequest.ShipTo.EmailAddress,
          PhoneNumber = inputShipRequest.ShipTo.PhoneNumber,
          PostalCode = Helpers.FormatZip(inputShipRequest.ShipTo.CountryCode, inputShipRequest.ShipTo.PostalCode),
          State = inputShipRequest.ShipTo.State,
          ReferenceNumber = inputShipRequest.ShipToReference,
        },
        ShipFromAddress = new Integration.DataObjects.Shipping.Address
        {
          AddressLine1 = inputShipRequest.ShipFrom?.AddressLine1,
          AddressLine2 = inputShipRequest.ShipFrom?.AddressLine2,
          AddressLine3 = inputShipRequest.ShipFrom?.AddressLine3,
          AddressType = AddressType.From,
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
        ShippedAtWorkstation = string.IsNullOrEmpty(inputShipRequest.WorkstationName) ? "ServiceClient" : inputShipRequest.WorkstationName,
        Reference = new ShipmentReference
        {
          ReferenceS1 = inputShipRequest.ReferenceS1,
          ReferenceS2 = inputShipRequest.ReferenceS2,
          ReferenceS3 = inputShipRequest.ReferenceS3,
          ReferenceS4 = inputShipRequest.ReferenceS4,
          ShippedByUserName = SelectShippedBy()
        },
      };

      // Packages are emitted in ascending PackageNumber order whatever order the input had. Later
      // steps find them again by PackageNumber, not by position.
      var packages = new List<Integration.DataObjects.Shipping.Package>();

      //----Process Packages ----
      foreach (var package in inputShipRequest.Packages.OrderBy(x => x.PackageNumber))
      {
        var newPackage = new Integration.DataObjects.Shipping.Package
        {
          PackageIdentifier = new Integration.DataObjects.Shipping.PackageIdentifier
          {
            SiteName = inputShipRequest.SiteName,
            OrderNumber = inputShipRequest.OrderNumber,
            ShipmentNumber = shipmentNumber,
            PackageNumber = package.PackageNumber,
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

        packages.Add(newPackage);
      }

      shipment.Packages = packages.ToArray();
      // Label count equals the number of input packages, e.g. three input packages give 3.
      shipment.PackageCountForLabels = shipment.Packages.Length;
      return shipment;
    }

    /// <summary>
    /// Reads the "DsLiteShippedBy" app setting. A missing key gives null, which then lands in
    /// ShippedByUserName.
    /// </summary>
    internal string SelectShippedBy()
    {
      return ConfigurationManager.AppSettings["DsLiteShippedBy"];
    }
    /// <summary>
    /// A caller-supplied, non-blank shipment number wins. Otherwise the next number for the site
    /// and order comes from ShipmentNumberHelper and is turned into a string.
    /// </summary>
    internal string SelectShipmentNumber(string siteName, string orderNumber, string shipmentNumber)
    {
      if (!string.IsNullOrWhiteSpace(shipmentNumber))
      {
        return shipmentNumber;
      }
      else
      {
        var nextShipmentNumber = ShipmentNumberHelper.GetNext(siteName, orderNumber);
        return nextShipmentNumber.ToString();
      }
    }

    /// <summary>
    /// Expects a shipment whose RequestedService.Item is a SiteService and at least one package,
    /// since every commodity is placed on the first package. It also expects the request to carry
    /// ExportInfo with at least one item, because MakeShipmentExport reads Items[0].
    /// </summary>
    internal void SetExportInfo(Integration.DataObjects.Shipping.Shipment shipment, ShipRequest inputShipRequest)
    {
      //The Default information for Shipment export
      string carrierAbbreviation = ((SiteService)shipment.RequestedService.Item).CarrierAbbreviation;
      // LoadShipmentExportDefaults is the loader handed to the cache for this site and carrier
      // key. Every shipment with the same pair shares one defaults dictionary.
      var defaultValues = CacheManager.Get(
          new ShipmentExportDefaultsSiteCarrierCacheKey(inputShipRequest.SiteName, carrierAbbreviation),
          LoadShipmentExportDefaults);

      shipment.ShipmentExport = MakeShipmentExport(defaultValues);
      // The exemption check looks at the raw input first and at the legend from defaults or input
      // only when the input is blank. Either branch then replaces the FTSR number from defaults
      // with the raw input value.
      if (IsAesExemption(inputShipRequest.ExportInfo.AESExemptionOrNumber, shipment.ShipmentExport.AESExemptionLegend))
      { //If AES Exemption is set to NoEEI parse the inputted AESExemptionOrNumber to remove the assigned value characters and anythings 
        shipment.ShipmentExport.AESFilingStatus = AESFilingStatus.NoEEI;
        shipment.ShipmentExport.AESExemptionLegend = FormatAesExemption(inputShipRequest.ExportInfo.AESExemptionOrNumber);

        //per carriers, FTSR number will be populated with AES exemption value when AES filing status is set to 'NoEEI' and exemption is set to Not Applicable
        shipment.ShipmentExport.FTSRExcemptionNumber = inputShipRequest.ExportInfo.AESExemptionOrNumber;
        
      }
      else
      {
        // A filing status already taken from defaults is kept. Only a missing one becomes
        // ShipperFilesElectronically, and the raw input is then treated as a transaction number.
        if (!shipment.ShipmentExport.AESFilingStatus.HasValue)
        {
          shipment.ShipmentExport.AESFilingStatus = AESFilingStatus.ShipperFilesElectronically;
        }
        shipment.ShipmentExport.AESTransNumber = inputShipRequest.ExportInfo.AESExemptionOrNumber;

        //per carriers, FTSR number will be populated with AES exemption value when AES filing status is set to 'shipper files electronically' and export origin type is 'NotApplicable'
        shipment.ShipmentExport.FTSRExcemptionNumber = inputShipRequest.ExportInfo.AESExemptionOrNumber;

      }

      //-----Process the Export Items -----
      var exportItems = new List<PackageCommodity>();
      // Each export item becomes one commodity line, all with InvoiceLineNumber 1 and unit "EA". A
      // missing or empty part number becomes "Part 1", and a null country of origin stays null
      // while an empty one stays empty.
      foreach (var item in inputShipRequest.ExportInfo.Items)
      {
        var newItem = new PackageCommodity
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

        exportItems.Add(newItem);
      }
      // Every commodity line goes onto the first package, and any commodity list that package
      // already had is replaced.
      shipment.Packages[0].PackageCommodityList = exportItems.ToArray();
    }

    /// <summary>
    /// Normalises an exemption legend to upper case with all spaces removed. Empty input gets the
    /// fixed default legend. Input starting with "30" gets the NOEEI prefix, e.g. "30.37 (f)"
    /// becomes "NOEEI30.37(F)", while "noeei 30.37(a)" becomes "NOEEI30.37(A)" with no second
    /// prefix.
    /// </summary>
    private string FormatAesExemption(string value)
    {
      if (string.IsNullOrEmpty(value))
      {
        return "NOEEI30.37(a)"; 
      }

      var clean = value.ToUpper().Replace(" ", "");

      //if input starts with 30, we need to add the NOEEI prefix to make valid input
      if (clean.StartsWith("30"))
      {
        return $"NOEEI{clean}";
      }

      return clean;
    }

    /// <summary>
    /// Checks are case-sensitive. Non-blank input counts as an exemption if it starts with "NOEEI"
    /// or "NO EEI" or contains "30.3" or "30.4", so "noeei 30.37(a)" passes through its "30.3" and
    /// "X123" fails.
    /// </summary>
    private bool IsAesExemption(string input, string defaultValue)
    {

      if (!string.IsNullOrWhiteSpace(input))
      {
        if (input.StartsWith("NOEEI")) 
        {
          return true;
        }
        else if (input.StartsWith("NO EEI"))
        {
          return true;
        }
        else if(input.Contains("30.3") || input.Contains("30.4"))
        { 
          return true;
        }
      }
      else if (!string.IsNullOrWhiteSpace(defaultValue))
      {
        // The default legend is consulted only when the input is blank, and only the two prefixes
        // are tested on it, not the "30.3"/"30.4" fragments.
        if (defaultValue.StartsWith("NOEEI"))
        {
          return true;
        }
        else if (defaultValue.StartsWith("NO EEI"))
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Most fields come only from the defaults dictionary under fixed key names. Six text fields
    /// prefer a non-empty request value through GetExportValueInputOrDefault: reason for export,
    /// ultimate destination, commodity origin country, description of goods, destination control
    /// statement and exemption legend.
    /// </summary>
    private ShipmentExport MakeShipmentExport(Dictionary<string, string> defaultValues)
    {
      var shipExport = new ShipmentExport();
      shipExport.ExporterIdentificationNumber = new IdentificationNumber
      {
        Number = Helpers.GetValue(defaultValues, "ExporterEIN"),
        Type = CarrierCodeConverter.GetIdentificationNumberType(Helpers.GetValue(defaultValues, "ExporterIDType"))
      };

      shipExport.SenderIdentificationNumber = new IdentificationNumber
      {
        Number = Helpers.GetValue(defaultValues, "SenderEIN"),
        Type = CarrierCodeConverter.GetIdentificationNumberType(Helpers.GetValue(defaultValues, "SenderIDType"))
      };

      // Recipient number type is fixed to EIN, whereas the exporter and sender types are converted
      // from the defaults.
      shipExport.RecipientIdentificationNumber = new IdentificationNumber
      {
        Number = Helpers.GetValue(defaultValues, "RecipientEIN"),
        Type = IdentificationNumberType.EIN
      };

      shipExport.IsPartiesRelated = Integration.Helpers.GetIndicator(Helpers.GetValue(defaultValues, "PartiesRelated"));
      // Example: an empty ContentType with a "ReasonForExport" default of "SALE" yields "SALE",
      // while ContentType "GIFT" yields "GIFT" whatever the default says.
      shipExport.ReasonForExport = GetExportValueInputOrDefault(defaultValues, "ReasonForExport", inputShipRequest.ExportInfo.ContentType);
      shipExport.TermsOfShipment = Helpers.GetOptionalEnumValue<TermsOfShipment>(Helpers.GetValue(defaultValues, "TermsOfShipment"));
      shipExport.UltimateDestinationCountryName = GetExportValueInputOrDefault(defaultValues, "CountryOfUltimateDestination", inputShipRequest.ShipTo.CountryCode);
      shipExport.CurrencyType = Helpers.FormatCurrencyType(Helpers.GetValue(defaultValues, "CurrencyType"));
      shipExport.CurrencyRate = Helpers.GetValue(defaultValues, "CurrencyRate");

      // Reads the first export item directly, so ExportInfo.Items must hold at least one entry or
      // this line throws.
      shipExport.CommodityOrigin = new ShipmentExportCommodityOrigin
      {
        CountryName = GetExportValueInputOrDefault(defaultValues, "CommodityOriginCountry", inputShipRequest.ExportInfo.Items[0].CountryOfOrigin),
        Code = Helpers.GetValue(defaultValues, "COCode"),
        Type = Helpers.GetOptionalEnumValue<CommodityOriginType>(Helpers.GetValue(defaultValues, "COType"))
      };

      shipExport.DescriptionOfGoods = GetExportValueInputOrDefault(defaultValues, "DescriptionOfGoods", inputShipRequest.ExportInfo.DescriptionOfGoods);
      shipExport.FTSRExcemptionNumber = Helpers.GetValue(defaultValues, "FTSRExcemptionNumber");
      shipExport.XTNSuffixNumber = Helpers.GetValue(defaultValues, "XTNSuffixNumber");
      shipExport.IsDocumentsOnly = Integration.Helpers.GetIndicator(Helpers.GetValue(defaultValues, "DocumentsOnlyFlag"));
      shipExport.DocumentType = Helpers.GetDocumentTypeValue(Helpers.GetValue(defaultValues, "DocumentType"));
      shipExport.IsNAFTA = Integration.Helpers.GetIndicator(Helpers.GetValue(defaultValues, "NAFTAFlag"));
      shipExport.CommercialInvoiceFlag = Integration.Helpers.GetIndicator(Helpers.GetValue(defaultValues, "CIFlag"));
      shipExport.CommercialInvoice = new ShipmentExportCommercialInvoice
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
      // These AES values are only starting points. SetExportInfo can override the filing status
      // and legend, and it always overwrites the FTSR number set above.
      shipExport.AESFilingStatus = Helpers.GetOptionalEnumValue<AESFilingStatus>(Helpers.GetValue(defaultValues, "AESFilingStatus"));
      shipExport.AESTransNumber = Helpers.GetValue(defaultValues, "AESTransNumber");
      shipExport.AESExemptionLegend = GetExportValueInputOrDefault(defaultValues, "AESExemptionLegend", inputShipRequest.ExportInfo.AESExemptionOrNumber);
      shipExport.IsRoutedTransaction = Integration.Helpers.GetIndicator(Helpers.GetValue(defaultValues, "RoutedTransIndicator"));
      shipExport.ExportInformationCode = Helpers.GetEnumValue(Helpers.GetValue(defaultValues, "ExportInformationCode"), ExportInformationCode.ShipperResponsibleForFillingEEI);
      shipExport.IsPowerOfAttorney = Integration.Helpers.GetIndicator(Helpers.GetValue(defaultValues, "PowerOfAttorney"));
      shipExport.PackagingType = Helpers.GetValue(defaultValues, "PackagingType");
      shipExport.USStateofOriginCode = Helpers.GetValue(defaultValues, "USStateofOriginCode");
      shipExport.UltimateConsigneeType = Helpers.GetValue(defaultValues, "UltimateConsigneeType");
      shipExport.AcSmtPowerOfAttorneyCategoryCd = Helpers.GetValue(defaultValues, "AcSmtPowerOfAttorneyCategoryCd");
      shipExport.ForeignDomesticOriginInd = Helpers.GetFirstValueOrEmpty(Helpers.GetValue(defaultValues, "ForeignDomesticOriginInd"), "D");
      shipExport.LicenseType = Helpers.GetValue(defaultValues, "LicenseType");
      shipExport.LicenseLineValue = StringsAndNumbers.GetOptionalDecimal(Helpers.GetValue(defaultValues, "LicenseLineValue"));
      shipExport.DDTCEligiblePartyCertificationInd = Helpers.GetValue(defaultValues, "DDTCEligiblePartyCertificationInd");
      shipExport.DDTCQuantity = StringsAndNumbers.GetNumberOrZero(Helpers.GetValue(defaultValues, "DDTCQuantity"));
      shipExport.DDTCRegistrationNum = Helpers.GetValue(defaultValues, "DDTCRRegistrationNum");
      shipExport.DDTCSignificantMilitaryEquipmentSMEInd = Helpers.GetValue(defaultValues, "DDTCSignificantMilitaryEquipmentSMEInd");
      shipExport.DDTCUnitofMeasureCode = Helpers.GetValue(defaultValues, "DDTCUnitofMeasureCode");
      shipExport.DDTCUSMLCategoryCode = Helpers.GetValue(defaultValues, "DDTCUSMLCategoryCode");
      return shipExport;
    }

    /// <summary>
    /// Loader for the export-defaults cache. A key of any other type yields an empty dictionary
    /// rather than a lookup.
    /// </summary>
    private Dictionary<string, string> LoadShipmentExportDefaults(CacheKey key)
    {
      if (!(key is ShipmentExportDefaultsSiteCarrierCacheKey cacheKey))
      {
        return new Dictionary<string, string>();
      }
      return International.GetDefaults(Plugins.Settings.ObjectType.Site, cacheKey.SiteName, cacheKey.CarrierAbbreviation);
    }

    /// <summary>
    /// A non-empty input wins. Otherwise the default stored under lookupKey is used, and if the key
    /// is absent the result is String.Empty, never null from this branch.
    /// </summary>
    private string GetExportValueInputOrDefault(Dictionary<string, string> defaultValues, string lookupKey, string inputValue)
    {
      if (!string.IsNullOrEmpty(inputValue))
      {
        return inputValue;
      }

      var defaultValue = String.Empty;
      if (defaultValues.TryGetValue(lookupKey, out defaultValue))
      {
        return defaultValue;
      }

      return String.Empty;
    }

    /// <summary>
    /// Null and empty inputs map to separate caller-chosen results. Only non-empty text goes
    /// through Helpers.StringOfText with maxLength.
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

    /// <summary>
    /// Only the first letter matters, ignoring case: "direct" gives Direct, "indirect" gives
    /// Indirect, "A..." gives ServiceDefault. Blank or any other letter means no signature
    /// required.
    /// </summary>
    private SignatureOption SelectSignatureOption(string sig)
    {
      if (!string.IsNullOrWhiteSpace(sig))
      {
        if (sig.StartsWith("A", StringComparison.OrdinalIgnoreCase))
        {
          return SignatureOption.ServiceDefault;
        }
        else if (sig.StartsWith("D", StringComparison.OrdinalIgnoreCase))
        {
          return SignatureOption.Direct;
        }
        else if (sig.StartsWith("I", StringComparison.OrdinalIgnoreCase))
        {
          return SignatureOption.Indirect;
        }
      }

      return SignatureOption.NoSignatureRequired;
    }

    /// <summary>
    /// Only the first letter matters, ignoring case: "third party" gives Third_Party, "R..."
    /// Recipient, "C..." Collect. Blank or any other value, e.g. "Prepaid", falls back to Sender.
    /// </summary>
    private SimpleShippingOptionBillingType SelectBillingType(string code)
    {
      if (!string.IsNullOrWhiteSpace(code))
      {
        if (code.StartsWith("T", StringComparison.OrdinalIgnoreCase))
        {
          return SimpleShippingOptionBillingType.Third_Party;
        }
        else if (code.StartsWith("R", StringComparison.OrdinalIgnoreCase))
        {
          return SimpleShippingOptionBillingType.Recipient;
        }
        else if (code.StartsWith("C", StringComparison.OrdinalIgnoreCase))
        {
          return SimpleShippingOptionBillingType.Collect;
        }
        else
        {
          return SimpleShippingOptionBillingType.Sender;
        }
      }

      return SimpleShippingOptionBillingType.Sender;
    }

    /// <summary>
    /// True only when the state and zip parse and the category is Fpo or Apo. A parse failure
    /// returns false without reading info.
    /// </summary>
    internal bool DestinationApoFpoPTFAS(string shipToState, string shipToZip)
    {
      StandardPostalServiceStateZipCodeInfo info;
      var parsed = StandardPostalServiceStateZipCodeInfo.TryParse(shipToState, shipToZip, out info);

      //we consider the FPO/PO by conditions attached to the USPS service capability record so we 
      //will not be fetching those capabilities. But we need to do the same with the specific US destinations. 
      return parsed && (info.StateCategory == StandardPostalServiceStateZipCodeInfo.Category.Fpo || info.StateCategory == StandardPostalServiceStateZipCodeInfo.Category.Apo);
    }

    /// <summary>
    /// Returns a service carrying the request's special instructions, or null when the site and
    /// service offer none of the three instruction services.
    /// </summary>
    private SpecialService GetSpecialInstructionsSpecialService(Integration.DataObjects.Shipping.SiteService siteService, string siteName)
    {
      SpecialService specialinstructionsSpecailService = null;
      // All three lookups in this class use the same site and service-code key, so they share one
      // cached DataSet. The expiry passed is twelve minutes from now.
      var availableSpecialServices = CacheManager.Get(
          new AvailableSpecialServiceLookupCacheKey(siteName, siteService.SiteServiceCode),
          LoadSpecialServicesAvailable, DateTime.Now.AddMinutes(12));

      if (!AppHelper.HasRows(availableSpecialServices))
      {
        return null;
      }

      // Precedence is Delivery Instructions, then Shipping Instructions, then Special
      // Instructions. Only the first match is converted.
      var deliveryInstructionsRow = GetFirstMatchFromResults(availableSpecialServices.Tables[0], "Delivery Instructions");
      if (deliveryInstructionsRow != null)
      {
        specialinstructionsSpecailService = ConvertToShippingSpecialService(deliveryInstructionsRow);
      }
      else
      {
        var shippingInstructionsRow = GetFirstMatchFromResults(availableSpecialServices.Tables[0], "Shipping Instructions");
        if (shippingInstructionsRow != null)
        {
          specialinstructionsSpecailService = ConvertToShippingSpecialService(shippingInstructionsRow);
        }
        else
        {
          var specialInstructionsRow = GetFirstMatchFromResults(availableSpecialServices.Tables[0], "Special Instructions");
          if (specialInstructionsRow != null)
          {
            specialinstructionsSpecailService = ConvertToShippingSpecialService(specialInstructionsRow);
          }
        }
      }

      // The instruction text goes into the parameter whose Description, taken from the row's
      // description column, equals "Description". The break stops at the first such parameter in
      // each option.
      if (specialinstructionsSpecailService != null)
      {
        //Add the special instruction to the speialservice object and return it
        foreach (var specialserviceoption in specialinstructionsSpecailService.SpecialServiceOptions)
        {
          foreach (var specialserviceparameter in specialserviceoption.SpecialServiceParameters)
          {
            if (specialserviceparameter.Description == "Description")
            {
              specialserviceparameter.Value = inputShipRequest.SpecialInstructions;
              break;
            }
          }
        }
      }

      return specialinstructionsSpecailService;
    }

    /// <summary>
    /// Picks the special service used to flag an unboxed package, or null when none of the
    /// candidate services is offered.
    /// </summary>
    private SpecialService GetIsUnboxedSpecialService(SiteService siteService, string siteName)
    {
      var availableSpecialServices = CacheManager.Get(
          new AvailableSpecialServiceLookupCacheKey(siteName, siteService.SiteServiceCode),
          LoadSpecialServicesAvailable, DateTime.Now.AddMinutes(12));

      if (!AppHelper.HasRows(availableSpecialServices))
      {
        return null;
      }

      // For carrier "FDX", Nonstandard Container is tried first. Every carrier then tries Unboxed
      // Parcel and, failing that, Additional Handling.
      if (siteService.CarrierAbbreviation == "FDX")
      {
        var nonStandardRow = GetFirstMatchFromResults(availableSpecialServices.Tables[0], "Nonstandard Container");
        if (nonStandardRow != null)
        {
          return ConvertToShippingSpecialService(nonStandardRow);
        }
      }

      var unboxedRow = GetFirstMatchFromResults(availableSpecialServices.Tables[0], "Unboxed Parcel");
      if (unboxedRow != null)
      {
        return ConvertToShippingSpecialService(unboxedRow);
      }

      var additionalHandlingRow = GetFirstMatchFromResults(availableSpecialServices.Tables[0], "Additional Handling");
      if (additionalHandlingRow != null)
      {
        return ConvertToShippingSpecialService(additionalHandlingRow);
      }

      return null;
    }

    /// <summary>
    /// Precedence is Insurance, then Declared Value, then Asset Protection. Each call converts the
    /// row into a new SpecialService object.
    /// </summary>
    private SpecialService GetInsuranceSpecialService(SiteService siteService, string siteName)
    {
      var result = CacheManager.Get(
        new AvailableSpecialServiceLookupCacheKey(siteName, siteService.SiteServiceCode),
        LoadSpecialServicesAvailable, DateTime.Now.AddMinutes(12));

      if (!AppHelper.HasRows(result))
      {
        return null;
      }

      var insuranceRow = GetFirstMatchFromResults(result.Tables[0], "Insurance");
      if (insuranceRow != null)
      {
        return ConvertToShippingSpecialService(insuranceRow);
      }

      var declaredValueRow = GetFirstMatchFromResults(result.Tables[0], "Declared Value");
      if (declaredValueRow != null)
      {
        return ConvertToShippingSpecialService(declaredValueRow);
      }

      var assetProtectionRow = GetFirstMatchFromResults(result.Tables[0], "Asset Protection");
      if (assetProtectionRow != null)
      {
        return ConvertToShippingSpecialService(assetProtectionRow);
      }

      return null;
    }

    /// <summary>
    /// delegate for CacheManager
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    protected DataSet LoadSpecialServicesAvailable(CacheKey key)
    {
      // Loader for the special-services cache. The data is loaded only for the expected key type;
      // any other key yields an empty DataSet.
      if (key is AvailableSpecialServiceLookupCacheKey cacheKey)
      {
        var siteName = cacheKey.SiteName;
        var serviceCode = cacheKey.SiteServiceCode;
        var ds = new DataServices();
        return ds.ListSpecialServicesAvailable(siteName, serviceCode);
      }

      return new DataSet();
    }

    /// <summary>
    /// Returns the first row whose SpecialServiceName matches exactly, or null when the table is
    /// null, empty or has no match.
    /// </summary>
    protected DataRow GetFirstMatchFromResults(DataTable results, string specialServiceName)
    {
      if (results == null || results.Rows.Count == 0)
      {
        return null;
      }

      // The name is placed inside single quotes in a DataTable filter expression, and the first
      // row in the order Select returns is used.
      var searchResults = results.Select(string.Format("SpecialServiceName='{0}'", specialServiceName));
      if (searchResults == null || searchResults.Length == 0)
      {
        return null;
      }
      return searchResults[0];
    }

    protected SpecialService ConvertToShippingSpecialService(DataRow row)
    {
      // "P" in ShipmentPackageFlag makes a package-level service; any other value, including
      // empty, makes it shipment-level.
      var specialService = new SpecialService
      {
        IsActive = true,
        SpecialServiceName = row["SpecialServiceName"].ToString(),
        SpecialServiceType = row["ShipmentPackageFlag"].ToString() == "P" ? SpecialServiceType.Package : SpecialServiceType.Shipment,
        SiteName = inputShipRequest.SiteName,
        SiteService = siteService,
        ReferenceAddressRule = "",
        ReferenceAddressDescription = ""
      };

      // Up to four parameters, Amount and Value1 to Value3, each added only when its description
      // column is non-empty. IsRequired is set when the matching rule column equals "R", ignoring
      // case. Example: SSAmountDesc "Amount" with SSAmountRule "r" gives one required parameter
      // named Amount.
      var parameters = new List<SpecialServiceParameter>();

      if (!string.IsNullOrEmpty(row["SSAmountDesc"].ToString()))
      {
        parameters.Add(new SpecialServiceParameter
        {
          Name = "Amount",
          Description = row["SSAmountDesc"].ToString(),
          IsRequired = string.Compare(row["SSAmountRule"].ToString(), "R", true) == 0
        });
      }

      if (!string.IsNullOrEmpty(row["SSValue1Desc"].ToString()))
      {
        parameters.Add(new SpecialServiceParameter
        {
          Name = "Value1",
          Description = row["SSValue1Desc"].ToString(),
          IsRequired = string.Compare(row["SSValue1Rule"].ToString(), "R", true) == 0
        });
      }

      if (!string.IsNullOrEmpty(row["SSValue2Desc"].ToString()))
      {
        parameters.Add(new SpecialServiceParameter
        {
          Name = "Value2",
          Description = row["SSValue2Desc"].ToString(),
          IsRequired = string.Compare(row["SSValue2Rule"].ToString(), "R", true) == 0
        });
      }

      if (!string.IsNullOrEmpty(row["SSValue3Desc"].ToString()))
      {
        parameters.Add(new SpecialServiceParameter
        {
          Name = "Value3",
          Description = row["SSValue3Desc"].ToString(),
          IsRequired = string.Compare(row["SSValue3Rule"].ToString(), "R", true) == 0
        });
      }

      // Always exactly one option. Its parameter array is null rather than empty when the row
      // described no parameters.
      specialService.SpecialServiceOptions = new[]
      {
        new SpecialServiceOption
        {
          Name = "",
          SpecialServiceParameters = parameters.Count == 0 ? null : parameters.ToArray(),
          Value = ""
        }
      };

      return specialService;
    }


    /// <summary>
    /// Totals of 100 or less add nothing, e.g. 100 is skipped and 110 is insured. The amount is
    /// written into the parameter whose Description is "Amount", as the total's default ToString
    /// text.
    /// </summary>
    private void SetShipmentInsurance(ShipRequest shipRequest, SpecialService specialService, decimal totalDeclaredValue)
    {
      //No insurance needed less than $100
      if (totalDeclaredValue <= 100)
      {
        return;
      }

      foreach (var option in specialService.SpecialServiceOptions)
      {
        foreach (SpecialServiceParameter parameter in option.SpecialServiceParameters)
        {
          if (parameter.Description == "Amount")
          {
            parameter.Value = totalDeclaredValue.ToString();
            break;
          }
        }
      }

      // Existing shipment-level services, such as special instructions added earlier in
      // CreateShipment, are kept and the insurance service is appended after them.
      var ssList = new List<SpecialService>();
      //insertn-appending instead of overwriting in case the request initialized specialservices or special instructions based on either carrier or customer preferences. 
      if (shipRequest.Shipment.SpecialServices != null)
      {
        ssList.AddRange(shipRequest.Shipment.SpecialServices);
      }

      ssList.Add(specialService);
      shipRequest.Shipment.SpecialServices = ssList.ToArray();
    }

    /// <summary>
    /// Each package is judged on its own DeclaredValue against the same threshold of 100, whatever
    /// the shipment total is.
    /// </summary>
    private void SetPackageInsurance(ShipRequest inputRequest, ShipRequest shipRequest)
    {
      foreach (var package in inputRequest.Packages)
      {
        if (package.DeclaredValue <= 100)
        {
          continue;
        }
        // Looked up per package so that each package gets its own SpecialService object, and the
        // Amount written for one package does not change another.
        var specialService = GetInsuranceSpecialService(siteService, inputShipRequest.SiteName);

        if (specialService != null)
        {
          foreach (var option in specialService.SpecialServiceOptions)
          {
            foreach (SpecialServiceParameter parameter in option.SpecialServiceParameters)
            {
              if (parameter.Description == "Amount")
              {
                parameter.Value = package.DeclaredValue.ToString();
                break;
              }
            }
          }

          // Matches on PackageNumber. An input package with no counterpart among the output
          // packages gets nothing.
          var pkg = shipRequest.Shipment.Packages.FirstOrDefault(x => x.PackageIdentifier.PackageNumber == package.PackageNumber);

          if (pkg != null)
          {
            var ssList = new List<SpecialService>();
            //insertn-appending instead of overwriting in case the request initialized specialservices or special instructions based on either carrier or customer preferences. 
            if (pkg.SpecialServices != null)
            {
              ssList.AddRange(pkg.SpecialServices);
            }

            ssList.Add(specialService);
            pkg.SpecialServices = ssList.ToArray();
          }
        }
      }
    }

    /// <summary>
    /// Each flagged package gets its own unboxed service, appended after any services it already
    /// has. Packages that are not flagged are left untouched.
    /// </summary>
    private void SetPackageUnboxed(ShipRequest inputRequest, ShipRequest shipRequest)
    {
      foreach (var package in inputRequest.Packages)
      {
        if (Integration.Helpers.GetIndicator(package.IsUnboxed))
        {
          var ss = GetIsUnboxedSpecialService(siteService, inputShipRequest.SiteName);

          if (ss != null)
          {
            var pkg = shipRequest.Shipment.Packages.FirstOrDefault(x => x.PackageIdentifier.PackageNumber == package.PackageNumber);

            if (pkg != null)
            {
              var ssList = new List<SpecialService>();
              //insertn-appending instead of overwriting in case the request initialized specialservices or special instructions based on either carrier or customer preferences. 
              if (pkg.SpecialServices != null)
              {
                ssList.AddRange(pkg.SpecialServices);
              }

              ssList.Add(ss);
              pkg.SpecialServices = ssList.ToArray();
            }
          }
        }
      }
    }

    /// <summary>
    /// Package-level services are appended to every package; shipment-level ones go to the
    /// shipment. Any other type adds nothing.
    /// </summary>
    private void AddSpecialServiceToShipRequest(ShipRequest shipRequest, SpecialService specialService)
    {
      if (specialService.SpecialServiceType == SpecialServiceType.Package)
      {
        // The same SpecialService instance is appended to every package, so a later change to it
        // affects all of them.
        foreach (var pkg in shipRequest.Shipment.Packages)
        {
          if (pkg.SpecialServices == null)
          {
            pkg.SpecialServices = new[] { specialService };
          }
          else
          {
            var ssList = new List<SpecialService>();
            ssList.AddRange(pkg.SpecialServices);
            ssList.Add(specialService);
            pkg.SpecialServices = ssList.ToArray();
          }
        }
      }
      else if (specialService.SpecialServiceType == SpecialServiceType.Shipment)
      {
        if (shipRequest.Shipment.SpecialServices == null)
        {
          shipRequest.Shipment.SpecialServices = new[] { specialService };
        }
        else
        {
          var ssList = new List<SpecialService>();
          ssList.AddRange(shipRequest.Shipment.SpecialServices);
          ssList.Add(specialService);
          shipRequest.Shipment.SpecialServices = ssList.ToArray();
        }
      }
    }
  }
}
