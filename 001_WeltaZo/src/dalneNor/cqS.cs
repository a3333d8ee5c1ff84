/*
 * Fills the customs and export parts of a ProcessShipmentRequest from the shipment's export data,
 * its package commodities and the named option sections found in this.WN. The override hp reads
 * this.rq.ShipmentInfo, this.rs and those sections, and writes the following into the request in
 * place: customs clearance detail, commodities, duties payment, brokers, importer of record,
 * taxpayer ids and special services. Private helpers turn short text codes into the proxy enums or
 * terms-of-sale strings. These cover packaging, terms of sale, NAFTA codes, charge types and
 * payment types. Special service names collect in one working list for the whole run, including
 * the electronic trade document step, and are written back to the request only at the very end.
 */
namespace dalneNor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using crw;

    using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.DataObjects.Rating;
    using WeltaZo.Integration.DataObjects.Shipping;

    using WeltaZo.Core;

    using Fz;

    using Address = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Address;
    using Shipment = WeltaZo.Core.Shipment;
    using cqF = cxP.cqF;

    partial class cqS : cqF
    {
        /// <summary>
        /// Passes every argument unchanged to the cqF base constructor and adds no state of its own
        /// here.
        /// </summary>
        public cqS(
            WeltaZo.Integration.Managers.Site site,
            cwp.FdxCredential fwsCredentials,
            FdxAccountProperties accountProperties,
            cto service,
            Shipment shipment,
            Package package,
            App.Shipping.Support.ShipmentReferenceLookup accessorials)
            : base(
                site,
                fwsCredentials,
                accountProperties,
                service,
                shipment,
                package,
                accessorials)
        {
        }

        /// <summary>
        /// Works on the request in place. The order of steps matters in several places: the Brokers
        /// array must be built before the exporter id step reads it, the Terms of Sale section can
        /// overwrite terms set by the invoice block, and the working special service list must be
        /// complete before it replaces the request's array at the end.
        /// </summary>
        public override void hp(ProcessShipmentRequest request)
        {
            // When there is no export data, the request is left exactly as it came in, including
            // its special service list.
            if (this.rq.ShipmentInfo.ShipmentExport == null)
            {
                // Nothing below runs without export data, since almost every step reads
                // this.rq.ShipmentInfo.ShipmentExport.
                return;
            }

            // Later steps read and write SpecialServicesRequested, both its service list and its
            // detail objects, so it must exist before the list is copied below.
            if (request.RequestedShipment.SpecialServicesRequested == null)
            {
                request.RequestedShipment.SpecialServicesRequested = new ShipmentSpecialServicesRequested();
            }

            // Working copy of the services already requested. Licences, broker select, ITAR and
            // electronic trade documents append to it, and it replaces the request's array at the
            // end of the method.
            var specialServices = new List<string>(request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes);

            //// Export Documentation
            if (request.RequestedShipment.CustomsClearanceDetail == null)
            {
                // Created on demand so that every later assignment on CustomsClearanceDetail can
                // assume it is not null.
                request.RequestedShipment.CustomsClearanceDetail = new CustomsClearanceDetail();
            }

            // Documents-only exports are declared as DOCUMENTS_ONLY and everything else as
            // NON_DOCUMENTS. As with the other XxxSpecified pairs in these proxy types, the
            // serializer writes the value only when its Specified flag is true.
            request.RequestedShipment.CustomsClearanceDetail.DocumentContent = this.rq.ShipmentInfo.ShipmentExport.IsDocumentsOnly
                                                                                   ? InternationalDocumentContentType.DOCUMENTS_ONLY
                                                                                   : InternationalDocumentContentType.NON_DOCUMENTS;
            // Without this flag the document content just chosen would not be sent.
            request.RequestedShipment.CustomsClearanceDetail.DocumentContentSpecified = true;

            // NAFTA exports get a single NAFTA regulatory control. Otherwise RegulatoryControls
            // keeps whatever the request already held.
            if (this.rq.ShipmentInfo.ShipmentExport.IsNAFTA)
            {
                // Replaces any existing controls with a one-element array.
                request.RequestedShipment.CustomsClearanceDetail.RegulatoryControls = new[]
                                                                                             {
                                                                                                 RegulatoryControlType.NAFTA
                                                                                             };
            }

            // Only the first package line item gets a physical packaging. A request with no line
            // items skips this step.
            var lineItem = request.RequestedShipment.RequestedPackageLineItems.FirstOrDefault();
            if (lineItem != null)
            {
                // Unknown or empty packaging codes become BOX inside GetPhysicalPackaging.
                lineItem.PhysicalPackaging = GetPhysicalPackaging(this.rq.ShipmentInfo.ShipmentExport.PackagingType);
            }

            // Set Recipient Customs Id
            if (cqF.aLi())
            {
                // Reads the "ReferenceS4" field. The Contains check below is case-sensitive, so
                // text such as "PASSPORT ID" triggers it but "passport" does not.
                var ref4 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.rq.ShipmentInfo, this.rs, "ReferenceS4");

                if (!string.IsNullOrEmpty(ref4) && ref4.Contains("PASSPORT"))
                {
                    // Sets a passport-type recipient customs id with a fixed value string, not a
                    // value taken from the shipment.
                    request.RequestedShipment.CustomsClearanceDetail.RecipientCustomsId =
                        new RecipientCustomsId { Type = RecipientCustomsIdType.PASSPORT, TypeSpecified = true, Value = "12345678" };
                }
            }

            // An export detail is built only when an exemption number is present. Without one,
            // ExportDetail keeps its old value and the B13A handling below is skipped as well.
            if (!string.IsNullOrEmpty(this.rq.ShipmentInfo.ShipmentExport.FTSRExcemptionNumber))
            {
                // The destination country is taken by name from the ship-to address. The exemption
                // number becomes the compliance statement unless one of the keywords below
                // replaces it. StatementTypes is a one-element array holding the enum's default
                // value.
                request.RequestedShipment.CustomsClearanceDetail.ExportDetail = new ExportDetail
                {
                    DestinationControlDetail = new DestinationControlDetail
                    {
                        DestinationCountries = this.rq.ShipmentInfo.ShipToAddress.CountryName,
                        StatementTypes = new DestinationControlStatementType[1]
                    },
                    ExportComplianceStatement =
                        this.rq.ShipmentInfo.ShipmentExport.FTSRExcemptionNumber
                };

                // The filing-option handling below runs only when cqF.aLi() returns true.
                if (cqF.aLi())
                {
                    // The site country is resolved to ISO alpha-2. Only a Canadian site goes
                    // through the keyword checks; any other site gets B13A NOT_REQUIRED directly.
                    if (RatingLookups.CountryLookup.ResolveCountry(this.WO.SiteAddress.CountryName).IsoAlpha2.Equals("CA", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // All three comparisons ignore case, so "not_required" also matches. This
                        // keyword is replaced by an empty compliance statement.
                        if (string.Compare(
                            this.rq.ShipmentInfo.ShipmentExport.FTSRExcemptionNumber,
                            "NOT_REQUIRED",
                            true) == 0)
                        {
                            request.RequestedShipment.CustomsClearanceDetail.ExportDetail.ExportComplianceStatement =
                                string.Empty;
                            // All three keywords give the same NOT_REQUIRED filing option; they
                            // differ only in the statement they send.
                            request.RequestedShipment.CustomsClearanceDetail.ExportDetail.B13AFilingOption =
                                B13AFilingOptionType.NOT_REQUIRED;
                            request.RequestedShipment.CustomsClearanceDetail.ExportDetail.B13AFilingOptionSpecified =
                                true;
                        }

                        // "FILED_ELECTRONICALLY" replaces the keyword with a fixed compliance
                        // statement string.
                        if (string.Compare(
                            this.rq.ShipmentInfo.ShipmentExport.FTSRExcemptionNumber,
                            "FILED_ELECTRONICALLY",
                            true) == 0)
                        {
                            request.RequestedShipment.CustomsClearanceDetail.ExportDetail.ExportComplianceStatement =
                                "V121245451XCVXCBNBV1253";
                            request.RequestedShipment.CustomsClearanceDetail.ExportDetail.B13AFilingOption =
                                B13AFilingOptionType.NOT_REQUIRED;
                            request.RequestedShipment.CustomsClearanceDetail.ExportDetail.B13AFilingOptionSpecified =
                                true;
                        }

                        // "SUMMARY_REPORTING" replaces the keyword with a different fixed string.
                        // Any other exemption text for a Canadian site keeps the number as the
                        // statement and leaves B13AFilingOption unassigned.
                        if (string.Compare(
                            this.rq.ShipmentInfo.ShipmentExport.FTSRExcemptionNumber,
                            "SUMMARY_REPORTING",
                            true) == 0)
                        {
                            request.RequestedShipment.CustomsClearanceDetail.ExportDetail.ExportComplianceStatement =
                                "DSGFH12";
                            request.RequestedShipment.CustomsClearanceDetail.ExportDetail.B13AFilingOption =
                                B13AFilingOptionType.NOT_REQUIRED;
                            request.RequestedShipment.CustomsClearanceDetail.ExportDetail.B13AFilingOptionSpecified =
                                true;
                        }
                    }
                    else
                    {
                        // Outside Canada the exemption number stays as the statement and the
                        // filing option is always NOT_REQUIRED.
                        request.RequestedShipment.CustomsClearanceDetail.ExportDetail.B13AFilingOption =
                            B13AFilingOptionType.NOT_REQUIRED;
                        request.RequestedShipment.CustomsClearanceDetail.ExportDetail.B13AFilingOptionSpecified =
                            true;
                    }
                }
            }

            // Without invoice data, no CommercialInvoice and no insurance charge is set here. The
            // Terms of Sale section further down can still create an invoice.
            if (this.rq.ShipmentInfo.ShipmentExport.CommercialInvoice != null)
            {
                // This new invoice replaces any invoice the request already carried.
                request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice = new CommercialInvoice();

                // The flag controls the declaration, charges, comments and terms of sale. When it
                // is false the invoice stays empty and only the insurance charge below is filled.
                if (this.rq.ShipmentInfo.ShipmentExport.CommercialInvoiceFlag)
                {
                    // Codes "01" to "06" map to charge types. Any other code, including null,
                    // gives null.
                    var invoiceMiscCharge = this.GetMiscellaneousChargeType(
                        this.rq.ShipmentInfo.ShipmentExport.CommercialInvoice.MiscCharge);
                    var deceleration =
                        this.rq.ShipmentInfo.ShipmentExport.CommercialInvoice.DeclarationStatement;
                    // The declaration statement is copied as is, null included.
                    request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.DeclarationStatement =
                        deceleration;
                    // A missing freight charge is sent as 0 in the export's currency. For example,
                    // FreightCharge null with CurrencyType "CAD" gives 0 CAD.
                    request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.FreightCharge =
                        new Money
                            {
                                Amount = this.rq.ShipmentInfo.ShipmentExport.CommercialInvoice.FreightCharge ?? 0, 
                                Currency = this.rq.ShipmentInfo.ShipmentExport.CurrencyType
                            };
                    // The other charge follows the same null-to-zero rule as freight.
                    request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.TaxesOrMiscellaneousCharge =
                        new Money
                            {
                                Amount = this.rq.ShipmentInfo.ShipmentExport.CommercialInvoice.OtherCharge ?? 0, 
                                Currency = this.rq.ShipmentInfo.ShipmentExport.CurrencyType
                            };
                    // When the code was not recognised, OTHER fills the field, but the Specified
                    // flag on the next line is false, so no charge type is sent.
                    request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.TaxesOrMiscellaneousChargeType =
                        invoiceMiscCharge ?? TaxesOrMiscellaneousChargeType.OTHER;

                    request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.TaxesOrMiscellaneousChargeTypeSpecified =
                        invoiceMiscCharge != null ? true : false;
                    // This is a one-element array even when the additional comments are null.
                    request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.Comments =
                        new[] { this.rq.ShipmentInfo.ShipmentExport.CommercialInvoice.AdditionalComments };

                    // TermsOfShipment may be null here; the null text then makes cqV return an
                    // empty string. Otherwise its text is mapped, so "W" becomes "EXW".
                    request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.TermsOfSale =
                        this.cqV(this.rq.ShipmentInfo.ShipmentExport.TermsOfShipment?.ToString());
                }

                // Insurance is set whenever invoice data exists, regardless of the flag, with null
                // treated as 0.
                request.RequestedShipment.CustomsClearanceDetail.InsuranceCharges = new Money
                {
                    Amount = this.rq.ShipmentInfo.ShipmentExport.CommercialInvoice.InsuranceCharge ?? 0,
                    Currency = this.rq.ShipmentInfo.ShipmentExport.CurrencyType
                };
            }

            // One proxy commodity is built per entry of this.rs.PackageCommodityList. When that
            // list is null, an empty array is sent and the total customs value is 0.
            var commodities = new List<Commodity>();
            if (this.rs.PackageCommodityList != null)
            {
                foreach (var commodity in this.rs.PackageCommodityList)
                {
                    // The customs value is unit value times quantity, so 12.50 × 4 gives 50.00.
                    // The currency comes from cpm() and the weight units from cpn(). The
                    // manufacturing country is resolved by name to ISO alpha-2.
                    var newCommodity = new Commodity
                    {
                        CustomsValue =
                            new Money
                                {
                                    Amount = commodity.CommodityValue * (decimal)commodity.CommodityQuantity, 
                                    Currency = this.cpm()
                                }, 
                        Description = commodity.CommodityDesc, 
                        HarmonizedCode = commodity.HarmonizedCode, 
                        CountryOfManufacture =
                            RatingLookups.CountryLookup.ResolveCountry(commodity.CountryOfManufacture,
                                         CountryIsoType.Name)
                                     .IsoAlpha2, 
                        PartNumber = commodity.PartNumber, 
                        Quantity = (decimal)commodity.CommodityQuantity, 
                        QuantitySpecified = true, 
                        QuantityUnits = commodity.CommodityUOM,
						Weight = new Weight
								{
									Value = commodity.CommodityWeight, 
									Units = this.cpn()
								}
					};

                    // Count the packages that carry this commodity
                    var duplicatesCount =
                        rq.ShipmentInfo.Packages.Where(
                            x =>
                            x.PackageCommodityList != null
                            && x.PackageCommodityList.Any(
                                y =>
                                y.CommodityDesc == commodity.CommodityDesc
                                && y.HarmonizedCode == commodity.HarmonizedCode)).Count();
                    // This is a package count, not a quantity. With three packages where two list
                    // a commodity of the same description and harmonized code, the value is "2"
                    // whatever the quantity. Part number and value are ignored when matching.
                    newCommodity.NumberOfPieces = duplicatesCount.ToString();

                    // Set Unit Price
                    newCommodity.UnitPrice = new Money
                    {
                        Amount = commodity.CommodityValue,
                        Currency = this.cpm()
                    };

                    // Process NAFTA details if applicable
                    if (this.rq.ShipmentInfo.ShipmentExport.IsNAFTA
                        && this.IsNaftaCountry(newCommodity.CountryOfManufacture))
                    {
                        // NAFTA detail is attached only for NAFTA exports whose resolved
                        // manufacturing country is the US, Mexico or Canada. Each sub-field below
                        // is filled only when its code maps to a value.
                        newCommodity.NaftaDetail = new NaftaCommodityDetail();
                        // Null, empty or unmatched text gives null, and the preference criterion
                        // is then left unset.
                        var preferenceCriterion = ParseNaftaPreferenceCriterion(commodity.NAFTAPrefCriterion);
                        if (preferenceCriterion.HasValue)
                        {
                            // Inside this branch HasValue is true, so the Specified flag set next
                            // is always true.
                            newCommodity.NaftaDetail.PreferenceCriterion = preferenceCriterion.Value;
                            newCommodity.NaftaDetail.PreferenceCriterionSpecified =
                                preferenceCriterion.HasValue;
                        }
                        
                        // Several spellings map to one code, for example "02", "2" and "B". Any
                        // other value leaves ProducerDetermination unset.
                        var producerDetermination = GetNaftaProducerDetermination(commodity.ProducerOfGoodsCode);
                        if (producerDetermination.HasValue)
                        {
                            newCommodity.NaftaDetail.ProducerDetermination = producerDetermination.Value;
                            newCommodity.NaftaDetail.ProducerDeterminationSpecified =
                                producerDetermination.HasValue;
                        }

                        // Only "1" and "2" are recognised here.
                        var netCostMethod = GetNaftaNetCostMethod(commodity.NAFTANetCost);
                        if (netCostMethod.HasValue)
                        {
                            newCommodity.NaftaDetail.NetCostMethod = netCostMethod.Value;
                            newCommodity.NaftaDetail.NetCostMethodSpecified = netCostMethod.HasValue;
                        }

                        // The DateTime.Now starting values are overwritten by TryParse, which
                        // yields DateTime.MinValue when parsing fails.
                        var begin = DateTime.Now;
                        var beginResult = DateTime.TryParse(commodity.NetCostRVCBegDate, out begin);
                        var end = DateTime.Now;
                        var endResult = DateTime.TryParse(commodity.NetCostRVCEndDate, out end);

                        // A range is sent when either date parsed. For example, a valid begin date
                        // with an unparsable end date gives BeginsSpecified true and EndsSpecified
                        // false, so only Begins is sent.
                        if (beginResult || endResult)
                        {
                            newCommodity.NaftaDetail.NetCostDateRange = new DateRange
                            {
                                Begins = begin, BeginsSpecified = beginResult, Ends = end, EndsSpecified = endResult
                            };
                        }
                    }

                    // The commodity is added whether or not NAFTA detail was attached.
                    commodities.Add(newCommodity);

                    // Each commodity with a licence number appends the controlled export service
                    // again and replaces InternationalControlledExportDetail. With two licensed
                    // commodities, the list holds the service twice and the detail keeps the
                    // second one's values.
                    if (!string.IsNullOrEmpty(commodity.LicenseExportNumber))
                    {
                        specialServices.Add(
                            ShipmentSpecialServiceType.INTERNATIONAL_CONTROLLED_EXPORT_SERVICE.ToString());

                        // The type is always DEA_236. A null expiration date sends
                        // default(DateTime) with its Specified flag false.
                        request.RequestedShipment.SpecialServicesRequested.InternationalControlledExportDetail =
                            new InternationalControlledExportDetail
                                {
                                LicenseOrPermitExpirationDate = commodity.LicenseExpirationDate ?? default(DateTime), 
                                LicenseOrPermitExpirationDateSpecified = commodity.LicenseExpirationDate != null ? true : false, 
                                LicenseOrPermitNumber =
                                    commodity.LicenseExportNumber, 
                                Type =
                                    InternationalControlledExportType.DEA_236
                            };

                        // When cqF.aLi() returns true, fixed entry number and foreign trade zone
                        // code strings are added.
                        if (cqF.aLi())
                        {
                            request.RequestedShipment.SpecialServicesRequested.InternationalControlledExportDetail.EntryNumber = "1";
                            request.RequestedShipment.SpecialServicesRequested.InternationalControlledExportDetail.ForeignTradeZoneCode = "1212";
                        }
                    }
                }
            }

            // The array is set even when it is empty.
            request.RequestedShipment.CustomsClearanceDetail.Commodities = commodities.ToArray();

            // The total is the sum of the commodity amounts just built. For example, 50.00 + 30.00
            // gives 80.00, in the cpm() currency.
            request.RequestedShipment.CustomsClearanceDetail.CustomsValue = new Money
            {
                Amount = request.RequestedShipment.CustomsClearanceDetail.Commodities.Select(x => x.CustomsValue.Amount).Sum(),
                Currency = this.cpm()
            };

            // OtherSection - Process Customs Options
            App.Shipping.Support.ReferenceValue otherSection;
            // The named option sections come from this.WN. "Customs Processing Type" carries a
            // two-digit code in OptionValue and a description in SecondValue.
            if (this.WN.ContainsName("Customs Processing Type"))
            {
                otherSection = this.WN.FindByName("Customs Processing Type");
                // Creating CustomsOptions here replaces any options already on the request.
                request.RequestedShipment.CustomsClearanceDetail.CustomsOptions = new CustomsOptionDetail();
                // The description is sent for any code, recognised or not.
                request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Description = otherSection.SecondValue;

                // Codes "01" to "10" each map to one CustomsOptionType. The comparisons are exact,
                // so "1" or any other value leaves Type and TypeSpecified unassigned.
                if (otherSection.OptionValue == "01")
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type =
                        CustomsOptionType.COURTESY_RETURN_LABEL;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }

                if (otherSection.OptionValue == "02")
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type =
                        CustomsOptionType.EXHIBITION_TRADE_SHOW;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }

                if (otherSection.OptionValue == "03")
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type =
                        CustomsOptionType.FAULTY_ITEM;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }

                if (otherSection.OptionValue == "04")
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type =
                        CustomsOptionType.FOLLOWING_REPAIR;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }

                if (otherSection.OptionValue == "05")
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type =
                        CustomsOptionType.FOR_REPAIR;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }

                if (otherSection.OptionValue == "06")
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type =
                        CustomsOptionType.ITEM_FOR_LOAN;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }

                if (otherSection.OptionValue == "07")
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type =
                        CustomsOptionType.OTHER;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }

                if (otherSection.OptionValue == "08")
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type =
                        CustomsOptionType.REJECTED;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }

                if (otherSection.OptionValue == "09")
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type =
                        CustomsOptionType.TRIAL;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }

                // "10" is the last code handled. A new customs option type needs its own code
                // check like these.
                if (otherSection.OptionValue == "10")
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type =
                        CustomsOptionType.REPLACEMENT;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
            }

            // OtherSection - Process Duty and Taxes Duty Payment options 
            request.RequestedShipment.CustomsClearanceDetail.DutiesPayment = new Payment
            {
                PaymentType = PaymentType.SENDER,
                Payor =
                  new Payor
                  {
                      ResponsibleParty =
                        new Party
                        {
                            AccountNumber =
                                this.WP.FwsAccountNumber
                        }
                  }
            };

            // Duties default to the sender, with the payor account from this.WP.FwsAccountNumber.
            // This section can change the payment type and the payor.
            if (this.WN.ContainsName("Duty and Tax Billing Options"))
            {
                otherSection = this.WN.FindByName("Duty and Tax Billing Options");
                // Case is ignored: "T" gives THIRD_PARTY, "R" gives RECIPIENT, and any other value
                // gives SENDER.
                request.RequestedShipment.CustomsClearanceDetail.DutiesPayment.PaymentType = GetDutiesPaymentType(otherSection.OptionValue);

                // An account number in SecondValue replaces the default account. A payor address
                // holding only a country code is added; ThirdValue names the country and falls
                // back to "United States" when empty.
                if (!string.IsNullOrEmpty(otherSection.SecondValue))
                {
                    request.RequestedShipment.CustomsClearanceDetail.DutiesPayment.Payor.ResponsibleParty.AccountNumber = otherSection.SecondValue;
                    request.RequestedShipment.CustomsClearanceDetail.DutiesPayment.Payor.ResponsibleParty.Address = new Address
                    {
                        CountryCode = RatingLookups.CountryLookup.ResolveCountry(!string.IsNullOrEmpty(otherSection.ThirdValue) ? otherSection.ThirdValue : "United States", CountryIsoType.Name).IsoAlpha2
                    };
                }
                else
                {
                    // Without an account number the payor is removed entirely, so only the payment
                    // type is sent.
                    request.RequestedShipment.CustomsClearanceDetail.DutiesPayment.Payor = null;
                }
            }

            // OtherSection - Process Broker Options 
            if (this.WN.ContainsName("Broker Options"))
            {
                // Broker codes "01" to "04" choose the brokerage type. Only the two BROKER_SELECT
                // types also append BROKER_SELECT_OPTION.
                var emptySection = this.WN.FindByName("Broker Options");

                switch (emptySection.OptionValue)
                {
                    case "01":
                        {
                            request.RequestedShipment.CustomsClearanceDetail.ClearanceBrokerage = ClearanceBrokerageType.BROKER_INCLUSIVE;
                            break;
                        }

                    case "02":
                        {
                            request.RequestedShipment.CustomsClearanceDetail.ClearanceBrokerage = ClearanceBrokerageType.BROKER_INCLUSIVE_NON_RESIDENT_IMPORTER;
                            break;
                        }

                    case "03":
                        {
                            request.RequestedShipment.CustomsClearanceDetail.ClearanceBrokerage = ClearanceBrokerageType.BROKER_SELECT;
                            // Appends to the working list, which reaches the request only at the
                            // end of hp.
                            specialServices.Add(ShipmentSpecialServiceType.BROKER_SELECT_OPTION.ToString());
                            break;
                        }

                    case "04":
                        {
                            request.RequestedShipment.CustomsClearanceDetail.ClearanceBrokerage =
                                ClearanceBrokerageType.BROKER_SELECT_NON_RESIDENT_IMPORTER;
                            specialServices.Add(ShipmentSpecialServiceType.BROKER_SELECT_OPTION.ToString());
                            break;
                        }
                }

                // This flag is set for every code. When the switch matched none, whatever
                // ClearanceBrokerage already held is sent.
                request.RequestedShipment.CustomsClearanceDetail.ClearanceBrokerageSpecified = true;

                // The broker is taken from the first reference address of type SoldTo. Without
                // one, the brokerage type is still set but no Brokers array is built.
                var brokerAddress = this.rq.ShipmentInfo.ReferenceAddresses.FirstOrDefault(
                    x => x.AddressType == AddressType.SoldTo);
                if (brokerAddress != null)
                {
                    // Replaces any existing Brokers with one IMPORT broker. The account comes from
                    // the address's ReferenceNumber, and the street lines are built by ciL from
                    // the three address lines.
                    request.RequestedShipment.CustomsClearanceDetail.Brokers = new[]
                    {
                        new BrokerDetail
                        {
                            Type = BrokerType.IMPORT,
                            TypeSpecified = true,
                            Broker = new Party
                            {
                                AccountNumber = brokerAddress.ReferenceNumber,
                                Contact = new Contact
                                {
                                    CompanyName = brokerAddress.CompanyName,
                                    PersonName = brokerAddress.ContactName,
                                    EMailAddress = brokerAddress.EmailAddress,
                                    PhoneNumber = brokerAddress.PhoneNumber,
                                    FaxNumber = brokerAddress.FaxNumber
                                },
                                Address = new Address
                                {
                                    StreetLines = this.ciL(brokerAddress.AddressLine1, brokerAddress.AddressLine2, brokerAddress.AddressLine3),
                                    City = brokerAddress.City,
                                    StateOrProvinceCode = brokerAddress.State,
                                    PostalCode = brokerAddress.PostalCode,
                                    CountryCode = RatingLookups.CountryLookup.ResolveCountry(brokerAddress.CountryName, CountryIsoType.Name).IsoAlpha2
                                }
                            }
                        }
                    };
                }
            }
            
            // OtherSection - Process Importer of Record Options 
            if (this.WN.ContainsName("Importer of Record"))
            {
                // Only the presence of this section matters; its values are not read. The party is
                // built from the first ImporterOfRecord reference address.
                var emptySection = this.WN.FindByName("Importer of Record");
                var importerOfRecord = this.rq.ShipmentInfo.ReferenceAddresses.FirstOrDefault(
                    x => x.AddressType == AddressType.ImporterOfRecord);
                if (importerOfRecord != null)
                {
                    // The account number comes from this.WP.FwsAccountNumber, not from the
                    // reference address.
                    request.RequestedShipment.CustomsClearanceDetail.ImporterOfRecord =
                        new Party
                        {
                            AccountNumber = this.WP.FwsAccountNumber,
                            Contact = new Contact
                            {
                                CompanyName = importerOfRecord.CompanyName,
                                PhoneNumber = importerOfRecord.PhoneNumber,
                                PersonName = importerOfRecord.ContactName,
                                EMailAddress = importerOfRecord.EmailAddress,
                                FaxNumber = importerOfRecord.FaxNumber
                            },
                            Address = new Address
                            {
                                StreetLines = this.ciL(importerOfRecord.AddressLine1, importerOfRecord.AddressLine2, importerOfRecord.AddressLine3),
                                City = importerOfRecord.City,
                                StateOrProvinceCode = importerOfRecord.State,
                                PostalCode = importerOfRecord.PostalCode,
                                CountryCode = RatingLookups.CountryLookup.ResolveCountry(importerOfRecord.CountryName, CountryIsoType.Name).IsoAlpha2
                            }
                        };
                }
            }

            // An exporter id number is added as a PERSONAL_STATE taxpayer id to the party of the
            // first broker in the Brokers array.
            if (this.rq.ShipmentInfo.ShipmentExport.ExporterIdentificationNumber != null &&
                !string.IsNullOrEmpty(this.rq.ShipmentInfo.ShipmentExport.ExporterIdentificationNumber.Number))
            {
                // Copies the Brokers array, or an empty one, and takes its first element.
                var broker = new List<BrokerDetail>(request.RequestedShipment.CustomsClearanceDetail.Brokers ?? new BrokerDetail[0]).FirstOrDefault();
                if (broker == null)
                {
                    broker = new BrokerDetail();
                }

                if (broker.Broker == null)
                {
                    broker.Broker = new Party();
                }

                // Copying the existing Tins first keeps any ids the broker already carries, and
                // the new id goes after them.
                var tins = new List<TaxpayerIdentification>(broker.Broker.Tins ?? new TaxpayerIdentification[0]);
                tins.Add(new TaxpayerIdentification()
                {
                    TinType = TinType.PERSONAL_STATE,
                    Number = this.rq.ShipmentInfo.ShipmentExport.ExporterIdentificationNumber.Number
                });
                broker.Broker.Tins = tins.ToArray();
            }

            // The sender id number is appended after the shipper's existing Tins, also as
            // PERSONAL_STATE.
            if (this.rq.ShipmentInfo.ShipmentExport.SenderIdentificationNumber != null &&
               !string.IsNullOrEmpty(this.rq.ShipmentInfo.ShipmentExport.SenderIdentificationNumber.Number))
            {
                var shipperTins = new List<TaxpayerIdentification>(request.RequestedShipment.Shipper.Tins ?? new TaxpayerIdentification[0]);
                shipperTins.Add(new TaxpayerIdentification()
                {
                    TinType = TinType.PERSONAL_STATE,
                    Number = this.rq.ShipmentInfo.ShipmentExport.SenderIdentificationNumber.Number
                });

                request.RequestedShipment.Shipper.Tins = shipperTins.ToArray();
            }

            // OtherSection - Process Terms of Sale "Other Section
            if (this.WN.ContainsName("Terms of Sale"))
            {
                // This section's values are not read. Its presence sets the terms of sale even
                // without invoice data, overwriting any terms set above.
                var emptySection = this.WN.FindByName("Terms of Sale");
                if (request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice == null)
                {
                    // Creates an empty invoice only when none exists, so a flagged invoice built
                    // above is kept.
                    request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice = new CommercialInvoice();
                }

                // cqV maps the code here in the same way as in the invoice block.
                request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.TermsOfSale =
                    this.cqV(this.rq.ShipmentInfo.ShipmentExport.TermsOfShipment.Value.ToString());
            }
            
            // OtherSection - Process ITAR
            if (this.WN.ContainsName("ITAR (International Traffic in Arms Regulations)"))
            {
                // The ITAR section adds its special service and sends SecondValue as the licence
                // or exemption number.
                var emptySection = this.WN.FindByName("ITAR (International Traffic in Arms Regulations)");
                specialServices.Add(
                    ShipmentSpecialServiceType.INTERNATIONAL_TRAFFIC_IN_ARMS_REGULATIONS.ToString());
                // This detail replaces any ITAR detail already on the request.
                request.RequestedShipment.SpecialServicesRequested.InternationalTrafficInArmsRegulationsDetail =
                    new InternationalTrafficInArmsRegulationsDetail
                    {
                        LicenseOrExemptionNumber = emptySection.SecondValue
                    };
            }

            // Must run before the assignment below, because it may append
            // ELECTRONIC_TRADE_DOCUMENTS to the same list.
            this.AddElectronicTradeDocuments(request, specialServices, this.rq.ShipmentInfo.ShipmentExport.IsNAFTA);

            // Replaces the request's array with the working list. Because the list started as a
            // copy of that array, the original services stay first, in their order, ahead of those
            // added here.
            request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes =
                specialServices.Select(x => x.ToString()).ToArray();
        }

        /// <summary>
        /// Uses Enum.TryParse, which matches member names case-sensitively and also accepts numeric
        /// strings. Null, empty or unmatched text gives null.
        /// </summary>
        private NaftaPreferenceCriterionCode? ParseNaftaPreferenceCriterion(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                NaftaPreferenceCriterionCode preferencCode;
                if (Enum.TryParse(value, out preferencCode))
                {
                    return preferencCode;
                }
            }

            return default(NaftaPreferenceCriterionCode?);
        }
        
        /// <summary>
        /// Matching is exact and case-sensitive. "04", "4" and "C" give NO_3, while "c" or "5"
        /// gives null.
        /// </summary>
        private NaftaProducerDeterminationCode? GetNaftaProducerDetermination(string value)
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

            return default(NaftaProducerDeterminationCode?);
        }

        /// <summary>
        /// Only "1" and "2" are recognised. "01" and any other text give null.
        /// </summary>
        private NaftaNetCostMethodCode? GetNaftaNetCostMethod(string value)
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

            return default(NaftaNetCostMethodCode?);
        }

        /// <summary>
        /// Maps "1" to "5" onto producer specification types. AddElectronicTradeDocuments calls it
        /// with a commodity's NAFTAProducer text, and other values give null.
        /// </summary>
        private NaftaProducerSpecificationType? GetNaftaProducerSpecification(string value)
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

            return default(NaftaProducerSpecificationType?);
        }

        /// <summary>
        /// Adds a document for each "Electronic Trade Document - ..." section present in this.WN.
        /// Each selected type goes into two lists, one for the documents to generate and one for
        /// the copies requested. When the matching "Upload" section has an id in SecondValue, a
        /// customer-produced upload reference is added too. The special service list and EtdDetail
        /// are touched only if at least one type was selected.
        /// </summary>
        private void AddElectronicTradeDocuments(
            ProcessShipmentRequest request,
            List<string> specialServices,
            bool isNafta)
        {
            // These new types are later placed ahead of the request's existing
            // ShippingDocumentTypes.
            var documentTypes = new List<RequestedShippingDocumentType>();
            var uploadDocumentReferenceDetail = new List<UploadDocumentReferenceDetail>();

            // Gets the same types as documentTypes and is sent as RequestedDocumentCopies.
            var requestedDocumentTypes = new List<RequestedShippingDocumentType>();

            // Electronic Trade Documents Options

            // Certificate of origin
            if (this.WN.ContainsName("Electronic Trade Document - Certificate Of Origin"))
            {
                // For NAFTA exports the NAFTA certificate is requested instead of the plain
                // certificate of origin, never both.
                if (isNafta)
                {
                    documentTypes.Add(RequestedShippingDocumentType.NAFTA_CERTIFICATE_OF_ORIGIN);
                    // The signer contact is taken from this.WO.SiteAddress. Images IMAGE_4 and
                    // IMAGE_5 are used as letterhead and signature.
                    request.RequestedShipment.ShippingDocumentSpecification.NaftaCertificateOfOriginDetail =
                        new NaftaCertificateOfOriginDetail
                        {
                            SignatureContact = new Contact
                            {
                                CompanyName = this.WO.SiteAddress.CompanyName, 
                                Title = string.Empty, 
                                PersonName = this.WO.SiteAddress.ContactName, 
                                PhoneNumber = this.WO.SiteAddress.PhoneNumber, 
                                FaxNumber = this.WO.SiteAddress.FaxNumber
                            },
                            CustomerImageUsages = new[]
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

                    // The producer specification comes from the first commodity that names a NAFTA
                    // producer and was made in the US, Mexico or Canada. An unrecognised producer
                    // code leaves it unset.
                    if (this.rs.PackageCommodityList != null)
                    {
                        var producerCommodity =
                            this.rs.PackageCommodityList.FirstOrDefault(
                                x =>
                                !string.IsNullOrEmpty(x.NAFTAProducer)
                                && this.IsNaftaCountry(x.CountryOfManufacture));
                        if (producerCommodity != null)
                        {
                            var producerSpecificationType = GetNaftaProducerSpecification(
                                producerCommodity.NAFTAProducer);
                            if (producerSpecificationType != null)
                            {
                                request.RequestedShipment.ShippingDocumentSpecification
                                       .NaftaCertificateOfOriginDetail.ProducerSpecification =
                                    producerSpecificationType.Value;
                                request.RequestedShipment.ShippingDocumentSpecification
                                       .NaftaCertificateOfOriginDetail.ProducerSpecificationSpecified = true;
                            }
                        }
                    }

                    // Requested copies mirror the document types added above.
                    requestedDocumentTypes.Add(RequestedShippingDocumentType.NAFTA_CERTIFICATE_OF_ORIGIN);
                    
                    // The code treats FindByName as able to return null. The reference is added
                    // only when the upload section exists and has a document id.
                    var uploadCertificateOfOrigin = this.WN.FindByName(
                        "Electronic Trade Document Upload - Certificate Of Origin");
                    if (uploadCertificateOfOrigin != null
                        && !string.IsNullOrEmpty(uploadCertificateOfOrigin.SecondValue))
                    {
                        uploadDocumentReferenceDetail.Add(
                            new UploadDocumentReferenceDetail
                            {
                                DocumentId = uploadCertificateOfOrigin.SecondValue,
                                DocumentProducer = UploadDocumentProducerType.CUSTOMER,
                                DocumentProducerSpecified = true,
                                DocumentType = UploadDocumentType.NAFTA_CERTIFICATE_OF_ORIGIN,
                                DocumentTypeSpecified = true,
                                DocumentIdProducer = UploadDocumentIdProducer.CUSTOMER,
                                DocumentIdProducerSpecified = true
                            });
                    }
                }
                else
                {
                    // Cert of Orgin
                    documentTypes.Add(RequestedShippingDocumentType.CERTIFICATE_OF_ORIGIN);
                    // The plain certificate has no signature contact, only the same two image
                    // usages.
                    request.RequestedShipment.ShippingDocumentSpecification.CertificateOfOrigin =
                        new CertificateOfOriginDetail
                        {
                            CustomerImageUsages =
                                new[]
                                {
                                    new CustomerImageUsage
                                    {
                                        Id =
                                            ImageId.IMAGE_4, 
                                        IdSpecified
                                            =
                                            true, 
                                        Type
                                            =
                                            CustomerImageUsageType
                                            .LETTER_HEAD
                                        , 
                                        TypeSpecified =
                                            true
                                    }
                                    , 
                                    new CustomerImageUsage
                                    {
                                        Id =
                                            ImageId.IMAGE_5
                                        , 
                                        IdSpecified =
                                            true, 
                                        Type
                                            =
                                            CustomerImageUsageType
                                            .SIGNATURE
                                        , 
                                        TypeSpecified =
                                            true
                                    }
                                }
                        };

                    // Kept in step with the CERTIFICATE_OF_ORIGIN document type added above.
                    requestedDocumentTypes.Add(RequestedShippingDocumentType.CERTIFICATE_OF_ORIGIN);
                    
                    var uploadCertificateOfOrigin = this.WN.FindByName("Electronic Trade Document Upload - Certificate Of Origin");
                    if (uploadCertificateOfOrigin != null && !string.IsNullOrEmpty(uploadCertificateOfOrigin.SecondValue))
                    {
                        uploadDocumentReferenceDetail.Add(
                            new UploadDocumentReferenceDetail
                            {
                                DocumentId = uploadCertificateOfOrigin.SecondValue,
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

            // Invoice and Preferential
            if (this.WN.ContainsName("Electronic Trade Document - Commercial Invoice"))
            {
                // The commercial invoice document uses the same letterhead and signature images.
                documentTypes.Add(RequestedShippingDocumentType.COMMERCIAL_INVOICE);
                request.RequestedShipment.ShippingDocumentSpecification.CommercialInvoiceDetail =
                    new CommercialInvoiceDetail
                    {
                        CustomerImageUsages = new[]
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

                requestedDocumentTypes.Add(RequestedShippingDocumentType.COMMERCIAL_INVOICE);
                
                // Same upload pattern as above, giving a COMMERCIAL_INVOICE upload reference.
                var invoiceUploadDocumentFrameworkId = this.WN.FindByName("Electronic Trade Document Upload - Commercial Invoice");
                if (invoiceUploadDocumentFrameworkId != null
                    && !string.IsNullOrEmpty(invoiceUploadDocumentFrameworkId.SecondValue))
                {
                    uploadDocumentReferenceDetail.Add(
                            new UploadDocumentReferenceDetail
                            {
                                DocumentId = invoiceUploadDocumentFrameworkId.SecondValue,
                                DocumentProducer = UploadDocumentProducerType.CUSTOMER,
                                DocumentProducerSpecified = true,
                                DocumentType = UploadDocumentType.COMMERCIAL_INVOICE,
                                DocumentTypeSpecified = true,
                                DocumentIdProducer = UploadDocumentIdProducer.CUSTOMER,
                                DocumentIdProducerSpecified = true
                            });
                }
            }

            // ProForma Invoice
            if (this.WN.ContainsName("Electronic Trade Document - Pro forma Invoice"))
            {
                // The pro forma invoice gets no detail object, only the two list entries and an
                // optional upload reference.
                documentTypes.Add(RequestedShippingDocumentType.PRO_FORMA_INVOICE);
                requestedDocumentTypes.Add(RequestedShippingDocumentType.PRO_FORMA_INVOICE);

                var proform = this.WN.FindByName("Electronic Trade Document Upload - Pro forma Invoice");
                if (proform != null && !string.IsNullOrEmpty(proform.SecondValue))
                {
                    uploadDocumentReferenceDetail.Add(
                            new UploadDocumentReferenceDetail
                            {
                                DocumentId = proform.SecondValue,
                                DocumentProducer = UploadDocumentProducerType.CUSTOMER,
                                DocumentProducerSpecified = true,
                                DocumentType = UploadDocumentType.PRO_FORMA_INVOICE,
                                DocumentTypeSpecified = true,
                                DocumentIdProducer = UploadDocumentIdProducer.CUSTOMER,
                                DocumentIdProducerSpecified = true
                            });
                }
            }

            // With one selected commercial invoice and one existing type, the result is a
            // two-element array with COMMERCIAL_INVOICE first.
            if (documentTypes.Count > 0)
            {
                documentTypes.AddRange(request.RequestedShipment.ShippingDocumentSpecification.ShippingDocumentTypes);
                request.RequestedShipment.ShippingDocumentSpecification.ShippingDocumentTypes = documentTypes.ToArray();

                // The service is appended once per call, however many documents were selected.
                specialServices.Add(ShipmentSpecialServiceType.ELECTRONIC_TRADE_DOCUMENTS.ToString());
                // Replaces any existing EtdDetail. DocumentReferences is an empty array when no
                // upload ids were given.
                request.RequestedShipment.SpecialServicesRequested.EtdDetail = new EtdDetail()
                    {
                        DocumentReferences = uploadDocumentReferenceDetail.ToArray(),
                        RequestedDocumentCopies = requestedDocumentTypes.ToArray()
                    };
            }
        }

        /// <summary>
        /// Null or empty input returns false. Otherwise the resolved ISO alpha-2 code is checked
        /// against US, MX and CA.
        /// </summary>
        private bool IsNaftaCountry(string country)
        {
            if (!string.IsNullOrEmpty(country))
            {
                // Resolving first lets a country name or a code be passed in, as long as the
                // lookup resolves it.
                var countryIso2 = RatingLookups.CountryLookup.ResolveCountry(country).IsoAlpha2;
                if (countryIso2.Equals("US", StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }

                if (countryIso2.Equals("MX", StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }

                if (countryIso2.Equals("CA", StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Maps one-letter terms-of-shipment codes, ignoring case, to terms-of-sale strings; for
        /// example, "u" gives "DDU". Null, empty or any other value returns an empty string.
        /// </summary>
        private string cqV(string optionValue)
        {
            if (!string.IsNullOrEmpty(optionValue))
            {
                // Each check upper-cases the input again, so "f" and "F" both give "CFR_OR_CPT".
                if (optionValue.ToUpper() == "F")
                {
                    return "CFR_OR_CPT";
                }

                if (optionValue.ToUpper() == "I")
                {
                    return "CIF_OR_CIP";
                }

                if (optionValue.ToUpper() == "P")
                {
                    return "DDP";
                }

                if (optionValue.ToUpper() == "U")
                {
                    return "DDU";
                }

                if (optionValue.ToUpper() == "W")
                {
                    return "EXW";
                }

                if (optionValue.ToUpper() == "B")
                {
                    return "FOB_OR_FCA";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Switches on the exact two-digit code. A null typeValue falls to default and returns
        /// null, which hp sends as OTHER with its Specified flag false.
        /// </summary>
        private TaxesOrMiscellaneousChargeType? GetMiscellaneousChargeType(string typeValue)
        {
            switch (typeValue)
            {
                case "01":
                    {
                        // Royalties and LicenseFees 
                        return TaxesOrMiscellaneousChargeType.ROYALTIES_AND_LICENSE_FEES;
                    }

                case "02":
                    {
                        // Handling Fees 
                        return TaxesOrMiscellaneousChargeType.HANDLING_FEES;
                    }

                case "03":
                    {
                        // Commissions
                        return TaxesOrMiscellaneousChargeType.COMMISSIONS;
                    }

                case "04":
                    {
                        // Discounts
                        return TaxesOrMiscellaneousChargeType.DISCOUNTS;
                    }

                case "05":
                    {
                        // Taxes
                        return TaxesOrMiscellaneousChargeType.TAXES;
                    }

                case "06":
                    {
                        // Other
                        return TaxesOrMiscellaneousChargeType.OTHER;
                    }

                default:
                    {
                        // Unrecognised codes give null rather than OTHER, so callers can tell the
                        // two apart.
                        return default(TaxesOrMiscellaneousChargeType?);
                    }
            }
        }

        /// <summary>
        /// Each code is compared ignoring case.
        /// </summary>
        private PaymentType GetDutiesPaymentType(string paymentType)
        {
            if (paymentType.Equals("T", StringComparison.InvariantCultureIgnoreCase))
            {
                return PaymentType.THIRD_PARTY;
            }

            if (paymentType.Equals("R", StringComparison.InvariantCultureIgnoreCase))
            {
                return PaymentType.RECIPIENT;
            }

            // Any other code, including an empty string, bills duties to the sender.
            return PaymentType.SENDER;
        }

        /// <summary>
        /// Three-letter codes are compared ignoring case. Null, empty and unknown codes all give
        /// BOX, the same result as "BOX".
        /// </summary>
        private PhysicalPackagingType GetPhysicalPackaging(string packaging)
        {
            if (!string.IsNullOrEmpty(packaging))
            {
                if (packaging.Equals("BAG", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.BAG;
                }

                if (packaging.Equals("BBL", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.BARREL;
                }

                if (packaging.Equals("BDL", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.BUNDLE;
                }

                if (packaging.Equals("BOX", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.BOX;
                }

                if (packaging.Equals("BSK", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.BASKET;
                }

                if (packaging.Equals("BXT", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.BUCKET;
                }

                if (packaging.Equals("CAS", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.CASE;
                }

                if (packaging.Equals("CNT", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.CONTAINER;
                }

                if (packaging.Equals("CRT", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.CRATE;
                }

                if (packaging.Equals("CTN", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.CARTON;
                }

                if (packaging.Equals("CYL", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.CYLINDER;
                }

                if (packaging.Equals("DRM", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.DRUM;
                }

                if (packaging.Equals("ENV", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.ENVELOPE;
                }

                // "PAL" maps to PAIL, not PALLET; pallets use "PLT" below.
                if (packaging.Equals("PAL", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.PAIL;
                }

                if (packaging.Equals("PCS", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.PIECE;
                }

                if (packaging.Equals("PLT", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.PALLET;
                }

                if (packaging.Equals("REL", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.REEL;
                }

                if (packaging.Equals("ROL", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.ROLL;
                }

                if (packaging.Equals("SKD", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.SKID;
                }

                if (packaging.Equals("TBE", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.TUBE;
                }

                if (packaging.Equals("TNK", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalPackagingType.TANK;
                }
            }

            // Fallback for null, empty or unrecognised packaging codes.
            return PhysicalPackagingType.BOX;
        }
    }
}
