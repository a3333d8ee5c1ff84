/*
 * Builds a FreightShipRequest in stages. Four classes implement IFreightShipRequestCustomizer, and
 * each one's Customize writes its own part of shipRequest.Shipment: service, shipper number,
 * parties, documents and references; payment information; service options; and commodities with
 * weights. Each builder takes the shipment, and where it needs them the account properties and a
 * ShipmentReferenceLookup, in its constructor, then copies and maps those values in Customize.
 * Several steps assign new objects (PaymentInformation, DeliveryOptions, PickupOptions,
 * EMailInformation), so whatever a step earlier in the order put there is replaced. The
 * service-options and commodity builders also need Shipment.ShipmentServiceOptions to exist before
 * they run.
 */
using aDE;
using WeltaZo.Carriers.Upg.FreightShip;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using System;
using System.Collections.Generic;
using System.Linq;
using AddressType = WeltaZo.Integration.DataObjects.Shipping.AddressType;
using Shipment = WeltaZo.Core.Shipment;

namespace WeltaZo.Carriers.Upg
{
    /// <summary>
    /// Writes the core of the request: service code, shipper number, ship-from and ship-to parties,
    /// the document images to return, and the shipper and consignee references. It needs
    /// shipRequest.Shipment to be non-null, because it assigns into that object and does not create
    /// it.
    /// </summary>
    class FreightShipShipmentBuilder : WeltaZo.Carriers.Upg.Customization.IFreightShipRequestCustomizer
    {
        /// <summary>
        /// Supplies the value written to Shipment.Service.Code.
        /// </summary>
        private readonly UpgSpecialServiceCatalog service;
        private readonly Shipment shipment;
        /// <summary>
        /// Passed with the shipment info to the field lookup in GetReferences, which reads the
        /// configured reference fields.
        /// </summary>
        private readonly Package package;
        /// <summary>
        /// Supplies the shipper number, the reference field names and the bill of lading format
        /// setting.
        /// </summary>
        private readonly UpgAccountProperties accountProperties;

        public FreightShipShipmentBuilder(UpgSpecialServiceCatalog service, Shipment shipment, Package package, UpgAccountProperties accountProperties)
        {
            this.service = service;
            this.shipment = shipment;
            this.package = package;
            this.accountProperties = accountProperties;
        }

        public void Customize(FreightShipRequest shipRequest)
        {
            // Overwrites any service or shipper number already on the request with the catalog's
            // service code and the account's shipper number.
            shipRequest.Shipment.Service = new ShipCodeDescriptionType() { Code = this.service.ServiceCode };
            shipRequest.Shipment.ShipperNumber = this.accountProperties.ShipperNumber;
            var shipment = shipRequest.Shipment;
            // Ship-from takes every value straight from ShipFromAddress, and its phone number is
            // passed through unchanged.
            var shipFrom1 = new ShipFromType();
            shipFrom1.Address = new FreightShipAddressType()
            {
                AddressLine = new string[3]
              {
                this.shipment.ShipmentInfo.ShipFromAddress.AddressLine1,
                this.shipment.ShipmentInfo.ShipFromAddress.AddressLine2,
                this.shipment.ShipmentInfo.ShipFromAddress.AddressLine3
              }.Where<string>((Func<string, bool>)(x => !string.IsNullOrWhiteSpace(x))).ToArray<string>(),
                City = this.shipment.ShipmentInfo.ShipFromAddress.City,
                StateProvinceCode = this.shipment.ShipmentInfo.ShipFromAddress.State,
                PostalCode = this.shipment.ShipmentInfo.ShipFromAddress.PostalCode,
                CountryCode = new WeltaZo.Core.Countries.Country(this.shipment.ShipmentInfo.ShipFromAddress.CountryName).IsoAlpha2
            };
            shipFrom1.AttentionName = this.shipment.ShipmentInfo.ShipFromAddress.ContactName;
            shipFrom1.EMailAddress = this.shipment.ShipmentInfo.ShipFromAddress.EmailAddress;
            shipFrom1.Name = this.shipment.ShipmentInfo.ShipFromAddress.CompanyName;
            shipFrom1.Phone = new FreightShipPhoneType()
            {
                Number = this.shipment.ShipmentInfo.ShipFromAddress.PhoneNumber
            };
            shipment.ShipFrom = shipFrom1;
            // The variable is named shipperPhone, but it holds the result of pQ applied to the
            // ship-to phone number, and it feeds only the ship-to Phone below.
            var shipperPhone = at.pr.pQ(this.shipment.ShipmentInfo.ShipToAddress.PhoneNumber);
            var shipment1 = shipRequest.Shipment;
            var shipTo1 = new ShipToType();
            shipTo1.Address = new FreightShipAddressType()
            {
                AddressLine = new string[3]
              {
                this.shipment.ShipmentInfo.ShipToAddress.AddressLine1,
                this.shipment.ShipmentInfo.ShipToAddress.AddressLine2,
                this.shipment.ShipmentInfo.ShipToAddress.AddressLine3
              }.Where<string>((Func<string, bool>)(x => !string.IsNullOrWhiteSpace(x))).ToArray<string>(),
                City = this.shipment.ShipmentInfo.ShipToAddress.City,
                StateProvinceCode = this.shipment.ShipmentInfo.ShipToAddress.State,
                PostalCode = this.shipment.ShipmentInfo.ShipToAddress.PostalCode,
                CountryCode = new WeltaZo.Core.Countries.Country(this.shipment.ShipmentInfo.ShipToAddress.CountryName).IsoAlpha2
            };
            shipTo1.AttentionName = this.shipment.ShipmentInfo.ShipToAddress.ContactName;
            shipTo1.EMailAddress = this.shipment.ShipmentInfo.ShipToAddress.EmailAddress;
            shipTo1.Name = this.shipment.ShipmentInfo.ShipToAddress.CompanyName;
            // When jZ is true, Number comes from pD and Extension from pJ, but only if pJ has 1 to
            // 4 characters. When jZ is false, Number comes from pz and Extension is null. A
            // five-character pJ, for example, gives a null Extension even when jZ is true.
            shipTo1.Phone = new FreightShipPhoneType()
            {
                Number = shipperPhone.jZ ? shipperPhone.pD : shipperPhone.pz,
                Extension = shipperPhone.jZ && shipperPhone.pJ.Length > 0 && shipperPhone.pJ.Length <= 4 ? shipperPhone.pJ : (string)null
            };
            shipment1.ShipTo = shipTo1;
            // Documents and references are set last. Neither reads anything written earlier in
            // this method, so their order is not significant.
            shipRequest.Shipment.Documents = this.GetDocuments();
            shipRequest.Shipment.Reference = this.GetReferences();
        }

        /// <summary>
        /// Builds up to two reference entries, shipper ("SH") first and consignee ("CO") second.
        /// With neither present it returns an empty array, not null.
        /// </summary>
        private ReferenceType[] GetReferences()
        {
            List<ReferenceType> referenceTypeList = new List<ReferenceType>();
            // The default value comes from the account-configured field, read from the shipment
            // info and package.
            string shipperReference = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.shipment.ShipmentInfo, this.package, this.accountProperties.ShipperReferenceField);
            // A FreightDetail reference that is not blank wins over the configured field. A
            // whitespace-only FreightDetail value is ignored, so the field value stays.
            if (this.shipment.ShipmentInfo.FreightDetail != null && !string.IsNullOrWhiteSpace(this.shipment.ShipmentInfo.FreightDetail.ShipperReference))
                shipperReference = this.shipment.ShipmentInfo.FreightDetail.ShipperReference;
            // This check is IsNullOrEmpty and not IsNullOrWhiteSpace, so a whitespace-only value
            // taken from the configured field is still sent as a reference.
            if (!string.IsNullOrEmpty(shipperReference))
                referenceTypeList.Add(new ReferenceType()
                {
                    Number = new ReferenceNumberType()
                    {
                        Code = "SH",
                        Value = shipperReference
                    }
                });
            // The consignee reference follows the same rule as the shipper one: configured field
            // first, then a FreightDetail override if it is not blank, then added only if the
            // result is not empty.
            string consigneeReference = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.shipment.ShipmentInfo, this.package, this.accountProperties.ConsigneeReferenceField);
            if (this.shipment.ShipmentInfo.FreightDetail != null && !string.IsNullOrWhiteSpace(this.shipment.ShipmentInfo.FreightDetail.ConsigneeReference))
                consigneeReference = this.shipment.ShipmentInfo.FreightDetail.ConsigneeReference;
            if (!string.IsNullOrEmpty(consigneeReference))
                referenceTypeList.Add(new ReferenceType()
                {
                    Number = new ReferenceNumberType()
                    {
                        Code = "CO",
                        Value = consigneeReference
                    }
                });
            return referenceTypeList.ToArray<ReferenceType>();
        }

        /// <summary>
        /// Asks for two images, always in this order: the bill of lading as PDF, whose type code
        /// comes from GetBillOfLadingType, and a 4 by 6 thermal label, type "30", one per page,
        /// also in PDF format.
        /// </summary>
        private DocumentsType GetDocuments()
        {
            return new DocumentsType()
            {
                Image = new ImageType[2]
                {
            new ImageType()
            {
              Format = new ShipCodeDescriptionType()
              {
                Code = "01",
                Description = "pdf"
              },
              Type = this.GetBillOfLadingType()
            },
            new ImageType()
            {
              LabelsPerPage = "1",
              Format = new ShipCodeDescriptionType()
              {
                Code = "01",
                Description = "pdf"
              },
              PrintFormat = new ShipCodeDescriptionType()
              {
                Code = "02",
                Description = "Thermal"
              },
              PrintSize = new PrintSizeType()
              {
                Length = "4",
                Width = "6"
              },
              Type = new ShipCodeDescriptionType()
              {
                Code = "30",
                Description = "Label"
              }
            }
                }
            };
        }

        /// <summary>
        /// Picks the bill of lading type code. The default is "20". A "Bill Of Lading Format"
        /// reference entry takes precedence over the account setting. When that entry is present
        /// but its OptionValue is blank, the result stays "20" and the account's BOLFormat is not
        /// consulted.
        /// </summary>
        private ShipCodeDescriptionType GetBillOfLadingType()
        {
            ShipCodeDescriptionType code = new ShipCodeDescriptionType()
            {
                Code = "20"
            };
            // The lookup is built fresh from the shipment info each call, separate from any lookup
            // passed to the other builders.
            App.Shipping.Support.ShipmentReferenceLookup accessorials = new App.Shipping.Support.ShipmentReferenceLookup(this.shipment.ShipmentInfo);
            if (accessorials != null && accessorials.ContainsName("Bill Of Lading Format"))
            {
                App.Shipping.Support.ReferenceValue aUser = accessorials.FindByName("Bill Of Lading Format");
                if (!string.IsNullOrWhiteSpace(aUser.OptionValue))
                    code.Code = aUser.OptionValue;
                return code;
            }
            // With no reference entry, the SeparatePages account format switches the code to "21".
            // Any other format keeps "20".
            if (this.accountProperties.BOLFormat == WeltaZo.Integration.DataObjects.Management.UpgBOLFormat.SeparatePages)
                code.Code = "21";
            return code;
        }
    }

    /// <summary>
    /// Sets payment information from the "Billing Options" reference entry. With no entry, the
    /// shipper pays (code "10") and the site is the payer. "T" gives code "30" and "C" gives code
    /// "40", both with a third-party payer. The comparison ignores case.
    /// </summary>
    internal class FreightShipPaymentBuilder : WeltaZo.Carriers.Upg.Customization.IFreightShipRequestCustomizer
    {
        private readonly Shipment shipment;
        private readonly App.Shipping.Support.ShipmentReferenceLookup accessorials;
        private readonly UpgAccountProperties accountProperties;

        public FreightShipPaymentBuilder(Shipment shipment, App.Shipping.Support.ShipmentReferenceLookup accessorials, UpgAccountProperties accountProperties)
        {
            this.shipment = shipment;
            this.accessorials = accessorials;
            this.accountProperties = accountProperties;
        }

        public void Customize(FreightShipRequest shipRequest)
        {
            // PaymentInformation is always replaced. If a "Billing Options" entry exists but its
            // OptionValue is neither T nor C, it stays empty, with no billing option and no payer.
            shipRequest.Shipment.PaymentInformation = new PaymentInformationType();
            if (this.accessorials.ContainsName("Billing Options"))
            {
                App.Shipping.Support.ReferenceValue aUser = this.accessorials.FindByName("Billing Options");
                if (string.Compare(aUser.OptionValue, "T", true) == 0)
                {
                    shipRequest.Shipment.PaymentInformation.ShipmentBillingOption = new ShipCodeDescriptionType() { Code = "30" };
                    // SecondValue is passed as the payer's shipper number. The payer address comes
                    // from the shipment's reference addresses, not from this entry.
                    shipRequest.Shipment.PaymentInformation.Payer = this.GetThirdPartyPayer(aUser.SecondValue);
                }
                if (string.Compare(aUser.OptionValue, "C", true) == 0)
                {
                    shipRequest.Shipment.PaymentInformation.ShipmentBillingOption = new ShipCodeDescriptionType() { Code = "40" };
                    shipRequest.Shipment.PaymentInformation.Payer = this.GetThirdPartyPayer(aUser.SecondValue);
                    return;
                }
            }
            else
            {
                shipRequest.Shipment.PaymentInformation.ShipmentBillingOption = new ShipCodeDescriptionType() { Code = "10" };
                shipRequest.Shipment.PaymentInformation.Payer = this.GetSitePayer();
            }
        }

        /// <summary>
        /// Uses the first reference address of type ThirdParty. If there is none, it falls back to
        /// the site payer, which carries the account's own shipper number rather than
        /// thirdPartyShipperNumber.
        /// </summary>
        private PayerType GetThirdPartyPayer(string thirdPartyShipperNumber)
        {
            Address address = this.shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault<Address>((Func<Address, bool>)(x => x.AddressType == AddressType.ThirdParty));
            if (address != null)
            {
                PayerType payerType1 = new PayerType();
                FreightShipAddressType shipAddressType = new FreightShipAddressType();
                // Unlike the ship-from and ship-to addresses, this filter drops only null or empty
                // lines, so a whitespace-only line is kept.
                shipAddressType.AddressLine = new string[3]
                {
            address.AddressLine1,
            address.AddressLine2,
            address.AddressLine3
                }.Where<string>((Func<string, bool>)(x => !string.IsNullOrEmpty(x))).ToArray<string>();
                shipAddressType.City = address.City;
                shipAddressType.StateProvinceCode = address.State;
                shipAddressType.PostalCode = address.PostalCode;
                shipAddressType.CountryCode = new WeltaZo.Core.Countries.Country(address.CountryName).IsoAlpha2;
                payerType1.Address = shipAddressType;
                payerType1.AttentionName = address.ContactName;
                payerType1.ShipperNumber = thirdPartyShipperNumber;
                payerType1.EMailAddress = address.EmailAddress;
                payerType1.Name = address.CompanyName;
                payerType1.Phone = new FreightShipPhoneType()
                {
                    Number = address.PhoneNumber
                };
                return payerType1;
            }
            return this.GetSitePayer();
        }

        /// <summary>
        /// Builds the payer from the site address that eA returns for the shipment's site name,
        /// with the account's shipper number. The site and its SiteAddress are dereferenced without
        /// checks.
        /// </summary>
        private PayerType GetSitePayer()
        {
            WeltaZo.Integration.Managers.Site site = at.dD.dK.eA(this.shipment.SiteName);
            PayerType payerType1 = new PayerType();
            FreightShipAddressType shipAddressType = new FreightShipAddressType();
            // As in GetThirdPartyPayer, only null or empty address lines are removed here.
            shipAddressType.AddressLine = new string[3]
            {
                site.SiteAddress.AddressLine1,
                site.SiteAddress.AddressLine2,
                site.SiteAddress.AddressLine3
            }.Where<string>((Func<string, bool>)(x => !string.IsNullOrEmpty(x))).ToArray<string>();
            shipAddressType.City = site.SiteAddress.City;
            shipAddressType.StateProvinceCode = site.SiteAddress.State;
            shipAddressType.PostalCode = site.SiteAddress.PostalCode;
            shipAddressType.CountryCode = new WeltaZo.Core.Countries.Country(site.SiteAddress.CountryName).IsoAlpha2;
            payerType1.Address = shipAddressType;
            payerType1.AttentionName = site.SiteAddress.ContactName;
            payerType1.ShipperNumber = this.accountProperties.ShipperNumber;
            payerType1.EMailAddress = site.SiteAddress.EmailAddress;
            payerType1.Name = site.SiteAddress.CompanyName;
            payerType1.Phone = new FreightShipPhoneType()
            {
                Number = site.SiteAddress.PhoneNumber
            };
            return payerType1;
        }
    }

    /// <summary>
    /// Maps named reference entries onto pickup, handling and special instructions and onto
    /// ShipmentServiceOptions. It assumes ShipmentServiceOptions already exists, because every
    /// option is written into it directly. Entries that are not present leave their fields unset,
    /// except the delivery and pickup option groups and EMailInformation, which are always
    /// assigned.
    /// </summary>
    internal class FreightShipServiceOptionsBuilder : WeltaZo.Carriers.Upg.Customization.IFreightShipRequestCustomizer
    {
        private readonly Shipment shipment;
        private readonly App.Shipping.Support.ShipmentReferenceLookup accessorials;
        private readonly UpgAccountProperties accountProperties;

        public FreightShipServiceOptionsBuilder(Shipment shipment, App.Shipping.Support.ShipmentReferenceLookup accessorials, UpgAccountProperties accountProperties)
        {
            this.shipment = shipment;
            this.accessorials = accessorials;
            this.accountProperties = accountProperties;
        }

        public void Customize(FreightShipRequest shipRequest)
        {
            // The three instruction fields take SecondValue of their entries as is, with no
            // trimming or length check.
            if (this.accessorials.ContainsName("Pickup Instructions"))
                shipRequest.Shipment.PickupInstructions = this.accessorials.FindByName("Pickup Instructions").SecondValue;
            if (this.accessorials.ContainsName("Handling Instructions"))
                shipRequest.Shipment.HandlingInstructions = this.accessorials.FindByName("Handling Instructions").SecondValue;
            if (this.accessorials.ContainsName("Special Instructions"))
                shipRequest.Shipment.SpecialInstructions = this.accessorials.FindByName("Special Instructions").SecondValue;
            // The declared value is always in USD. MonetaryValue is the value ft returns for the
            // entry's Amount, formatted with two decimals, so a result of 1250 is sent as
            // "1250.00".
            if (this.accessorials.ContainsName("Declared Value"))
                shipRequest.Shipment.ShipmentServiceOptions.DeclaredValue = new DeclaredValueType()
                {
                    CurrencyCode = "USD",
                    MonetaryValue = App.Shipping.Support.ShipmentHelpers.ft(this.accessorials.FindByName("Declared Value").Amount).ToString("0.00")
                };
            // Extreme length sets the indicator and passes SecondValue through as the linear feet
            // text.
            if (this.accessorials.ContainsName("Extreme Length"))
            {
                shipRequest.Shipment.ShipmentServiceOptions.ExtremeLengthIndicator = "Y";
                shipRequest.Shipment.ShipmentServiceOptions.LinearFeet = this.accessorials.FindByName("Extreme Length").SecondValue;
            }
            if (this.accessorials.ContainsName("Freezable Protection"))
                shipRequest.Shipment.ShipmentServiceOptions.FreezableProtectionIndicator = "Y";
            // "F" (any case) sends a fixed USD amount with two decimals. "P" sends Amount
            // unchanged as a percentage. Any other option value leaves HandlingCharge unset even
            // though the entry exists.
            if (this.accessorials.ContainsName("Handling Charge"))
            {
                App.Shipping.Support.ReferenceValue aUser = this.accessorials.FindByName("Handling Charge");
                if (string.Compare(aUser.OptionValue, "F", true) == 0)
                {
                    shipRequest.Shipment.ShipmentServiceOptions.HandlingCharge = new HandlingChargeType()
                    {
                        Amount = new HandlingChargeAmountType()
                        {
                            CurrencyCode = "USD",
                            MonetaryValue = App.Shipping.Support.ShipmentHelpers.ft(aUser.Amount).ToString("0.00")
                        }
                    };
                }
                if (string.Compare(aUser.OptionValue, "P", true) == 0)
                {
                    shipRequest.Shipment.ShipmentServiceOptions.HandlingCharge = new HandlingChargeType()
                    {
                        Percentage = aUser.Amount
                    };
                }
            }
            if (this.accessorials.ContainsName("Sorting and Segregating Pieces"))
                shipRequest.Shipment.ShipmentServiceOptions.SortingAndSegregating = new SortingAndSegregatingType()
                {
                    Quantity = this.accessorials.FindByName("Sorting and Segregating Pieces").SecondValue
                };
            // COD defaults to billing option "02". The payment method is the entry's OptionValue,
            // or "R" when that is null or empty, and the amount is in USD with two decimals.
            if (this.accessorials.ContainsName("Collect On Delivery"))
            {
                App.Shipping.Support.ReferenceValue aUser = this.accessorials.FindByName("Collect On Delivery");
                shipRequest.Shipment.ShipmentServiceOptions.COD = new CODType()
                {
                    CODBillingOption = new ShipCodeDescriptionType()
                    {
                        Code = "02"
                    },
                    CODPaymentMethod = new ShipCodeDescriptionType()
                    {
                        Code = string.IsNullOrEmpty(aUser.OptionValue) ? "R" : aUser.OptionValue
                    },
                    CODValue = new CODValueType()
                    {
                        CurrencyCode = "USD",
                        MonetaryValue = App.Shipping.Support.ShipmentHelpers.ft(aUser.Amount).ToString("0.00")
                    }
                };
                // A "COD Type" entry overwrites the billing option with its OptionValue. Unlike
                // the payment method, this value is not defaulted, so a blank OptionValue is sent
                // blank.
                if (this.accessorials.ContainsName("COD Type"))
                {
                    App.Shipping.Support.ReferenceValue aUser1 = this.accessorials.FindByName("COD Type");
                    shipRequest.Shipment.ShipmentServiceOptions.COD.CODBillingOption.Code = aUser1.OptionValue;
                }
                // The remit-to party is the first reference address of type CODRemit. Without one,
                // COD is sent with no RemitTo.
                Address address = this.shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault<Address>((Func<Address, bool>)(x => x.AddressType == AddressType.CODRemit));
                if (address != null)
                {
                    CODType cod = shipRequest.Shipment.ShipmentServiceOptions.COD;
                    RemitToType remitToType1 = new RemitToType();
                    FreightShipAddressType shipAddressType = new FreightShipAddressType();
                    // Remit-to address lines drop whitespace-only entries, the same filter the
                    // ship-from and ship-to addresses use.
                    shipAddressType.AddressLine = new string[3]
                    {
                        address.AddressLine1,
                        address.AddressLine2,
                        address.AddressLine3
                    }.Where<string>((Func<string, bool>)(x => !string.IsNullOrWhiteSpace(x))).ToArray<string>();
                    shipAddressType.City = address.City;
                    shipAddressType.StateProvinceCode = address.State;
                    shipAddressType.PostalCode = address.PostalCode;
                    shipAddressType.CountryCode = new WeltaZo.Core.Countries.Country(address.CountryName).IsoAlpha2;
                    remitToType1.Address = shipAddressType;
                    remitToType1.AttentionName = address.ContactName;
                    remitToType1.Name = address.CompanyName;
                    remitToType1.EMailAddress = address.EmailAddress;
                    remitToType1.Phone = new FreightShipPhoneType()
                    {
                        Number = address.PhoneNumber
                    };
                    cod.RemitTo = remitToType1;
                }
            }
            // DeliveryOptions is always replaced with a new object, so it is sent even when no
            // delivery entry exists. Each matching entry name sets its indicator to "Y". Entry
            // names must match exactly as written here, including their mixed capitals.
            shipRequest.Shipment.ShipmentServiceOptions.DeliveryOptions = new DeliveryOptionsType();
            if (this.accessorials.ContainsName("Inside Delivery"))
                shipRequest.Shipment.ShipmentServiceOptions.DeliveryOptions.InsideDeliveryIndicator = "Y";
            if (this.accessorials.ContainsName("Residential Delivery"))
                shipRequest.Shipment.ShipmentServiceOptions.DeliveryOptions.ResidentialDeliveryIndicator = "Y";
            if (this.accessorials.ContainsName("Weekend Delivery"))
                shipRequest.Shipment.ShipmentServiceOptions.DeliveryOptions.WeekendDeliveryIndicator = "Y";
            if (this.accessorials.ContainsName("Holiday Delivery"))
                shipRequest.Shipment.ShipmentServiceOptions.DeliveryOptions.HolidayDeliveryIndicator = "Y";
            if (this.accessorials.ContainsName("Call Before Delivery"))
                shipRequest.Shipment.ShipmentServiceOptions.DeliveryOptions.CallBeforeDeliveryIndicator = "Y";
            if (this.accessorials.ContainsName("Limited Access Delivery"))
                shipRequest.Shipment.ShipmentServiceOptions.DeliveryOptions.LimitedAccessDeliveryIndicator = "Y";
            if (this.accessorials.ContainsName("Liftgate service Delivery"))
                shipRequest.Shipment.ShipmentServiceOptions.DeliveryOptions.LiftGateRequiredIndicator = "Y";
            if (this.accessorials.ContainsName("Saturday Delivery"))
                shipRequest.Shipment.ShipmentServiceOptions.DeliveryOptions.SaturdayDeliveryIndicator = "Y";
            // PickupOptions is likewise always replaced and then filled from the four pickup entry
            // names.
            shipRequest.Shipment.ShipmentServiceOptions.PickupOptions = new PickupOptionsType();
            if (this.accessorials.ContainsName("Inside Pickup"))
                shipRequest.Shipment.ShipmentServiceOptions.PickupOptions.InsidePickupIndicator = "Y";
            if (this.accessorials.ContainsName("Weekend Pickup"))
                shipRequest.Shipment.ShipmentServiceOptions.PickupOptions.WeekendPickupIndicator = "Y";
            if (this.accessorials.ContainsName("Limited Access Pickup"))
                shipRequest.Shipment.ShipmentServiceOptions.PickupOptions.LimitedAccessPickupIndicator = "Y";
            if (this.accessorials.ContainsName("Liftgate Service Pickup"))
                shipRequest.Shipment.ShipmentServiceOptions.PickupOptions.LiftGateRequiredIndicator = "Y";
            // Collects up to three notification blocks in the order ship ("001"), delivery
            // ("002"), exception ("003"). Each one shares the account's undeliverable address.
            List<EMailInformationType> eMailInformationTypeList = new List<EMailInformationType>();
            if (this.accessorials.ContainsName("Email Notification - Ship"))
            {
                // ThirdValue is split on commas and semicolons, empty pieces are dropped, and only
                // pieces containing "@" are kept. Pieces are not trimmed, so a value with three
                // parts, one of them without "@", gives two entries, and a space after a separator
                // stays in the entry. A null or empty value gives an empty array, but the block is
                // still added.
                string[] array = (this.accessorials.FindByName("Email Notification - Ship").ThirdValue ?? string.Empty).Split(new char[2] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Where<string>((Func<string, bool>)(x => x.Contains("@"))).ToArray<string>();
                eMailInformationTypeList.Add(new EMailInformationType()
                {
                    EMailType = new ShipCodeDescriptionType()
                    {
                        Code = "001"
                    },
                    EMail = new EMailType()
                    {
                        EMailAddress = array,
                        UndeliverableEMailAddress = this.accountProperties.EmailNotificationUndeliverableAddress
                    }
                });
            }
            if (this.accessorials.ContainsName("Email Notification - Delivery"))
            {
                string[] array = (this.accessorials.FindByName("Email Notification - Delivery").ThirdValue ?? string.Empty).Split(new char[2] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Where<string>((Func<string, bool>)(x => x.Contains("@"))).ToArray<string>();
                eMailInformationTypeList.Add(new EMailInformationType()
                {
                    EMailType = new ShipCodeDescriptionType()
                    {
                        Code = "002"
                    },
                    EMail = new EMailType()
                    {
                        EMailAddress = array,
                        UndeliverableEMailAddress = this.accountProperties.EmailNotificationUndeliverableAddress
                    }
                });
            }
            if (this.accessorials.ContainsName("Email Notification - Exception"))
            {
                string[] array = (this.accessorials.FindByName("Email Notification - Exception").ThirdValue ?? string.Empty).Split(new char[2] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Where<string>((Func<string, bool>)(x => x.Contains("@"))).ToArray<string>();
                eMailInformationTypeList.Add(new EMailInformationType()
                {
                    EMailType = new ShipCodeDescriptionType()
                    {
                        Code = "003"
                    },
                    EMail = new EMailType()
                    {
                        EMailAddress = array,
                        UndeliverableEMailAddress = this.accountProperties.EmailNotificationUndeliverableAddress
                    }
                });
            }
            // Always assigned, as an empty array when no notification entry exists.
            shipRequest.Shipment.ShipmentServiceOptions.EMailInformation = eMailInformationTypeList.ToArray();
        }
    }

    /// <summary>
    /// Adds delivery instructions, the handling unit, hazmat contact, total weight and one
    /// commodity per freight item. It requires FreightDetail with at least one item and throws
    /// UpgRuleException otherwise, before anything is written to the request.
    /// </summary>
    internal class FreightShipCommodityBuilder : WeltaZo.Carriers.Upg.Customization.IFreightShipRequestCustomizer
    {
        private readonly Shipment shipment;

        public FreightShipCommodityBuilder(Shipment shipment)
        {
            this.shipment = shipment;
        }

        public void Customize(FreightShipRequest shipRequest)
        {
            if (this.shipment.ShipmentInfo.FreightDetail == null || this.shipment.ShipmentInfo.FreightDetail.FreightItems == null || this.shipment.ShipmentInfo.FreightDetail.FreightItems.Count<FreightItem>() == 0)
                throw new UpgRuleException("Bill of Lading items are required.");
            if (this.shipment.ShipmentInfo.FreightDetail != null)
            {
                // The handling unit quantity is TotalHandlingUnits as text. Its type code is the
                // catalog's code for the TotalHandlingUnitsUOM prefix.
                shipRequest.Shipment.DeliveryInstructions = this.shipment.ShipmentInfo.FreightDetail.DeliveryInstructions;
                shipRequest.Shipment.HandlingUnitOne = new HandlingUnitType()
                {
                    Quantity = this.shipment.ShipmentInfo.FreightDetail.TotalHandlingUnits.ToString(),
                    Type = new ShipCodeDescriptionType()
                    {
                        Code = UpgSpecialServiceCatalog.GetUnitCodeByPrefix(this.shipment.ShipmentInfo.FreightDetail.TotalHandlingUnitsUOM)
                    }
                };
            }
            // A single hazmat item is enough to add the dangerous-goods contact for the whole
            // shipment. It also expects ShipmentServiceOptions to exist.
            if (this.shipment.ShipmentInfo.FreightDetail.FreightItems.Any<FreightItem>((Func<FreightItem, bool>)(x => x.HazmatFlag)))
                shipRequest.Shipment.ShipmentServiceOptions.DangerousGoods = new DangerousGoodsType()
                {
                    Name = this.shipment.ShipmentInfo.FreightDetail.HazmatContact,
                    Phone = new FreightShipPhoneType()
                    {
                        Number = this.shipment.ShipmentInfo.FreightDetail.HazmatPhone
                    }
                };
            // The total weight is the sum of item weights plus AdditionalWeight, always labelled
            // LBS. For example, items of 100 and 250.5 with 20 additional give "370.5".
            shipRequest.Shipment.ShipmentTotalWeight = new ShipmentTotalWeightType()
            {
                UnitOfMeasurement = new FreightShipUnitOfMeasurementType()
                {
                    Code = "LBS"
                },
                Value = ((Decimal)this.shipment.ShipmentInfo.FreightDetail.FreightItems.Sum<FreightItem>((Func<FreightItem, Decimal>)(x => x.Weight)) + this.shipment.ShipmentInfo.FreightDetail.AdditionalWeight).ToString()
            };
            List<CommodityType> commodityTypeList = new List<CommodityType>();
            // Commodities keep the order of FreightItems. CommodityID and NMFCCommodity are always
            // sent as null.
            foreach (FreightItem freightItem in this.shipment.ShipmentInfo.FreightDetail.FreightItems)
            {
                // Non-hazmat items send a null indicator rather than "N". NumberOfPieces treats
                // zero sub-units as one, so 0 gives "1" and 3 gives "3". The NMFC code is the
                // value fe returns for NmfcItem, and the packaging code is the catalog's code for
                // SubUnitsUOM.
                commodityTypeList.Add(new CommodityType()
                {
                    CommodityID = null,
                    DangerousGoodsIndicator = freightItem.HazmatFlag ? "Y" : (string)null,
                    Description = freightItem.DescriptionOfGoods,
                    FreightClass = freightItem.FreightClass,
                    NMFCCommodity = null,
                    NMFCCommodityCode = App.Shipping.Support.ShipmentHelpers.fe(freightItem.NmfcItem),
                    NumberOfPieces = (freightItem.SubUnits == 0 ? 1 : freightItem.SubUnits).ToString(),
                    PackagingType = new ShipCodeDescriptionType()
                    {
                        Code = UpgSpecialServiceCatalog.GetUnitOfMeasureCode(freightItem.SubUnitsUOM)
                    },
                    Weight = new WeightType()
                    {
                        UnitOfMeasurement = new FreightShipUnitOfMeasurementType()
                        {
                            Code = "LBS"
                        },
                        Value = freightItem.Weight.ToString()
                    }
                });
            }
            shipRequest.Shipment.Commodity = commodityTypeList.ToArray();
        }
    }
}
