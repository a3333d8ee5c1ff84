/*
 * Fills in the dangerous-goods part of a shipment request when hazmat accessorials are present. hp
 * checks accessorial names on rs and rq.ShipmentInfo. It then walks rs.PackageHazmatList, turning
 * each entry into a hazardous commodity content while also setting shared fields on one
 * DangerousGoodsDetail attached to the first package line item. Entries later in the list
 * overwrite several of those shared fields. The private helpers turn free-text hazmat fields
 * (yes/no flags, packing groups, physical forms, radioactivity units, UN numbers, and packaging
 * strings made of a count followed by a type) into the request's enums and strings, while aa.bTA
 * switches the UN number format and whether packing details and a signatory are sent.
 */
using at;
using crw;
using cwp;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using aR = App.Shipping.Support.ShipmentReferenceLookup;
using lu = WeltaZo.Integration.Managers.Site;
using cmx = cwp.FdxCredential;
using Shipment = WeltaZo.Core.Shipment;

namespace cxP
{
    /// <summary>
    /// Adds dangerous-goods handling on top of cqF; the constructor passes every argument to the
    /// base unchanged and keeps no state of its own.
    /// </summary>
    internal class cxE : cqF
    {
        public cxE(lu site, cmx fwsCredentials, FdxAccountProperties accountProperties, cto service, Shipment shipment, Package package, aR accessorials) : base(site, fwsCredentials, accountProperties, service, shipment, package, accessorials)
        {
        }

        /// <summary>
        /// Does nothing unless a hazmat accessorial name is found on rs or on rq.ShipmentInfo. All
        /// dangerous-goods data goes onto the first requested package line item only, so with
        /// several line items the others get none. That item's SpecialServicesRequested and
        /// SpecialServiceTypes are read directly, so they must already exist.
        /// </summary>
        public override void hp(ProcessShipmentRequest request)
        {
            if (HasPackageHazmatAccessorial() || HasShipmentHazmatAccessorial())
            {
                RequestedPackageLineItem requestedPackageLineItem = request.RequestedShipment.RequestedPackageLineItems.FirstOrDefault();
                // A fresh DangerousGoodsDetail replaces any earlier one on each call, so every
                // field below starts unset; the special service type appended at the end is not
                // reset the same way.
                requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail = new DangerousGoodsDetail();
                // Options start as HAZARDOUS_MATERIALS, which later steps may drop or swap for
                // ORM_D.
                List<HazardousCommodityOptionType> options = new List<HazardousCommodityOptionType>();
                options.Add(HazardousCommodityOptionType.HAZARDOUS_MATERIALS);
                List<DangerousGoodsContainer> containers = new List<DangerousGoodsContainer>();
                // When aLi() holds and there are no hazmat entries, the options end up empty
                // unless the ORM-D accessorial check near the end adds ORM_D back.
                if (aLi())
                {
                    if (rs.PackageHazmatList == null || rs.PackageHazmatList.Length == 0)
                    {
                        options.Remove(HazardousCommodityOptionType.HAZARDOUS_MATERIALS);
                    }
                }
                // With a null list, no contents, container or packaging are built and Containers
                // is set to an empty array below.
                if (rs.PackageHazmatList != null)
                {
                    List<HazardousCommodityContent> contents = new List<HazardousCommodityContent>();
                    PackageHazmat[] packageHazmatList = rs.PackageHazmatList;
                    for (int i = 0; i < packageHazmatList.Length; i++)
                    {
                        PackageHazmat packageHazmat = packageHazmatList[i];
                        // Null here means the field was empty, and it leaves
                        // ReportableQuantitySpecified false; "N" or any unrecognised text gives
                        // false with Specified true.
                        bool? reportableQuantity = ParseReportableQuantity(packageHazmat.ReportableQuantity);
                        // Each ...Specified flag mirrors whether the source value was given, so
                        // zero counts as absent: ConcentrationPercent 0 leaves the percentage
                        // unspecified, and Quantity 0 leaves the amount unspecified.
                        // SequenceNumber is the fixed "1" for every entry, and the quantity type
                        // is always NET.
                        HazardousCommodityContent content = new HazardousCommodityContent
                        {
                            Description = new HazardousCommodityDescription
                            {
                                HazardClass = packageHazmat.ClassDivisionNumber,
                                ProperShippingName = packageHazmat.ProperShippingName,
                                TechnicalName = packageHazmat.TechnicalName,
                                SubsidiaryClasses = new string[1] { packageHazmat.SubriskClass },
                                Id = FormatUnId(packageHazmat.UNIDNumber),
                                Authorization = packageHazmat.DGAuthorization,
                                PackingGroup = GetPackingGroup(packageHazmat.PackingGroup),
                                PackingGroupSpecified = !string.IsNullOrEmpty(packageHazmat.PackingGroup),
                                SequenceNumber = "1",
                                LabelText = packageHazmat.LabelsRequired,
                                Percentage = (decimal)packageHazmat.ConcentrationPercent,
                                PercentageSpecified = packageHazmat.ConcentrationPercent != 0,
                                ReportableQuantity = reportableQuantity.GetValueOrDefault(),
                                ReportableQuantitySpecified = reportableQuantity.HasValue
                            },
                            Quantity = new HazardousCommodityQuantityDetail
                            {
                                Amount = packageHazmat.Quantity,
                                AmountSpecified = packageHazmat.Quantity > 0m,
                                Units = packageHazmat.UnitOfMeasure,
                                QuantityType = HazardousCommodityQuantityType.NET,
                                QuantityTypeSpecified = true
                            }
                        };
                        // Packing instructions and the per-commodity cargo-aircraft flag are sent
                        // only when aa.bTA is false. Because CargoAircraftOnlySpecified copies the
                        // flag, a false flag is left unspecified rather than sent as false.
                        if (!aa.bTA)
                        {
                            content.Description.PackingDetails = new HazardousCommodityPackingDetail
                            {
                                PackingInstructions = packageHazmat.PackingInstructions,
                                CargoAircraftOnly = packageHazmat.CargoAircraftOnlyFlag,
                                CargoAircraftOnlySpecified = packageHazmat.CargoAircraftOnlyFlag
                            };
                        }
                        // The first DOT_ORMD entry swaps HAZARDOUS_MATERIALS for ORM_D, turning
                        // [HAZARDOUS_MATERIALS] into [ORM_D]. The Contains check stops later ORM-D
                        // entries from adding it again.
                        if (packageHazmat.RegulationIndicator.HasValue && packageHazmat.RegulationIndicator.Value == RegulationIndicator.DOT_ORMD && !options.Contains(HazardousCommodityOptionType.ORM_D))
                        {
                            options.Remove(HazardousCommodityOptionType.HAZARDOUS_MATERIALS);
                            options.Add(HazardousCommodityOptionType.ORM_D);
                        }
                        // One reportable entry is enough to add REPORTABLE_QUANTITIES, and it is
                        // added once however many entries qualify.
                        if (reportableQuantity.HasValue && reportableQuantity.Value && !options.Contains(HazardousCommodityOptionType.REPORTABLE_QUANTITIES))
                        {
                            options.Add(HazardousCommodityOptionType.REPORTABLE_QUANTITIES);
                        }
                        if (packageHazmat.A81Flag)
                        {
                            // The array holds one element with the enum's zero value, since
                            // nothing is assigned into it.
                            content.Description.ProcessingOptions = new HazardousCommodityDescriptionProcessingOptionType[1];
                        }
                        PhysicalFormType? physicalFormType = GetPhysicalForm(packageHazmat.PhysicalForm);
                        // This reads the same ReportableQuantity text as above with a wider
                        // vocabulary. "" gives null above but false here, and "TRUE" gives false
                        // above but true here.
                        bool? exceptedReportableQuantity = ParseExceptedReportableQuantity(packageHazmat.ReportableQuantity);
                        // Radionuclide detail is built only when a radionuclide name is given; an
                        // activity string alone does not create it, though it does trigger the
                        // package-level radioactivity detail further down.
                        if (!string.IsNullOrEmpty(packageHazmat.RARadionuclideName))
                        {
                            content.RadionuclideDetail = new RadionuclideDetail
                            {
                                Radionuclide = packageHazmat.RARadionuclideName,
                                ChemicalForm = packageHazmat.ChemicalFormFormula,
                                PhysicalForm = physicalFormType.GetValueOrDefault(),
                                PhysicalFormSpecified = physicalFormType.HasValue,
                                ExceptedPackagingIsReportableQuantity = exceptedReportableQuantity.GetValueOrDefault(),
                                ExceptedPackagingIsReportableQuantitySpecified = exceptedReportableQuantity.HasValue,
                                Activity = new RadionuclideActivity
                                {
                                    Value = cqG(packageHazmat.RAActivity),
                                    ValueSpecified = !string.IsNullOrEmpty(packageHazmat.RAActivity),
                                    UnitOfMeasure = GetRadioactivityUnit(packageHazmat.RAActivityMeasurement),
                                    UnitOfMeasureSpecified = true
                                }
                            };
                        }
                        // The content is collected before the shared-detail updates below, which
                        // do not alter it.
                        contents.Add(content);
                        // The first entry whose indicator maps to a regulation sets it. An entry
                        // with no indicator, or an unmapped one, leaves the regulation open for
                        // the next entry.
                        if (!requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.RegulationSpecified)
                        {
                            HazardousCommodityRegulationType? regulation = GetRegulationType(packageHazmat.RegulationIndicator);
                            if (regulation.HasValue)
                            {
                                requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.Regulation = regulation.Value;
                                requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.RegulationSpecified = true;
                            }
                        }
                        // Emergency phone, offeror, infectious contact, radioactivity detail and
                        // signatory sit on the one shared detail, so the last entry that sets each
                        // one wins. Offeror is assigned for every entry, even when the value is
                        // null.
                        if (!string.IsNullOrEmpty(packageHazmat.EmergencyPhone))
                        {
                            requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.EmergencyContactNumber = packageHazmat.EmergencyPhone;
                        }
                        requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.Offeror = packageHazmat.EmergencyPhoneContact;
                        if (!string.IsNullOrEmpty(packageHazmat.InfectiousPhone))
                        {
                            requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.InfectiousSubstanceResponsibleContact = new Contact
                            {
                                PersonName = packageHazmat.ResponsibleParty,
                                PhoneNumber = packageHazmat.InfectiousPhone
                            };
                        }
                        // Overpack is set by any entry flagged true and never cleared by a later
                        // entry flagged false or null.
                        if (packageHazmat.OverpackFlag.HasValue && packageHazmat.OverpackFlag.Value)
                        {
                            requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.PackingOption = DangerousGoodsPackingOptionType.OVERPACK;
                        }
                        if (!string.IsNullOrEmpty(packageHazmat.RAActivity) || !string.IsNullOrEmpty(packageHazmat.RARadionuclideName))
                        {
                            // The package dimensions are sent as the ToString text of the entry's
                            // numbers, and cqG converts the transport index and surface reading,
                            // each marked specified only when its text is non-empty.
                            requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.RadioactivityDetail = new RadioactivityDetail
                            {
                                Dimensions = new Dimensions
                                {
                                    Length = packageHazmat.DGPackageLength.ToString(),
                                    Width = packageHazmat.DGPackageWidth.ToString(),
                                    Height = packageHazmat.DGPackageHeight.ToString(),
                                    Units = cpo(packageHazmat.DimUnits)
                                },
                                TransportIndex = cqG(packageHazmat.TransportIndex),
                                TransportIndexSpecified = !string.IsNullOrEmpty(packageHazmat.TransportIndex),
                                SurfaceReading = cqG(packageHazmat.SurfaceReading),
                                SurfaceReadingSpecified = !string.IsNullOrEmpty(packageHazmat.SurfaceReading)
                            };
                        }
                        // The signatory is added only when aa.bTA is false, matching the
                        // packing-details switch inside the loop.
                        if (!aa.bTA)
                        {
                            requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.Signatory = new DangerousGoodsSignatory
                            {
                                ContactName = packageHazmat.AuthorizedContactName,
                                Place = packageHazmat.PlaceOfSignature,
                                Title = packageHazmat.AuthorizedContactTitle
                            };
                        }
                    }
                    // The single container and the packaging detail come from the first entry
                    // only, while its commodities are all the contents built above. For
                    // PackagingType "4 Fiberboard Box", the count is "4" and the type is
                    // "Fiberboard Box".
                    PackageHazmat firstHazmat = rs.PackageHazmatList.First();
                    string containerType = GetContainerType(firstHazmat.PackagingType);
                    string containerCount = GetContainerCount(firstHazmat.PackagingType);
                    // PackingType is always ALL_PACKED_IN_ONE but counts as specified only when
                    // the first entry's flag is set. NumberOfContainers is floored at one:
                    // DGPackagesInShipment 0 gives "1", and 3 gives "3".
                    DangerousGoodsContainer container = new DangerousGoodsContainer
                    {
                        ContainerType = containerType,
                        PackingType = HazardousContainerPackingType.ALL_PACKED_IN_ONE,
                        PackingTypeSpecified = firstHazmat.AllPackedInOneFlag,
                        HazardousCommodities = contents.ToArray(),
                        NumberOfContainers = ((firstHazmat.DGPackagesInShipment >= 1) ? firstHazmat.DGPackagesInShipment.ToString() : "1")
                    };
                    containers.Add(container);
                    requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.Packaging = new HazardousCommodityPackagingDetail
                    {
                        Count = containerCount,
                        Units = containerType
                    };
                }
                // Containers is assigned outside the null check so it is an empty array rather
                // than null when there are no hazmat entries.
                requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.Containers = containers.ToArray();
                // The detail-level cargo-aircraft flag is set if any entry is flagged, regardless
                // of aa.bTA, and is left unspecified otherwise.
                if (rs.PackageHazmatList != null && rs.PackageHazmatList.Any((PackageHazmat x) => x.CargoAircraftOnlyFlag))
                {
                    requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.CargoAircraftOnly = true;
                    requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.CargoAircraftOnlySpecified = true;
                }
                // If both accessibility accessorials are present, INACCESSIBLE wins because it is
                // checked second and overwrites the value.
                if (WN.ContainsName("Accessible Dangerous Goods"))
                {
                    requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.Accessibility = DangerousGoodsAccessibilityType.ACCESSIBLE;
                    requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.AccessibilitySpecified = true;
                }
                if (WN.ContainsName("Inaccessible Dangerous Goods"))
                {
                    requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.Accessibility = DangerousGoodsAccessibilityType.INACCESSIBLE;
                    requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.AccessibilitySpecified = true;
                }
                // The ORM-D accessorial forces ORM_D in place of HAZARDOUS_MATERIALS; Remove does
                // nothing when HAZARDOUS_MATERIALS was already taken out.
                if (WN.ContainsName("ORM-D Indicator"))
                {
                    options.Remove(HazardousCommodityOptionType.HAZARDOUS_MATERIALS);
                    options.Add(HazardousCommodityOptionType.ORM_D);
                }
                // Options are written only after every rule above has had its say, so their order
                // of checks decides the final set.
                requestedPackageLineItem.SpecialServicesRequested.DangerousGoodsDetail.Options = options.ToArray();
                // The existing service type names are copied, and the enum's name text for
                // DANGEROUS_GOODS is appended.
                List<string> specialServiceTypes = new List<string>(requestedPackageLineItem.SpecialServicesRequested.SpecialServiceTypes);
                specialServiceTypes.Add(PackageSpecialServiceType.DANGEROUS_GOODS.ToString());
                requestedPackageLineItem.SpecialServicesRequested.SpecialServiceTypes = specialServiceTypes.ToArray();
            }
        }

        /// <summary>
        /// Returns the leading digits of the packaging text, or "1" when there are none. "12 Drums"
        /// gives "12", while "Drums 12" and null both give "1". The unanchored Match finds the same
        /// digits, because the anchored check has already shown they start the string.
        /// </summary>
        private string GetContainerCount(string packagingType)
        {
            if (!string.IsNullOrEmpty(packagingType))
            {
                string pattern = "^\\d+";
                if (Regex.IsMatch(packagingType, pattern))
                {
                    return Regex.Match(packagingType, "\\d+").Value;
                }
            }
            return "1";
        }

        /// <summary>
        /// Strips the leading count and surrounding spaces: "12 Drums" gives "Drums", "Drums" is
        /// returned unchanged, "12" gives an empty string, and null or empty gives an empty string.
        /// </summary>
        private string GetContainerType(string packagingType)
        {
            string pattern = "^\\d+";
            if (string.IsNullOrEmpty(packagingType))
            {
                return string.Empty;
            }
            if (Regex.IsMatch(packagingType, pattern))
            {
                return Regex.Replace(packagingType, pattern, string.Empty).Trim();
            }
            return packagingType;
        }

        /// <summary>
        /// Spaces are removed first, so "UN 1203" becomes "UN1203". With aa.bTA set, a value
        /// already starting with UN or NA in any case is kept as it stands ("na1993" stays
        /// "na1993"), and anything else becomes "UN" plus its digits ("1203" gives "UN1203").
        /// Without aa.bTA only the digits are kept, so "UN 1203" gives "1203". Blank input gives an
        /// empty string.
        /// </summary>
        private string FormatUnId(string unid)
        {
            if (string.IsNullOrWhiteSpace(unid))
            {
                return string.Empty;
            }
            string compact = unid.Replace(" ", string.Empty);
            if (aa.bTA)
            {
                if (compact.StartsWith("UN", StringComparison.InvariantCultureIgnoreCase) || compact.StartsWith("NA", StringComparison.InvariantCultureIgnoreCase))
                {
                    return compact;
                }
                return string.Format("UN{0}", new string(compact.Where((char x) => char.IsDigit(x)).ToArray()));
            }
            return new string(compact.Where((char x) => char.IsDigit(x)).ToArray());
        }

        /// <summary>
        /// Checks rs for any of four accessorial names, including the ORM-D indicator.
        /// </summary>
        private bool HasPackageHazmatAccessorial()
        {
            aR packageAccessorials = new aR(rs);
            if (packageAccessorials.ContainsName("Hazardous Materials") || packageAccessorials.ContainsName("Inaccessible Dangerous Goods") || packageAccessorials.ContainsName("Accessible Dangerous Goods") || packageAccessorials.ContainsName("ORM-D Indicator"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The shipment-level check leaves out the ORM-D indicator, so ORM-D set only on
        /// rq.ShipmentInfo does not by itself trigger hp.
        /// </summary>
        private bool HasShipmentHazmatAccessorial()
        {
            aR shipmentAccessorials = new aR(rq.ShipmentInfo);
            if (shipmentAccessorials.ContainsName("Hazardous Materials") || shipmentAccessorials.ContainsName("Inaccessible Dangerous Goods") || shipmentAccessorials.ContainsName("Accessible Dangerous Goods"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Null or empty gives null; Y, YES or 1 in any case gives true; anything else gives false,
        /// including "TRUE" and "T".
        /// </summary>
        private bool? ParseReportableQuantity(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                if (new string[3] { "Y", "YES", "1" }.Contains(value, StringComparer.InvariantCultureIgnoreCase))
                {
                    return true;
                }
                return false;
            }
            return null;
        }

        /// <summary>
        /// Only three indicators map to a regulation, with DOT_E7052 sent as IATA; any other value,
        /// or none, returns null so the caller leaves the regulation unset.
        /// </summary>
        private HazardousCommodityRegulationType? GetRegulationType(RegulationIndicator? indicator)
        {
            if (indicator.HasValue)
            {
                if (indicator.Value == RegulationIndicator.ADR)
                {
                    return HazardousCommodityRegulationType.ADR;
                }
                if (indicator.Value == RegulationIndicator.DOT_E7052)
                {
                    return HazardousCommodityRegulationType.IATA;
                }
                if (indicator.Value == RegulationIndicator.DOT_ORMD)
                {
                    return HazardousCommodityRegulationType.ORMD;
                }
            }
            return null;
        }

        /// <summary>
        /// Only null gives null, so an empty string gives false; accepted true values are 1, Y,
        /// YES, T and TRUE in any case.
        /// </summary>
        private bool? ParseExceptedReportableQuantity(string value)
        {
            if (value != null)
            {
                if (new string[5] { "1", "Y", "YES", "T", "TRUE" }.Contains(value, StringComparer.InvariantCultureIgnoreCase))
                {
                    return true;
                }
                return false;
            }
            return null;
        }

        /// <summary>
        /// Matches whole words case-insensitively, so "gas" maps to GAS but "Gaseous" returns null,
        /// which leaves PhysicalFormSpecified false at the caller.
        /// </summary>
        private PhysicalFormType? GetPhysicalForm(string formType)
        {
            if (formType != null)
            {
                if (formType.Equals("Gas", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalFormType.GAS;
                }
                if (formType.Equals("Liquid", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalFormType.LIQUID;
                }
                if (formType.Equals("Solid", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalFormType.SOLID;
                }
                if (formType.Equals("Special", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalFormType.SPECIAL;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches the unit names case-insensitively, and any unrecognised unit falls back to MBQ.
        /// Since the caller always marks the unit as specified, some unit is sent whenever
        /// radionuclide detail is built.
        /// </summary>
        private RadioactivityUnitOfMeasure GetRadioactivityUnit(string unitOfMeasure)
        {
            if (unitOfMeasure.Equals("BQ", StringComparison.InvariantCultureIgnoreCase))
            {
                return RadioactivityUnitOfMeasure.BQ;
            }
            if (unitOfMeasure.Equals("KBQ", StringComparison.InvariantCultureIgnoreCase))
            {
                return RadioactivityUnitOfMeasure.KBQ;
            }
            if (unitOfMeasure.Equals("MBQ", StringComparison.InvariantCultureIgnoreCase))
            {
                return RadioactivityUnitOfMeasure.MBQ;
            }
            if (unitOfMeasure.Equals("GBQ", StringComparison.InvariantCultureIgnoreCase))
            {
                return RadioactivityUnitOfMeasure.GBQ;
            }
            if (unitOfMeasure.Equals("TBQ", StringComparison.InvariantCultureIgnoreCase))
            {
                return RadioactivityUnitOfMeasure.TBQ;
            }
            if (unitOfMeasure.Equals("PBQ", StringComparison.InvariantCultureIgnoreCase))
            {
                return RadioactivityUnitOfMeasure.PBQ;
            }
            return RadioactivityUnitOfMeasure.MBQ;
        }

        /// <summary>
        /// Accepts either Roman or Arabic numerals, so "ii" and "2" both give II. Empty input gives
        /// DEFAULT with PackingGroupSpecified false at the caller, while unrecognised text such as
        /// "IV" also gives DEFAULT but is still marked specified.
        /// </summary>
        private HazardousCommodityPackingGroupType GetPackingGroup(string packingGroup)
        {
            if (string.IsNullOrEmpty(packingGroup))
            {
                return HazardousCommodityPackingGroupType.DEFAULT;
            }
            if (packingGroup.Equals("I", StringComparison.InvariantCultureIgnoreCase) || packingGroup == "1")
            {
                return HazardousCommodityPackingGroupType.I;
            }
            if (packingGroup.Equals("II", StringComparison.InvariantCultureIgnoreCase) || packingGroup == "2")
            {
                return HazardousCommodityPackingGroupType.II;
            }
            if (packingGroup.Equals("III", StringComparison.InvariantCultureIgnoreCase) || packingGroup == "3")
            {
                return HazardousCommodityPackingGroupType.III;
            }
            return HazardousCommodityPackingGroupType.DEFAULT;
        }
    }
}
