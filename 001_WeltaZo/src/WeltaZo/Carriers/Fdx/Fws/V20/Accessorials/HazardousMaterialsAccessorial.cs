/*
 * Turns the shipment's selected accessorials into package-level special services on the first
 * package line item of an Fdx ship request. Each accessorial is looked up by its display name in
 * the shared accessorials collection. When one is present, its block adds a
 * PackageSpecialServiceType to a running list and fills in the matching detail object. At the end
 * the list is written to the request as strings. The blocks run in a fixed order, and several of
 * them replace a detail object that an earlier block already set, so their order decides which
 * selection reaches the request.
 */
using WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WeltaZo.Carriers.Fdx.Fws.V20.Accessorials
{
    internal class HazardousMaterialsAccessorial : AccessorialBase
    {
        /// <summary>
        /// Passes every dependency unchanged to AccessorialBase; this class adds no state of its
        /// own.
        /// </summary>
        public HazardousMaterialsAccessorial(ISiteContext site, FDXWebServicesCredentials fwsCredentials, FdxAccountProperties accountProperties, IFwsDataService service, Shipment shipment, Package package, Accessorials accessorials) :
                    base(site, fwsCredentials, accountProperties, service, shipment, package, accessorials)
        {
        }

        /// <summary>
        /// Needs RequestedPackageLineItems to be filled in before it runs, because it writes only
        /// into the first line item; any other packages get no special services from this method.
        /// </summary>
        public override void ApplyShipRequestAccessorials(ProcessShipmentRequest request)
        {
            // With no RequestedShipment or no line items, the request is left exactly as it was
            // and no special services are written.
            if (request.RequestedShipment == null || request.RequestedShipment.RequestedPackageLineItems == null || request.RequestedShipment.RequestedPackageLineItems.Length == 0)
            {
                return;
            }
            // All Special Service details are package level
            RequestedPackageLineItem packageLineItem = request.RequestedShipment.RequestedPackageLineItems[0];
            // This fresh object replaces any SpecialServicesRequested already on the line item, so
            // anything set there before this call is discarded; every detail below is written onto
            // it.
            packageLineItem.SpecialServicesRequested = new PackageSpecialServicesRequested();
            // Collects the service-type flags turned on by the blocks below; the list is only
            // converted and stored at the very end.
            List<PackageSpecialServiceType> packageSpecialServiceTypes = new List<PackageSpecialServiceType>();

            if (accessorials.AccessorialExists("Alcoholic Beverages"))
            {
                packageSpecialServiceTypes.Add(PackageSpecialServiceType.ALCOHOL);
            }

            // A recipient type implies an alcohol shipment, so ALCOHOL is added here too; the
            // Contains check keeps a single ALCOHOL entry when both alcohol accessorials are
            // selected.
            if (accessorials.AccessorialExists("Alcohol Recipient Type"))
            {
                if (!packageSpecialServiceTypes.Contains(PackageSpecialServiceType.ALCOHOL))
                {
                    packageSpecialServiceTypes.Add(PackageSpecialServiceType.ALCOHOL);
                }
                var alcoholRecipientType = accessorials.GetAccessorial("Alcohol Recipient Type");
                // A CFValue of exactly "1" gives LICENSEE; any other value, including null, gives
                // CONSUMER.
                packageLineItem.SpecialServicesRequested.AlcoholDetail = new AlcoholDetail
                {
                    RecipientType = alcoholRecipientType.CFValue == "1" ? AlcoholRecipientType.LICENSEE : AlcoholRecipientType.CONSUMER,
                    RecipientTypeSpecified = true,
                };
            }

            if (accessorials.AccessorialExists("Signature Required"))
            {
                // Starts from INDIRECT, and the switch only overrides it for a known code, so an
                // unknown or null CFValue such as "X" still sends INDIRECT.
                var sigAccessorial = accessorials.GetAccessorial("Signature Required");
                //use new version SignatureOptionDetail
                SignatureOptionType signatureOptionType = SignatureOptionType.INDIRECT;

                switch (sigAccessorial.CFValue)
                {
                    case "A":
                        signatureOptionType = SignatureOptionType.ADULT;
                        break;
                    case "D":
                        signatureOptionType = SignatureOptionType.DIRECT;
                        break;
                    case "R":
                        signatureOptionType = SignatureOptionType.NO_SIGNATURE_REQUIRED;
                        break;
                    case "I":
                        signatureOptionType = SignatureOptionType.INDIRECT;
                        break;
                }
                // No Contains check is needed here because this is the first block that can add
                // SIGNATURE_OPTION.
                packageSpecialServiceTypes.Add(PackageSpecialServiceType.SIGNATURE_OPTION);
                packageLineItem.SpecialServicesRequested.SignatureOptionDetail = new SignatureOptionDetail
                {
                    OptionType = signatureOptionType
                };
            }

            // This block and each one after it replace the whole SignatureOptionDetail, so the
            // last selected option wins in this order: Adult, Direct, Indirect, No Signature,
            // Service Default. For example, Signature Required "A" plus Service Default sends
            // SERVICE_DEFAULT.
            if (accessorials.AccessorialExists("Signature Options Adult Signature Required"))
            {
                if (!packageSpecialServiceTypes.Contains(PackageSpecialServiceType.SIGNATURE_OPTION))
                {
                    packageSpecialServiceTypes.Add(PackageSpecialServiceType.SIGNATURE_OPTION);
                }
                packageLineItem.SpecialServicesRequested.SignatureOptionDetail = new SignatureOptionDetail
                {
                    OptionType = SignatureOptionType.ADULT
                };
            }

            if (accessorials.AccessorialExists("Signature Options Direct Signature Required"))
            {
                if (!packageSpecialServiceTypes.Contains(PackageSpecialServiceType.SIGNATURE_OPTION))
                {
                    packageSpecialServiceTypes.Add(PackageSpecialServiceType.SIGNATURE_OPTION);
                }
                packageLineItem.SpecialServicesRequested.SignatureOptionDetail = new SignatureOptionDetail
                {
                    OptionType = SignatureOptionType.DIRECT
                };
            }

            if (accessorials.AccessorialExists("Signature Options Indirect Signature Required"))
            {
                if (!packageSpecialServiceTypes.Contains(PackageSpecialServiceType.SIGNATURE_OPTION))
                {
                    packageSpecialServiceTypes.Add(PackageSpecialServiceType.SIGNATURE_OPTION);
                }

                packageLineItem.SpecialServicesRequested.SignatureOptionDetail = new SignatureOptionDetail
                {
                    OptionType = SignatureOptionType.INDIRECT
                };
            }

            if (accessorials.AccessorialExists("Signature Options No Signature Required"))
            {
                if (!packageSpecialServiceTypes.Contains(PackageSpecialServiceType.SIGNATURE_OPTION))
                {
                    packageSpecialServiceTypes.Add(PackageSpecialServiceType.SIGNATURE_OPTION);
                }
                packageLineItem.SpecialServicesRequested.SignatureOptionDetail = new SignatureOptionDetail
                {
                    OptionType = SignatureOptionType.NO_SIGNATURE_REQUIRED
                };
            }

            if (accessorials.AccessorialExists("Signature Options Service Default"))
            {
                if (!packageSpecialServiceTypes.Contains(PackageSpecialServiceType.SIGNATURE_OPTION))
                {
                    packageSpecialServiceTypes.Add(PackageSpecialServiceType.SIGNATURE_OPTION);
                }
                packageLineItem.SpecialServicesRequested.SignatureOptionDetail = new SignatureOptionDetail
                {
                    OptionType = SignatureOptionType.SERVICE_DEFAULT
                };
            }

            // Signature Release has to come after the option blocks: it edits the surviving detail
            // instead of replacing it, so its release number is kept; placed earlier, a later
            // option block would drop it.
            if (accessorials.AccessorialExists("Signature Release"))
            {
                var sigRel = accessorials.GetAccessorial("Signature Release");
                if (!packageSpecialServiceTypes.Contains(PackageSpecialServiceType.SIGNATURE_OPTION))
                {
                    packageSpecialServiceTypes.Add(PackageSpecialServiceType.SIGNATURE_OPTION);
                }
                // With no signature option selected, an empty detail is created just to carry the
                // release number.
                if (packageLineItem.SpecialServicesRequested.SignatureOptionDetail == null)
                {
                    packageLineItem.SpecialServicesRequested.SignatureOptionDetail = new SignatureOptionDetail();
                }
                // A null CFReference is sent as an empty release number, not null.
                packageLineItem.SpecialServicesRequested.SignatureOptionDetail.SignatureReleaseNumber = sigRel.CFReference ?? string.Empty;
            }

            if (accessorials.AccessorialExists("Dry Ice"))
            {
                var dryIce = accessorials.GetAccessorial("Dry Ice");
                packageSpecialServiceTypes.Add(PackageSpecialServiceType.DRY_ICE);
                // The unit is KG only when CFValue is exactly "KG"; null is treated as "LB", and
                // any other text, such as "kg", also gives LB.
                packageLineItem.SpecialServicesRequested.DryIceWeight = new Weight
                {
                    Units = (dryIce.CFValue ?? "LB") == "KG" ? WeightUnits.KG : WeightUnits.LB,
                    Value = Tools.ToDecimal(dryIce.CFAmt)
                };
            }

            // Each battery block replaces BatteryDetails with a one-element array, so when several
            // are selected only the last one in order is described: ion packed, ion contained,
            // metal packed, metal contained.
            if (accessorials.AccessorialExists("Section II Lithium Batteries/Cells Ion Packed with Equipment"))
            {
                packageSpecialServiceTypes.Add(PackageSpecialServiceType.BATTERY);
                packageLineItem.SpecialServicesRequested.BatteryDetails = new BatteryClassificationDetail[]
                {
                    new BatteryClassificationDetail
                    {
                        Material = BatteryMaterialType.LITHIUM_ION,
                        MaterialSpecified = true,
                        Packing = BatteryPackingType.PACKED_WITH_EQUIPMENT,
                        PackingSpecified = true,
                        RegulatorySubType = BatteryRegulatorySubType.IATA_SECTION_II,
                        RegulatorySubTypeSpecified = true,
                    }
                };
            }

            if (accessorials.AccessorialExists("Section II Lithium Batteries/Cells Ion Contained in Equipment"))
            {
                packageSpecialServiceTypes.Add(PackageSpecialServiceType.BATTERY);
                packageLineItem.SpecialServicesRequested.BatteryDetails = new BatteryClassificationDetail[]
                {
                    new BatteryClassificationDetail
                    {
                        Material = BatteryMaterialType.LITHIUM_ION,
                        MaterialSpecified = true,
                        Packing = BatteryPackingType.CONTAINED_IN_EQUIPMENT,
                        PackingSpecified = true,
                        RegulatorySubType = BatteryRegulatorySubType.IATA_SECTION_II,
                        RegulatorySubTypeSpecified = true,
                    }
                };
            }

            if (accessorials.AccessorialExists("Section II Lithium Batteries/Cells Metal Packed with Equipment"))
            {
                packageSpecialServiceTypes.Add(PackageSpecialServiceType.BATTERY);
                packageLineItem.SpecialServicesRequested.BatteryDetails = new BatteryClassificationDetail[]
                {
                    new BatteryClassificationDetail
                    {
                        Material = BatteryMaterialType.LITHIUM_METAL,
                        MaterialSpecified = true,
                        Packing = BatteryPackingType.PACKED_WITH_EQUIPMENT,
                        PackingSpecified = true,
                        RegulatorySubType = BatteryRegulatorySubType.IATA_SECTION_II,
                        RegulatorySubTypeSpecified = true,
                    }
                };
            }

            if (accessorials.AccessorialExists("Section II Lithium Batteries/Cells Metal Contained in Equipment"))
            {
                packageSpecialServiceTypes.Add(PackageSpecialServiceType.BATTERY);
                packageLineItem.SpecialServicesRequested.BatteryDetails = new BatteryClassificationDetail[]
                {
                    new BatteryClassificationDetail
                    {
                        Material = BatteryMaterialType.LITHIUM_METAL,
                        MaterialSpecified = true,
                        Packing = BatteryPackingType.CONTAINED_IN_EQUIPMENT,
                        PackingSpecified = true,
                        RegulatorySubType = BatteryRegulatorySubType.IATA_SECTION_II,
                        RegulatorySubTypeSpecified = true,
                    }
                };
            }

            if ( accessorials.AccessorialExists("Priority Alert"))
            {
                var priorityAlert = accessorials.GetAccessorial("Priority Alert");
                packageSpecialServiceTypes.Add(PackageSpecialServiceType.PRIORITY_ALERT);
                // The accessorial's CFDescription is sent as the only content entry of the alert.
                packageLineItem.SpecialServicesRequested.PriorityAlertDetail = new PriorityAlertDetail
                {
                    Content = new[]
                        {
                            priorityAlert.CFDescription,
                        }
                };
                // Priority Alert Plus is only checked inside the Priority Alert block, so
                // selecting Plus on its own adds nothing.
                if (accessorials.AccessorialExists("Priority Alert Plus"))
                {
                    packageLineItem.SpecialServicesRequested.PriorityAlertDetail.EnhancementTypes = new PriorityAlertEnhancementType[1];
                }
            }

            // The null checks rely on GetAccessorial returning null for an absent accessorial. The
            // standard COD is preferred; the electronic one is used only when the standard one is
            // missing.
            var codAccessorial = accessorials.GetAccessorial("Collect On Delivery");
            if (codAccessorial == null)
            {
                codAccessorial = accessorials.GetAccessorial("Electronic Collect On Delivery");
            }
            // Only a COD whose SpecialServiceType is Package is handled here; any other COD leaves
            // the request unchanged.
            if (codAccessorial != null && codAccessorial.Accessorial.SpecialServiceType == SpecialServiceType.Package)
            {
                CodCollectionType collectionType = CodCollectionType.ANY;
                // "C" gives CASH, "M" gives GUARANTEED_FUNDS, and "N", any other value or null
                // leave the default ANY.
                switch (codAccessorial.CFValue)
                {
                    case "C":
                        collectionType = CodCollectionType.CASH;
                        break;
                    case "M":
                        collectionType = CodCollectionType.GUARANTEED_FUNDS;
                        break;
                    case "N":
                        collectionType = CodCollectionType.ANY;
                        break;
                }

                decimal codAmount = 0.0m;
                // When CFAmt does not parse, TryParse sets the amount to 0 and the COD is still
                // requested; for example, "abc" sends an amount of 0.
                decimal.TryParse(codAccessorial.CFAmt, out codAmount);
                packageSpecialServiceTypes.Add(PackageSpecialServiceType.COD);
                // The currency comes from the recipient's country code through GetCurrencyCode, so
                // Recipient.Address must already be set on the request.
                packageLineItem.SpecialServicesRequested.CodDetail = new CodDetail
                {
                    CollectionType = collectionType,
                    CodCollectionAmount = new Money
                    {
                        Amount = codAmount,
                        Currency = GetCurrencyCode(request.RequestedShipment.Recipient.Address.CountryCode)
                    },
                };

                // Only the first JobSite reference address is used; without one, CodRecipient is
                // left unset.
                var referenceAddress = rq.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.JobSite);
                if (referenceAddress != null)
                {
                    // The country code is resolved from the address's CountryName through
                    // site.Utility.GetCountry in two-letter form, and the person name takes
                    // ContactName ahead of CustomerName through GetFirstNonEmptyString.
                    packageLineItem.SpecialServicesRequested.CodDetail.CodRecipient = new Party
                    {
                        Address = new Address
                        {
                            StreetLines = RemoveEmptyElements(new string[] { referenceAddress.AddressLine1, referenceAddress.AddressLine2, referenceAddress.AddressLine3 }),
                            City = referenceAddress.City,
                            StateOrProvinceCode = referenceAddress.State,
                            PostalCode = referenceAddress.PostalCode,
                            CountryCode = this.site.Utility.GetCountry(referenceAddress.CountryName, CountryIsoType.TwoAlpha).IsoAlpha2
                        },
                        Contact = new Contact
                        {
                            CompanyName = referenceAddress.CompanyName,
                            PersonName = GetFirstNonEmptyString(new string[] { referenceAddress.ContactName, referenceAddress.CustomerName }),
                            PhoneNumber = referenceAddress.PhoneNumber,
                            FaxNumber = referenceAddress.FaxNumber,
                            EMailAddress = referenceAddress.EmailAddress,
                        }
                    };
                }

                // Being nested in the COD block, this accessorial only has an effect when a
                // package-level COD was applied above.
                if (accessorials.AccessorialExists("C.O.D. Add Freight Charges"))
                {
                    var codAddFreightAccessorial = accessorials.GetAccessorial("C.O.D. Add Freight Charges");
                    //The Charge Type Qualifier does not appear within the WSDL and therefore the current 
                    //package will always be used in the FDX call.
                    var signedUpInFedExWebServices = new CodAddTransportationChargesDetail
                    {
                        ChargeBasisLevel = ChargeBasisLevelType.CURRENT_PACKAGE,
                        ChargeBasisLevelSpecified = true
                    };
                    // The codes pair up: 01/02 give NET_CHARGE, 03/04 COD_SURCHARGE and 05/06
                    // NET_FREIGHT, with odd codes using ACCOUNT rates and even codes LIST rates.
                    // Any other value sends only the CURRENT_PACKAGE charge basis level.
                    if (codAddFreightAccessorial.CFValue == "01")
                    {
                        signedUpInFedExWebServices.ChargeBasis = CodAddTransportationChargeBasisType.NET_CHARGE;
                        signedUpInFedExWebServices.ChargeBasisSpecified = true;
                        signedUpInFedExWebServices.RateTypeBasis = RateTypeBasisType.ACCOUNT;
                        signedUpInFedExWebServices.RateTypeBasisSpecified = true;
                    }
                    if (codAddFreightAccessorial.CFValue == "02")
                    {
                        signedUpInFedExWebServices.ChargeBasis = CodAddTransportationChargeBasisType.NET_CHARGE;
                        signedUpInFedExWebServices.ChargeBasisSpecified = true;
                        signedUpInFedExWebServices.RateTypeBasis = RateTypeBasisType.LIST;
                        signedUpInFedExWebServices.RateTypeBasisSpecified = true;
                    }
                    if (codAddFreightAccessorial.CFValue == "03")
                    {
                        signedUpInFedExWebServices.ChargeBasis = CodAddTransportationChargeBasisType.COD_SURCHARGE;
                        signedUpInFedExWebServices.ChargeBasisSpecified = true;
                        signedUpInFedExWebServices.RateTypeBasis = RateTypeBasisType.ACCOUNT;
                        signedUpInFedExWebServices.RateTypeBasisSpecified = true;
                    }
                    if (codAddFreightAccessorial.CFValue == "04")
                    {
                        signedUpInFedExWebServices.ChargeBasis = CodAddTransportationChargeBasisType.COD_SURCHARGE;
                        signedUpInFedExWebServices.ChargeBasisSpecified = true;
                        signedUpInFedExWebServices.RateTypeBasis = RateTypeBasisType.LIST;
                        signedUpInFedExWebServices.RateTypeBasisSpecified = true;
                    }
                    if (codAddFreightAccessorial.CFValue == "05")
                    {
                        signedUpInFedExWebServices.ChargeBasis = CodAddTransportationChargeBasisType.NET_FREIGHT;
                        signedUpInFedExWebServices.ChargeBasisSpecified = true;
                        signedUpInFedExWebServices.RateTypeBasis = RateTypeBasisType.ACCOUNT;
                        signedUpInFedExWebServices.RateTypeBasisSpecified = true;
                    }
                    if (codAddFreightAccessorial.CFValue == "06")
                    {
                        signedUpInFedExWebServices.ChargeBasis = CodAddTransportationChargeBasisType.NET_FREIGHT;
                        signedUpInFedExWebServices.ChargeBasisSpecified = true;
                        signedUpInFedExWebServices.RateTypeBasis = RateTypeBasisType.LIST;
                        signedUpInFedExWebServices.RateTypeBasisSpecified = true;
                    }
                    packageLineItem.SpecialServicesRequested.CodDetail.AddTransportationChargesDetail = signedUpInFedExWebServices;
                }

            }

            // The value is only sent if CFAmt parses; unlike COD, a value that does not parse
            // leaves InsuredValue unset instead of sending 0.
            if (accessorials.AccessorialExists("Insurance"))
            {
                var accessorial = accessorials.GetAccessorial("Insurance");
                decimal insuredValue = 0.0m;
                if (decimal.TryParse(accessorial.CFAmt, out insuredValue))
                {
                    packageLineItem.InsuredValue = new Money
                    {
                        Amount = insuredValue,
                        Currency = GetShipmentCurrency()
                    };
                }
            }

            // Only the flag is added here; no detail object goes with this service.
            if (accessorials.AccessorialExists("Nonstandard Container"))
            {
                packageSpecialServiceTypes.Add(PackageSpecialServiceType.NON_STANDARD_CONTAINER);
            }

            // The enum names become the strings in the request, in the order the blocks ran, for
            // example "ALCOHOL", "SIGNATURE_OPTION". With nothing selected, an empty array is
            // still assigned.
            packageLineItem.SpecialServicesRequested.SpecialServiceTypes = packageSpecialServiceTypes.Select(x => x.ToString()).ToArray();
        }
    }
}
