/*
 * Fills in the customs and export part of a carrier open-shipment request, changing the given
 * RequestedShipment in place and returning nothing. cyD does nothing when the shipment has no
 * export data. Otherwise it makes sure SpecialServicesRequested and CustomsClearanceDetail exist,
 * then fills document content, export detail, commercial invoice, commodities, customs options,
 * duties payment, brokerage, weights, importer of record, taxpayer IDs and ITAR, in that order.
 * Special service type strings build up in one local list that several steps add to, and the list
 * is written back only at the end. Inputs come from the partial class's shared fields: shipment,
 * package, siteInfo, shipmentOptions and accountProperties.
 */
namespace cxP
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip;
  using WeltaZo.Integration.DataObjects.Shipping;
  using Fz;
  using OpenShip = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip;

  internal partial class OpenShipmentRequestBuilder
  {
    /// <summary>
    /// Later steps depend on earlier ones. The customs value total needs the commodities first, and
    /// the option-driven overrides run after the defaults they replace.
    /// fwsShipment.RequestedPackageLineItems must not be null. Shipper and Recipient must not be
    /// null when sender or recipient IDs are present, because their Tins arrays are read directly.
    /// </summary>
    private void cyD(OpenShip.RequestedShipment fwsShipment)
    {
      // With no export data, the method returns before anything is touched, including
      // SpecialServicesRequested.
      if (shipment.ShipmentInfo.ShipmentExport == null)
      {
        return;
      }

      if (fwsShipment.SpecialServicesRequested == null)
      {
        fwsShipment.SpecialServicesRequested = new();
      }

      // Seeding from the existing array keeps service types added earlier. Every addition below
      // reaches the request only through the write-back at the end of the method.
      List<string> specialServiceTypes = new(fwsShipment.SpecialServicesRequested.SpecialServiceTypes ?? new string[0]);
      if (fwsShipment.CustomsClearanceDetail == null)
      {
        fwsShipment.CustomsClearanceDetail = new();
      }

      // In these proxy classes a value-type field goes out only when its matching Specified flag
      // is true, so each enum, amount or date assignment is paired with one.
      fwsShipment.CustomsClearanceDetail.DocumentContent = shipment.ShipmentInfo.ShipmentExport.IsDocumentsOnly ? InternationalDocumentContentType.DOCUMENTS_ONLY : InternationalDocumentContentType.NON_DOCUMENTS;
      fwsShipment.CustomsClearanceDetail.DocumentContentSpecified = true;
      // When IsNAFTA is set, RegulatoryControls is replaced by a one-item USMCA array. When it is
      // false, any existing value is left alone.
      if (shipment.ShipmentInfo.ShipmentExport.IsNAFTA)
      {
        fwsShipment.CustomsClearanceDetail.RegulatoryControls = new[] { RegulatoryControlType.USMCA };
      }

      // Only the first package line item gets the export packaging type. An empty item list skips
      // this step.
      OpenShip.RequestedPackageLineItem oneRequestedPackageLineItem = fwsShipment.RequestedPackageLineItems.FirstOrDefault();
      if (oneRequestedPackageLineItem != null)
      {
        oneRequestedPackageLineItem.PhysicalPackaging = this.ELD_GetPhysicalPackaging(shipment.ShipmentInfo.ShipmentExport.PackagingType);
        oneRequestedPackageLineItem.PhysicalPackagingSpecified = true;
      }

      if (IsFedexInternational())
      {
        string passportId = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, this.package, "ReferenceS4");
        // Contains is an ordinal, case-sensitive match, so the reference field must hold
        // "PASSPORT" in capitals for the recipient customs ID to be added.
        if (!string.IsNullOrEmpty(passportId) && passportId.Contains("PASSPORT"))
        {
          fwsShipment.CustomsClearanceDetail.RecipientCustomsId = new()
          {
            Type = RecipientCustomsIdType.PASSPORT,
            TypeSpecified = true,
            Value = "12345678"
          };
        }
      }

      // ExportDetail is built only when an exemption text is present. StatementTypes is a
      // one-element array holding the enum's default value.
      if (!string.IsNullOrEmpty(shipment.ShipmentInfo.ShipmentExport.FTSRExcemptionNumber))
      {
        fwsShipment.CustomsClearanceDetail.ExportDetail = new()
        {
          DestinationControlDetail = new()
          {
            DestinationCountries = shipment.ShipmentInfo.ShipToAddress.CountryName,
            StatementTypes = new DestinationControlStatementType[1]
          },
          ExportComplianceStatement = shipment.ShipmentInfo.ShipmentExport.FTSRExcemptionNumber
        };

        if (IsFedexInternational())
        {
          // The site country is resolved to ISO alpha-2 and compared case-insensitively with "CA".
          // A Canadian site checks three keywords below. Any other site always gets B13A
          // NOT_REQUIRED.
          if (RatingLookups.CountryLookup.ResolveCountry(this.siteInfo.SiteAddress.CountryName).IsoAlpha2.Equals("CA", StringComparison.InvariantCultureIgnoreCase))
          {
            // Each keyword is compared case-insensitively. For example, "not_required" clears the
            // compliance statement and sets B13A NOT_REQUIRED. A Canadian site whose text matches
            // none of the three keeps the raw exemption text as the statement and sets no B13A
            // option.
            if (string.Compare(shipment.ShipmentInfo.ShipmentExport.FTSRExcemptionNumber, "NOT_REQUIRED", true) == 0)
            {
              fwsShipment.CustomsClearanceDetail.ExportDetail.ExportComplianceStatement = string.Empty;
              fwsShipment.CustomsClearanceDetail.ExportDetail.B13AFilingOption = B13AFilingOptionType.NOT_REQUIRED;
              fwsShipment.CustomsClearanceDetail.ExportDetail.B13AFilingOptionSpecified = true;
            }

            if (string.Compare(shipment.ShipmentInfo.ShipmentExport.FTSRExcemptionNumber, "FILED_ELECTRONICALLY", true) == 0)
            {
              fwsShipment.CustomsClearanceDetail.ExportDetail.ExportComplianceStatement = "V121245451XCVXCBNBV1253";
              fwsShipment.CustomsClearanceDetail.ExportDetail.B13AFilingOption = B13AFilingOptionType.NOT_REQUIRED;
              fwsShipment.CustomsClearanceDetail.ExportDetail.B13AFilingOptionSpecified = true;
            }

            if (string.Compare(shipment.ShipmentInfo.ShipmentExport.FTSRExcemptionNumber, "SUMMARY_REPORTING", true) == 0)
            {
              fwsShipment.CustomsClearanceDetail.ExportDetail.ExportComplianceStatement = "DSGFH12";
              fwsShipment.CustomsClearanceDetail.ExportDetail.B13AFilingOption = B13AFilingOptionType.NOT_REQUIRED;
              fwsShipment.CustomsClearanceDetail.ExportDetail.B13AFilingOptionSpecified = true;
            }
          }
          else
          {
            // For non-Canadian sites, the exemption text stays as ExportComplianceStatement.
            fwsShipment.CustomsClearanceDetail.ExportDetail.B13AFilingOption = B13AFilingOptionType.NOT_REQUIRED;
            fwsShipment.CustomsClearanceDetail.ExportDetail.B13AFilingOptionSpecified = true;
          }
        }
      }

      // The invoice object is created whenever the export has a CommercialInvoice, but it is
      // filled only when CommercialInvoiceFlag is set. Insurance charges are set either way. Null
      // freight, other or insurance amounts are sent as 0.
      if (shipment.ShipmentInfo.ShipmentExport.CommercialInvoice != null)
      {
        fwsShipment.CustomsClearanceDetail.CommercialInvoice = new();
        if (shipment.ShipmentInfo.ShipmentExport.CommercialInvoiceFlag)
        {
          TaxesOrMiscellaneousChargeType? miscChargeType = this.ELD_GetTaxesOrMiscellaneousChargeType(shipment.ShipmentInfo.ShipmentExport.CommercialInvoice.MiscCharge);
          fwsShipment.CustomsClearanceDetail.CommercialInvoice.DeclarationStatement = shipment.ShipmentInfo.ShipmentExport.CommercialInvoice.DeclarationStatement;
          fwsShipment.CustomsClearanceDetail.CommercialInvoice.FreightCharge = new()
          {
            Amount = shipment.ShipmentInfo.ShipmentExport.CommercialInvoice.FreightCharge ?? 0,
            Currency = shipment.ShipmentInfo.ShipmentExport.CurrencyType,
            AmountSpecified = true
          };
          fwsShipment.CustomsClearanceDetail.CommercialInvoice.TaxesOrMiscellaneousCharge = new()
          {
            Amount = shipment.ShipmentInfo.ShipmentExport.CommercialInvoice.OtherCharge ?? 0,
            Currency = shipment.ShipmentInfo.ShipmentExport.CurrencyType,
            AmountSpecified = true
          };
          // If the misc charge lookup returns null, the type falls back to OTHER but its Specified
          // flag is false, so no type is sent.
          fwsShipment.CustomsClearanceDetail.CommercialInvoice.TaxesOrMiscellaneousChargeType = miscChargeType ?? TaxesOrMiscellaneousChargeType.OTHER;
          fwsShipment.CustomsClearanceDetail.CommercialInvoice.TaxesOrMiscellaneousChargeTypeSpecified = miscChargeType.HasValue;
          fwsShipment.CustomsClearanceDetail.CommercialInvoice.Comments = new[] { shipment.ShipmentInfo.ShipmentExport.CommercialInvoice.AdditionalComments };
          // A null TermsOfShipment passes null to the incoterm lookup instead of throwing.
          fwsShipment.CustomsClearanceDetail.CommercialInvoice.TermsOfSale = this.ELD_GetIncotermCode(shipment.ShipmentInfo.ShipmentExport.TermsOfShipment?.ToString());
        }

        fwsShipment.CustomsClearanceDetail.InsuranceCharges = new()
        {
          Amount = shipment.ShipmentInfo.ShipmentExport.CommercialInvoice.InsuranceCharge ?? 0,
          Currency = shipment.ShipmentInfo.ShipmentExport.CurrencyType,
          AmountSpecified = true
        };
      }

      // A null commodity list leaves Commodities as an empty array, and the total below then sums
      // to 0.
      IEnumerable<PackageCommodity> commodityList = this.GetPackageCommodities();
      List<OpenShip.Commodity> commodities = new();
      if (commodityList != null)
      {
        foreach (PackageCommodity commodity in commodityList)
        {
          // CustomsValue is the line total and UnitPrice is the per-unit value. For example, a
          // value of 12.50 with quantity 4 gives 50.00 and 12.50.
          OpenShip.Commodity fwsCommodity = new()
          {
            CustomsValue = new()
            {
              Amount = commodity.CommodityValue * commodity.CommodityQuantity,
              Currency = this.GetCurrency(),
              AmountSpecified = true
            },
            Description = commodity.CommodityDesc,
            HarmonizedCode = commodity.HarmonizedCode,
            CountryOfManufacture = RatingLookups.CountryLookup.ResolveCountry(commodity.CountryOfManufacture).IsoAlpha2,
            PartNumber = commodity.PartNumber,
            Quantity = commodity.CommodityQuantity,
            QuantitySpecified = true,
            QuantityUnits = commodity.CommodityUOM,
            Weight = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Weight()
            {
              Value = commodity.CommodityWeight,
              Units = this.GetWeightUnit(),
              UnitsSpecified = true,
              ValueSpecified = true
            },
            NumberOfPieces = shipment.ShipmentInfo.Packages.Where(x => x.PackageCommodityList != null && x.PackageCommodityList.Any(y => y.CommodityDesc == commodity.CommodityDesc && y.HarmonizedCode == commodity.HarmonizedCode)).Count().ToString(),
            UnitPrice = new()
            {
              Amount = commodity.CommodityValue,
              Currency = this.GetCurrency(),
              AmountSpecified = true
            }
          };

          // UsmcaDetail is added only when the export is NAFTA, the resolved country of
          // manufacture passes ELD_IsNorthAmerica, and the preference criterion parses. Otherwise
          // the commodity has no USMCA data.
          if (shipment.ShipmentInfo.ShipmentExport.IsNAFTA && this.ELD_IsNorthAmerica(fwsCommodity.CountryOfManufacture))
          {
            UsmcaOriginCriterionCode? originCriterion = this.ParseUsmcaOriginCriterionCode(commodity.NAFTAPrefCriterion);
            if (originCriterion.HasValue)
            {
              fwsCommodity.UsmcaDetail = new()
              {
                OriginCriterion = originCriterion.Value,
                OriginCriterionSpecified = true
              };
            }
          }

          commodities.Add(fwsCommodity);
          // Each licensed commodity adds the controlled-export service again, so the list can hold
          // duplicates. InternationalControlledExportDetail is overwritten each time, so the last
          // licensed commodity in the loop wins.
          if (!string.IsNullOrEmpty(commodity.LicenseExportNumber))
          {
            _ = commodity.ECCN;
            specialServiceTypes.Add(ShipmentSpecialServiceType.INTERNATIONAL_CONTROLLED_EXPORT_SERVICE.ToString());
            // A missing expiration date becomes default with Specified false, so no date is sent.
            fwsShipment.SpecialServicesRequested.InternationalControlledExportDetail = new()
            {
              LicenseOrPermitExpirationDate = commodity.LicenseExpirationDate ?? default,
              LicenseOrPermitExpirationDateSpecified = commodity.LicenseExpirationDate.HasValue,
              LicenseOrPermitNumber = commodity.LicenseExportNumber,
              Type = InternationalControlledExportType.DEA_236,
              TypeSpecified = true
            };
            if (IsFedexInternational())
            {
              fwsShipment.SpecialServicesRequested.InternationalControlledExportDetail.EntryNumber = "1";
              fwsShipment.SpecialServicesRequested.InternationalControlledExportDetail.ForeignTradeZoneCode = "1212";
            }
          }
        }
      }

      fwsShipment.CustomsClearanceDetail.Commodities = commodities.ToArray();
      // The default customs value is the sum of the commodity line totals in GetCurrency's
      // currency. The "Customs Value" option further down can replace it.
      fwsShipment.CustomsClearanceDetail.CustomsValue = new()
      {
        Amount = fwsShipment.CustomsClearanceDetail.Commodities.Select(x => x.CustomsValue.Amount).Sum(),
        Currency = this.GetCurrency(),
        AmountSpecified = true
      };

      // Description is always taken from SecondValue. Codes "01" through "10" map to option types.
      // Any other code leaves Type unset with its Specified flag false.
      if (this.shipmentOptions.ContainsName("Customs Processing Type"))
      {
        App.Shipping.Support.ReferenceValue customsProcessingInfo = this.shipmentOptions.FindByName("Customs Processing Type");
        fwsShipment.CustomsClearanceDetail.CustomsOptions = new()
        {
          Description = customsProcessingInfo.SecondValue
        };

        if (customsProcessingInfo.OptionValue == "01")
        {
          fwsShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.COURTESY_RETURN_LABEL;
          fwsShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
        }

        if (customsProcessingInfo.OptionValue == "02")
        {
          fwsShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.EXHIBITION_TRADE_SHOW;
          fwsShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
        }

        if (customsProcessingInfo.OptionValue == "03")
        {
          fwsShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.FAULTY_ITEM;
          fwsShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
        }

        if (customsProcessingInfo.OptionValue == "04")
        {
          fwsShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.FOLLOWING_REPAIR;
          fwsShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
        }

        if (customsProcessingInfo.OptionValue == "05")
        {
          fwsShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.FOR_REPAIR;
          fwsShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
        }

        if (customsProcessingInfo.OptionValue == "06")
        {
          fwsShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.ITEM_FOR_LOAN;
          fwsShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
        }

        if (customsProcessingInfo.OptionValue == "07")
        {
          fwsShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.OTHER;
          fwsShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
        }

        if (customsProcessingInfo.OptionValue == "08")
        {
          fwsShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.REJECTED;
          fwsShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
        }

        if (customsProcessingInfo.OptionValue == "09")
        {
          fwsShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.TRIAL;
          fwsShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
        }

        if (customsProcessingInfo.OptionValue == "10")
        {
          fwsShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.REPLACEMENT;
          fwsShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
        }
      }

      // The default bills duties to the sender on this account's FWS account number. The "Duty and
      // Tax Billing Options" option below can change the payment type and payor.
      fwsShipment.CustomsClearanceDetail.DutiesPayment = new()
      {
        PaymentType = PaymentType.SENDER,
        PaymentTypeSpecified = true,
        Payor = new()
        {
          ResponsibleParty = new()
          {
            AccountNumber = this.accountProperties.FwsAccountNumber
          },
        }
      };

      if (this.shipmentOptions.ContainsName("Duty and Tax Billing Options"))
      {
        App.Shipping.Support.ReferenceValue dutyAndTaxBillingOption = this.shipmentOptions.FindByName("Duty and Tax Billing Options");
        // PaymentTypeSpecified stays true from the default, so whatever ELD_GetPaymentType returns
        // is sent.
        fwsShipment.CustomsClearanceDetail.DutiesPayment.PaymentType = this.ELD_GetPaymentType(dutyAndTaxBillingOption.OptionValue);
        // A third-party account in SecondValue replaces the account number. Its country comes from
        // ThirdValue, or "United States" when ThirdValue is empty. Without an account, the whole
        // Payor is removed.
        if (!string.IsNullOrEmpty(dutyAndTaxBillingOption.SecondValue))
        {
          fwsShipment.CustomsClearanceDetail.DutiesPayment.Payor.ResponsibleParty.AccountNumber = dutyAndTaxBillingOption.SecondValue;
          fwsShipment.CustomsClearanceDetail.DutiesPayment.Payor.ResponsibleParty.Address = new()
          {
            CountryCode = RatingLookups.CountryLookup.ResolveCountry(!string.IsNullOrEmpty(dutyAndTaxBillingOption.ThirdValue) ? dutyAndTaxBillingOption.ThirdValue : "United States").IsoAlpha2
          };
        }
        else
        {
          fwsShipment.CustomsClearanceDetail.DutiesPayment.Payor = null;
        }
      }

      if (this.shipmentOptions.ContainsName("Broker Options"))
      {
        // Codes "03" and "04" also add BROKER_SELECT_OPTION to the service types. Other codes
        // leave ClearanceBrokerage as it was.
        switch (this.shipmentOptions.FindByName("Broker Options").OptionValue)
        {
          case "01":
            fwsShipment.CustomsClearanceDetail.ClearanceBrokerage = ClearanceBrokerageType.BROKER_INCLUSIVE;
            break;

          case "02":
            fwsShipment.CustomsClearanceDetail.ClearanceBrokerage = ClearanceBrokerageType.BROKER_INCLUSIVE_NON_RESIDENT_IMPORTER;
            break;

          case "03":
            fwsShipment.CustomsClearanceDetail.ClearanceBrokerage = ClearanceBrokerageType.BROKER_SELECT;
            specialServiceTypes.Add(ShipmentSpecialServiceType.BROKER_SELECT_OPTION.ToString());
            break;

          case "04":
            fwsShipment.CustomsClearanceDetail.ClearanceBrokerage = ClearanceBrokerageType.BROKER_SELECT_NON_RESIDENT_IMPORTER;
            specialServiceTypes.Add(ShipmentSpecialServiceType.BROKER_SELECT_OPTION.ToString());
            break;
        }

        // The flag is set even when no case matched, so the current ClearanceBrokerage value is
        // sent.
        fwsShipment.CustomsClearanceDetail.ClearanceBrokerageSpecified = true;
        // Only the first IMPORT_BROKER reference address is used, and Brokers is replaced by a
        // one-entry array. That broker's account number comes from the address's ReferenceNumber.
        WeltaZo.Integration.DataObjects.Shipping.Address importBrokerInfo = shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.IMPORT_BROKER);
        if (importBrokerInfo != null)
        {
          fwsShipment.CustomsClearanceDetail.Brokers = new OpenShip.BrokerDetail[]
          {
            new()
            {
              Type = BrokerType.IMPORT,
              TypeSpecified = true,
              Broker = new()
              {
                AccountNumber = importBrokerInfo.ReferenceNumber,
                Contact = new()
                {
                  CompanyName = importBrokerInfo.CompanyName,
                  PersonName = importBrokerInfo.ContactName,
                  EMailAddress = importBrokerInfo.EmailAddress,
                  PhoneNumber = importBrokerInfo.PhoneNumber,
                  FaxNumber = importBrokerInfo.FaxNumber
                },
                Address = new()
                {
                  StreetLines = this.GetAddressLines(new[] { importBrokerInfo.AddressLine1, importBrokerInfo.AddressLine2, importBrokerInfo.AddressLine3 }),
                  City = importBrokerInfo.City,
                  StateOrProvinceCode = importBrokerInfo.State,
                  PostalCode = importBrokerInfo.PostalCode,
                  CountryCode = RatingLookups.CountryLookup.ResolveCountry(importBrokerInfo.CountryName).IsoAlpha2
                }
              }
            }
          };
        }
      }

      decimal shipmentWeight;
      // The option's Amount must parse as a decimal with decimal.TryParse, which uses the current
      // culture. If the option is missing or the text does not parse, TotalWeight is left
      // untouched.
      if (this.shipmentOptions.ContainsName("Total Shipment Weight") && decimal.TryParse(this.shipmentOptions.FindByName("Total Shipment Weight").Amount, out shipmentWeight))
      {
        fwsShipment.TotalWeight = new()
        {
          Units = this.GetWeightUnit(),
          UnitsSpecified = true,
          Value = shipmentWeight,
          ValueSpecified = true
        };
      }

      decimal customsValue;
      // A parsable "Customs Value" option replaces the summed commodity total, with currency fixed
      // to USD instead of GetCurrency.
      if (this.shipmentOptions.ContainsName("Customs Value") && decimal.TryParse(this.shipmentOptions.FindByName("Customs Value").Amount, out customsValue))
      {
        fwsShipment.CustomsClearanceDetail.CustomsValue = new()
        {
          Currency = "USD",
          Amount = customsValue,
          AmountSpecified = true
        };
      }

      // The importer of record is taken from the first IMPORTING reference address and is added
      // only when the option is present. Its account number is this account's FWS number, not the
      // address's ReferenceNumber.
      if (this.shipmentOptions.ContainsName("Importer of Record"))
      {
        this.shipmentOptions.FindByName("Importer of Record");
        WeltaZo.Integration.DataObjects.Shipping.Address importerOfRecordInfo = shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.IMPORTING);
        if (importerOfRecordInfo != null)
        {
          fwsShipment.CustomsClearanceDetail.ImporterOfRecord = new()
          {
            AccountNumber = this.accountProperties.FwsAccountNumber,
            Contact = new()
            {
              CompanyName = importerOfRecordInfo.CompanyName,
              PhoneNumber = importerOfRecordInfo.PhoneNumber,
              PersonName = importerOfRecordInfo.ContactName,
              EMailAddress = importerOfRecordInfo.EmailAddress,
              FaxNumber = importerOfRecordInfo.FaxNumber
            },
            Address = new()
            {
              StreetLines = this.GetAddressLines(new[] { importerOfRecordInfo.AddressLine1, importerOfRecordInfo.AddressLine2, importerOfRecordInfo.AddressLine3 }),
              City = importerOfRecordInfo.City,
              StateOrProvinceCode = importerOfRecordInfo.State,
              PostalCode = importerOfRecordInfo.PostalCode,
              CountryCode = RatingLookups.CountryLookup.ResolveCountry(importerOfRecordInfo.CountryName).IsoAlpha2
            }
          };
        }
      }

      // The exporter ID is added as a PERSONAL_STATE TIN to the first broker detail, keeping any
      // TINs it already has.
      if (shipment.ShipmentInfo.ShipmentExport.ExporterIdentificationNumber != null && !string.IsNullOrEmpty(shipment.ShipmentInfo.ShipmentExport.ExporterIdentificationNumber.Number))
      {
        OpenShip.BrokerDetail brokerDetails = new List<OpenShip.BrokerDetail>(fwsShipment.CustomsClearanceDetail.Brokers ?? new OpenShip.BrokerDetail[0]).FirstOrDefault();
        if (brokerDetails == null)
        {
          brokerDetails = new();
        }

        if (brokerDetails.Broker == null)
        {
          brokerDetails.Broker = new();
        }

        List<OpenShip.TaxpayerIdentification> tinDetails = new(brokerDetails.Broker.Tins ?? new OpenShip.TaxpayerIdentification[0]);
        tinDetails.Add(new()
        {
          TinType = TinType.PERSONAL_STATE,
          Number = shipment.ShipmentInfo.ShipmentExport.ExporterIdentificationNumber.Number
        });
        brokerDetails.Broker.Tins = tinDetails.ToArray();
      }

      // The sender ID is appended to the shipper's existing TINs rather than replacing them.
      if (shipment.ShipmentInfo.ShipmentExport.SenderIdentificationNumber != null && !string.IsNullOrEmpty(shipment.ShipmentInfo.ShipmentExport.SenderIdentificationNumber.Number))
      {
        List<OpenShip.TaxpayerIdentification> tinDetails = new(fwsShipment.Shipper.Tins ?? new OpenShip.TaxpayerIdentification[0]);
        tinDetails.Add(new()
        {
          TinType = TinType.PERSONAL_STATE,
          Number = shipment.ShipmentInfo.ShipmentExport.SenderIdentificationNumber.Number
        });
        fwsShipment.Shipper.Tins = tinDetails.ToArray();
      }

      // The recipient ID is appended the same way to the recipient's TINs.
      if (shipment.ShipmentInfo.ShipmentExport.RecipientIdentificationNumber != null && !string.IsNullOrEmpty(shipment.ShipmentInfo.ShipmentExport.RecipientIdentificationNumber.Number))
      {
        List<OpenShip.TaxpayerIdentification> tinDetails = new(fwsShipment.Recipient.Tins ?? new OpenShip.TaxpayerIdentification[0]);
        tinDetails.Add(new()
        {
          TinType = TinType.PERSONAL_STATE,
          Number = shipment.ShipmentInfo.ShipmentExport.RecipientIdentificationNumber.Number
        });
        fwsShipment.Recipient.Tins = tinDetails.ToArray();
      }

      // This replaces any TermsOfSale set from the invoice block above. TermsOfShipment must have
      // a value here, because reading .Value on an empty nullable throws
      // InvalidOperationException.
      if (this.shipmentOptions.ContainsName("Terms of Sale"))
      {
        this.shipmentOptions.FindByName("Terms of Sale");
        if (fwsShipment.CustomsClearanceDetail.CommercialInvoice == null)
        {
          fwsShipment.CustomsClearanceDetail.CommercialInvoice = new();
        }

        fwsShipment.CustomsClearanceDetail.CommercialInvoice.TermsOfSale = this.ELD_GetIncotermCode(shipment.ShipmentInfo.ShipmentExport.TermsOfShipment.Value.ToString());
      }

      // The ITAR service is added, with its license or exemption number taken from the option's
      // SecondValue.
      if (this.shipmentOptions.ContainsName("ITAR (International Traffic in Arms Regulations)"))
      {
        App.Shipping.Support.ReferenceValue itarInfo = this.shipmentOptions.FindByName("ITAR (International Traffic in Arms Regulations)");
        specialServiceTypes.Add(ShipmentSpecialServiceType.INTERNATIONAL_TRAFFIC_IN_ARMS_REGULATIONS.ToString());
        fwsShipment.SpecialServicesRequested.InternationalTrafficInArmsRegulationsDetail = new()
        {
          LicenseOrExemptionNumber = itarInfo.SecondValue
        };
      }

      // SetDocumentTypes gets the list before it is written back, so anything it adds to the list
      // is included.
      this.SetDocumentTypes(fwsShipment, specialServiceTypes);
      // This replaces the whole SpecialServiceTypes array with the built list. Duplicates are
      // kept, and ToString on the strings leaves them unchanged.
      fwsShipment.SpecialServicesRequested.SpecialServiceTypes = specialServiceTypes.Select(x => x.ToString()).ToArray();
    }
  }
}
