/*
 * Fills the customs, export and special-service parts of an outgoing ship request for
 * international shipments, on top of the setup shared through FwsBaseClient. The overridden
 * SetSpecialServices does the work. It returns at once when the shipment carries no export data.
 * Otherwise it reads the shipment's export info, the current package's commodities and the
 * selected accessorial options, and writes customs clearance detail, commodities, duties payment,
 * brokerage, taxpayer IDs and trade-document requests onto the request. Special service type names
 * are gathered in a local list seeded from the request and written back only at the very end,
 * after HandleElectronicTradeDocuments has added its own. Private helpers turn short option codes
 * into the proxy's enum values or terms-of-sale text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
using WeltaZo.Integration.BaseClasses;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo.Carriers.Fdx.Fws
{
    /// <summary>
    /// Ship-request client that adds international customs and trade-document details to a request
    /// before it is sent; all shipment, package and option data come through the members it
    /// inherits.
    /// </summary>
    internal class FwsShipClient : FwsBaseClient
    {
        /// <summary>
        /// Passes every argument straight to the base client; this class keeps no state of its own,
        /// so everything below reads the inherited ShipRequest, Package, Accessorials, Site and
        /// account properties.
        /// </summary>
        public FwsShipClient(Site site, WebServicesAuthenticationCredential fwsCredentials, FdxAccountProperties accountProperties, ShipService service, WeltaZo.Core.Shipment shipment, Package package, Accessorials accessorials)
            : base(site, fwsCredentials, accountProperties, service, shipment, package, accessorials)
        {
        }

        /// <summary>
        /// Mutates the given request in place in a fixed order. The local specialServices list is
        /// written back onto the request only in the last statement, so any new step that adds a
        /// special service must run before that write. Later steps can overwrite earlier ones: the
        /// Terms of Sale option replaces the terms set from the commercial invoice, and the duty
        /// billing option replaces the default sender payment.
        /// </summary>
        public override void SetSpecialServices(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ProcessShipmentRequest request)
        {
            // Without export data the shipment is treated as not needing customs detail, and the
            // request is left exactly as it came in, including its special service types.
            if (this.ShipRequest.ShipmentInfo.ShipmentExport == null)
                return;

            // Later steps write ITAR, controlled-export and ETD details onto
            // SpecialServicesRequested, so the object must exist before they run.
            if (request.RequestedShipment.SpecialServicesRequested == null)
                request.RequestedShipment.SpecialServicesRequested = new ShipmentSpecialServicesRequested();

            // Copies the service types already on the request so the ones added below are appended
            // to them rather than replacing them; the full list is assigned back at the end.
            var specialServices = new List<string>(request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes);

            // Every following customs step writes into CustomsClearanceDetail, so it is created
            // here if the base setup left it empty.
            if (request.RequestedShipment.CustomsClearanceDetail == null)
                request.RequestedShipment.CustomsClearanceDetail = new CustomsClearanceDetail();

            // Documents-only shipments are declared DOCUMENTS_ONLY; every other export is declared
            // NON_DOCUMENTS.
            request.RequestedShipment.CustomsClearanceDetail.DocumentContent = this.ShipRequest.ShipmentInfo.ShipmentExport.IsDocumentsOnly ? InternationalDocumentContentType.DOCUMENTS_ONLY : InternationalDocumentContentType.NON_DOCUMENTS;
            // The proxy pairs optional value fields with a Specified flag that tells the
            // serializer whether to send the value; the same pattern recurs throughout this
            // method.
            request.RequestedShipment.CustomsClearanceDetail.DocumentContentSpecified = true;

            if (this.ShipRequest.ShipmentInfo.ShipmentExport.IsNAFTA)
            {
                // Replaces any existing regulatory controls with a one-item array holding USMCA;
                // non-NAFTA shipments keep whatever was there.
                request.RequestedShipment.CustomsClearanceDetail.RegulatoryControls = new RegulatoryControlType[] { RegulatoryControlType.USMCA };
            }

            // Only one commodity is supported for now - required to update packaging type to the commodity
            RequestedPackageLineItem requestedPackageLineItem = request.RequestedShipment.RequestedPackageLineItems.FirstOrDefault();
            // Only the first requested package line item receives the physical packaging type;
            // with no line items this step is skipped and nothing else changes.
            if (requestedPackageLineItem != null)
            {
                // The export packaging code is mapped by GetPhysicalPackagingType, which falls
                // back to BOX for empty or unknown codes, so this assignment always sets a value.
                requestedPackageLineItem.PhysicalPackaging = GetPhysicalPackagingType(this.ShipRequest.ShipmentInfo.ShipmentExport.PackagingType);
            }

            List<Commodity> commodities;
            string passportId;

            // The passport customs ID is only considered when IsCanada() holds.
            if (IsCanada())
            {
                // Reads the reference stored under "ReferenceS4" for this shipment and package.
                passportId = WeltaZo.BestPractices.V10.BestPractice.GetReferenceValue(this.ShipRequest.ShipmentInfo, this.Package, "ReferenceS4");
                // The match is case-sensitive: the reference must contain "PASSPORT" in capitals,
                // and an empty or missing reference adds no customs ID.
                if (!String.IsNullOrEmpty(passportId) && passportId.Contains("PASSPORT"))
                {
                    // Sets a passport-type recipient customs ID with a fixed Value rather than
                    // text taken from the reference.
                    request.RequestedShipment.CustomsClearanceDetail.RecipientCustomsId =
                        new RecipientCustomsId()
                        {
                            Type = RecipientCustomsIdType.PASSPORT,
                            TypeSpecified = true,
                            Value = "12345678"
                        };
                }
            }

            // ExportDetail
            if (!string.IsNullOrEmpty(this.ShipRequest.ShipmentInfo.ShipmentExport.FTSRExcemptionNumber))
            {
                // ExportDetail is built only when an FTSR exemption number is given; the
                // destination uses the ship-to country name, and the compliance statement starts
                // out as the exemption text itself.
                request.RequestedShipment.CustomsClearanceDetail.ExportDetail = new ExportDetail
                {
                    DestinationControlDetail = new DestinationControlDetail
                    {
                        DestinationCountries = this.ShipRequest.ShipmentInfo.ShipToAddress.CountryName,
                        StatementTypes = new DestinationControlStatementType[1]
                    },
                    ExportComplianceStatement = this.ShipRequest.ShipmentInfo.ShipmentExport.FTSRExcemptionNumber
                };

                // The Canadian branch adjusts the export detail just built, setting a B13A filing
                // option and, for three keywords, replacing the compliance statement.
                if (this.IsCanada())
                {
                    // Resolves the site's country name to its ISO alpha-2 code to tell whether the
                    // shipper itself sits in Canada.
                    string countryIso = WKCountryService.GetCountry(this.Site.Address.CountryName).IsoAlpha2;
                    if(countryIso.Equals("CA", System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Matching is case-insensitive (the third argument of string.Compare).
                        // "not_required" clears the statement to an empty string and sets B13A
                        // filing to NOT_REQUIRED.
                        if (string.Compare(this.ShipRequest.ShipmentInfo.ShipmentExport.FTSRExcemptionNumber, "NOT_REQUIRED", true) == 0)
                        {
                            // The statement text would otherwise still be the keyword copied in
                            // when ExportDetail was built.
                            request.RequestedShipment.CustomsClearanceDetail.ExportDetail.ExportComplianceStatement = string.Empty;
                            request.RequestedShipment.CustomsClearanceDetail.ExportDetail.B13AFilingOption = B13AFilingOptionType.NOT_REQUIRED;
                            request.RequestedShipment.CustomsClearanceDetail.ExportDetail.B13AFilingOptionSpecified = true;
                        }
                        // Like the case above, but the keyword is replaced with a fixed statement
                        // value instead of an empty string.
                        if (string.Compare(this.ShipRequest.ShipmentInfo.ShipmentExport.FTSRExcemptionNumber, "FILED_ELECTRONICALLY", true) == 0)
                        {
                            request.RequestedShipment.CustomsClearanceDetail.ExportDetail.ExportComplianceStatement = "V121245451XCVXCBNBV1253";
                            request.RequestedShipment.CustomsClearanceDetail.ExportDetail.B13AFilingOption = B13AFilingOptionType.NOT_REQUIRED;
                            request.RequestedShipment.CustomsClearanceDetail.ExportDetail.B13AFilingOptionSpecified = true;
                        }
                        // Third keyword case: a different fixed statement value, with B13A filing
                        // again NOT_REQUIRED. Any other exemption text from a Canadian site keeps
                        // that text as the statement and sets no B13A option at all.
                        if (string.Compare(this.ShipRequest.ShipmentInfo.ShipmentExport.FTSRExcemptionNumber, "SUMMARY_REPORTING", true) == 0)
                        {
                            request.RequestedShipment.CustomsClearanceDetail.ExportDetail.ExportComplianceStatement = "DSGFH12";
                            request.RequestedShipment.CustomsClearanceDetail.ExportDetail.B13AFilingOption = B13AFilingOptionType.NOT_REQUIRED;
                            request.RequestedShipment.CustomsClearanceDetail.ExportDetail.B13AFilingOptionSpecified = true;
                        }
                    }
                    else
                    {
                        // When the site is outside Canada, B13A filing is always marked
                        // NOT_REQUIRED and the compliance statement keeps the exemption number as
                        // given.
                        request.RequestedShipment.CustomsClearanceDetail.ExportDetail.B13AFilingOption = B13AFilingOptionType.NOT_REQUIRED;
                        request.RequestedShipment.CustomsClearanceDetail.ExportDetail.B13AFilingOptionSpecified = true;
                    }
                }
            }

            // Commerical Invoice
            if (this.ShipRequest.ShipmentInfo.ShipmentExport.CommercialInvoice != null)
            {
                // A fresh CommercialInvoice replaces any existing one whenever export data
                // includes an invoice, even if the flag below is off, in which case only the
                // insurance charge further down is filled.
                request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice = new CommercialInvoice();

                // The flag gates the invoice's declaration, charges, comments and terms; without
                // it the invoice object stays empty.
                if (this.ShipRequest.ShipmentInfo.ShipmentExport.CommercialInvoiceFlag)
                {
                    // Maps the misc-charge code to a charge type; unknown codes return null and
                    // are handled two statements below.
                    TaxesOrMiscellaneousChargeType? costType = SetCostType(this.ShipRequest.ShipmentInfo.ShipmentExport.CommercialInvoice.MiscCharge);

                    request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.DeclarationStatement = this.ShipRequest.ShipmentInfo.ShipmentExport.CommercialInvoice.DeclarationStatement;
                    // A missing freight charge is sent as 0 in the export currency rather than
                    // left out.
                    request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.FreightCharge = new Money()
                    {
                        Amount = this.ShipRequest.ShipmentInfo.ShipmentExport.CommercialInvoice.FreightCharge ?? 0,
                        Currency = this.ShipRequest.ShipmentInfo.ShipmentExport.CurrencyType
                    };
                    // The other-charge amount also defaults to 0 when not given.
                    request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.TaxesOrMiscellaneousCharge = new Money()
                    {
                        Amount = this.ShipRequest.ShipmentInfo.ShipmentExport.CommercialInvoice.OtherCharge ?? 0,
                        Currency = this.ShipRequest.ShipmentInfo.ShipmentExport.CurrencyType
                    };
                    // An unmapped code still stores OTHER, but the Specified flag is false, so the
                    // type is not sent; code "06" maps to OTHER too, and that one is sent.
                    // Example: "03" yields COMMISSIONS with Specified true; "99" yields OTHER with
                    // Specified false.
                    request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.TaxesOrMiscellaneousChargeType = costType ?? TaxesOrMiscellaneousChargeType.OTHER;
                    request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.TaxesOrMiscellaneousChargeTypeSpecified = costType.HasValue;

                    // Always a one-element array, holding the additional comments text as is, even
                    // when that text is null or empty.
                    request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.Comments = new string[] { this.ShipRequest.ShipmentInfo.ShipmentExport.CommercialInvoice.AdditionalComments };

                    // Turns the terms-of-shipment code into a terms-of-sale string; unknown codes
                    // give an empty string. The Terms of Sale option step later in this method
                    // overwrites this value.
                    request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.TermsOfSale = this.GetTermsOfSaleString(this.ShipRequest.ShipmentInfo.ShipmentExport.TermsOfShipment);
                }

                // Insurance is set whenever an invoice exists, independent of the flag, and a
                // missing amount becomes 0.
                request.RequestedShipment.CustomsClearanceDetail.InsuranceCharges = new Money()
                {
                    Amount = this.ShipRequest.ShipmentInfo.ShipmentExport.CommercialInvoice.InsuranceCharge ?? 0,
                    Currency = this.ShipRequest.ShipmentInfo.ShipmentExport.CurrencyType
                };
            }

            // Commodities
            commodities = new List<Commodity>();
            // Only the current package's commodities are listed; with no list, an empty commodity
            // array is still sent and the customs value totals 0.
            if (this.Package.PackageCommodityList != null)
            {
                // Each commodity becomes one proxy Commodity. A commodity that carries an export
                // license also turns on the controlled-export service.
                foreach (var commodity in this.Package.PackageCommodityList)
                {
                    // The country of manufacture is looked up as an ISO alpha-2 code; when the
                    // lookup returns null an empty string is sent, which later also makes the
                    // NAFTA origin check fail.
                    Country country = WKCountryService.GetCountry(commodity.CountryOfManufacture, CountryIsoType.IsoAlpha2);
                    // CustomsValue is the line total, unit value times quantity: 4 units at 12.50
                    // give 50.00. UnitPrice below carries the per-unit 12.50.
                    Commodity newCommodity = new Commodity()
                    {
                        CustomsValue = new Money()
                        {
                            Amount = commodity.CommodityValue * commodity.CommodityQuantity,
                            Currency = GetCurrencyCode()
                        },
                        Description = commodity.CommodityDesc,
                        HarmonizedCode = commodity.HarmonizedCode,
                        CountryOfManufacture = country == null ? "" : country.IsoAlpha2,
                        PartNumber = commodity.PartNumber,
                        Quantity = commodity.CommodityQuantity, 
                        QuantitySpecified = true,
                        QuantityUnits = commodity.CommodityUOM,
                        Weight = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Weight()
                        {
                            Value = commodity.CommodityWeight,
                            Units = GetWeightUnits()
                        },
                        NumberOfPieces = this.ShipRequest.ShipmentInfo.Packages.Where(x =>
                             x.PackageCommodityList != null && x.PackageCommodityList.Any(y =>
                                y.CommodityDesc == commodity.CommodityDesc &&
                                y.HarmonizedCode == commodity.HarmonizedCode
                             )
                        ).Count().ToString(),
                        UnitPrice = new Money()
                        {
                            Amount = commodity.CommodityValue,
                            Currency = GetCurrencyCode()
                        }
                    };

                    // USMCA detail is added only when the shipment is NAFTA, the origin resolves
                    // to US, MX or CA, and the criterion code maps to a known value; otherwise
                    // UsmcaDetail stays unset for that commodity.
                    if (this.ShipRequest.ShipmentInfo.ShipmentExport.IsNAFTA)
                    {
                        // The check receives the alpha-2 code set just above, which
                        // IsNaftaCountryOfOrigin resolves again through the country service.
                        if (IsNaftaCountryOfOrigin(newCommodity.CountryOfManufacture))
                        {
                            // Returns null for blank or unknown codes, which skips the detail
                            // instead of sending a wrong criterion.
                            var originCriterion = GetUsmcaOriginCriterionCode(commodity.NAFTAPrefCriterion);
                            if (originCriterion != null)
                            {
                                newCommodity.UsmcaDetail = new UsmcaCommodityDetail()
                                {
                                    OriginCriterion = originCriterion.Value,
                                    OriginCriterionSpecified = true
                                };
                            }
                        }
                    }

                    // The commodity is added before the license check, so a licensed commodity is
                    // listed exactly once like any other.
                    commodities.Add(newCommodity);

                    // Runs once per licensed commodity: each adds the controlled-export service
                    // name again, and each replaces InternationalControlledExportDetail, so after
                    // the loop the detail holds the last licensed commodity's data.
                    if (!string.IsNullOrEmpty(commodity.LicenseExportNumber))
                    {
                        specialServices.Add(ShipmentSpecialServiceType.INTERNATIONAL_CONTROLLED_EXPORT_SERVICE.ToString());
                        // A missing expiration date is stored as DateTime.MinValue with its
                        // Specified flag false, so no date is sent.
                        request.RequestedShipment.SpecialServicesRequested.InternationalControlledExportDetail = new InternationalControlledExportDetail()
                        {
                            LicenseOrPermitExpirationDate = commodity.LicenseExpirationDate ?? DateTime.MinValue,
                            LicenseOrPermitExpirationDateSpecified = commodity.LicenseExpirationDate.HasValue,
                            LicenseOrPermitNumber = commodity.LicenseExportNumber,
                            Type = InternationalControlledExportType.DEA_236
                        };

                        // For the IsCanada() case, fixed entry number and foreign trade zone
                        // values are added to the controlled-export detail.
                        if (this.IsCanada())
                        {
                            request.RequestedShipment.SpecialServicesRequested.InternationalControlledExportDetail.EntryNumber = "1";
                            request.RequestedShipment.SpecialServicesRequested.InternationalControlledExportDetail.ForeignTradeZoneCode = "1212";
                        }
                    }
                }
            }

            // Assigned even when empty, so Commodities is never null for the sum below.
            request.RequestedShipment.CustomsClearanceDetail.Commodities = commodities.ToArray();

            // Total customs value is the sum of the line totals computed above: lines of 50.00 and
            // 30.00 give 80.00; an empty list gives 0.
            request.RequestedShipment.CustomsClearanceDetail.CustomsValue = new Money()
            {
                Amount = request.RequestedShipment.CustomsClearanceDetail.Commodities.Select(x => x.CustomsValue.Amount).Sum(),
                Currency = GetCurrencyCode()
            };

            // Customs Options
            if (this.Accessorials.HasAccessorialOption("Customs Processing Type"))
            {
                // The option's DisplayValue becomes the description, and its two-digit Value picks
                // the customs option type in the checks below.
                var customsProcessingTypeOption = this.Accessorials.GetAccessorialOption("Customs Processing Type");
                request.RequestedShipment.CustomsClearanceDetail.CustomsOptions = new CustomsOptionDetail();
                request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Description = customsProcessingTypeOption.DisplayValue;

                // The codes run from "01" to "10"; at most one check can match. An unmatched value
                // leaves CustomsOptions with only a description and TypeSpecified false, so no
                // type is sent.
                if (customsProcessingTypeOption.Value == "01")  // Courtesy Return Label
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.COURTESY_RETURN_LABEL;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
                if (customsProcessingTypeOption.Value == "02")  // Exhibition/Trade Show
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.EXHIBITION_TRADE_SHOW;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
                if (customsProcessingTypeOption.Value == "03")  // Faulty Item
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.FAULTY_ITEM;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
                if (customsProcessingTypeOption.Value == "04")  // Following Repair
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.FOLLOWING_REPAIR;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
                if (customsProcessingTypeOption.Value == "05")  // For Repair
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.FOR_REPAIR;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
                if (customsProcessingTypeOption.Value == "06")  // Item For Loan
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.ITEM_FOR_LOAN;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
                if (customsProcessingTypeOption.Value == "07")  // Other
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.OTHER;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
                if (customsProcessingTypeOption.Value == "08")  // Rejected
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.REJECTED;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
                if (customsProcessingTypeOption.Value == "09")  // Trial
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.TRIAL;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
                if (customsProcessingTypeOption.Value == "10")  // Replacement
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.REPLACEMENT;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
            }

            // Duties And Taxes
            request.RequestedShipment.CustomsClearanceDetail.DutiesPayment = new Payment()
            {
                PaymentType = PaymentType.SENDER,
                Payor = new Payor()
                {
                    ResponsibleParty = new Party()
                    {
                        AccountNumber = FwsAccountProperties.FwsAccountNumber,
                    }
                }
            };

            // Duty and Tax Billing Options
            if (this.Accessorials.HasAccessorialOption("Duty and Tax Billing Options"))
            {
                // Overrides the default duties payment built just above, which names the sender
                // and this client's FWS account. "T" selects third party, "R" recipient, and
                // anything else sender.
                var billingAccountingOption = this.Accessorials.GetAccessorialOption("Duty and Tax Billing Options");
                request.RequestedShipment.CustomsClearanceDetail.DutiesPayment.PaymentType = this.GetDutyTaxType(billingAccountingOption.Value);
                // A non-empty DisplayValue is taken as the payor's account number; its country
                // comes from the option's Parameter, or from "United States" when Parameter is
                // empty.
                if (!string.IsNullOrEmpty(billingAccountingOption.DisplayValue))
                {
                    request.RequestedShipment.CustomsClearanceDetail.DutiesPayment.Payor.ResponsibleParty.AccountNumber = billingAccountingOption.DisplayValue;
                    request.RequestedShipment.CustomsClearanceDetail.DutiesPayment.Payor.ResponsibleParty.Address = new Address()
                    {
                        CountryCode = WKCountryService.GetCountry(!string.IsNullOrEmpty(billingAccountingOption.Parameter) ? billingAccountingOption.Parameter : "United States", CountryIsoType.IsoAlpha2).IsoAlpha2
                    };
                }
                else
                {
                    // With no account number in the option, the payor is removed entirely, leaving
                    // only the payment type.
                    request.RequestedShipment.CustomsClearanceDetail.DutiesPayment.Payor = null;
                }
            }

            // Broker Options
            if (this.Accessorials.HasAccessorialOption("Broker Options"))
            {
                // Option values "01" to "04" pick the brokerage type. The two broker-select
                // variants also add BROKER_SELECT_OPTION to the special services.
                var brokerOption = this.Accessorials.GetAccessorialOption("Broker Options");
                switch (brokerOption.Value)
                {
                    case "01":
                        request.RequestedShipment.CustomsClearanceDetail.ClearanceBrokerage = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ClearanceBrokerageType.BROKER_INCLUSIVE;
                        break;
                    case "02":
                        request.RequestedShipment.CustomsClearanceDetail.ClearanceBrokerage = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ClearanceBrokerageType.BROKER_INCLUSIVE_NON_RESIDENT_IMPORTER;
                        break;
                    case "03":
                        request.RequestedShipment.CustomsClearanceDetail.ClearanceBrokerage = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ClearanceBrokerageType.BROKER_SELECT;
                        specialServices.Add(ShipmentSpecialServiceType.BROKER_SELECT_OPTION.ToString());
                        break;
                    case "04": 
                        request.RequestedShipment.CustomsClearanceDetail.ClearanceBrokerage = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ClearanceBrokerageType.BROKER_SELECT_NON_RESIDENT_IMPORTER;
                        specialServices.Add(ShipmentSpecialServiceType.BROKER_SELECT_OPTION.ToString());
                        break;
                }
                // Specified is set whatever value the switch saw, so a value outside "01" to "04"
                // sends the brokerage enum's default value.
                request.RequestedShipment.CustomsClearanceDetail.ClearanceBrokerageSpecified = true;
            
                // The first reference address of type Broker supplies the broker party. It is
                // looked up only when the Broker Options accessorial is selected, so a broker
                // address without that option is not sent.
                var brokerAddress = this.ShipRequest.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.Broker);
                if (brokerAddress != null)
                {
                    // Replaces any existing broker list with a single import broker built from the
                    // reference address. Its account number is the address's reference number, and
                    // its street lines go through GetStreetLines.
                    request.RequestedShipment.CustomsClearanceDetail.Brokers = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.BrokerDetail[]
                    {
                        new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.BrokerDetail()
                        {
                            Type = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.BrokerType.IMPORT,
                            TypeSpecified = true,
                            Broker = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Party()
                            {
                                AccountNumber = brokerAddress.ReferenceNumber,
                                Contact = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Contact()
                                {
                                    CompanyName = brokerAddress.CompanyName,
                                    PersonName = brokerAddress.ContactName,
                                    EMailAddress = brokerAddress.EmailAddress,
                                    PhoneNumber = brokerAddress.PhoneNumber,
                                    FaxNumber = brokerAddress.FaxNumber
                                },
                                Address = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Address()
                                {
                                    StreetLines = GetStreetLines(new string[] { brokerAddress.AddressLine1, brokerAddress.AddressLine2, brokerAddress.AddressLine3 }),
                                    City = brokerAddress.City,
                                    StateOrProvinceCode = brokerAddress.State,
                                    PostalCode = brokerAddress.PostalCode,
                                    CountryCode = WKCountryService.GetCountry(brokerAddress.CountryName, CountryIsoType.IsoAlpha2).IsoAlpha2
                                },
                            }
                        }
                    }; ;
                }
            }

            // Importer of Record
            if (this.Accessorials.HasAccessorialOption("Importer of Record"))
            {
                // Consignee
                var consigneeAddress = this.ShipRequest.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.Consignee);
                // The importer of record is the first Consignee reference address; without one,
                // the option has no effect.
                if (consigneeAddress != null)
                {
                    // The party uses this client's own FWS account number rather than any number
                    // from the consignee address, while contact and address come from the
                    // consignee.
                    request.RequestedShipment.CustomsClearanceDetail.ImporterOfRecord = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Party()
                    {
                        AccountNumber = this.FwsAccountProperties.FwsAccountNumber,
                        Contact = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Contact()
                        {
                            CompanyName = consigneeAddress.CompanyName,
                            PhoneNumber = consigneeAddress.PhoneNumber,
                            PersonName = consigneeAddress.ContactName,
                            EMailAddress = consigneeAddress.EmailAddress,
                            FaxNumber = consigneeAddress.FaxNumber
                        },
                        Address = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Address()
                        {
                            StreetLines = GetStreetLines(new string[] { consigneeAddress.AddressLine1, consigneeAddress.AddressLine2, consigneeAddress.AddressLine3 }),
                            City = consigneeAddress.City,
                            StateOrProvinceCode = consigneeAddress.State,
                            PostalCode = consigneeAddress.PostalCode,
                            CountryCode = WKCountryService.GetCountry(consigneeAddress.CountryName, CountryIsoType.IsoAlpha2).IsoAlpha2
                        },
                    };
                }
            }

            // International Detail
            if (this.ShipRequest.ShipmentInfo.ShipmentExport.ExporterIdentificationNumber != null && !string.IsNullOrEmpty(this.ShipRequest.ShipmentInfo.ShipmentExport.ExporterIdentificationNumber.Number))
            {
                // Works on the first existing broker detail, creating a broker detail and party
                // when there are none. The exporter TIN is appended to that party's existing TINs,
                // never replacing them.
                var brokerDetail = new List<BrokerDetail>(request.RequestedShipment.CustomsClearanceDetail.Brokers ?? new BrokerDetail[] { }).FirstOrDefault();
                if (brokerDetail == null)
                    brokerDetail = new BrokerDetail();

                if (brokerDetail.Broker == null)
                    brokerDetail.Broker = new Party();

                var tins = new List<TaxpayerIdentification>(brokerDetail.Broker.Tins ?? new TaxpayerIdentification[] { });
                // The exporter ID is added with TinType PERSONAL_STATE; the sender and recipient
                // IDs below use the same type.
                tins.Add(new TaxpayerIdentification() { TinType = TinType.PERSONAL_STATE, Number = this.ShipRequest.ShipmentInfo.ShipmentExport.ExporterIdentificationNumber.Number });
                brokerDetail.Broker.Tins = tins.ToArray();
            }

            // The sender ID is appended to the shipper's existing TINs only when it has a
            // non-empty number; a null ID object or empty number adds nothing.
            if (this.ShipRequest.ShipmentInfo.ShipmentExport.SenderIdentificationNumber != null && !string.IsNullOrEmpty(this.ShipRequest.ShipmentInfo.ShipmentExport.SenderIdentificationNumber.Number))
            {
                var tins = new List<TaxpayerIdentification>(request.RequestedShipment.Shipper.Tins ?? new TaxpayerIdentification[] { });
                tins.Add(new TaxpayerIdentification() { TinType = TinType.PERSONAL_STATE, Number = this.ShipRequest.ShipmentInfo.ShipmentExport.SenderIdentificationNumber.Number });
                request.RequestedShipment.Shipper.Tins = tins.ToArray();
            }

            // The recipient ID follows the same rule and is appended to the recipient's existing
            // TINs.
            if (this.ShipRequest.ShipmentInfo.ShipmentExport.RecipientIdentificationNumber != null && !string.IsNullOrEmpty(this.ShipRequest.ShipmentInfo.ShipmentExport.RecipientIdentificationNumber.Number))
            {
                var tins = new List<TaxpayerIdentification>(request.RequestedShipment.Recipient.Tins ?? new TaxpayerIdentification[] { });
                tins.Add(new TaxpayerIdentification() { TinType = TinType.PERSONAL_STATE, Number = this.ShipRequest.ShipmentInfo.ShipmentExport.RecipientIdentificationNumber.Number });
                request.RequestedShipment.Recipient.Tins = tins.ToArray();
            }

            // Terms of Sale
            if (this.Accessorials.HasAccessorialOption("Terms of Sale"))
            {
                // When the commercial-invoice step did not run, an empty invoice is created here
                // to hold only the terms of sale.
                if(request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice == null)
                {
                    request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice = new CommercialInvoice();
                }
                // Runs after the commercial-invoice step and overwrites any TermsOfSale it set;
                // the terms still come from the shipment's terms of shipment, not from the
                // option's own value.
                request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.TermsOfSale = GetTermsOfSaleString(this.ShipRequest.ShipmentInfo.ShipmentExport.TermsOfShipment.Value);
            }

            if (this.Accessorials.HasAccessorialOption("ITAR (International Traffic in Arms Regulations)"))
            {
                // The option's DisplayValue is sent as the ITAR license or exemption number, and
                // the ITAR special service is added to the list.
                var itarOption = this.Accessorials.GetAccessorialOption("ITAR (International Traffic in Arms Regulations)");
                specialServices.Add(ShipmentSpecialServiceType.INTERNATIONAL_TRAFFIC_IN_ARMS_REGULATIONS.ToString());
                request.RequestedShipment.SpecialServicesRequested.InternationalTrafficInArmsRegulationsDetail = new InternationalTrafficInArmsRegulationsDetail()
                {
                    LicenseOrExemptionNumber = itarOption.DisplayValue
                };
            }

            // Must come before the final assignment, since it may add ELECTRONIC_TRADE_DOCUMENTS
            // to the same list; the NAFTA flag picks the USMCA or the plain certificate of origin.
            this.HandleElectronicTradeDocuments(request, specialServices, this.ShipRequest.ShipmentInfo.ShipmentExport.IsNAFTA);

            // Writes the accumulated list back: the service types already on the request followed
            // by every one added in this method, in the order added, duplicates included.
            request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes = specialServices.Select(x => x.ToString()).ToArray();
        }

        #region - ETD Documents

        /// <summary>
        /// Normalizes null to empty and upper-cases the input, so "d" and "D" both match. Each
        /// criterion accepts a two-digit code, a one-digit code or its letter, and the numbers map
        /// in order to D, B, A, C, E; for example "2" or "02" gives B. Anything else returns null.
        /// </summary>
        private UsmcaOriginCriterionCode? GetUsmcaOriginCriterionCode(string value)
        {
            switch ((value ?? string.Empty).ToUpper())
            {
                case "01":
                case "1":
                case "D":
                    return UsmcaOriginCriterionCode.D;
                case "02":
                case "2":
                case "B":
                    return UsmcaOriginCriterionCode.B;
                case "03":
                case "3":
                case "A":
                    return UsmcaOriginCriterionCode.A;
                case "04":
                case "4":
                case "C":
                    return UsmcaOriginCriterionCode.C;
                case "05":
                case "5":
                case "E":
                    return UsmcaOriginCriterionCode.E;
            }
            return null;
        }

        /// <summary>
        /// Collects three parallel lists: requested document types, uploaded-document references
        /// and document copies. Each selected ETD option adds to them, and the request is changed
        /// at the end only if at least one type was added. The certificate-of-origin and
        /// commercial-invoice steps write into ShippingDocumentSpecification, which must already
        /// exist on the request.
        /// </summary>
        private void HandleElectronicTradeDocuments(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.ProcessShipmentRequest request, List<string> specialServices, bool isNafta)
        {
            // New document types go first; the request's existing types are appended after them
            // later.
            var docTypes = new List<RequestedShippingDocumentType>();
            var uploadDocReferences = new List<UploadDocumentReferenceDetail>();
            var requestedDocumentCopies = new List<RequestedShippingDocumentType>();

            // NAFTA shipments get the USMCA certification of origin; all others get the plain
            // certificate of origin, never both.
            if (this.Accessorials.HasAccessorialOption("Electronic Trade Document - Certificate Of Origin"))
            {
                if (isNafta)
                {
                    // The USMCA detail names the exporter as certifier, the importer as various,
                    // and the producer as available upon request; blanket period, format and
                    // producer are left null.
                    docTypes.Add(RequestedShippingDocumentType.USMCA_CERTIFICATION_OF_ORIGIN);
                    request.RequestedShipment.ShippingDocumentSpecification.UsmcaCertificationOfOriginDetail = new UsmcaCertificationOfOriginDetail()
                    {
                        BlanketPeriod = null,
                        CertifierSpecification = UsmcaCertifierSpecificationType.EXPORTER,
                        CertifierSpecificationSpecified = true,
                        CustomerImageUsages = new CustomerImageUsage[]
                        {
                            new CustomerImageUsage()
                            {
                                // Image slot 4 is used as letterhead and slot 5 as signature;
                                // every document detail in this method repeats the same pairing.
                                Id = ImageId.IMAGE_4,
                                IdSpecified = true,
                                Type = CustomerImageUsageType.LETTER_HEAD,
                                TypeSpecified = true
                            },
                            new CustomerImageUsage()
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
                        ProducerSpecification = UsmcaProducerSpecificationType.AVAILABLE_UPON_REQUEST,
                        ProducerSpecificationSpecified = true,
                    };
                    // The same document type is also requested as a copy in the ETD detail.
                    requestedDocumentCopies.Add(RequestedShippingDocumentType.USMCA_CERTIFICATION_OF_ORIGIN);
                    // The upload option is fetched without a presence check; a missing option or
                    // empty DisplayValue simply adds no upload reference. When present, its
                    // DisplayValue is sent as the customer-produced document ID.
                    var option = this.Accessorials.GetAccessorialOption("Electronic Trade Document Upload - Certificate Of Origin");
                    if (option != null && !string.IsNullOrEmpty(option.DisplayValue))
                    {
                        uploadDocReferences.Add(new UploadDocumentReferenceDetail()
                        {
                            DocumentId = option.DisplayValue,
                            DocumentProducer = UploadDocumentProducerType.CUSTOMER,
                            DocumentProducerSpecified = true,
                            DocumentType = UploadDocumentType.USMCA_CERTIFICATION_OF_ORIGIN,
                            DocumentTypeSpecified = true,
                            DocumentIdProducer = UploadDocumentIdProducer.CUSTOMER,
                            DocumentIdProducerSpecified = true
                        }); ;
                    }
                }
                else
                {
                    // Non-NAFTA path: the plain certificate of origin, using the same image slots
                    // and the same upload rule as the USMCA branch.
                    docTypes.Add(RequestedShippingDocumentType.CERTIFICATE_OF_ORIGIN);
                    request.RequestedShipment.ShippingDocumentSpecification.CertificateOfOrigin = new CertificateOfOriginDetail()
                    {
                        CustomerImageUsages = new CustomerImageUsage[]
                        {
                            new CustomerImageUsage()
                            {
                                Id = ImageId.IMAGE_4,
                                IdSpecified = true,
                                Type = CustomerImageUsageType.LETTER_HEAD,
                                TypeSpecified = true
                            },
                            new CustomerImageUsage()
                            {
                                Id = ImageId.IMAGE_5,
                                IdSpecified = true,
                                Type = CustomerImageUsageType.SIGNATURE,
                                TypeSpecified = true
                            }
                        }
                    };
                    requestedDocumentCopies.Add(RequestedShippingDocumentType.CERTIFICATE_OF_ORIGIN);
                    // Uses the same upload option name as the USMCA branch, but records the upload
                    // under the plain certificate-of-origin document type.
                    var option = this.Accessorials.GetAccessorialOption("Electronic Trade Document Upload - Certificate Of Origin");
                    if (option != null && !string.IsNullOrEmpty(option.DisplayValue))
                    {
                        uploadDocReferences.Add(new UploadDocumentReferenceDetail()
                        {
                            DocumentId = option.DisplayValue,
                            DocumentProducer = UploadDocumentProducerType.CUSTOMER,
                            DocumentProducerSpecified = true,
                            DocumentType = UploadDocumentType.CERTIFICATE_OF_ORIGIN,
                            DocumentTypeSpecified = true,
                            DocumentIdProducer = UploadDocumentIdProducer.CUSTOMER,
                            DocumentIdProducerSpecified = true
                        }); ;
                    }
                }
            }

            // Independent of the certificate step, so both can be requested together; it adds a
            // commercial invoice detail with the same image slots.
            if (this.Accessorials.HasAccessorialOption("Electronic Trade Document - Commercial Invoice"))
            {
                docTypes.Add(RequestedShippingDocumentType.COMMERCIAL_INVOICE);
                request.RequestedShipment.ShippingDocumentSpecification.CommercialInvoiceDetail = new CommercialInvoiceDetail()
                {
                    CustomerImageUsages = new CustomerImageUsage[]
                    {
                        new CustomerImageUsage()
                        {
                            Id = ImageId.IMAGE_4,
                            IdSpecified = true,
                            Type = CustomerImageUsageType.LETTER_HEAD,
                            TypeSpecified = true
                        },
                        new CustomerImageUsage()
                        {
                            Id = ImageId.IMAGE_5,
                            IdSpecified = true,
                            Type = CustomerImageUsageType.SIGNATURE,
                            TypeSpecified = true
                        }
                    }
                };
                requestedDocumentCopies.Add(RequestedShippingDocumentType.COMMERCIAL_INVOICE);
                // An uploaded commercial invoice is referenced only when its own upload option has
                // a non-empty DisplayValue.
                var option = this.Accessorials.GetAccessorialOption("Electronic Trade Document Upload - Commercial Invoice");
                if (option != null && !string.IsNullOrEmpty(option.DisplayValue))
                {
                    uploadDocReferences.Add(new UploadDocumentReferenceDetail()
                    {
                        DocumentId = option.DisplayValue,
                        DocumentProducer = UploadDocumentProducerType.CUSTOMER,
                        DocumentProducerSpecified = true,
                        DocumentType = UploadDocumentType.COMMERCIAL_INVOICE,
                        DocumentTypeSpecified = true,
                        DocumentIdProducer = UploadDocumentIdProducer.CUSTOMER,
                        DocumentIdProducerSpecified = true
                    });
                }
            }

            // The pro forma invoice is added as a document type and a copy, but no document detail
            // object is created for it.
            if (this.Accessorials.HasAccessorialOption("Electronic Trade Document - Pro forma Invoice"))
            {
                docTypes.Add(RequestedShippingDocumentType.PRO_FORMA_INVOICE);
                requestedDocumentCopies.Add(RequestedShippingDocumentType.PRO_FORMA_INVOICE);
                var option = this.Accessorials.GetAccessorialOption("Electronic Trade Document Upload - Pro forma Invoice");
                if (option != null && !string.IsNullOrEmpty(option.DisplayValue))
                {
                    uploadDocReferences.Add(new UploadDocumentReferenceDetail()
                    {
                        DocumentId = option.DisplayValue,
                        DocumentProducer = UploadDocumentProducerType.CUSTOMER,
                        DocumentProducerSpecified = true,
                        DocumentType = UploadDocumentType.PRO_FORMA_INVOICE,
                        DocumentTypeSpecified = true,
                        DocumentIdProducer = UploadDocumentIdProducer.CUSTOMER,
                        DocumentIdProducerSpecified = true
                    });
                }
            }

            // When no ETD option was selected, the request's document types, special services and
            // EtdDetail are left untouched.
            if (docTypes.Count > 0)
            {
                // Append any of the existing document types
                docTypes.AddRange(request.RequestedShipment.ShippingDocumentSpecification.ShippingDocumentTypes);

                // Example: selecting commercial invoice while the request already lists LABEL
                // yields [COMMERCIAL_INVOICE, LABEL].
                request.RequestedShipment.ShippingDocumentSpecification.ShippingDocumentTypes = docTypes.ToArray();
                specialServices.Add(ShipmentSpecialServiceType.ELECTRONIC_TRADE_DOCUMENTS.ToString());
                // Replaces any existing EtdDetail; the arrays may be empty when no upload options
                // were filled in.
                request.RequestedShipment.SpecialServicesRequested.EtdDetail = new EtdDetail()
                {
                    DocumentReferences = uploadDocReferences.ToArray(),
                    RequestedDocumentCopies = requestedDocumentCopies.ToArray()
                };
            }
        }

        /// <summary>
        /// Empty or null input returns false without a lookup; otherwise the name or code is
        /// resolved through the country service, and only US, MX or CA (any case) count as NAFTA
        /// origins.
        /// </summary>
        private bool IsNaftaCountryOfOrigin(string country)
        {
            if (!string.IsNullOrEmpty(country))
            {
                string countryIso = WKCountryService.GetCountry(country).IsoAlpha2;
                if (countryIso.Equals("US", System.StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
                else if (countryIso.Equals("MX", System.StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
                else if (countryIso.Equals("CA", System.StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion


        //Term of Sale section
        private string GetTermsOfSaleString(string optionValue)
        {
            // Codes are single letters compared after upper-casing, so "p" gives "DDP"; null,
            // empty or unlisted codes return an empty string.
            if (!string.IsNullOrEmpty(optionValue))
            {
                if (optionValue.ToUpper() == "F")  // FreightCollect
                {
                    return "CFR_OR_CPT";
                }
                else if (optionValue.ToUpper() == "I")  // InsuranceAndFreight
                {
                    return "CIF_OR_CIP";
                }
                else if (optionValue.ToUpper() == "P")  // Prepaid
                {
                    return "DDP";
                }
                else if (optionValue.ToUpper() == "U")  // FreightPrepaidAndInvoiced
                {
                    return "DDU";
                }
                else if (optionValue.ToUpper() == "W")  // Not Collect
                {
                    return "EXW";
                }
                else if (optionValue.ToUpper() == "B")  // Prepaid And Charged Back
                {
                    return "FOB_OR_FCA";
                }
            }

            return string.Empty;
        }

        //Other Fees
        private TaxesOrMiscellaneousChargeType? SetCostType(string typeValue)
        {
            // Exact, case-sensitive string match on two-digit codes "01" to "06"; any other value,
            // including null, returns null so the caller can leave the charge type unsent.
            switch (typeValue)
            {
                case "01":  // Artificial charge
                    return TaxesOrMiscellaneousChargeType.ROYALTIES_AND_LICENSE_FEES;
                case "02":  //Short-landed charge
                    return TaxesOrMiscellaneousChargeType.HANDLING_FEES;
                case "03":  //Trans-shipment charge
                    return TaxesOrMiscellaneousChargeType.COMMISSIONS;
                case "04":  //Over-landed charge
                    return TaxesOrMiscellaneousChargeType.DISCOUNTS;
                case "05":  //Owner`s risk charge
                    return TaxesOrMiscellaneousChargeType.TAXES;
                case "06":  //No Facilities Charge
                    return TaxesOrMiscellaneousChargeType.OTHER;
                default:
                    return null;
            }
        }

        //Bill Duty and Tax
        private WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PaymentType GetDutyTaxType(string paymentType)
        {
            // Case-insensitive: "t" means third party and "r" recipient; every other value,
            // including an empty string, falls back to SENDER.
            if (paymentType.Equals("T", System.StringComparison.InvariantCultureIgnoreCase))
            {
                return WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PaymentType.THIRD_PARTY;
            }
            else if (paymentType.Equals("R", System.StringComparison.InvariantCultureIgnoreCase))
            {
                return WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PaymentType.RECIPIENT;
            }
            else
                return WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PaymentType.SENDER;
        }

        private WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PhysicalPackagingType GetPhysicalPackagingType(string packaging)
        {
            // Codes are three-letter abbreviations compared case-insensitively; for example "ctn"
            // gives CARTON and "plt" gives PALLET.
            if (!string.IsNullOrEmpty(packaging))
            {
                if (packaging.Equals("BAG", System.StringComparison.InvariantCultureIgnoreCase))
                    return WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PhysicalPackagingType.BAG;
                else if (packaging.Equals("BBL", System.StringComparison.InvariantCultureIgnoreCase))
                    return WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PhysicalPackagingType.BARREL;
                else if (packaging.Equals("BDL", System.StringComparison.InvariantCultureIgnoreCase))
                    return WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PhysicalPackagingType.BUNDLE;
                else if (packaging.Equals("BOX", System.StringComparison.InvariantCultureIgnoreCase))
                    return WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PhysicalPackagingType.BOX;
                else if (packaging.Equals("BSK", System.StringComparison.InvariantCultureIgnoreCase))
                    return WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PhysicalPackagingType.BASKET;
                else if (packaging.Equals("BXT", System.StringComparison.InvariantCultureIgnoreCase))
                    return WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PhysicalPackagingType.BUCKET;
                else if (packaging.Equals("CAS", System.StringComparison.InvariantCultureIgnoreCase))
                    return WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PhysicalPackagingType.CASE;
                else if (packaging.Equals("CNT", System.StringComparison.InvariantCultureIgnoreCase))
                    return WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PhysicalPackagingType.CONTAINER;
                else if (packaging.Equals("CRT", System.StringComparison.InvariantCultureIgnoreCase))
                    return WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PhysicalPackagingType.CRATE;
                else if (packaging.Equals("CTN", System.StringComparison.InvariantCultureIgnoreCase))
                    return WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PhysicalPackagingType.CARTON;
                else if (packaging.Equals("CYL", System.StringComparison.InvariantCultureIgnoreCase))
                    return WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PhysicalPackagingType.CYLINDER;
                else if (packaging.Equals("DRM", System.StringComparison.InvariantCultureIgnoreCase))
                    return WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PhysicalPackagingType.DRUM;
                else if (packaging.Equals("ENV", System.StringComparison.InvariantCultureIgnoreCase))
                    return WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PhysicalPackagingType.ENVELOPE;
                else if (packaging.Equals("PAL", System.StringComparison.InvariantCultureIgnoreCase))
                    return WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PhysicalPackagingType.PAIL;
                else if (packaging.Equals("PCS", System.StringComparison.InvariantCultureIgnoreCase))
                    return WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PhysicalPackagingType.PIECE;
                else if (packaging.Equals("PLT", System.StringComparison.InvariantCultureIgnoreCase))
                    return WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PhysicalPackagingType.PALLET;
                else if (packaging.Equals("REL", System.StringComparison.InvariantCultureIgnoreCase))
                    return WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PhysicalPackagingType.REEL;
                else if (packaging.Equals("ROL", System.StringComparison.InvariantCultureIgnoreCase))
                    return WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PhysicalPackagingType.ROLL;
                else if (packaging.Equals("SKD", System.StringComparison.InvariantCultureIgnoreCase))
                    return WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PhysicalPackagingType.SKID;
                else if (packaging.Equals("TBE", System.StringComparison.InvariantCultureIgnoreCase))
                    return WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PhysicalPackagingType.TUBE;
                else if (packaging.Equals("TNK", System.StringComparison.InvariantCultureIgnoreCase))
                    return WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PhysicalPackagingType.TANK;
            }

            // Null, empty or unrecognized packaging codes all become BOX, so the caller always
            // gets a packaging type.
            return WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.PhysicalPackagingType.BOX;
        }
    }
}
