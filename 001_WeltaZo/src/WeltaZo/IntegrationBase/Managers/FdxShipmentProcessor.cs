/*
 * Builds the dangerous-goods section of a package line item for a carrier shipping request, and
 * supplies the helpers this request builder uses to turn shipment data into request values.
 * ApplyDangerousGoodsInfo turns each hazmat entry of the current package into a commodity entry.
 * It then takes package-level values such as packaging, regulation, contacts and signatory from
 * the first entry. Several helpers choose units and currency from the site address country, giving
 * KG, CM and CAD for Canada and LB, IN and USD otherwise. The builder members read here (shipment,
 * package, shipmentOptions, siteService, siteInfo) are dereferenced without null checks.
 */
using WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip;
using WeltaZo.Integration.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using CountryIsoType = WeltaZo.Integration.DataObjects.Rating.CountryIsoType;
using PackageStatus = WeltaZo.Integration.DataObjects.Shipping.PackageStatus;
using RegulationIndicator = WeltaZo.Integration.DataObjects.Shipping.RegulationIndicator;

namespace cxP
{
    internal partial class OpenShipmentRequestBuilder
    {
        /// <summary>
        /// Gathers the commodities of the packages still to be shipped into one flat list. The list
        /// is empty, never null, when no package qualifies or none has commodities.
        /// </summary>
        private IEnumerable<WeltaZo.Integration.DataObjects.Shipping.PackageCommodity> GetPackageCommodities()
        {
            var packageCommodities = new List<WeltaZo.Integration.DataObjects.Shipping.PackageCommodity>();
            // A package qualifies only when its status is Normal or Commit and it has no ship
            // result or no tracking number yet, so packages that were already shipped are skipped.
            foreach (var package in shipment.ShipmentInfo.Packages
                                             .Where(x => (x.Status == PackageStatus.Normal || x.Status == PackageStatus.Commit)
                                                      &&  (x.ShipResult == null || string.IsNullOrEmpty(x.ShipResult.TrackingNumber))))
            {
                if (package.PackageCommodityList != null
                 && package.PackageCommodityList.Length > 0)
                {
                    packageCommodities.AddRange(package.PackageCommodityList);
                }
            }

            return packageCommodities;
        }

        /// <summary>
        /// Fills fwsPackage.SpecialServicesRequested.DangerousGoodsDetail from the builder's
        /// current package and appends DANGEROUS_GOODS to its special service types. Per-item data
        /// goes into commodity entries; package-wide values come from the first hazmat entry or
        /// from any-item checks.
        /// </summary>
        private void ApplyDangerousGoodsInfo(RequestedPackageLineItem fwsPackage)
        {
            // Leaves the package untouched unless cxG() or cxH() returns true.
            if (!cxG()
                && !cxH())
            {
                return;
            }

            if (package.PackageHazmatList == null)
            {
                return;
            }

            // Any dangerous-goods detail already on the package is replaced, so everything below
            // starts from an empty detail.
            fwsPackage.SpecialServicesRequested.DangerousGoodsDetail = new DangerousGoodsDetail();

            // Options start as HAZARDOUS_MATERIALS; later steps may swap this for ORM_D or add
            // REPORTABLE_QUANTITIES before the list is written at the end.
            var dangerousGoodsOptions = new List<HazardousCommodityOptionType>();
            dangerousGoodsOptions.Add(HazardousCommodityOptionType.HAZARDOUS_MATERIALS);

            var dangerousGoodsContainers = new List<DangerousGoodsContainer>();

            if (IsFedexInternational())
            {
                if (package.PackageHazmatList == null ||
                    package.PackageHazmatList.Length == 0)
                {
                    dangerousGoodsOptions.Remove(HazardousCommodityOptionType.HAZARDOUS_MATERIALS);
                }
            }

            var hazardousCommodities = new List<HazardousCommodityContent>();
            foreach (var goods in package.PackageHazmatList)
            {
                // Nullable result: null means no reportable quantity value is sent, because
                // ReportableQuantitySpecified below is false and the value falls back to false.
                var reportableQuantity = cxJ(goods.ReportableQuantity);

                // Each Specified flag tells the XML serializer whether to emit its value. A zero
                // concentration or a quantity of zero or less is therefore treated as absent.
                // SubsidiaryClasses always holds exactly one element, and QuantityType is always
                // NET.
                var hazardousCommodity = new HazardousCommodityContent
                {
                    Description = new HazardousCommodityDescription
                    {
                        HazardClass = goods.ClassDivisionNumber,
                        ProperShippingName = goods.ProperShippingName,
                        TechnicalName = goods.TechnicalName,
                        SubsidiaryClasses = new[]
                        {
                            goods.SubriskClass
                        },
                        Id = cxF(goods.UNIDNumber),
                        Authorization = goods.DGAuthorization,
                        PackingGroup = ELD_GetHazardousCommodityPackingGroupTypeFromSingleItem(goods.PackingGroup),
                        PackingGroupSpecified = !string.IsNullOrEmpty(goods.PackingGroup),
                        SequenceNumber = GetSequenceNumber(goods.DGAuthorization),
                        LabelText = goods.LabelsRequired,
                        Percentage = (decimal)goods.ConcentrationPercent,
                        PercentageSpecified = goods.ConcentrationPercent != 0,
                        ReportableQuantity = reportableQuantity ?? default(bool),
                        ReportableQuantitySpecified = reportableQuantity != null
                    },
                    Quantity = new HazardousCommodityQuantityDetail
                    {
                        Amount = goods.Quantity,
                        AmountSpecified = goods.Quantity > decimal.Zero,
                        Units = goods.UnitOfMeasure,
                        QuantityType = HazardousCommodityQuantityType.NET,
                        QuantityTypeSpecified = true
                    }
                };
                // Per-commodity packing details are added only when siteService.bTA is false. The signatory
                // below follows the same rule.
                if (!siteService.bTA)
                {
                    hazardousCommodity.Description.PackingDetails = new HazardousCommodityPackingDetail()
                    {
                        PackingInstructions = goods.PackingInstructions,
                        CargoAircraftOnly = goods.CargoAircraftOnlyFlag,
                        CargoAircraftOnlySpecified = goods.CargoAircraftOnlyFlag
                    };
                }

                if (goods.RegulationIndicator.HasValue)
                {
                    // The Contains check makes the swap happen once. The first item with an
                    // IATAACertificate regulation replaces HAZARDOUS_MATERIALS with ORM_D, and
                    // later items find ORM_D already present.
                    if (goods.RegulationIndicator.Value == RegulationIndicator.IATAACertificate && !dangerousGoodsOptions.Contains(HazardousCommodityOptionType.ORM_D))
                    {
                        dangerousGoodsOptions.Remove(HazardousCommodityOptionType.HAZARDOUS_MATERIALS);
                        dangerousGoodsOptions.Add(HazardousCommodityOptionType.ORM_D);
                    }
                }

                // REPORTABLE_QUANTITIES is added once for the whole package, as soon as any item
                // reports true.
                if (reportableQuantity.HasValue && reportableQuantity.Value
                    && !dangerousGoodsOptions.Contains(HazardousCommodityOptionType.REPORTABLE_QUANTITIES))
                {
                    dangerousGoodsOptions.Add(HazardousCommodityOptionType.REPORTABLE_QUANTITIES);
                }

                if (goods.A81Flag)
                {
                    hazardousCommodity.Description.ProcessingOptions =
                        new HazardousCommodityDescriptionProcessingOptionType[1];
                }

                var physicalForm = cxM(goods.PhysicalForm);
                var exceptedPackagingIsReportableQuantity =
                    cxL(goods.ReportableQuantity);

                if (!string.IsNullOrEmpty(goods.RARadionuclideName))
                {
                    // Radionuclide detail is attached only to items that name a radionuclide; the
                    // activity value parses RAActivity through GetDecimal, so an unparseable value
                    // is sent as 0.
                    hazardousCommodity.RadionuclideDetail = new RadionuclideDetail()
                    {
                        Radionuclide = goods.RARadionuclideName,
                        ChemicalForm = goods.ChemicalFormFormula,
                        PhysicalForm = physicalForm ?? default(PhysicalFormType),
                        PhysicalFormSpecified = physicalForm != null,
                        ExceptedPackagingIsReportableQuantity = exceptedPackagingIsReportableQuantity.GetValueOrDefault(),
                        ExceptedPackagingIsReportableQuantitySpecified = exceptedPackagingIsReportableQuantity != null,
                        Activity = new RadionuclideActivity()
                        {
                            Value = GetDecimal(goods.RAActivity),
                            ValueSpecified = !string.IsNullOrEmpty(goods.RAActivity),
                            UnitOfMeasure = cxN(goods.RAActivityMeasurement),
                            UnitOfMeasureSpecified = true
                        }
                    };
                }

                hazardousCommodities.Add(hazardousCommodity);
            }

            //All the HazmatPackage have the same Packaging Type.
            var firstHazmatItem = package.PackageHazmatList.ElementAt(0);
            // One container holds every commodity. Its packing type is marked as sent only with
            // several items or an AllPackedInOneFlag. For example, a single item without the flag
            // sends no packing type, while two items send ALL_PACKED_IN_ONE.
            var container = new DangerousGoodsContainer
            {
                ContainerType = GetPackagingUnit(firstHazmatItem.PackagingType),
                PackingType = HazardousContainerPackingType.ALL_PACKED_IN_ONE,
                PackingTypeSpecified = package.PackageHazmatList.Count() > 1 || package.PackageHazmatList.Any(x => x.AllPackedInOneFlag),
                HazardousCommodities = hazardousCommodities.ToArray(),
                NumberOfContainers = "1"
            };

            dangerousGoodsContainers.Add(container);

            if (fwsPackage.SpecialServicesRequested.DangerousGoodsDetail.Packaging == null)
            {
                // Count and unit both come from the first item's packaging type, so "10 Drums"
                // gives Count "10" and Units "Drums".
                fwsPackage.SpecialServicesRequested.DangerousGoodsDetail.Packaging =
                    new HazardousCommodityPackagingDetail
                    {
                        Count = GetPackagingCount(firstHazmatItem.PackagingType),
                        Units = GetPackagingUnit(firstHazmatItem.PackagingType)
                    };
            }

            if (!fwsPackage.SpecialServicesRequested.DangerousGoodsDetail.RegulationSpecified)
            {
                var hazardousCommodityRegulationType =
                    cxK(firstHazmatItem.RegulationIndicator);
                if (hazardousCommodityRegulationType != null)
                {
                    fwsPackage.SpecialServicesRequested.DangerousGoodsDetail.Regulation =
                        hazardousCommodityRegulationType.Value;
                    fwsPackage.SpecialServicesRequested.DangerousGoodsDetail.RegulationSpecified = true;
                }
            }

            // An empty emergency phone is not sent, but Offeror below is assigned from
            // EmergencyPhoneContact even when that value is null.
            if (!string.IsNullOrEmpty(firstHazmatItem.EmergencyPhone))
            {
                fwsPackage.SpecialServicesRequested.DangerousGoodsDetail.EmergencyContactNumber =
                    firstHazmatItem.EmergencyPhone;
            }

            fwsPackage.SpecialServicesRequested.DangerousGoodsDetail.Offeror =
                firstHazmatItem.EmergencyPhoneContact;

            if (!string.IsNullOrEmpty(firstHazmatItem.InfectiousPhone))
            {
                fwsPackage.SpecialServicesRequested.DangerousGoodsDetail.InfectiousSubstanceResponsibleContact =
                    new Contact
                    {
                        PersonName = firstHazmatItem.ResponsibleParty,
                        PhoneNumber = firstHazmatItem.InfectiousPhone
                    };
            }

            // A single item flagged as overpack marks the whole package as OVERPACK.
            if (package.PackageHazmatList.Any(x => (x.OverpackFlag.GetValueOrDefault())))
            {
                fwsPackage.SpecialServicesRequested.DangerousGoodsDetail.PackingOption =
                    DangerousGoodsPackingOptionType.OVERPACK;
            }

            // Radioactivity dimensions and readings come from the first item with either an
            // activity or a radionuclide name, not from the first item overall. Empty transport
            // index or surface reading strings are not sent.
            var radioActiveFields =
                package.PackageHazmatList.FirstOrDefault(x => !string.IsNullOrEmpty(x.RAActivity)
                                                               || !string.IsNullOrEmpty(x.RARadionuclideName));
            if (radioActiveFields != null)
            {
                fwsPackage.SpecialServicesRequested.DangerousGoodsDetail.RadioactivityDetail =
                    new RadioactivityDetail
                    {
                        Dimensions = new Dimensions
                        {
                            Length = radioActiveFields.DGPackageLength.ToString(),
                            Width = radioActiveFields.DGPackageWidth.ToString(),
                            Height = radioActiveFields.DGPackageHeight.ToString(),
                            Units = GetDimensionUnit(radioActiveFields.DimUnits)
                        },
                        TransportIndex = GetDecimal(radioActiveFields.TransportIndex),
                        TransportIndexSpecified = !string.IsNullOrEmpty(radioActiveFields.TransportIndex),
                        SurfaceReading = GetDecimal(radioActiveFields.SurfaceReading),
                        SurfaceReadingSpecified = !string.IsNullOrEmpty(radioActiveFields.SurfaceReading)
                    };
            }

            if (!siteService.bTA)
            {
                fwsPackage.SpecialServicesRequested.DangerousGoodsDetail.Signatory =
                    new DangerousGoodsSignatory
                    {
                        ContactName = firstHazmatItem.AuthorizedContactName,
                        Place = firstHazmatItem.PlaceOfSignature,
                        Title = firstHazmatItem.AuthorizedContactTitle
                    };
            }

            fwsPackage.SpecialServicesRequested.DangerousGoodsDetail.Containers = dangerousGoodsContainers.ToArray();

            // Any one cargoaircraft-only item sets the flag for the whole package.
            if (package.PackageHazmatList.Any(x => x.CargoAircraftOnlyFlag))
            {
                fwsPackage.SpecialServicesRequested.DangerousGoodsDetail.CargoAircraftOnly = true;
                fwsPackage.SpecialServicesRequested.DangerousGoodsDetail.CargoAircraftOnlySpecified = true;
            }

            if (shipmentOptions.ContainsName("Accessible Dangerous Goods"))
            {
                fwsPackage.SpecialServicesRequested.DangerousGoodsDetail.Accessibility = DangerousGoodsAccessibilityType.ACCESSIBLE;
                fwsPackage.SpecialServicesRequested.DangerousGoodsDetail.AccessibilitySpecified = true;
            }

            // This check runs after the accessible one, so when both options are present the
            // package ends up INACCESSIBLE.
            if (shipmentOptions.ContainsName("Inaccessible Dangerous Goods"))
            {
                fwsPackage.SpecialServicesRequested.DangerousGoodsDetail.Accessibility = DangerousGoodsAccessibilityType.INACCESSIBLE;
                fwsPackage.SpecialServicesRequested.DangerousGoodsDetail.AccessibilitySpecified = true;
            }

            // The ORM-D shipment option forces ORM_D regardless of the items. It must run before
            // Options is assigned on the next statement.
            if (shipmentOptions.ContainsName("ORM-D Indicator"))
            {
                dangerousGoodsOptions.Remove(HazardousCommodityOptionType.HAZARDOUS_MATERIALS);
                dangerousGoodsOptions.Add(HazardousCommodityOptionType.ORM_D);
            }

            fwsPackage.SpecialServicesRequested.DangerousGoodsDetail.Options = dangerousGoodsOptions.ToArray();

            // Copies the existing special service types and appends DANGEROUS_GOODS, keeping
            // services set earlier.
            var specialServiceTypes = new List<string>(fwsPackage.SpecialServicesRequested.SpecialServiceTypes)
            {
                PackageSpecialServiceType.DANGEROUS_GOODS.ToString()
            };
            fwsPackage.SpecialServicesRequested.SpecialServiceTypes = specialServiceTypes.ToArray();
        }

        /// <summary>
        /// Returns the third value of the Email Return Label option, or an empty string when the
        /// option is missing or that value is null.
        /// </summary>
        private string GetReturnEmailAddress()
        {
            if (shipmentOptions.ContainsName("Email Return Label"))
            {
                return shipmentOptions.FindByName("Email Return Label").ThirdValue ?? string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// Only the exact, case-sensitive authorization "A88" yields "4"; every other value,
        /// including null, yields "1".
        /// </summary>
        protected virtual string GetSequenceNumber(string sectionIA)
        {
            string section = "1";
            if (!string.IsNullOrWhiteSpace(sectionIA) && sectionIA == "A88")
            {
                section = "4";
            }
            return section;
        }

        /// <summary>
        /// Use up to 3 address lines (the first 3 nonempty address lines) from a passed-in array
        /// </summary>
        protected virtual string[] GetAddressLines(params string[] addressLines)
        {
            // Null and empty entries are dropped before taking three, so ("a", "", null, "b", "c",
            // "d") gives ["a", "b", "c"]. Whitespace-only lines are kept.
            var sAddressLines = new List<string>();
            if (addressLines != null)
            {
                foreach (var addressLine in addressLines)
                {
                    if (!string.IsNullOrEmpty(addressLine))
                    {
                        sAddressLines.Add(addressLine);
                    }
                }
            }

            return sAddressLines.Take(3).ToArray();
        }

        /// <summary>
        /// True only when the first certification entry whose abbreviation equals "FDX" (ignoring
        /// case) is enabled. The configuration is read again on each call.
        /// </summary>
        public static bool IsFedexInternational()
        {
            var certificationInfo = WeltaZoConfig.GetCertificationInfo()
                .FirstOrDefault(c => c.Abbreviation.Equals("FDX", StringComparison.CurrentCultureIgnoreCase));
            if (certificationInfo != null && certificationInfo.Enabled)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the leading digits of a packaging type, so "10 Drums" gives "10". Types without
        /// leading digits, and null or empty ones, give "1".
        /// </summary>
        private string GetPackagingCount(string packagingType)
        {
            if (!string.IsNullOrEmpty(packagingType))
            {
                var pattern = @"^\d+";
                if (Regex.IsMatch(packagingType, pattern))
                {
                    return Regex.Match(packagingType, @"\d+").Value;
                }
            }

            return "1";
        }

        /// <summary>
        /// Counterpart of GetPackagingCount: strips the leading digits and trims, so "10 Drums"
        /// gives "Drums". A type without leading digits is returned as is, and null or empty gives
        /// an empty string.
        /// </summary>
        private string GetPackagingUnit(string packagingType)
        {
            var pattern = @"^\d+";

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
        /// Returns true when the option is present and null otherwise, never false.
        /// </summary>
        private bool? ConvertToFedexResidentialDelivery()
        {
            if (shipmentOptions.ContainsName("Residential Delivery"))
            {
                return true;
            }

            return null;
        }

        private bool? ConvertToFedexResidentialPickup()
        {
            if (shipmentOptions.ContainsName("Residential Pickup"))
            {
                return true;
            }

            return null;
        }

        /// <summary>
        /// Only null and empty strings are skipped; a whitespace-only value counts as a result. No
        /// match gives an empty string rather than null.
        /// </summary>
        protected virtual string FirstNotEmpty(params string[] values)
        {
            if (values == null)
            {
                return string.Empty;
            }

            return values.FirstOrDefault(x => !string.IsNullOrEmpty(x)) ?? string.Empty;
        }

        /// <summary>
        /// Parses with the current culture. For example, "12.5" gives 12.5, while empty or
        /// unparseable text such as "abc" gives 0 instead of an error.
        /// </summary>
        protected virtual decimal GetDecimal(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return decimal.Zero;
            }

            var returnValue = default(decimal);
            decimal.TryParse(value, out returnValue);

            return returnValue;
        }

        protected virtual string GetDutiesPayingCurrency(string shipToCountry)
        {
            // The destination country decides the currency (US gives USD, CA gives CAD) only when
            // siteService.bTA is true. Otherwise the commercial invoice currency is used.
            if(!string.IsNullOrEmpty(shipToCountry) && siteService.bTA)
            {
                if (string.Compare(shipToCountry, "US", true) == 0)
                {
                    return "USD";
                }

                if (string.Compare(shipToCountry, "CA", true) == 0)
                {
                    return "CAD";
                }
            }

            // Destinations other than US and CA, such as "MX", fall back to the commercial invoice
            // currency.
            return GetCurrency();
        }

        /// <summary>
        /// Returns the string value for currency type on the commercialinvoice
        /// </summary>
        protected virtual string GetCurrency()
        {
            // The export currency on the shipment wins. Without it, a site whose country name
            // resolves to ISO code CA gets CAD, and any other site gets USD.
            if (shipment.ShipmentInfo.ShipmentExport != null
                && !string.IsNullOrEmpty(shipment.ShipmentInfo.ShipmentExport.CurrencyType))
            {
                return shipment.ShipmentInfo.ShipmentExport.CurrencyType;
            }

            if (RatingLookups.CountryLookup.ResolveCountry(siteInfo.SiteAddress.CountryName, CountryIsoType.Name).IsoAlpha2.Equals("CA", StringComparison.InvariantCultureIgnoreCase))
            {
                return "CAD";
            }

            return "USD";
        }

        /// <summary>
        /// Returns the appropriate weight unit for the package
        /// </summary>
        protected virtual WeightUnits GetWeightUnit()
        {
            // Uses the same site-country rule as GetCurrency: a Canadian site weighs in KG, all
            // others in LB.
            if (RatingLookups.CountryLookup.ResolveCountry(siteInfo.SiteAddress.CountryName, CountryIsoType.Name).IsoAlpha2.Equals("CA", StringComparison.InvariantCultureIgnoreCase))
            {
                return WeightUnits.KG;
            }

            return WeightUnits.LB;
        }

        /// <summary>
        /// Returns the appropriate weight unit for the package
        /// </summary>
        protected virtual string GetFdxWeightUnit()
        {
            // Maps the WeightUnits result to the carrier's string code.
            if (GetWeightUnit() == WeightUnits.KG)
            {
                return "KG";
            }

            return "LB";
        }

        /// <summary>
        /// Returns the appropriate linear (dimesions) unit for the package
        /// </summary>
        protected virtual LinearUnits GetDimensionUnit()
        {
            return GetDimensionUnit(null);
        }

        /// <summary>
        /// Returns the appropriate linear (dimesions) unit for the package
        /// </summary>
        protected virtual LinearUnits GetDimensionUnit(string unit)
        {
            // An explicit "CM" or "IN" (ignoring case) wins. Any other value, such as "MM", or an
            // empty one falls back to the site-country rule: CM for Canada, IN otherwise.
            if (!string.IsNullOrEmpty(unit))
            {
                if (unit.Equals("CM", StringComparison.InvariantCultureIgnoreCase))
                {
                    return LinearUnits.CM;
                }
                if (unit.Equals("IN", StringComparison.InvariantCultureIgnoreCase))
                {
                    return LinearUnits.IN;
                }
            }

            if (RatingLookups.CountryLookup.ResolveCountry(siteInfo.SiteAddress.CountryName, CountryIsoType.Name).IsoAlpha2.Equals("CA", StringComparison.InvariantCultureIgnoreCase))
            {
                return LinearUnits.CM;
            }

            return LinearUnits.IN;
        }

        /// <summary>
        /// Converts a pound weight string to kilograms. Empty input gives an empty string, and
        /// unparseable input gives "0".
        /// </summary>
        private string LbToKg(string lbWeight)
        {
            if (string.IsNullOrEmpty(lbWeight))
            {
                return string.Empty;
            }

            decimal decimalWeight;
            if (decimal.TryParse(lbWeight, out decimalWeight))
            {
                // 0.45359237 is the exact kilograms per pound. The result is rounded to four
                // places, so "10" gives 4.5359237 and then "4.5359".
                return Math.Round((decimalWeight * 0.45359237m), 4).ToString();
            }
            else
            {
                return decimal.Zero.ToString();
            }
        }
    }
}
