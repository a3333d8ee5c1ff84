/*
 * Fills the customs clearance, commodity, duties, broker and tax-ID parts of an outgoing ship
 * request from the export data on rq.ShipmentInfo, the commodity list on rs and the options looked
 * up through WN. The work happens in the single override hp, which returns at once when there is
 * no export data and otherwise writes the request in a fixed order: document content and NAFTA
 * flag, packaging, export detail, commercial invoice, commodities and their total, customs option,
 * duties payment, brokerage, importer of record, then taxpayer IDs. A local list of special
 * service names is seeded from the request, added to along the way, and written back as the last
 * step. The private helpers turn short input codes into proxy enum values, giving null, an empty
 * string or a fixed default when a code is not recognised.
 */
using ers;
using System;
using System.Collections.Generic;
using System.Linq;
using clh;
using cpr;
using cqg;
using cqh;
using cqi;
using cqp;
using WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.DataObjects.Rating;
using cjz;
using cro;
using Address = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.Address;

namespace crp
{

    /// <summary>
    /// Subclass of cqF that adds international customs content on top of whatever the base class
    /// places in the request; it holds no state of its own and reads the inherited members rq, rs,
    /// WN, WP and WM.
    /// </summary>
    internal class cqS : cqF
    {
        /// <summary>
        /// Hands every argument straight to the cqF constructor unchanged; nothing extra is stored
        /// here.
        /// </summary>
        public cqS(at.lu site,  cmb.cmx fwsCredentials, FxfAccountProperties accountProperties, clh.clw service, WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, at.aR accessorials, FreightUnit freightUnit, int currentHandlingUnit)
            : base(site, fwsCredentials, accountProperties, service, shipment, package, accessorials, freightUnit, currentHandlingUnit)
        {
        }
        /// <summary>
        /// Mutates the passed request in place and returns nothing, so it must run after
        /// RequestedShipment, its package line items and its Shipper already exist on the request.
        /// </summary>
        public override void hp(
        WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.ProcessShipmentRequest request)
        {
            // Without export data nothing is written, not even the special services list, so a
            // domestic request leaves this method exactly as it came in.
            if (rq.ShipmentInfo.ShipmentExport == null)
                return;

            // The special services holder is created up front because the license step and the
            // broker step both write into it, and the final step writes its type list.
            if (request.RequestedShipment.SpecialServicesRequested == null)
                request.RequestedShipment.SpecialServicesRequested = new ShipmentSpecialServicesRequested();
            // Copies any service types already present so they survive; the list is only written
            // back to the request at the end of the method.
            List<string> specialServices = new List<string>(request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes ?? new string[] { });

            if(request.RequestedShipment.CustomsClearanceDetail == null)
                request.RequestedShipment.CustomsClearanceDetail = new CustomsClearanceDetail();
            // Picks one of two content types from the documents-only flag; the matching Specified
            // flag on the next line is needed or the value is treated as not set.
            request.RequestedShipment.CustomsClearanceDetail.DocumentContent = rq.ShipmentInfo.ShipmentExport.IsDocumentsOnly ? InternationalDocumentContentType.DOCUMENTS_ONLY : InternationalDocumentContentType.NON_DOCUMENTS;
            request.RequestedShipment.CustomsClearanceDetail.DocumentContentSpecified = true;

            // Only the NAFTA regulatory control is ever added, and it replaces any
            // RegulatoryControls array that was already on the request.
            if (rq.ShipmentInfo.ShipmentExport.IsNAFTA)
            {
                request.RequestedShipment.CustomsClearanceDetail.RegulatoryControls = new RegulatoryControlType[] { RegulatoryControlType.NAFTA };
            }

            // Only the first package line item gets the packaging type; an empty line item list
            // skips this without error.
            var firstPkg = request.RequestedShipment.RequestedPackageLineItems.FirstOrDefault();
            if (firstPkg != null)
                firstPkg.PhysicalPackaging = TranslateToFxf(rq.ShipmentInfo.ShipmentExport.PackagingType);

            // The passport identifier is only considered when the inherited IsInternational check
            // is true.
            if (IsInternational())
            {
                string referenceNumber = WM.GetShipmentReferenceByIndex(rq.ShipmentInfo, rs, "ReferenceS4");
                // Contains is case-sensitive, so the reference must hold the uppercase word
                // PASSPORT; for example a reference "PASSPORT 991" matches while "passport 991"
                // does not.
                if (!string.IsNullOrEmpty(referenceNumber) && referenceNumber.Contains("PASSPORT"))
                {
                    // The Value sent is the literal in this line, not text taken from the
                    // reference string.
                    request.RequestedShipment.CustomsClearanceDetail.RecipientCustomsId = new RecipientCustomsId() { Type = RecipientCustomsIdType.PASSPORT, TypeSpecified = true, Value = "12345678" };
                }
            }

            // An export detail is built only when an exemption number is present; its destination
            // country is the ship-to country name as given, not converted to a code.
            if (!string.IsNullOrEmpty(rq.ShipmentInfo.ShipmentExport.FTSRExcemptionNumber))
            {
                // StatementTypes is a one-element array whose only entry is the enum's default
                // value.
                request.RequestedShipment.CustomsClearanceDetail.ExportDetail = new ExportDetail
                {
                    DestinationControlDetail = new DestinationControlDetail()
                    {


                        DestinationCountries = rq.ShipmentInfo.ShipToAddress.CountryName,
                        StatementTypes = new DestinationControlStatementType[1]
                    },
                    ExportComplianceStatement = rq.ShipmentInfo.ShipmentExport.FTSRExcemptionNumber
                };

                if (IsInternational())
                {
                    // The B13A option is marked not required only when both an exemption number
                    // exists and the shipment is international.
                    request.RequestedShipment.CustomsClearanceDetail.ExportDetail.B13AFilingOption = B13AFilingOptionType.NOT_REQUIRED;
                    request.RequestedShipment.CustomsClearanceDetail.ExportDetail.B13AFilingOptionSpecified = true;
                }

            }

            // A CommercialInvoice object is attached whenever invoice data exists, but its fields
            // are only filled when CommercialInvoiceFlag is set; insurance is written in either
            // case.
            if (rq.ShipmentInfo.ShipmentExport.CommercialInvoice != null)
            {
                request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice = new CommercialInvoice();
                if (rq.ShipmentInfo.ShipmentExport.CommercialInvoiceFlag)
                {
                    // Computed before the fields are filled so that the same nullable result
                    // drives both the charge type and its Specified flag below.
                    TaxesOrMiscellaneousChargeType? taxOrMiscChargeType = TranslateMiscChargesType(rq.ShipmentInfo.ShipmentExport.CommercialInvoice.MiscCharge);
                    request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.DeclarationStatement = rq.ShipmentInfo.ShipmentExport.CommercialInvoice.DeclarationStatement; ;
                    // Missing freight and other charges become zero in the shipment currency
                    // rather than being left off.
                    request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.FreightCharge =
                        new Money { Amount = rq.ShipmentInfo.ShipmentExport.CommercialInvoice.FreightCharge ?? 0m, Currency = rq.ShipmentInfo.ShipmentExport.CurrencyType };
                    request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.TaxesOrMiscellaneousCharge =
                                new Money { Amount = rq.ShipmentInfo.ShipmentExport.CommercialInvoice.OtherCharge ?? 0m, Currency = rq.ShipmentInfo.ShipmentExport.CurrencyType };
                    request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.TaxesOrMiscellaneousChargeType = taxOrMiscChargeType.GetValueOrDefault(TaxesOrMiscellaneousChargeType.OTHER);
                    // An unrecognised misc charge code still sends OTHER as the value but flags it
                    // unspecified; for example "03" gives COMMISSIONS with the flag true, while
                    // "99" gives OTHER with the flag false.
                    request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.TaxesOrMiscellaneousChargeTypeSpecified = taxOrMiscChargeType.HasValue;
                    // Always a one-element array, even when the comment text is null or empty.
                    request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.Comments = new string[] { rq.ShipmentInfo.ShipmentExport.CommercialInvoice.AdditionalComments };
                    // Unknown or empty terms give an empty string, which is what ends up in
                    // TermsOfSale.
                    request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.TermsOfSale = TranslationToTermsOfSaleType(rq.ShipmentInfo.ShipmentExport.TermsOfShipment);
                }
                // Insurance is written outside the CommercialInvoiceFlag check, with a null charge
                // sent as zero.
                request.RequestedShipment.CustomsClearanceDetail.InsuranceCharges =
                                new Money { Amount = rq.ShipmentInfo.ShipmentExport.CommercialInvoice.InsuranceCharge ?? 0m, Currency = rq.ShipmentInfo.ShipmentExport.CurrencyType };
            }
            // Built even when rs has no commodity list, so an empty array and a zero customs total
            // are still written below.
            List<Commodity> commodities = new List<Commodity>();
            if (rs.PackageCommodityList != null)
            {
                foreach (var commodity in rs.PackageCommodityList)
                {
                    // Customs value is the unit value times the quantity; for example a unit value
                    // of 12.50 with quantity 4 gives 50.00 in the currency from GetCurrencyCode.
                    Commodity com = new Commodity()
                    {
                        CustomsValue = new Money
                        {
                            Amount = commodity.CommodityValue * commodity.CommodityQuantity,
                            Currency = GetCurrencyCode(),
                        },
                        Description = commodity.CommodityDesc,
                        HarmonizedCode = commodity.HarmonizedCode,
                        CountryOfManufacture = FindCountryNames.ByName(commodity.CountryOfManufacture, CountryIsoType.Straight).IsoAlpha2,
                        PartNumber = commodity.PartNumber,
                        Quantity = commodity.CommodityQuantity,
                        QuantitySpecified = true,
                        QuantityUnits = commodity.CommodityUOM,
                        Weight = new Weight()
                        {
                            Value = commodity.CommodityWeight,
                            Units = GetWeightUom()
                        },
                    };

                    // Counts the shipment's packages that hold a commodity with the same
                    // description and harmonized code; for example three packages of which two
                    // list this item give "2", and packages with a null list are skipped.
                    var numberOfPiecesPerCommodity = rq.ShipmentInfo.Packages.Count(x => x.PackageCommodityList != null && x.PackageCommodityList.Any(y => y.CommodityDesc == commodity.CommodityDesc && y.HarmonizedCode == commodity.HarmonizedCode));
                    com.NumberOfPieces = numberOfPiecesPerCommodity.ToString();
                    // The unit price is the per-unit value, while CustomsValue above holds the
                    // line total.
                    com.UnitPrice = new Money()
                    {
                        Amount = commodity.CommodityValue,
                        Currency = GetCurrencyCode()
                    };
                    Commodity commodityNAFTA = com;
                    // NAFTA detail is added only when the shipment is flagged NAFTA and the
                    // manufacture country resolves to US, MX or CA; other commodities go out
                    // without it.
                    if (rq.ShipmentInfo.ShipmentExport.IsNAFTA && IsNAFTACountry(commodityNAFTA.CountryOfManufacture))
                    {
                        commodityNAFTA.NaftaDetail = new NaftaCommodityDetail();

                        NaftaPreferenceCriterionCode? nafta = GetPreferenceCriterion(commodity.NAFTAPrefCriterion);
                        // Each NAFTA sub-field is set only when its input code translates, so an
                        // unknown code leaves that member and its Specified flag unset rather than
                        // failing.
                        if (nafta.HasValue)
                        {
                            commodityNAFTA.NaftaDetail.PreferenceCriterion = nafta.Value;
                            commodityNAFTA.NaftaDetail.PreferenceCriterionSpecified = nafta.HasValue;
                        }

                        NaftaProducerDeterminationCode? producerDeter = GetProducerDetermination(commodity.ProducerOfGoodsCode);
                        if (producerDeter.HasValue)
                        {
                            commodityNAFTA.NaftaDetail.ProducerDetermination = producerDeter.Value;
                            commodityNAFTA.NaftaDetail.ProducerDeterminationSpecified = producerDeter.HasValue;
                        }

                     

                        NaftaNetCostMethodCode? netCost = GetNaftaNetCostMethodCode(commodity.NAFTANetCost);
                        if (netCost.HasValue)
                        {
                            commodityNAFTA.NaftaDetail.NetCostMethod = netCost.Value;
                            commodityNAFTA.NaftaDetail.NetCostMethodSpecified = netCost.HasValue;
                        }                       
                        

                        // A failed TryParse sets its out value to DateTime.MinValue, so the
                        // initial DateTime.Now values are always overwritten.
                        DateTime begDate = DateTime.Now;
                        bool isBegDateTime = DateTime.TryParse(commodity.NetCostRVCBegDate, out begDate);
                        DateTime endDate = DateTime.Now;
                        bool isEndDateTIme = DateTime.TryParse(commodity.NetCostRVCEndDate, out endDate);
                        // A date range is sent when at least one date parses; for example a valid
                        // begin date with a blank end date gives BeginsSpecified true and
                        // EndsSpecified false, with Ends holding MinValue.
                        if (isBegDateTime || isEndDateTIme)
                        {
                            commodityNAFTA.NaftaDetail.NetCostDateRange = new DateRange() { Begins = begDate, BeginsSpecified = isBegDateTime, Ends = endDate, EndsSpecified = isEndDateTIme };
                        }
                    }
                    commodities.Add(commodityNAFTA);

                    // A license number turns on the controlled export service, with a fixed
                    // DEA_236 type and the expiry date sent only when one is present.
                    if (!string.IsNullOrEmpty(commodity.LicenseExportNumber))
                    {
                        // Each licensed commodity appends the service name again, and each one
                        // replaces the controlled export detail, so with two licensed commodities
                        // the second license is the one in the request.
                        specialServices.Add(ShipmentSpecialServiceType.INTERNATIONAL_CONTROLLED_EXPORT_SERVICE.ToString());
                        request.RequestedShipment.SpecialServicesRequested.InternationalControlledExportDetail = new InternationalControlledExportDetail
                        {
                            LicenseOrPermitExpirationDate = commodity.LicenseExpirationDate ?? default(DateTime),
                            LicenseOrPermitExpirationDateSpecified = commodity.LicenseExpirationDate.HasValue,
                            LicenseOrPermitNumber = commodity.LicenseExportNumber,
                            Type = InternationalControlledExportType.DEA_236
                        };
                    }
                }
            }
            // Written after the loop so the total below reads the finished commodity array.
            request.RequestedShipment.CustomsClearanceDetail.Commodities = commodities.ToArray();
            // Sums the line totals built above; for example lines of 50.00 and 20.00 give 70.00,
            // and an empty array gives 0.
            request.RequestedShipment.CustomsClearanceDetail.CustomsValue =
                new Money { Amount = request.RequestedShipment.CustomsClearanceDetail.Commodities.Select(x => x.CustomsValue.Amount).Sum(), Currency = GetCurrencyCode() };

            // The customs option object is created whenever WN.aS reports the option present, and
            // its Description comes from aG even when the code matches no type.
            if (WN.aS("Customs Processing Type"))
            {
                var customsOption = WN.aU("Customs Processing Type");
                request.RequestedShipment.CustomsClearanceDetail.CustomsOptions = new CustomsOptionDetail();
                request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Description = customsOption.aG;
                // Codes "01" through "10" each map to one option type; any other aM leaves Type at
                // its default with TypeSpecified false.
                if (customsOption.aM == "01")
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.COURTESY_RETURN_LABEL;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
                if (customsOption.aM == "02")
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.EXHIBITION_TRADE_SHOW;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
                if (customsOption.aM == "03")
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.FAULTY_ITEM;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
                if (customsOption.aM == "04")
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.FOLLOWING_REPAIR;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
                if (customsOption.aM == "05")
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.FOR_REPAIR;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
                if (customsOption.aM == "06")
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.ITEM_FOR_LOAN;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
                if (customsOption.aM == "07")
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.OTHER;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
                if (customsOption.aM == "08")
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.REJECTED;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
                if (customsOption.aM == "09")
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.TRIAL;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
                if (customsOption.aM == "10")
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.REPLACEMENT;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
            }

            // Duties default to sender-paid on the account from WP, and this holds unless the
            // billing option below is present.
            request.RequestedShipment.CustomsClearanceDetail.DutiesPayment = new Payment { PaymentType = PaymentType.SENDER, Payor = new Payor { ResponsibleParty = new Party { AccountNumber = WP.FwsAccountNumber } } };
            if (WN.aS("Duty and Tax Billing Options"))
            {
                var billingOptions = WN.aU("Duty and Tax Billing Options");
                // aM must not be null here because TranslatePaymentType calls Equals on it; "T"
                // gives third party, "R" gives recipient and anything else gives sender.
                request.RequestedShipment.CustomsClearanceDetail.DutiesPayment.PaymentType = TranslatePaymentType(billingOptions.aM);
                // A payer account number in aG overrides the default account and adds a country
                // code, taken from aI or, when aI is empty, from "United States".
                if (!string.IsNullOrEmpty(billingOptions.aG))
                {
                    request.RequestedShipment.CustomsClearanceDetail.DutiesPayment.Payor.ResponsibleParty.AccountNumber = billingOptions.aG;
                    request.RequestedShipment.CustomsClearanceDetail.DutiesPayment.Payor.ResponsibleParty.Address = new Address { CountryCode = FindCountryNames.ByName(string.IsNullOrEmpty(billingOptions.aI) ? "United States" : billingOptions.aI, CountryIsoType.Straight).IsoAlpha2 };
                }
                else
                {
                    // With no account number in aG the whole payer is removed, so even a sender
                    // payment goes out without the default account.
                    request.RequestedShipment.CustomsClearanceDetail.DutiesPayment.Payor = null;
                }
            }

            if (WN.aS("Broker Options"))
            {
                var brokerOptions = WN.aU("Broker Options");
                // Codes "03" and "04" also request the broker select special service; codes other
                // than "01" to "04" set no brokerage type.
                switch (brokerOptions.aM)
                {
                    case "01":
                        request.RequestedShipment.CustomsClearanceDetail.ClearanceBrokerage = ClearanceBrokerageType.BROKER_INCLUSIVE;
                        break;

                    case "02":
                        request.RequestedShipment.CustomsClearanceDetail.ClearanceBrokerage = ClearanceBrokerageType.BROKER_INCLUSIVE_NON_RESIDENT_IMPORTER;
                        break;

                    case "03":
                        request.RequestedShipment.CustomsClearanceDetail.ClearanceBrokerage = ClearanceBrokerageType.BROKER_SELECT;
                        specialServices.Add(ShipmentSpecialServiceType.BROKER_SELECT_OPTION.ToString());
                        break;

                    case "04":
                        request.RequestedShipment.CustomsClearanceDetail.ClearanceBrokerage = ClearanceBrokerageType.BROKER_SELECT_NON_RESIDENT_IMPORTER;
                        specialServices.Add(ShipmentSpecialServiceType.BROKER_SELECT_OPTION.ToString());
                        break;
                }
                // The Specified flag is set true whichever case matched, including when none did.
                request.RequestedShipment.CustomsClearanceDetail.ClearanceBrokerageSpecified = true;
                // Only the first import broker address is used, and it replaces any Brokers array
                // already on the request with a single entry.
                var importBroker = rq.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.ImportBroker);
                if (importBroker != null)
                {
                    // Address lines go through GetArrayEmptyRemoved, and the country name is
                    // turned into its two-letter code, as for the importer of record below.
                    request.RequestedShipment.CustomsClearanceDetail.Brokers = new BrokerDetail[] {
                                                                   new BrokerDetail {
                                                                   	Type = BrokerType.IMPORT,  TypeSpecified = true, Broker = new  Party {

                                                                   		AccountNumber = importBroker.ReferenceNumber, Contact = new Contact { CompanyName = importBroker.CompanyName, PersonName = importBroker.ContactName, EMailAddress = importBroker.EmailAddress, PhoneNumber = importBroker.PhoneNumber, FaxNumber = importBroker.FaxNumber },
                                                                   		Address = new Address { StreetLines = GetArrayEmptyRemoved(new string[] { importBroker.AddressLine1, importBroker.AddressLine2, importBroker.AddressLine3 }), City = importBroker.City, StateOrProvinceCode = importBroker.State, PostalCode = importBroker.PostalCode, CountryCode = FindCountryNames.ByName(importBroker.CountryName, CountryIsoType.Straight).IsoAlpha2 }
                                                                   	}
                                                                   }
                                                               };
                }
            }

            if (WN.aS("Importer of Record"))
            {
                var iorOption = WN.aU("Importer of Record");
                // The importer of record is only written when a matching reference address exists;
                // the option being present is not enough on its own.
                var importerOfRecord = rq.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.ImporterOfRecord);
                if (importerOfRecord != null)
                {
                    // The account number is the one from WP, not the address's reference number as
                    // used for the import broker.
                    request.RequestedShipment.CustomsClearanceDetail.ImporterOfRecord = new Party
                    {
                        AccountNumber = WP.FwsAccountNumber,
                        Contact = new Contact { CompanyName = importerOfRecord.CompanyName, PhoneNumber = importerOfRecord.PhoneNumber, PersonName = importerOfRecord.ContactName, EMailAddress = importerOfRecord.EmailAddress, FaxNumber = importerOfRecord.FaxNumber },
                        Address = new Address { StreetLines = GetArrayEmptyRemoved(new string[] { importerOfRecord.AddressLine1, importerOfRecord.AddressLine2, importerOfRecord.AddressLine3 }), City = importerOfRecord.City, StateOrProvinceCode = importerOfRecord.State, PostalCode = importerOfRecord.PostalCode, CountryCode = FindCountryNames.ByName(importerOfRecord.CountryName, CountryIsoType.Straight).IsoAlpha2 }
                    };
                }
            }

            // The exporter number is appended to the first broker's existing TINs; when Brokers
            // holds an entry, that entry is updated in place.
            if (rq.ShipmentInfo.ShipmentExport.ExporterIdentificationNumber != null && !string.IsNullOrEmpty(rq.ShipmentInfo.ShipmentExport.ExporterIdentificationNumber.Number))
            {
                var ieeiBroker = new List<BrokerDetail>(request.RequestedShipment.CustomsClearanceDetail.Brokers ?? new BrokerDetail[] { }).FirstOrDefault();
                if (ieeiBroker == null)
                    ieeiBroker = new BrokerDetail();

                if (ieeiBroker.Broker == null)
                    ieeiBroker.Broker = new Party();

                // Existing TINs are kept and the new one is added after them, so calling this
                // twice would list the number twice.
                var taxpayers = new List<TaxpayerIdentification>(ieeiBroker.Broker.Tins ?? new TaxpayerIdentification[] { });

                taxpayers.Add(new TaxpayerIdentification { TinType = TinType.PERSONAL_STATE, Number = rq.ShipmentInfo.ShipmentExport.ExporterIdentificationNumber.Number });
                ieeiBroker.Broker.Tins = taxpayers.ToArray();
            }

            if (rq.ShipmentInfo.ShipmentExport.SenderIdentificationNumber != null && !string.IsNullOrEmpty(rq.ShipmentInfo.ShipmentExport.SenderIdentificationNumber.Number))
            {
                // The sender number is appended after the shipper's existing TINs with the same
                // PERSONAL_STATE type; Shipper must already be set on the request.
                var taxpayers = new List<TaxpayerIdentification>(request.RequestedShipment.Shipper.Tins ?? new TaxpayerIdentification[] { }) { new TaxpayerIdentification { TinType = TinType.PERSONAL_STATE, Number = rq.ShipmentInfo.ShipmentExport.SenderIdentificationNumber.Number } };
                request.RequestedShipment.Shipper.Tins = taxpayers.ToArray();
            }

            // Runs last so the service names added by the license and broker steps are included;
            // any service added after this line would be lost.
            request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes = specialServices.ToArray();
 
        }

        /// <summary>
        /// Enum.TryParse matches member names with their case as written; a numeric string also
        /// parses, to the enum value with that number.
        /// </summary>
        NaftaPreferenceCriterionCode? GetPreferenceCriterion(string value)
        {
            NaftaPreferenceCriterionCode criteria;
            if (!string.IsNullOrEmpty(value))
            {
                if (Enum.TryParse<NaftaPreferenceCriterionCode>(value, out criteria))
                {
                    return criteria;
                }
            }
            return null;
        }

        /// <summary>
        /// Accepts three spellings per result, such as "02", "2" or "B" for NO_1; anything else
        /// gives null and no producer determination is sent.
        /// </summary>
        NaftaProducerDeterminationCode? GetProducerDetermination(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                switch (value)
                {
                    case "01":
                    case "1":
                    case "D":
                        return NaftaProducerDeterminationCode.YES;
                    case "02":
                    case "2":
                    case "B":
                        return NaftaProducerDeterminationCode.NO_1;
                    case "03":
                    case "3":
                    case "A":
                        return NaftaProducerDeterminationCode.NO_2;
                    case "04":
                    case "4":
                    case "C":
                        return NaftaProducerDeterminationCode.NO_3;
                }
            }
            return null;
        }

        /// <summary>
        /// Only "1" and "2" map, to NO and NC; unlike the producer codes, "01" is not accepted.
        /// </summary>
        NaftaNetCostMethodCode? GetNaftaNetCostMethodCode(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                switch (value)
                {
                    case "1":
                        return NaftaNetCostMethodCode.NO;
                    case "2":
                        return NaftaNetCostMethodCode.NC;

                }
            }
            return null;
        }

        /// <summary>
        /// Maps the codes "1" to "5" to producer specification types and returns null for any other
        /// input.
        /// </summary>
        NaftaProducerSpecificationType? GetProducerSpecificationType(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                switch (value)
                {
                    case "1":
                        return NaftaProducerSpecificationType.SAME;
                    case "2":
                        return NaftaProducerSpecificationType.UNKNOWN;
                    case "3":
                        return NaftaProducerSpecificationType.AVAILABLE_UPON_REQUEST;
                    case "4":
                        return NaftaProducerSpecificationType.MULTIPLE_SPECIFIED;
                    case "5":
                        return NaftaProducerSpecificationType.SINGLE_SPECIFIED;
                }
            }
            return null;
        }

        /// <summary>
        /// Resolves the input through FindCountryNames.ByName with its default lookup, then checks
        /// the two-letter code against US, MX and CA, ignoring case; empty input gives false.
        /// </summary>
        bool IsNAFTACountry(string country)
        {
            if (!string.IsNullOrEmpty(country))
            {
                var countryIso = FindCountryNames.ByName(country);
                if (countryIso.IsoAlpha2.Equals("US", StringComparison.InvariantCultureIgnoreCase)) return true;
                if (countryIso.IsoAlpha2.Equals("MX", StringComparison.InvariantCultureIgnoreCase)) return true;
                if (countryIso.IsoAlpha2.Equals("CA", StringComparison.InvariantCultureIgnoreCase)) return true;
            }
            return false;
        }

        /// <summary>
        /// Matching is case-insensitive through ToUpper, so "b" gives "FOB_OR_FCA"; unknown letters
        /// give an empty string.
        /// </summary>
        string TranslationToTermsOfSaleType(string optionValue)
        {
            if (!string.IsNullOrEmpty(optionValue))
            {
                if (optionValue.ToUpper() == "F") return "CFR_OR_CPT";
                if (optionValue.ToUpper() == "I") return "CIF_OR_CIP";
                if (optionValue.ToUpper() == "P") return "DDP";
                if (optionValue.ToUpper() == "U") return "DDU";
                if (optionValue.ToUpper() == "W") return "EXW";
                if (optionValue.ToUpper() == "B") return "FOB_OR_FCA";
            }
            return string.Empty;
        }

        /// <summary>
        /// Only the exact two-digit codes "01" to "06" match, so "6" or a null value gives null.
        /// </summary>
        TaxesOrMiscellaneousChargeType? TranslateMiscChargesType(string typeValue)
        {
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
            return null;
        }

        /// <summary>
        /// Case-insensitive, so "t" also gives third party; every other value, including empty,
        /// falls back to sender.
        /// </summary>
        PaymentType TranslatePaymentType(string paymentType)
        {
            if (paymentType.Equals("T", StringComparison.InvariantCultureIgnoreCase)) return PaymentType.THIRD_PARTY;
            if (paymentType.Equals("R", StringComparison.InvariantCultureIgnoreCase)) return PaymentType.RECIPIENT;
            return PaymentType.SENDER;
        }

        /// <summary>
        /// Three-letter codes are compared ignoring case; note that "PAL" maps to PAIL while "PLT"
        /// maps to PALLET.
        /// </summary>
        PhysicalPackagingType TranslateToFxf(string packaging)
        {
            if (!string.IsNullOrEmpty(packaging))
            {
                if (packaging.Equals("BAG", StringComparison.InvariantCultureIgnoreCase)) return PhysicalPackagingType.BAG;
                if (packaging.Equals("BBL", StringComparison.InvariantCultureIgnoreCase)) return PhysicalPackagingType.BARREL;
                if (packaging.Equals("BDL", StringComparison.InvariantCultureIgnoreCase)) return PhysicalPackagingType.BUNDLE;
                if (packaging.Equals("BOX", StringComparison.InvariantCultureIgnoreCase)) return PhysicalPackagingType.BOX;
                if (packaging.Equals("BSK", StringComparison.InvariantCultureIgnoreCase)) return PhysicalPackagingType.BASKET;
                if (packaging.Equals("BXT", StringComparison.InvariantCultureIgnoreCase)) return PhysicalPackagingType.BUCKET;
                if (packaging.Equals("CAS", StringComparison.InvariantCultureIgnoreCase)) return PhysicalPackagingType.CASE;
                if (packaging.Equals("CNT", StringComparison.InvariantCultureIgnoreCase)) return PhysicalPackagingType.CONTAINER;
                if (packaging.Equals("CRT", StringComparison.InvariantCultureIgnoreCase)) return PhysicalPackagingType.CRATE;
                if (packaging.Equals("CTN", StringComparison.InvariantCultureIgnoreCase)) return PhysicalPackagingType.CARTON;
                if (packaging.Equals("CYL", StringComparison.InvariantCultureIgnoreCase)) return PhysicalPackagingType.CYLINDER;
                if (packaging.Equals("DRM", StringComparison.InvariantCultureIgnoreCase)) return PhysicalPackagingType.DRUM;
                if (packaging.Equals("ENV", StringComparison.InvariantCultureIgnoreCase)) return PhysicalPackagingType.ENVELOPE;
                if (packaging.Equals("PAL", StringComparison.InvariantCultureIgnoreCase)) return PhysicalPackagingType.PAIL;
                if (packaging.Equals("PCS", StringComparison.InvariantCultureIgnoreCase)) return PhysicalPackagingType.PIECE;
                if (packaging.Equals("PLT", StringComparison.InvariantCultureIgnoreCase)) return PhysicalPackagingType.PALLET;
                if (packaging.Equals("REL", StringComparison.InvariantCultureIgnoreCase)) return PhysicalPackagingType.REEL;
                if (packaging.Equals("ROL", StringComparison.InvariantCultureIgnoreCase)) return PhysicalPackagingType.ROLL;
                if (packaging.Equals("SKD", StringComparison.InvariantCultureIgnoreCase)) return PhysicalPackagingType.SKID;
                if (packaging.Equals("TBE", StringComparison.InvariantCultureIgnoreCase)) return PhysicalPackagingType.TUBE;
                if (packaging.Equals("TNK", StringComparison.InvariantCultureIgnoreCase)) return PhysicalPackagingType.TANK;
            }
            // Empty or unrecognised packaging codes are sent as BOX rather than left unset.
            return PhysicalPackagingType.BOX;
        }

    }
}
