/*
 * Builds parts of a carrier ship request from shipment options that are looked up by display name.
 * It reads the builder's shared fields: shipmentOptions for the options, siteService for a unit
 * flag, and shipment for reference addresses and export data. The package-level method runs a
 * fixed series of name checks. Each match adds a service type to a running list and fills the
 * matching detail object. The list is flattened into string names at the end. Two smaller helpers
 * choose the manifest reference type from the customer references already built, and report
 * whether the export data is flagged as NAFTA.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace cxP
{
    internal partial class OpenShipmentRequestBuilder
    {
        /// <summary>
        /// Returns a new PackageSpecialServicesRequested built only from shipmentOptions, plus the
        /// recipient's country for the COD currency. The checks run in a fixed order, and later
        /// blocks may overwrite a detail set by earlier ones, so changing their order changes what
        /// is sent. When no option matches, the result has an empty SpecialServiceTypes array and
        /// no details.
        /// </summary>
        private WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PackageSpecialServicesRequested cyB(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Party shipper, WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Party recipient)
        {
            var packageSpecialServices = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PackageSpecialServicesRequested();
            // Insertion order here becomes the order of SpecialServiceTypes in the request. Blocks
            // that can share a type check Contains before adding, so that type is listed once.
            var specialServiceTypes = new List<WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PackageSpecialServiceType>();

            if (shipmentOptions.ContainsName("Alcoholic Beverages"))
                specialServiceTypes.Add(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PackageSpecialServiceType.ALCOHOL);

            // A recipient type on its own is enough to request the alcohol service. ALCOHOL is
            // added only if "Alcoholic Beverages" did not already add it. An OptionValue of "1"
            // maps to LICENSEE; any other value, including null, maps to CONSUMER.
            if (shipmentOptions.ContainsName("Alcohol Recipient Type"))
            {
                if (!specialServiceTypes.Contains(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PackageSpecialServiceType.ALCOHOL))
                    specialServiceTypes.Add(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PackageSpecialServiceType.ALCOHOL);
                var alcohol = shipmentOptions.FindByName("Alcohol Recipient Type");
                packageSpecialServices.AlcoholDetail = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.AlcoholDetail
                {
                    RecipientType = alcohol.OptionValue == "1" ? WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.AlcoholRecipientType.LICENSEE : WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.AlcoholRecipientType.CONSUMER,
                    RecipientTypeSpecified = true
                };
            }

            if (shipmentOptions.ContainsName("Signature Required"))
            {
                var sigOpts = shipmentOptions.FindByName("Signature Required");
                // INDIRECT is the fallback, so an OptionValue outside A, D, R and I, such as "X",
                // still yields INDIRECT.
                var signatureOption = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.SignatureOptionType.INDIRECT;
                switch (sigOpts.OptionValue)
                {
                    case "A":
                        signatureOption = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.SignatureOptionType.ADULT;
                        break;
                    case "D":
                        signatureOption = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.SignatureOptionType.DIRECT;
                        break;
                    case "R":
                        signatureOption = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.SignatureOptionType.NO_SIGNATURE_REQUIRED;
                        break;
                    case "I":
                        signatureOption = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.SignatureOptionType.INDIRECT;
                        break;
                }

                specialServiceTypes.Add(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PackageSpecialServiceType.SIGNATURE_OPTION);
                packageSpecialServices.SignatureOptionDetail = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.SignatureOptionDetail
                {
                    OptionType = signatureOption
                };
            }

            // Each of the following signature blocks replaces SignatureOptionDetail. When several
            // are present, the last match in this order wins. For example, "Signature Required"
            // with "A" followed by "Signature Options Direct Signature Required" ends as DIRECT.
            if (shipmentOptions.ContainsName("Signature Options Adult Signature Required"))
            {
                if (!specialServiceTypes.Contains(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PackageSpecialServiceType.SIGNATURE_OPTION))
                    specialServiceTypes.Add(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PackageSpecialServiceType.SIGNATURE_OPTION);
                packageSpecialServices.SignatureOptionDetail = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.SignatureOptionDetail
                {
                    OptionType = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.SignatureOptionType.ADULT
                };
            }

            if (shipmentOptions.ContainsName("Signature Options Direct Signature Required"))
            {
                if (!specialServiceTypes.Contains(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PackageSpecialServiceType.SIGNATURE_OPTION))
                    specialServiceTypes.Add(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PackageSpecialServiceType.SIGNATURE_OPTION);
                packageSpecialServices.SignatureOptionDetail = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.SignatureOptionDetail
                {
                    OptionType = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.SignatureOptionType.DIRECT
                };
            }

            if (shipmentOptions.ContainsName("Signature Options Indirect Signature Required"))
            {
                if (!specialServiceTypes.Contains(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PackageSpecialServiceType.SIGNATURE_OPTION))
                    specialServiceTypes.Add(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PackageSpecialServiceType.SIGNATURE_OPTION);
                packageSpecialServices.SignatureOptionDetail = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.SignatureOptionDetail
                {
                    OptionType = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.SignatureOptionType.INDIRECT
                };
            }

            if (shipmentOptions.ContainsName("Signature Options No Signature Required"))
            {
                if (!specialServiceTypes.Contains(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PackageSpecialServiceType.SIGNATURE_OPTION))
                    specialServiceTypes.Add(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PackageSpecialServiceType.SIGNATURE_OPTION);
                packageSpecialServices.SignatureOptionDetail = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.SignatureOptionDetail
                {
                    OptionType = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.SignatureOptionType.NO_SIGNATURE_REQUIRED
                };
            }

            if (shipmentOptions.ContainsName("Signature Options Service Default"))
            {
                if (!specialServiceTypes.Contains(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PackageSpecialServiceType.SIGNATURE_OPTION))
                    specialServiceTypes.Add(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PackageSpecialServiceType.SIGNATURE_OPTION);
                packageSpecialServices.SignatureOptionDetail = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.SignatureOptionDetail
                {
                    OptionType = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.SignatureOptionType.SERVICE_DEFAULT
                };
            }

            // Runs after all signature-type blocks so it can add the release number to whichever
            // detail they left. It creates an empty detail only when none exists, and in that case
            // OptionType is not set here.
            if (shipmentOptions.ContainsName("Signature Release"))
            {
                var signatureRelease = shipmentOptions.FindByName("Signature Release");
                if (!specialServiceTypes.Contains(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PackageSpecialServiceType.SIGNATURE_OPTION))
                    specialServiceTypes.Add(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PackageSpecialServiceType.SIGNATURE_OPTION);
                if (packageSpecialServices.SignatureOptionDetail == null)
                    packageSpecialServices.SignatureOptionDetail = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.SignatureOptionDetail();
                // A null SecondValue is sent as an empty string rather than left unset.
                packageSpecialServices.SignatureOptionDetail.SignatureReleaseNumber = signatureRelease.SecondValue ?? string.Empty;
            }

            if (shipmentOptions.ContainsName("Dry Ice"))
            {
                var dryIce = shipmentOptions.FindByName("Dry Ice");
                specialServiceTypes.Add(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PackageSpecialServiceType.DRY_ICE);
                // A missing OptionValue defaults the unit to "LB".
                var unit = dryIce.OptionValue ?? "LB";
                var val = dryIce.Amount;
                // The LB-to-KG conversion happens only when siteService.ctC is set and the unit is LB,
                // compared without case. After the conversion, unit is exactly "KG".
                if (siteService.ctC && unit.Equals("LB", StringComparison.CurrentCultureIgnoreCase)) { val = LbToKg(val); unit = "KG"; }
                packageSpecialServices.DryIceWeight = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Weight
                {
                    Units = unit == "KG" ? WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.WeightUnits.KG : WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.WeightUnits.LB,
                    UnitsSpecified = true,
                    Value = App.Shipping.Support.ShipmentHelpers.ft(val),
                    ValueSpecified = true,
                };
            }

            // The four battery options differ only in material (ion or metal) and packing (packed
            // with or contained in equipment). All of them use the Section II regulatory subtype,
            // and each sets BatteryDetails to a one-element array.
            if (shipmentOptions.ContainsName("Section II Lithium Batteries/Cells Ion Packed with Equipment"))
            {
                specialServiceTypes.Add(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PackageSpecialServiceType.BATTERY);
                packageSpecialServices.BatteryDetails = new[] { new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.BatteryClassificationDetail
                {
                    Material = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.BatteryMaterialType.LITHIUM_ION,
                    MaterialSpecified = true,
                    Packing = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.BatteryPackingType.PACKED_WITH_EQUIPMENT,
                    PackingSpecified = true,
                    RegulatorySubType = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.BatteryRegulatorySubType.IATA_SECTION_II,
                    RegulatorySubTypeSpecified = true
                }};
            }
            if (shipmentOptions.ContainsName("Section II Lithium Batteries/Cells Ion Contained in Equipment"))
            {
                specialServiceTypes.Add(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PackageSpecialServiceType.BATTERY);
                packageSpecialServices.BatteryDetails = new[] { new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.BatteryClassificationDetail
                {
                    Material = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.BatteryMaterialType.LITHIUM_ION,
                    MaterialSpecified = true,
                    Packing = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.BatteryPackingType.CONTAINED_IN_EQUIPMENT,
                    PackingSpecified = true,
                    RegulatorySubType = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.BatteryRegulatorySubType.IATA_SECTION_II,
                    RegulatorySubTypeSpecified = true
                }};
            }
            if (shipmentOptions.ContainsName("Section II Lithium Batteries/Cells Metal Packed with Equipment"))
            {
                specialServiceTypes.Add(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PackageSpecialServiceType.BATTERY);
                packageSpecialServices.BatteryDetails = new[] { new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.BatteryClassificationDetail
                {
                    Material = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.BatteryMaterialType.LITHIUM_METAL,
                    MaterialSpecified = true,
                    Packing = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.BatteryPackingType.PACKED_WITH_EQUIPMENT,
                    PackingSpecified = true,
                    RegulatorySubType = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.BatteryRegulatorySubType.IATA_SECTION_II,
                    RegulatorySubTypeSpecified = true
                }};
            }
            if (shipmentOptions.ContainsName("Section II Lithium Batteries/Cells Metal Contained in Equipment"))
            {
                specialServiceTypes.Add(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PackageSpecialServiceType.BATTERY);
                packageSpecialServices.BatteryDetails = new[] { new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.BatteryClassificationDetail
                {
                    Material = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.BatteryMaterialType.LITHIUM_METAL,
                    MaterialSpecified = true,
                    Packing = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.BatteryPackingType.CONTAINED_IN_EQUIPMENT,
                    PackingSpecified = true,
                    RegulatorySubType = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.BatteryRegulatorySubType.IATA_SECTION_II,
                    RegulatorySubTypeSpecified = true
                }};
            }
            if (shipmentOptions.ContainsName("Priority Alert"))
            {
                var priorityAlert = shipmentOptions.FindByName("Priority Alert");
                specialServiceTypes.Add(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PackageSpecialServiceType.PRIORITY_ALERT);
                // The alert content is a single-element array holding ThirdValue.
                packageSpecialServices.PriorityAlertDetail = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PriorityAlertDetail { Content = new[] { priorityAlert.ThirdValue } };
                // "Priority Alert Plus" is checked only inside this block, so it has no effect
                // unless "Priority Alert" is also present.
                if (shipmentOptions.ContainsName("Priority Alert Plus"))
                    packageSpecialServices.PriorityAlertDetail.EnhancementTypes = new[] { WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PriorityAlertEnhancementType.PRIORITY_ALERT_PLUS };
            }

            // "Collect On Delivery" is preferred; the electronic variant is used only when the
            // plain one is not found.
            var codSurcharge = shipmentOptions.FindByName("Collect On Delivery");
            if (codSurcharge == null)
                codSurcharge = shipmentOptions.FindByName("Electronic Collect On Delivery");

            // COD is added only when the found option's service is of the Surcharge type.
            // Otherwise the whole COD section, including the freight-charge detail, is skipped.
            if (codSurcharge != null && codSurcharge.Service.SpecialServiceType == WeltaZo.Integration.DataObjects.Shipping.SpecialServiceType.Surcharge)
            {
                // "C" maps to CASH and "M" to GUARANTEED_FUNDS. "N" and any other value stay ANY.
                var codType = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.CodCollectionType.ANY;
                switch (codSurcharge.OptionValue)
                {
                    case "C":
                        codType = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.CodCollectionType.CASH;
                        break;
                    case "M":
                        codType = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.CodCollectionType.GUARANTEED_FUNDS;
                        break;
                    case "N":
                        codType = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.CodCollectionType.ANY;
                        break;
                }

                decimal codValue;
                codValue = 0m;
                // When Amount does not parse, TryParse leaves codValue at 0. For example, "25.50"
                // becomes 25.50 and "abc" becomes 0. Parsing follows the current culture's number
                // format.
                decimal.TryParse(codSurcharge.Amount, out codValue);

                specialServiceTypes.Add(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PackageSpecialServiceType.COD);
                // The currency comes from the recipient's country code, so recipient and its
                // Address must be non-null when COD applies.
                packageSpecialServices.CodDetail = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.CodDetail
                {
                    CollectionType = codType,
                    CodCollectionAmount = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Money
                    {
                        Amount = codValue,
                        Currency = GetDutiesPayingCurrency(recipient.Address.CountryCode)
                    }
                };

                // Only the first reference address of type CodRecipient is used. Without one,
                // CodRecipient stays unset.
                var addressReference = shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == WeltaZo.Integration.DataObjects.Shipping.AddressType.CodRecipient);
                if (addressReference != null)
                {
                    // The country name is resolved to an alpha-2 code, and IsoAlpha2 is read from
                    // the result without a null check. The person name is taken from ContactName,
                    // falling back to CustomerName, through FirstNotEmpty.
                    packageSpecialServices.CodDetail.CodRecipient = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Party
                    {
                        Address = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Address
                        {
                            StreetLines = GetAddressLines(new string[] { addressReference.AddressLine1, addressReference.AddressLine2, addressReference.AddressLine3 }),
                            City = addressReference.City,
                            StateOrProvinceCode = addressReference.State,
                            PostalCode = addressReference.PostalCode,
                            CountryCode = RatingLookups.CountryLookup.ResolveCountry(addressReference.CountryName, WeltaZo.Integration.DataObjects.Rating.CountryIsoType.Alpha2).IsoAlpha2,
                        },
                        Contact = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Contact
                        {
                            CompanyName = addressReference.CompanyName,
                            PersonName = FirstNotEmpty(new[] {addressReference.ContactName, addressReference.CustomerName }),
                            PhoneNumber = addressReference.PhoneNumber,
                            FaxNumber = addressReference.FaxNumber,
                            EMailAddress = addressReference.EmailAddress,
                        }
                    };
                }

                // The freight-charge detail is attached only inside the COD section, since it is
                // set on CodDetail.
                if (shipmentOptions.ContainsName("C.O.D. Add Freight Charges"))
                {
                    var codFreight = shipmentOptions.FindByName("C.O.D. Add Freight Charges");
                    var fdxCodAddTransporationChrgs = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.CodAddTransportationChargesDetail();
                    // The charge basis level is CURRENT_PACKAGE whatever OptionValue holds.
                    fdxCodAddTransporationChrgs.ChargeBasisLevel = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.ChargeBasisLevelType.CURRENT_PACKAGE;
                    fdxCodAddTransporationChrgs.ChargeBasisLevelSpecified = true;

                    // Codes "01" to "06" form pairs by charge basis: NET_CHARGE for 01/02,
                    // COD_SURCHARGE for 03/04, NET_FREIGHT for 05/06. Odd codes use ACCOUNT rates
                    // and even codes use LIST. Any other value leaves ChargeBasis and
                    // RateTypeBasis unset by this code.
                    if (codFreight.OptionValue == "01")
                    {
                        fdxCodAddTransporationChrgs.ChargeBasis = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.CodAddTransportationChargeBasisType.NET_CHARGE;
                        fdxCodAddTransporationChrgs.ChargeBasisSpecified = true;
                        fdxCodAddTransporationChrgs.RateTypeBasis = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.RateTypeBasisType.ACCOUNT;
                        fdxCodAddTransporationChrgs.RateTypeBasisSpecified = true;
                    }
                    if (codFreight.OptionValue == "02")
                    {
                        fdxCodAddTransporationChrgs.ChargeBasis = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.CodAddTransportationChargeBasisType.NET_CHARGE;
                        fdxCodAddTransporationChrgs.ChargeBasisSpecified = true;
                        fdxCodAddTransporationChrgs.RateTypeBasis = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.RateTypeBasisType.LIST;
                        fdxCodAddTransporationChrgs.RateTypeBasisSpecified = true;
                    }
                    if (codFreight.OptionValue == "03")
                    {
                        fdxCodAddTransporationChrgs.ChargeBasis = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.CodAddTransportationChargeBasisType.COD_SURCHARGE;
                        fdxCodAddTransporationChrgs.ChargeBasisSpecified = true;
                        fdxCodAddTransporationChrgs.RateTypeBasis = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.RateTypeBasisType.ACCOUNT;
                        fdxCodAddTransporationChrgs.RateTypeBasisSpecified = true;
                    }
                    if (codFreight.OptionValue == "04")
                    {
                        fdxCodAddTransporationChrgs.ChargeBasis = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.CodAddTransportationChargeBasisType.COD_SURCHARGE;
                        fdxCodAddTransporationChrgs.ChargeBasisSpecified = true;
                        fdxCodAddTransporationChrgs.RateTypeBasis = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.RateTypeBasisType.LIST;
                        fdxCodAddTransporationChrgs.RateTypeBasisSpecified = true;
                    }
                    if (codFreight.OptionValue == "05")
                    {
                        fdxCodAddTransporationChrgs.ChargeBasis = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.CodAddTransportationChargeBasisType.NET_FREIGHT;
                        fdxCodAddTransporationChrgs.ChargeBasisSpecified = true;
                        fdxCodAddTransporationChrgs.RateTypeBasis = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.RateTypeBasisType.ACCOUNT;
                        fdxCodAddTransporationChrgs.RateTypeBasisSpecified = true;
                    }
                    if (codFreight.OptionValue == "06")
                    {
                        fdxCodAddTransporationChrgs.ChargeBasis = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.CodAddTransportationChargeBasisType.NET_FREIGHT;
                        fdxCodAddTransporationChrgs.ChargeBasisSpecified = true;
                        fdxCodAddTransporationChrgs.RateTypeBasis = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.RateTypeBasisType.LIST;
                        fdxCodAddTransporationChrgs.RateTypeBasisSpecified = true;
                    }

                    packageSpecialServices.CodDetail.AddTransportationChargesDetail = fdxCodAddTransporationChrgs;
                }
            }

            if (shipmentOptions.ContainsName("Nonstandard Container"))
            {
                specialServiceTypes.Add(WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.PackageSpecialServiceType.NON_STANDARD_CONTAINER);
            }

            // Enum members are sent by their names via ToString, for example "DRY_ICE".
            packageSpecialServices.SpecialServiceTypes = specialServiceTypes.Select(x => x.ToString()).ToArray();
            return packageSpecialServices;
        }

        /// <summary>
        /// Picks one manifest reference type by fixed priority: INVOICE_NUMBER, then
        /// CUSTOMER_REFERENCE, then P_O_NUMBER. List order does not matter; for example,
        /// [P_O_NUMBER, INVOICE_NUMBER] yields INVOICE_NUMBER.
        /// </summary>
        private WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.ShipmentManifestDetail cqM(List<WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.CustomerReference> customerReferences)
        {
            // A null or empty list skips all checks and falls through to null.
            if (customerReferences != null && customerReferences.Count > 0)
            {
                if (customerReferences.Any(x => x.CustomerReferenceType == WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.CustomerReferenceType.INVOICE_NUMBER))
                {
                    return new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.ShipmentManifestDetail
                    {
                        ManifestReferenceTypeSpecified = true, ManifestReferenceType = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.CustomerReferenceType.INVOICE_NUMBER
                    };
                }
                if (customerReferences.Any(x => x.CustomerReferenceType == WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.CustomerReferenceType.CUSTOMER_REFERENCE))
                {
                    return new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.ShipmentManifestDetail
                    {
                        ManifestReferenceTypeSpecified = true, ManifestReferenceType = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.CustomerReferenceType.CUSTOMER_REFERENCE
                    };
                }
                if (customerReferences.Any(x => x.CustomerReferenceType == WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.CustomerReferenceType.P_O_NUMBER))
                {
                    return new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.ShipmentManifestDetail
                    {
                        ManifestReferenceTypeSpecified = true, ManifestReferenceType = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.CustomerReferenceType.P_O_NUMBER
                    };
                }
            }
            // Also reached when the references hold none of the three types, so callers must
            // handle null.
            return null;
        }

        /// <summary>
        /// Returns true only when IsNAFTA is exactly true.
        /// </summary>
        private bool cyC()
        {
            // The null-conditional chain makes a missing ShipmentInfo or ShipmentExport give a
            // null npt, which returns false. shipment itself is not null-checked.
            var baseShipment = shipment.ShipmentInfo?.ShipmentExport;
            var npt = baseShipment?.IsNAFTA;
            // Comparing the nullable result with true maps both null and false to false.
            return npt == true;
        }
    }
}
