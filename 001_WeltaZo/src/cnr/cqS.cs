/*
 * Fills in the customs and export part of a freight ship request, for shipments that have export
 * data, on top of what crp.FxfShipRequestBuilderBase already put into the request. The single
 * override hp reads the shipment's export record, the current package's commodity list and the
 * named accessorial options. It writes document content, commercial invoice, commodities with
 * their total, customs options, duty payment, brokerage, importer of record and taxpayer ids into
 * RequestedShipment. Special service codes are collected in a local list as the steps run and
 * written back at the end. Private helpers turn short codes from the shipment data into proxy
 * enums and strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
using WeltaZo.Integration.DataObjects.Management;
using CountryIsoType = WeltaZo.Integration.DataObjects.Rating.CountryIsoType;

namespace cnr
{
    using Shipping = WeltaZo.Integration.DataObjects.Shipping;
    /// <summary>
    /// Adds export and customs details to an international freight shipment request. It builds on
    /// the request that crp.FxfShipRequestBuilderBase has already filled in.
    /// </summary>
    internal class cqS : crp.FxfShipRequestBuilderBase
    {
        /// <summary>
        /// Passes every argument unchanged to the base builder and keeps no state of its own. hp
        /// reads shipment, package, accessorials and accountProperties through members this class
        /// does not declare, so they come from the base.
        /// </summary>
        public cqS(WeltaZo.Integration.Managers.Site site, cwp.FdxCredential fwsCredentials, FxfAccountProperties accountProperties, clh.clw service, WeltaZo.Core.Shipment shipment, Shipping.Package package, App.Shipping.Support.ShipmentReferenceLookup accessorials, Shipping.FreightUnit freightUnit, int currentHandlingUnit)
            : base(site, fwsCredentials, accountProperties, service, shipment, package, accessorials, freightUnit, currentHandlingUnit)
        {

        }

        #region Protected Members

        /// <summary>
        /// Changes the request in place. RequestedShipment, RequestedPackageLineItems and Shipper
        /// are read without null checks, so the base must already have set them. Order matters:
        /// Brokers is filled before the exporter id step reads it.
        /// </summary>
        public override void hp(ProcessShipmentRequest request)
        {
            // Shipments without an export record return here, leaving the request exactly as the
            // base builder made it.
            if (shipment.ShipmentInfo.ShipmentExport == null)
            {
                return;
            }

            // Special services
            if (request.RequestedShipment.SpecialServicesRequested == null)
            {
                // Created when the base requested no special services, so later steps and the
                // final write-back have an object to hold the codes.
                request.RequestedShipment.SpecialServicesRequested = new ShipmentSpecialServicesRequested();
            }
            // Copies the codes already present into a list so later steps can append to them. The
            // array on the request is replaced with this list only at the end of the method.
            List<string> specialServices = new List<string>(request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes);

            // Export shipments info
            if (request.RequestedShipment.CustomsClearanceDetail == null)
            {
                // Every later step writes into CustomsClearanceDetail, so it must exist from this
                // point on.
                request.RequestedShipment.CustomsClearanceDetail = new CustomsClearanceDetail();
            }
            // Only two content kinds are sent: documents only, or non documents for anything else.
            request.RequestedShipment.CustomsClearanceDetail.DocumentContent = (shipment.ShipmentInfo.ShipmentExport.IsDocumentsOnly ? InternationalDocumentContentType.DOCUMENTS_ONLY : InternationalDocumentContentType.NON_DOCUMENTS);
            request.RequestedShipment.CustomsClearanceDetail.DocumentContentSpecified = true;
            // A NAFTA flagged shipment is declared under the USMCA regulatory control. Otherwise
            // RegulatoryControls keeps whatever the base set.
            if (shipment.ShipmentInfo.ShipmentExport.IsNAFTA)
            {
                request.RequestedShipment.CustomsClearanceDetail.RegulatoryControls = new RegulatoryControlType[] { RegulatoryControlType.USMCA };
            }

            // General package
            RequestedPackageLineItem lineItem = request.RequestedShipment.RequestedPackageLineItems.FirstOrDefault();
            // Only the first line item gets the export packaging type. An empty or unknown code
            // becomes BOX through GetPhysicalPackagingType.
            if (lineItem != null)
            {
                lineItem.PhysicalPackaging = GetPhysicalPackagingType(shipment.ShipmentInfo.ShipmentExport.PackagingType);
            }

            // Perform FIS for provided PASSPORT
            if (crp.FxfShipRequestBuilderBase.IsCertificationEnabled())
            {
                // Only in certification mode, a ReferenceS4 value containing PASSPORT sets a
                // passport recipient customs id with a fixed value. The Contains check is case
                // sensitive, so a lower case passport does not match.
                string referenceS4 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, "ReferenceS4");
                if (!string.IsNullOrEmpty(referenceS4) && referenceS4.Contains("PASSPORT"))
                {
                    request.RequestedShipment.CustomsClearanceDetail.RecipientCustomsId = new RecipientCustomsId
                    {
                        Type = RecipientCustomsIdType.PASSPORT,
                        TypeSpecified = true,
                        Value = "12345678"
                    };
                }
            }

            // Proof of export
            if (!string.IsNullOrEmpty(shipment.ShipmentInfo.ShipmentExport.FTSRExcemptionNumber))
            {
                // An exemption number is what triggers export detail. The ship-to country name
                // goes in as the destination, and the number itself as the compliance statement.
                // Without it, ExportDetail keeps whatever the base set.
                request.RequestedShipment.CustomsClearanceDetail.ExportDetail = new ExportDetail
                {
                    DestinationControlDetail = new DestinationControlDetail
                    {
                        DestinationCountries = shipment.ShipmentInfo.ShipToAddress.CountryName,
                        StatementTypes = new DestinationControlStatementType[1]
                    },
                    ExportComplianceStatement = shipment.ShipmentInfo.ShipmentExport.FTSRExcemptionNumber
                };
                // The B13A filing option is marked not required only in certification mode.
                if (crp.FxfShipRequestBuilderBase.IsCertificationEnabled())
                {
                    request.RequestedShipment.CustomsClearanceDetail.ExportDetail.B13AFilingOption = B13AFilingOptionType.NOT_REQUIRED;
                    request.RequestedShipment.CustomsClearanceDetail.ExportDetail.B13AFilingOptionSpecified = true;
                }
            }

            // Commercial invoices
            if (shipment.ShipmentInfo.ShipmentExport.CommercialInvoice != null)
            {
                // An invoice record always creates a CommercialInvoice, but its content is filled
                // only when CommercialInvoiceFlag is set. The insurance charge is set in both
                // cases.
                request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice = new CommercialInvoice();
                if (shipment.ShipmentInfo.ShipmentExport.CommercialInvoiceFlag)
                {
                    // Null freight or other charge amounts become 0 through GetValueOrDefault. All
                    // amounts use the export currency.
                    TaxesOrMiscellaneousChargeType? otherChargeType = GetTaxesOrMiscellaneousChargeType(shipment.ShipmentInfo.ShipmentExport.CommercialInvoice.MiscCharge);
                    request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.DeclarationStatement = shipment.ShipmentInfo.ShipmentExport.CommercialInvoice.DeclarationStatement;
                    request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.FreightCharge = new Money
                    {
                        Amount = shipment.ShipmentInfo.ShipmentExport.CommercialInvoice.FreightCharge.GetValueOrDefault(),
                        Currency = shipment.ShipmentInfo.ShipmentExport.CurrencyType
                    };
                    request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.TaxesOrMiscellaneousCharge = new Money
                    {
                        Amount = shipment.ShipmentInfo.ShipmentExport.CommercialInvoice.OtherCharge.GetValueOrDefault(),
                        Currency = shipment.ShipmentInfo.ShipmentExport.CurrencyType
                    };
                    // An unknown misc charge code still writes OTHER, but with Specified false.
                    // Code 06 writes OTHER with Specified true. Example: MiscCharge "99" maps to
                    // null, so the result is OTHER with Specified false.
                    request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.TaxesOrMiscellaneousChargeType = otherChargeType.GetValueOrDefault(TaxesOrMiscellaneousChargeType.OTHER);
                    request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.TaxesOrMiscellaneousChargeTypeSpecified = otherChargeType.HasValue;
                    // Comments always holds one entry, the additional comments, even when that
                    // value is null or empty.
                    request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.Comments = new string[] { shipment.ShipmentInfo.ShipmentExport.CommercialInvoice.AdditionalComments };
                    // TermsOfShipment may be null. The ?. operator passes null on, and
                    // GetTermsOfSale turns that into an empty string.
                    request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice.TermsOfSale = GetTermsOfSale(shipment.ShipmentInfo.ShipmentExport.TermsOfShipment?.ToString());
                }
                // Insurance sits on CustomsClearanceDetail rather than on the invoice. A null
                // charge becomes 0.
                request.RequestedShipment.CustomsClearanceDetail.InsuranceCharges = new Money
                {
                    Amount = shipment.ShipmentInfo.ShipmentExport.CommercialInvoice.InsuranceCharge.GetValueOrDefault(),
                    Currency = shipment.ShipmentInfo.ShipmentExport.CurrencyType
                };
            }

            // Add commodities
            var commodities = new List<Commodity>();
            // Only the current package's commodities are declared. With no list, Commodities
            // becomes an empty array and the total customs value is 0.
            if (package.PackageCommodityList != null)
            {
                foreach (Shipping.PackageCommodity commodity in package.PackageCommodityList)
                {
                    // The customs value is the line total, unit value times quantity. Example:
                    // 12.50 x 4 = 50.00. The country of manufacture is resolved to an ISO alpha-2
                    // code before it is stored.
                    var fxfCommodity = new Commodity
                    {
                        CustomsValue = new Money
                        {
                            Amount = commodity.CommodityValue * commodity.CommodityQuantity,
                            Currency = GetCurrencyCode()
                        },
                        Description = commodity.CommodityDesc,
                        HarmonizedCode = commodity.HarmonizedCode,
                        CountryOfManufacture = RatingLookups.CountryLookup.ResolveCountry(commodity.CountryOfManufacture, default(CountryIsoType)).IsoAlpha2,
                        PartNumber = commodity.PartNumber,
                        Quantity = commodity.CommodityQuantity,
                        QuantitySpecified = true,
                        QuantityUnits = commodity.CommodityUOM,
                        Weight = new Weight
                        {
                            Value = commodity.CommodityWeight,
                            Units = GetWeightUnits()
                        }
                    };
                    // Counts packages, not units, across the whole shipment that hold any
                    // commodity with the same description and harmonized code. Example: three
                    // packages, two of which contain this commodity, give "2", even if one of them
                    // lists it twice.
                    int numberOfPieces = shipment.ShipmentInfo.Packages.Where(x => x.PackageCommodityList != null && x.PackageCommodityList.Any(y => y.CommodityDesc == commodity.CommodityDesc && y.HarmonizedCode == commodity.HarmonizedCode)).Count();
                    fxfCommodity.NumberOfPieces = numberOfPieces.ToString();
                    // UnitPrice carries the per-unit value, while CustomsValue above carries the
                    // line total.
                    fxfCommodity.UnitPrice = new Money { Amount = commodity.CommodityValue, Currency = GetCurrencyCode() };
                    // The USMCA origin criterion is added only when three conditions hold: the
                    // shipment is NAFTA flagged, the resolved country of manufacture is US, MX or
                    // CA, and the commodity's criterion code maps to a known value.
                    if (shipment.ShipmentInfo.ShipmentExport.IsNAFTA && IsNAFTACountry(fxfCommodity.CountryOfManufacture))
                    {
                        UsmcaOriginCriterionCode? naftaPrefCriterion = FetchNAFTAPreferenceCriterion(commodity.NAFTAPrefCriterion);
                        if (naftaPrefCriterion.HasValue)
                        {
                            // Only for US, MX or CA
                            fxfCommodity.UsmcaDetail = new UsmcaCommodityDetail { OriginCriterion = naftaPrefCriterion.Value, OriginCriterionSpecified = true };
                        }
                    }
                    commodities.Add(fxfCommodity);

                    // If commodity is controlled, the special service request should contain DEA 236 as type and license number
                    if (!string.IsNullOrEmpty(commodity.LicenseExportNumber))
                    {
                        // Each commodity with an export license number appends the controlled
                        // export service code and replaces InternationalControlledExportDetail.
                        // After the loop, that detail holds the license of the last such
                        // commodity. A null expiration date is sent as the default date with
                        // Specified false.
                        specialServices.Add(ShipmentSpecialServiceType.INTERNATIONAL_CONTROLLED_EXPORT_SERVICE.ToString());
                        request.RequestedShipment.SpecialServicesRequested.InternationalControlledExportDetail = new InternationalControlledExportDetail
                        {
                            LicenseOrPermitExpirationDate = commodity.LicenseExpirationDate.GetValueOrDefault(),
                            LicenseOrPermitExpirationDateSpecified = commodity.LicenseExpirationDate.HasValue,
                            LicenseOrPermitNumber = commodity.LicenseExportNumber,
                            Type = InternationalControlledExportType.DEA_236
                        };
                    }
                }
            }
            // The overall customs value is the sum of the line totals just built, in the same
            // currency. Example: lines of 50.00 and 20.00 give 70.00.
            request.RequestedShipment.CustomsClearanceDetail.Commodities = commodities.ToArray();
            request.RequestedShipment.CustomsClearanceDetail.CustomsValue = new Money
            {
                Amount = request.RequestedShipment.CustomsClearanceDetail.Commodities.Select(x => x.CustomsValue.Amount).Sum(),
                Currency = GetCurrencyCode()
            };

            // Customs processing type
            if (accessorials.ContainsName("Customs Processing Type"))
            {
                // The option's SecondValue becomes the description whatever the code is.
                // OptionValue codes 01 to 10 choose the option type. Any other code leaves Type
                // unset and TypeSpecified false.
                App.Shipping.Support.ReferenceValue option = accessorials.FindByName("Customs Processing Type");

                // Customs options
                request.RequestedShipment.CustomsClearanceDetail.CustomsOptions = new CustomsOptionDetail();
                request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Description = option.SecondValue;
                if (option.OptionValue == "01")
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.COURTESY_RETURN_LABEL;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
                if (option.OptionValue == "02")
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.EXHIBITION_TRADE_SHOW;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
                if (option.OptionValue == "03")
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.FAULTY_ITEM;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
                if (option.OptionValue == "04")
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.FOLLOWING_REPAIR;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
                if (option.OptionValue == "05")
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.FOR_REPAIR;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
                if (option.OptionValue == "06")
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.ITEM_FOR_LOAN;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
                if (option.OptionValue == "07")
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.OTHER;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
                if (option.OptionValue == "08")
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.REJECTED;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
                if (option.OptionValue == "09")
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.TRIAL;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
                // Replacement
                if (option.OptionValue == "10")
                {
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.Type = CustomsOptionType.REPLACEMENT;
                    request.RequestedShipment.CustomsClearanceDetail.CustomsOptions.TypeSpecified = true;
                }
            }

            // Duties and taxes options
            request.RequestedShipment.CustomsClearanceDetail.DutiesPayment = new Payment
            {
                PaymentType = PaymentType.SENDER,
                Payor = new Payor
                {
                    ResponsibleParty = new Party
                    {
                        AccountNumber = accountProperties.FwsAccountNumber
                    }
                }
            };
            // By default the sender pays duties on the builder's own account. When a billing
            // option exists, its OptionValue picks the payer through GetPaymentType.
            if (accessorials.ContainsName("Duty and Tax Billing Options"))
            {
                App.Shipping.Support.ReferenceValue option = accessorials.FindByName("Duty and Tax Billing Options");
                request.RequestedShipment.CustomsClearanceDetail.DutiesPayment.PaymentType = GetPaymentType(option.OptionValue);
                // A non-empty SecondValue is the payer's account, and ThirdValue is its country
                // name, defaulting to United States when empty. When there is no account, the
                // whole Payor is dropped, including the default account.
                if (!string.IsNullOrEmpty(option.SecondValue))
                {
                    // You must provide account number and country code of the selected party
                    request.RequestedShipment.CustomsClearanceDetail.DutiesPayment.Payor.ResponsibleParty.AccountNumber = option.SecondValue;
                    request.RequestedShipment.CustomsClearanceDetail.DutiesPayment.Payor.ResponsibleParty.Address = new Address
                    {
                        CountryCode = RatingLookups.CountryLookup.ResolveCountry(string.IsNullOrEmpty(option.ThirdValue) ? "United States" : option.ThirdValue, default(CountryIsoType)).IsoAlpha2
                    };
                }
                else
                {
                    request.RequestedShipment.CustomsClearanceDetail.DutiesPayment.Payor = null;
                }
            }

            // Broker options
            if (accessorials.ContainsName("Broker Options"))
            {
                // Codes 01 and 02 choose broker inclusive and 03 and 04 choose broker select, each
                // with a non-resident importer variant. Both select codes also request the broker
                // select special service.
                switch (accessorials.FindByName("Broker Options").OptionValue)
                {
                    case "01": request.RequestedShipment.CustomsClearanceDetail.ClearanceBrokerage = ClearanceBrokerageType.BROKER_INCLUSIVE; break;
                    case "02": request.RequestedShipment.CustomsClearanceDetail.ClearanceBrokerage = ClearanceBrokerageType.BROKER_INCLUSIVE_NON_RESIDENT_IMPORTER; break;
                    case "03":
                        request.RequestedShipment.CustomsClearanceDetail.ClearanceBrokerage = ClearanceBrokerageType.BROKER_SELECT;
                        specialServices.Add(ShipmentSpecialServiceType.BROKER_SELECT_OPTION.ToString());
                        break;
                    case "04":
                        request.RequestedShipment.CustomsClearanceDetail.ClearanceBrokerage = ClearanceBrokerageType.BROKER_SELECT_NON_RESIDENT_IMPORTER;
                        specialServices.Add(ShipmentSpecialServiceType.BROKER_SELECT_OPTION.ToString());
                        break;
                }
                request.RequestedShipment.CustomsClearanceDetail.ClearanceBrokerageSpecified = true;
                // The first reference address of type Broker becomes the single IMPORT broker,
                // with its ReferenceNumber as the account. Without such an address, Brokers is
                // left as it was.
                Shipping.Address brokerAdd = shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == Shipping.AddressType.Broker);
                if (brokerAdd != null)
                {
                    request.RequestedShipment.CustomsClearanceDetail.Brokers = new BrokerDetail[1]
                    {
                        new BrokerDetail
                        {
                            Type = BrokerType.IMPORT,
                            TypeSpecified = true,
                            Broker = new Party
                            {
                                AccountNumber = brokerAdd.ReferenceNumber,
                                Contact = new Contact
                                {
                                    CompanyName = brokerAdd.CompanyName,
                                    PersonName = brokerAdd.ContactName,
                                    EMailAddress = brokerAdd.EmailAddress,
                                    PhoneNumber = brokerAdd.PhoneNumber,
                                    FaxNumber = brokerAdd.FaxNumber
                                },
                                Address = new Address
                                {
                                    StreetLines = GetAddressLines(new string[] { brokerAdd.AddressLine1, brokerAdd.AddressLine2, brokerAdd.AddressLine3 }),
                                    City = brokerAdd.City,
                                    StateOrProvinceCode = brokerAdd.State,
                                    PostalCode = brokerAdd.PostalCode,
                                    CountryCode = RatingLookups.CountryLookup.ResolveCountry(brokerAdd.CountryName, default(CountryIsoType)).IsoAlpha2
                                }
                            }
                        }
                    };
                }
            }

            // Importer of record
            if (accessorials.ContainsName("Importer of Record"))
            {
                accessorials.FindByName("Importer of Record");

                // The importer of record comes from the first ImporterOfRecord reference address.
                // Its account number is the builder's own account, not the address's
                // ReferenceNumber.
                Shipping.Address ior = shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == Shipping.AddressType.ImporterOfRecord);
                if (ior != null)
                {
                    request.RequestedShipment.CustomsClearanceDetail.ImporterOfRecord = new Party
                    {
                        AccountNumber = accountProperties.FwsAccountNumber,
                        Contact = new Contact
                        {
                            CompanyName = ior.CompanyName,
                            PhoneNumber = ior.PhoneNumber,
                            PersonName = ior.ContactName,
                            EMailAddress = ior.EmailAddress,
                            FaxNumber = ior.FaxNumber
                        },
                        Address = new Address
                        {
                            StreetLines = GetAddressLines(new string[] { ior.AddressLine1, ior.AddressLine2, ior.AddressLine3 }),
                            City = ior.City,
                            StateOrProvinceCode = ior.State,
                            PostalCode = ior.PostalCode,
                            CountryCode = RatingLookups.CountryLookup.ResolveCountry(ior.CountryName, default(CountryIsoType)).IsoAlpha2
                        }
                    };
                }
            }

            // Exporter id number
            if (shipment.ShipmentInfo.ShipmentExport.ExporterIdentificationNumber != null &&
                !string.IsNullOrEmpty(shipment.ShipmentInfo.ShipmentExport.ExporterIdentificationNumber.Number))
            {
                // Takes the first broker already on the request, or a new one when there is none.
                // The exporter id is appended as a PERSONAL_STATE tin after any tins that broker
                // already has.
                BrokerDetail msgBroker = new List<BrokerDetail>(request.RequestedShipment.CustomsClearanceDetail.Brokers ?? new BrokerDetail[0]).FirstOrDefault();
                if (msgBroker == null)
                {
                    msgBroker = new BrokerDetail();
                }
                // A broker without a party gets an empty one so the tin list has somewhere to
                // live.
                if (msgBroker.Broker == null)
                {
                    msgBroker.Broker = new Party();
                }
                List<TaxpayerIdentification> shipBrokerTins = new List<TaxpayerIdentification>(msgBroker.Broker.Tins ?? new TaxpayerIdentification[0]);
                shipBrokerTins.Add(new TaxpayerIdentification
                {
                    TinType = TinType.PERSONAL_STATE,
                    Number = shipment.ShipmentInfo.ShipmentExport.ExporterIdentificationNumber.Number
                });
                msgBroker.Broker.Tins = shipBrokerTins.ToArray();
            }

            // Sender/Shipper id number
            if (shipment.ShipmentInfo.ShipmentExport.SenderIdentificationNumber != null &&
                !string.IsNullOrEmpty(shipment.ShipmentInfo.ShipmentExport.SenderIdentificationNumber.Number))
            {
                // The sender id is appended after any tins the base gave the shipper, and is also
                // typed PERSONAL_STATE.
                List<TaxpayerIdentification> shipTins = new List<TaxpayerIdentification>(request.RequestedShipment.Shipper.Tins ?? new TaxpayerIdentification[0])
                {
                    new TaxpayerIdentification
                    {
                        TinType = TinType.PERSONAL_STATE,
                        Number = shipment.ShipmentInfo.ShipmentExport.SenderIdentificationNumber.Number
                    }
                };
                request.RequestedShipment.Shipper.Tins = shipTins.ToArray();
            }

            // Written last so that codes added by licensed commodities and broker select are
            // included. Codes the base had already requested are kept because the list started
            // from them.
            request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes = specialServices.ToArray();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Maps a criterion code to the USMCA enum, accepting two-digit, one-digit or letter forms.
        /// Null becomes an empty string and the value is upper-cased first, so case does not
        /// matter. Example: "1", "01" and "d" all give D, while "3" gives A. Anything else,
        /// including null, returns null, and then no USMCA detail is added.
        /// </summary>
        private UsmcaOriginCriterionCode? FetchNAFTAPreferenceCriterion(string value)
        {
            switch ((value ?? string.Empty).ToUpper())
            {
                case "01": case "1": case "D": return UsmcaOriginCriterionCode.D;
                case "02": case "2": case "B": return UsmcaOriginCriterionCode.B;
                case "03": case "3": case "A": return UsmcaOriginCriterionCode.A;
                case "04": case "4": case "C": return UsmcaOriginCriterionCode.C;
                case "05": case "5": case "E": return UsmcaOriginCriterionCode.E;
                default: return null;
            }
        }

        /// <summary>
        /// Resolves the given country, here the commodity's alpha-2 code, and returns true only for
        /// US, MX or CA, ignoring case. Null or empty input returns false without any lookup.
        /// </summary>
        private bool IsNAFTACountry(string country)
        {
            if (!string.IsNullOrEmpty(country))
            {
                string code = RatingLookups.CountryLookup.ResolveCountry(country).IsoAlpha2;
                if (code.Equals("US", StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
                if (code.Equals("MX", StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
                if (code.Equals("CA", StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Maps a one-letter terms of shipment code, in either case, to a terms of sale string.
        /// Example: "p" gives DDP and "b" gives FOB_OR_FCA. Null, empty or any other letter gives
        /// an empty string.
        /// </summary>
        private string GetTermsOfSale(string optionValue)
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
        /// Matches the charge code exactly, so "1" or " 01" do not map. Codes 01 to 06 give a
        /// charge type and anything else gives null, which the caller sends as OTHER with Specified
        /// false.
        /// </summary>
        private TaxesOrMiscellaneousChargeType? GetTaxesOrMiscellaneousChargeType(string typeValue)
        {
            switch (typeValue)
            {
                case "01": return TaxesOrMiscellaneousChargeType.ROYALTIES_AND_LICENSE_FEES;
                case "02": return TaxesOrMiscellaneousChargeType.HANDLING_FEES;
                case "03": return TaxesOrMiscellaneousChargeType.COMMISSIONS;
                case "04": return TaxesOrMiscellaneousChargeType.DISCOUNTS;
                case "05": return TaxesOrMiscellaneousChargeType.TAXES;
                case "06": return TaxesOrMiscellaneousChargeType.OTHER;
            }
            return null;
        }

        /// <summary>
        /// T gives third party and R gives recipient, ignoring case. Every other value, including
        /// an empty string, gives sender.
        /// </summary>
        private PaymentType GetPaymentType(string paymentType)
        {
            return
                paymentType.Equals("T", StringComparison.InvariantCultureIgnoreCase) ? PaymentType.THIRD_PARTY :
                    (paymentType.Equals("R", StringComparison.InvariantCultureIgnoreCase) ? PaymentType.RECIPIENT : PaymentType.SENDER);
        }

        /// <summary>
        /// Maps a three-letter packaging code, ignoring case, to the proxy enum. PAL gives PAIL
        /// while PLT gives PALLET. Null, empty and unknown codes all give BOX, so the line item
        /// always receives a value.
        /// </summary>
        private PhysicalPackagingType GetPhysicalPackagingType(string packaging)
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
            return PhysicalPackagingType.BOX;
        }

        #endregion
    }
}
