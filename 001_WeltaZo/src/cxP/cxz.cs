/*
 * Builds the package-level special services of a ship request on its first line item only, from
 * services found by name through WN. hp gives that item a fresh PackageSpecialServicesRequested,
 * then walks a fixed series of checks: alcohol, signature options and release, dry ice, lithium
 * batteries, priority alert, collect on delivery, insurance and nonstandard container. These
 * checks fill detail objects and add PackageSpecialServiceType entries to a local list. That list
 * is written last, as enum names, into SpecialServiceTypes. ConvertPoundsToKilograms serves the
 * dry ice check when aa.ctC is true.
 */
using CarrierService = crw.cto;
using FdxAccountProperties = WeltaZo.Integration.DataObjects.Management.FdxAccountProperties;
using Package = WeltaZo.Integration.DataObjects.Shipping.Package;
using Site = WeltaZo.Integration.Managers.Site;
using Shipment = WeltaZo.Core.Shipment;

using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using Account = cwp.FdxCredential;

namespace cxP
{
    internal class cxz : cqF
    {
        /// <summary>
        /// Forwards every argument unchanged to cqF; the class holds no fields of its own.
        /// </summary>
        public cxz(Site site, Account fwsCredentials, FdxAccountProperties accountProperties, CarrierService service, Shipment shipment, Package package, App.Shipping.Support.ShipmentReferenceLookup accessorials)
            : base(site, fwsCredentials, accountProperties, service, shipment, package, accessorials)
        {
        }

        /// <summary>
        /// Works in place on the request; line items after the first are never read or changed.
        /// </summary>
        public override void hp(ProcessShipmentRequest request)
        {
            // Without a RequestedShipment or at least one line item there is nowhere to put
            // services, so the request is left exactly as it came in.
            if (request.RequestedShipment == null ||
                request.RequestedShipment.RequestedPackageLineItems == null ||
                request.RequestedShipment.RequestedPackageLineItems.Length == 0)
            {
                return;
            }

            var requestedPackageLineItem0 = request.RequestedShipment.RequestedPackageLineItems[0];
            // Assigning a new object discards any special services already on item 0, so every
            // detail below starts empty.
            requestedPackageLineItem0.SpecialServicesRequested = new PackageSpecialServicesRequested();

            // Entries are added in the order the checks run, which is also the order of the final
            // SpecialServiceTypes array. The Contains checks keep a type from being added again
            // when an earlier check already listed it.
            var specialServiceTypes = new List<PackageSpecialServiceType>();

            // Alcoholic Beverages on its own adds ALCOHOL without any AlcoholDetail.
            if (WN.ContainsName("Alcoholic Beverages"))
            {
                specialServiceTypes.Add(PackageSpecialServiceType.ALCOHOL);
            }
            // Alcohol Recipient Type implies ALCOHOL even without Alcoholic Beverages. An
            // OptionValue of "1" gives LICENSEE; any other value, null included, gives CONSUMER.
            if (WN.ContainsName("Alcohol Recipient Type"))
            {
                if(!specialServiceTypes.Contains(PackageSpecialServiceType.ALCOHOL))
                    specialServiceTypes.Add(PackageSpecialServiceType.ALCOHOL);
                var service = WN.FindByName("Alcohol Recipient Type");
                requestedPackageLineItem0.SpecialServicesRequested.AlcoholDetail = new AlcoholDetail
                                                                                   {
                                                                                       RecipientType = (service.OptionValue == "1") ? AlcoholRecipientType.LICENSEE : AlcoholRecipientType.CONSUMER,
                                                                                       RecipientTypeSpecified = true
                                                                                   };
            }

            if (WN.ContainsName("Signature Required"))
            {
                var service = WN.FindByName("Signature Required");

                SignatureOptionType signatureOptionType = SignatureOptionType.INDIRECT;
                switch (service.OptionValue)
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
                // This detail carries only OptionType; a later Signature Options check may replace
                // it, and Signature Release may extend it.
                specialServiceTypes.Add(PackageSpecialServiceType.SIGNATURE_OPTION);
                requestedPackageLineItem0.SpecialServicesRequested.SignatureOptionDetail = new SignatureOptionDetail
                                                                                           {
                                                                                               OptionType = signatureOptionType
                                                                                           };
            }

            // Each of the five Signature Options checks replaces SignatureOptionDetail outright,
            // so the last present one wins, in the order Adult, Direct, Indirect, No Signature,
            // Service Default. For example, Signature Required with code A plus Signature Options
            // Service Default yields SERVICE_DEFAULT.
            if (WN.ContainsName("Signature Options Adult Signature Required"))
            {
                if (!specialServiceTypes.Contains(PackageSpecialServiceType.SIGNATURE_OPTION))
                    specialServiceTypes.Add(PackageSpecialServiceType.SIGNATURE_OPTION);
                requestedPackageLineItem0.SpecialServicesRequested.SignatureOptionDetail = new SignatureOptionDetail
                                                                                           {
                                                                                               OptionType = SignatureOptionType.ADULT
                                                                                           };
            }

            if (WN.ContainsName("Signature Options Direct Signature Required"))
            {
                if (!specialServiceTypes.Contains(PackageSpecialServiceType.SIGNATURE_OPTION))
                    specialServiceTypes.Add(PackageSpecialServiceType.SIGNATURE_OPTION);
                requestedPackageLineItem0.SpecialServicesRequested.SignatureOptionDetail = new SignatureOptionDetail
                                                                                           {
                                                                                               OptionType = SignatureOptionType.DIRECT
                                                                                           };
            }

            if (WN.ContainsName("Signature Options Indirect Signature Required"))
            {
                if (!specialServiceTypes.Contains(PackageSpecialServiceType.SIGNATURE_OPTION))
                    specialServiceTypes.Add(PackageSpecialServiceType.SIGNATURE_OPTION);
                requestedPackageLineItem0.SpecialServicesRequested.SignatureOptionDetail = new SignatureOptionDetail
                                                                                           {
                                                                                               OptionType = SignatureOptionType.INDIRECT
                                                                                           };
            }

            if (WN.ContainsName("Signature Options No Signature Required"))
            {
                if (!specialServiceTypes.Contains(PackageSpecialServiceType.SIGNATURE_OPTION))
                    specialServiceTypes.Add(PackageSpecialServiceType.SIGNATURE_OPTION);
                requestedPackageLineItem0.SpecialServicesRequested.SignatureOptionDetail = new SignatureOptionDetail
                                                                                           {
                                                                                               OptionType = SignatureOptionType.NO_SIGNATURE_REQUIRED
                                                                                           };
            }

            if (WN.ContainsName("Signature Options Service Default"))
            {
                if (!specialServiceTypes.Contains(PackageSpecialServiceType.SIGNATURE_OPTION))
                    specialServiceTypes.Add(PackageSpecialServiceType.SIGNATURE_OPTION);
                requestedPackageLineItem0.SpecialServicesRequested.SignatureOptionDetail = new SignatureOptionDetail
                                                                                           {
                                                                                               OptionType = SignatureOptionType.SERVICE_DEFAULT
                                                                                           };
            }

            // Signature Release runs after all option checks and keeps whatever
            // SignatureOptionDetail they left. Only when none exists does it create one, with no
            // OptionType assigned.
            if (WN.ContainsName("Signature Release"))
            {
                var service = WN.FindByName("Signature Release");
                if (!specialServiceTypes.Contains(PackageSpecialServiceType.SIGNATURE_OPTION))
                    specialServiceTypes.Add(PackageSpecialServiceType.SIGNATURE_OPTION);
                if (requestedPackageLineItem0.SpecialServicesRequested.SignatureOptionDetail == null)
                {
                    requestedPackageLineItem0.SpecialServicesRequested.SignatureOptionDetail = new SignatureOptionDetail();
                }
                // The release number is added to the existing detail, so an OptionType chosen
                // above survives. For example, Adult Signature Required plus a release whose
                // SecondValue is "123" sends ADULT with release number 123, and a null SecondValue
                // is sent as an empty string.
                requestedPackageLineItem0.SpecialServicesRequested.SignatureOptionDetail.SignatureReleaseNumber = service.SecondValue ?? string.Empty;
            }

            if (WN.ContainsName("Dry Ice"))
            {
                var service = WN.FindByName("Dry Ice");

                specialServiceTypes.Add(PackageSpecialServiceType.DRY_ICE);
                // A missing unit defaults to LB. The amount is converted and the unit switched to
                // KG only when aa.ctC is true and the unit reads LB.
                var dryIceUnits = service.OptionValue ?? "LB";
                var dryIceWeight = service.Amount;
                // CurrentCultureIgnoreCase lets "lb", "Lb" and "LB" all trigger the conversion.
                if(aa.ctC && dryIceUnits.Equals("LB", StringComparison.CurrentCultureIgnoreCase))
                {
                    // Example: Amount "10" with unit LB and aa.ctC true becomes "4.5359" with unit
                    // KG; with aa.ctC false it stays "10" in LB.
                    dryIceWeight = ConvertPoundsToKilograms(dryIceWeight);
                    dryIceUnits = "KG";
                }
                // Units compare exactly with "KG", so only that spelling gives WeightUnits.KG and
                // every other string gives LB. The weight string passes through ShipmentHelpers.ft
                // before it is set.
                requestedPackageLineItem0.SpecialServicesRequested.DryIceWeight = new Weight
                {
                    Units = dryIceUnits == "KG" ? WeightUnits.KG : WeightUnits.LB,
                    Value = App.Shipping.Support.ShipmentHelpers.ft(dryIceWeight)
                };
            }

            // Each of the four battery checks sets BatteryDetails to a one-element array, so the
            // last matching check in this order decides the classification. All three Specified
            // flags are set so the optional enum values are serialized.
            if (WN.ContainsName("Section II Lithium Batteries/Cells Ion Packed with Equipment"))
            {
                specialServiceTypes.Add(PackageSpecialServiceType.BATTERY);
                requestedPackageLineItem0.SpecialServicesRequested.BatteryDetails = new[]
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

            // Same classification with CONTAINED_IN_EQUIPMENT packing; if both ion checks match,
            // this array replaces the previous one.
            if (WN.ContainsName("Section II Lithium Batteries/Cells Ion Contained in Equipment"))
            {
                specialServiceTypes.Add(PackageSpecialServiceType.BATTERY);
                requestedPackageLineItem0.SpecialServicesRequested.BatteryDetails = new[]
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

            // The lithium metal variants follow in the same order, packed with equipment and then
            // contained in it.
            if (WN.ContainsName("Section II Lithium Batteries/Cells Metal Packed with Equipment"))
            {
                specialServiceTypes.Add(PackageSpecialServiceType.BATTERY);
                requestedPackageLineItem0.SpecialServicesRequested.BatteryDetails = new[]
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

            if (WN.ContainsName("Section II Lithium Batteries/Cells Metal Contained in Equipment"))
            {
                specialServiceTypes.Add(PackageSpecialServiceType.BATTERY);
                requestedPackageLineItem0.SpecialServicesRequested.BatteryDetails = new[]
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

            if (WN.ContainsName("Priority Alert"))
            {
                var service = WN.FindByName("Priority Alert");
                // PRIORITY_ALERT is listed whenever the alert flag is present. The alert content
                // is a single-element array taken from service.ThirdValue.
                specialServiceTypes.Add(PackageSpecialServiceType.PRIORITY_ALERT);
                // PriorityAlertDetail is created fresh here, so EnhancementTypes is set only by
                // the Plus check below.
                requestedPackageLineItem0.SpecialServicesRequested.PriorityAlertDetail = new PriorityAlertDetail
                                                                                         {
                                                                                             Content = new[]
                                                                                                       {
                                                                                                           service.ThirdValue
                                                                                                       }
                                                                                         };
                // Priority Alert Plus is looked at only when Priority Alert is present. It sets
                // EnhancementTypes to a one-element array whose single entry is the default value
                // of PriorityAlertEnhancementType, since nothing is assigned to it.
                if (WN.ContainsName("Priority Alert Plus"))
                {
                    requestedPackageLineItem0.SpecialServicesRequested.PriorityAlertDetail.EnhancementTypes = new PriorityAlertEnhancementType[1];
                }
            }

            // Collect On Delivery is looked up first, and Electronic Collect On Delivery only when
            // the first is absent. Either one is used only if its Service.SpecialServiceType is
            // COD; otherwise no COD type, detail or freight charge setting is added.
            var codService = WN.FindByName("Collect On Delivery");
            if (codService == null)
            {
                codService = WN.FindByName("Electronic Collect On Delivery");
            }
            if (codService != null && codService.Service.SpecialServiceType == WeltaZo.Integration.DataObjects.Shipping.SpecialServiceType.COD)
            {
                CodCollectionType codCollectionType = CodCollectionType.ANY;
                // C maps to CASH and M to GUARANTEED_FUNDS; N, null or any other code gives ANY.
                switch (codService.OptionValue)
                {
                    case "C":
                        codCollectionType = CodCollectionType.CASH;
                        break;
                    case "M":
                        codCollectionType = CodCollectionType.GUARANTEED_FUNDS;
                        break;
                    case "N":
                        codCollectionType = CodCollectionType.ANY;
                        break;
                }
                decimal collectOnDelivery;
                // The TryParse result is not checked, so a missing or non-numeric Amount leaves
                // the collection amount at 0. The currency comes from cqI applied to the
                // recipient's country code, so Recipient and its Address must be present on the
                // request.
                decimal.TryParse(codService.Amount, out collectOnDelivery);

                specialServiceTypes.Add(PackageSpecialServiceType.COD);

                requestedPackageLineItem0.SpecialServicesRequested.CodDetail = new CodDetail
                                                                               {
                                                                                   CollectionType = codCollectionType,
                                                                                   CodCollectionAmount = new Money()
                                                                                                         {
                                                                                                             Amount = collectOnDelivery,
                                                                                                             Currency = cqI(request.RequestedShipment.Recipient.Address.CountryCode)
                                                                                                         }
                                                                               };
                
                // Only the first reference address of type CollectOnDelivery in rq.ShipmentInfo is
                // used, and without one CodRecipient stays unset. That address gives its country
                // by name, which CountryLookup.ResolveCountry turns into the alpha-2 code the
                // proxy address carries. Street lines go through ciL.
                var codAddressInfo = rq.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x =>
                    x.AddressType == AddressType.CollectOnDelivery);
                if (codAddressInfo != null)
                {
                    // PersonName is built by fk from ContactName and CustomerName; company, phone,
                    // fax and e-mail are copied as they are.
                    requestedPackageLineItem0.SpecialServicesRequested.CodDetail.CodRecipient = new Party
                                                                                                {
                                                                                                    Address = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Address
                                                                                                              {
                                                                                                                  StreetLines = ciL(new[]
                                                                                                                                {
                                                                                                                                    codAddressInfo.AddressLine1,
                                                                                                                                    codAddressInfo.AddressLine2,
                                                                                                                                    codAddressInfo.AddressLine3,
                                                                                                                                }),
                                                                                                                  City = codAddressInfo.City,
                                                                                                                  StateOrProvinceCode = codAddressInfo.State,
                                                                                                                  PostalCode = codAddressInfo.PostalCode,
                                                                                                                  CountryCode = RatingLookups.CountryLookup.ResolveCountry(codAddressInfo.CountryName, CountryIsoType.Name).IsoAlpha2,
                                                                                                              },
                                                                                                    Contact = new WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Contact
                                                                                                              {
                                                                                                                  CompanyName = codAddressInfo.CompanyName,
                                                                                                                  PersonName = fk(new[]
                                                                                                                               {
                                                                                                                                   codAddressInfo.ContactName,
                                                                                                                                   codAddressInfo.CustomerName,
                                                                                                                               }),
                                                                                                                  PhoneNumber = codAddressInfo.PhoneNumber,
                                                                                                                  FaxNumber = codAddressInfo.FaxNumber,
                                                                                                                  EMailAddress = codAddressInfo.EmailAddress,
                                                                                                              }
                                                                                                };
                }
                

                // Freight charges are considered only inside the COD branch. OptionValue picks
                // charge basis and rate basis as pairs: 01 NET_CHARGE/ACCOUNT, 02 NET_CHARGE/LIST,
                // 03 COD_SURCHARGE/ACCOUNT, 04 COD_SURCHARGE/LIST, 05 NET_FREIGHT/ACCOUNT, 06
                // NET_FREIGHT/LIST.
                if (WN.ContainsName("C.O.D. Add Freight Charges"))
                {
                    var codAddFreightService = WN.FindByName("C.O.D. Add Freight Charges");
                    var addTransportationChargesDetail = new CodAddTransportationChargesDetail();

                    // The basis level is CURRENT_PACKAGE for every code, even one that matches
                    // none of the checks below.
                    addTransportationChargesDetail.ChargeBasisLevel = ChargeBasisLevelType.CURRENT_PACKAGE;
                    addTransportationChargesDetail.ChargeBasisLevelSpecified = true;


                    if (codAddFreightService.OptionValue == "01")
                    {
                        addTransportationChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.NET_CHARGE;
                        addTransportationChargesDetail.ChargeBasisSpecified = true;
                        addTransportationChargesDetail.RateTypeBasis = RateTypeBasisType.ACCOUNT;
                        addTransportationChargesDetail.RateTypeBasisSpecified = true;
                    }

                    if (codAddFreightService.OptionValue == "02")
                    {
                        addTransportationChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.NET_CHARGE;
                        addTransportationChargesDetail.ChargeBasisSpecified = true;
                        addTransportationChargesDetail.RateTypeBasis = RateTypeBasisType.LIST;
                        addTransportationChargesDetail.RateTypeBasisSpecified = true;
                    }

                    if (codAddFreightService.OptionValue == "03")
                    {
                        addTransportationChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.COD_SURCHARGE;
                        addTransportationChargesDetail.ChargeBasisSpecified = true;
                        addTransportationChargesDetail.RateTypeBasis = RateTypeBasisType.ACCOUNT;
                        addTransportationChargesDetail.RateTypeBasisSpecified = true;
                    }


                    if (codAddFreightService.OptionValue == "04")
                    {
                        addTransportationChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.COD_SURCHARGE;
                        addTransportationChargesDetail.ChargeBasisSpecified = true;
                        addTransportationChargesDetail.RateTypeBasis = RateTypeBasisType.LIST;
                        addTransportationChargesDetail.RateTypeBasisSpecified = true;
                    }

                    if (codAddFreightService.OptionValue == "05")
                    {
                        addTransportationChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.NET_FREIGHT;
                        addTransportationChargesDetail.ChargeBasisSpecified = true;
                        addTransportationChargesDetail.RateTypeBasis = RateTypeBasisType.ACCOUNT;
                        addTransportationChargesDetail.RateTypeBasisSpecified = true;
                    }

                    if (codAddFreightService.OptionValue == "06")
                    {
                        addTransportationChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.NET_FREIGHT;
                        addTransportationChargesDetail.ChargeBasisSpecified = true;
                        addTransportationChargesDetail.RateTypeBasis = RateTypeBasisType.LIST;
                        addTransportationChargesDetail.RateTypeBasisSpecified = true;
                    }

                    // Any other code, null included, leaves both basis Specified flags false, so
                    // neither basis is sent.
                    requestedPackageLineItem0.SpecialServicesRequested.CodDetail.AddTransportationChargesDetail = addTransportationChargesDetail;
                }
            }

            // Insurance adds no special service type; it only sets item 0's InsuredValue, with
            // currency from cpm(). This happens only when Amount parses as a decimal, so unlike
            // cxC.hp a non-numeric amount sets nothing here.
            if (WN.ContainsName("Insurance"))
            {
                var insurance = WN.FindByName("Insurance");

                decimal insuredValue;
                if (decimal.TryParse(insurance.Amount, out insuredValue))
                {
                    // When parsing fails, InsuredValue keeps whatever the line item already held.
                    requestedPackageLineItem0.InsuredValue = new Money
                                                             {
                                                                 Amount = insuredValue,
                                                                 Currency = cpm()
                                                             };
                }
            }

                // Nonstandard Container only adds its type; there is no detail object for it.
                if (WN.ContainsName("Nonstandard Container"))
                {
                    specialServiceTypes.Add(PackageSpecialServiceType.NON_STANDARD_CONTAINER);
                }

            // The list becomes enum member names; for example, DRY_ICE then COD gives {"DRY_ICE",
            // "COD"}. With no matches the array is empty rather than null.
            requestedPackageLineItem0.SpecialServicesRequested.SpecialServiceTypes = specialServiceTypes
                .Select(x => x.ToString())
                .ToArray();
        }

        /// <summary>
        /// Converts a pound weight string to kilograms at 0.45359237 kg per lb, rounded to 4
        /// decimal places; for example, "1" gives 0.45359237, which rounds to "0.4536". Null or
        /// empty input gives an empty string and non-numeric input gives "0". Parsing and
        /// formatting use the current culture.
        /// </summary>
        private string ConvertPoundsToKilograms(string lbWeight)
        {
            if (string.IsNullOrEmpty(lbWeight))
            {
                return string.Empty;
            }

            decimal weightAsDecimal;
            if (decimal.TryParse(lbWeight, out weightAsDecimal))
            {
                // Math.Round without a mode rounds a value exactly halfway at the fourth decimal
                // to the even digit.
                return Math.Round(weightAsDecimal*0.45359237M, 4).ToString();
            }

            var zero = decimal.Zero;
            return zero.ToString();
        }
    }
}
