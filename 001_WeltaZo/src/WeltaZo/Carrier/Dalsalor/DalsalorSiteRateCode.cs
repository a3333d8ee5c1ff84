using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.UI;
using WeltaZo.UI.Business;
using WeltaZo.UI.RateShop.Helpers;
#endif
using WeltaZo.Core.RateShopping;


namespace WeltaZo.Carrier.Dalsalor
{
    internal class DalsalorSiteRateCode : at.ShippingService
    {
        internal class AccessorialNames
        {
            public static string CommercialSignatureRequired = "Commercial Signature Required";
            public static string FuelSurcharge = "Fuel Surcharge";
            public static string LargePackageSurcharge = "Large Package Surcharge";
            public static string LargePackageSurchargeResidential = "Large Package Surcharge Residential";
            public static string AdditionalHandling = "Additional Handling";
            public static string AdditionalHandling_Weight = "Additional Handling - Weight";
            public static string AdditionalHandling_Length = "Additional Handling - Length";
            public static string AdditionalHandling_Width = "Additional Handling - Width";
            public static string ThirdPartyBillingService = "Third Party Billing Service";
            public static string HazardousMaterialsAirAccessible = "Hazardous Materials Air Accessible";
            public static string HazardousMaterialsAirInaccessible = "Hazardous Materials Air Inaccessible";
            public static string InternationalDangerousGoodsAccessible = "International Dangerous Goods Accessible";
            public static string InternationalDangerousGoodsInaccessible = "International Dangerous Goods Inaccessible";
            public static string InternationalDangerousGoods = "International Dangerous Goods";
            public static string RegulatedGoods = "Delivery Confirmation Adult Signature Required";
            public static string PaperlessInvoice = "Paperless Invoice";
            public static string PaperlessPackingList = "Paperless Packing List";
        }

        internal class DeliveryAndPickupAccessorilas
        {
            public static string Residential = "Residential Delivery";
            public static string DeliveryAreaSurcharge = "Delivery Area Surcharge";
            public static string DeliveryAreaSurcharge_Residential = "Delivery Area Surcharge Residential";
            public static string ExtendedAreaSurcharge = "Extended Area Surcharge";
            public static string ExtendedAreaSurcharge_Residential = "Extended Area Surcharge Residential";
        }

        internal class PeakOperationsSurcharges
        {
            public static string PeakSeasonResidential = "Peak Season Residential";
            public static string PeakSeasonCommercial = "Peak Season Commercial";
            public static string PeakSeasonAdditionalHandling = "Peak Season Additional Handling";
            public static string PeakSeasonLargePackageSurcharge = "Peak Season Large Package Surcharge";
        }

        /// <summary>
        /// Defaults for size and weight limits. Most of them are used only as fallbacks when the
        /// configuration value is missing or zero or below.
        /// </summary>
        internal class PackageSpecifications
        {
            public static int MinDimensionsForIsLarge = 97;
            public static int MinHeavyBigLengthAdditionalHandling = 131;
            public static int MinLengthPlusGirthAdditionalHandling = 105;
            public static int MinWeightIntlAdditionalHandling = 55;
            public static int MinWeightAdditionalHandling = 50;
            public static int MinLengthAdditionalHandling = 48;
            public static int MinWidthAdditionalHandling = 30;
            public static int MinHeightAdditionalHandling = 30;
            public static int MinWeightIntlExtendedSurcharge = 90;
            public static decimal MaxDalsalorPickupPointWeight = 70;
            public static decimal MaxDalsalorReturnToStoreWeight = 100;
            public static int MaxDalsalorAccessPointWeight = 44;
            public static int MaxDalsalorAccessPointLength = 38;
            public static int MaxDalsalorAccessPointLengthGirth = 130;
            public static int MinWeightForAdjustment = 40;
        }

        /// <summary>
        /// Names accepted for DALSALOR export orders. The comparison in
        /// CanAccessorialBeProcessedByDalsalorAht ignores case, so entries differing only in case are
        /// not needed.
        /// </summary>
        public HashSet<string> All_Export_Order_Accessorial_Names = new HashSet<string>(new[]
                                                                                            {
                                                                                                AccessorialNames.AdditionalHandling,
                                                                                                AccessorialNames.AdditionalHandling_Weight,
                                                                                                AccessorialNames.AdditionalHandling_Length,
                                                                                                AccessorialNames.AdditionalHandling_Width,
                                                                                                "Remote Area Surcharge",
                                                                                                "Remote Area Surcharge - Extended",
                                                                                                "Remote Area Surcharge - AK",
                                                                                                "Remote Area Surcharge - HI",
                                                                                                DeliveryAndPickupAccessorilas.ExtendedAreaSurcharge,
                                                                                                DeliveryAndPickupAccessorilas.ExtendedAreaSurcharge_Residential,
                                                                                                "Saturday Delivery",
                                                                                                "Saturday Pickup",
                                                                                                DeliveryAndPickupAccessorilas.Residential,
                                                                                                DeliveryAndPickupAccessorilas.DeliveryAreaSurcharge,
                                                                                                DeliveryAndPickupAccessorilas.DeliveryAreaSurcharge_Residential,
                                                                                                "Delivery Area Surcharge - Extended",
                                                                                                AccessorialNames.LargePackageSurcharge,
                                                                                                AccessorialNames.LargePackageSurchargeResidential,
                                                                                                PeakOperationsSurcharges.PeakSeasonAdditionalHandling,
                                                                                                PeakOperationsSurcharges.PeakSeasonCommercial,
                                                                                                PeakOperationsSurcharges.PeakSeasonLargePackageSurcharge,
                                                                                                PeakOperationsSurcharges.PeakSeasonResidential,
                                                                                                "Commercial Signature Required",
                                                                                                "Delivery Confirmation Adult Signature Required",
                                                                                                "Delivery Confirmation Signature Required"
                                                                                                });
        public DalsalorSiteRateCode(string siteName, string siteServiceCode)
            : base(siteName, carrierAbbreviation: "DALSALOR", siteServiceCode: siteServiceCode)
        {
        }

        /// <summary>
        /// Builds the shipment-level accessorial list: third-party billing, fuel, shipment
        /// surcharges, international window surcharges and the paperless packing list.
        /// </summary>
        public virtual List<SpecialService> GetAccessorialsToSend(Core.Shipment shipment)
        {
            List<SpecialService> accessorials = new List<SpecialService>();

            //use the first package's ship date for any weight/size surcharges
            var filteredPackages = shipment.ShipmentInfo.Packages.FirstOrDefault(x => x.Status != PackageStatus.MarkedDeleted);

            var shipDate = (filteredPackages.ShipDateTime == null) ? DateTime.Today : filteredPackages.ShipDateTime.Date;
            if (IsBillDutyDeliveryOptionSelected(shipment))
            {
                SpecialService billDutySpecialService = GetSpecialServiceByName(AccessorialNames.ThirdPartyBillingService);

                if (billDutySpecialService != null)
                {
                    accessorials.Add(billDutySpecialService);
                }
            }

            SpecialService fuelCharge = GetSpecialServiceByName(AccessorialNames.FuelSurcharge);

            if (fuelCharge != null)
            {
                accessorials.Add(fuelCharge);
            }

            List<SpecialService> addlCharges = GetSurcharges(shipment, SpecialServiceType.Shipment, false, shipDate: shipDate);

            if ((addlCharges != null) && (addlCharges.Count() > 0))
            {
                accessorials.AddRange(addlCharges);
            }

            // International window surcharges depend on residential, large package and handling
            // choices found anywhere in the shipment, including all packages that are not deleted.
            // They are priced from the site address to the ship-to address.
            if (IsInternational && Zd.DalsalorPeakSeasonSurcharges.IsPeakSeasonActive(ServiceCode, shipDate))
            {
                var isResidential = HasSpecialService(shipment.ShipmentInfo, DeliveryAndPickupAccessorilas.Residential);
                var hasLargePackage = HasSpecialService(shipment.ShipmentInfo, AccessorialNames.LargePackageSurcharge);
                var hasAdditionalHandling = HasSpecialService(shipment.ShipmentInfo, AccessorialNames.AdditionalHandling);

                foreach (var internationalCharge in Zd.DalsalorPeakSeasonSurcharges.GetSurcharges(at.dD.dK.eA(shipment.SiteName).SiteAddress.CreateAddressInfo(), shipment.ShipmentInfo.ShipToAddress.CreateAddressInfo(), ServiceCode, shipDate, isResidential, hasAdditionalHandling, hasLargePackage))
                {
                    SpecialService surchargeSpecialService = GetSpecialServiceByName(internationalCharge.SpecialServiceName);

                    if (surchargeSpecialService != null)
                    {
                        // The window charge from the lookup replaces both the published and the
                        // negotiated amount on the returned special service object.
                        surchargeSpecialService.PubCharge = internationalCharge.FlatRate;
                        surchargeSpecialService.NegCharge = internationalCharge.FlatRate;

                        accessorials.Add(surchargeSpecialService);
                    }
                }

            }

            // The paperless packing list is added at most once per shipment. It is skipped when
            // the shipment or any live package already carries it.
            if (IsWorldwideEconomy && !IsSpecialServiceSupported(AccessorialNames.PaperlessPackingList))
            {
                SpecialService paperlessPackingListSpecialService = GetSpecialServiceByName(AccessorialNames.PaperlessPackingList);
                if (paperlessPackingListSpecialService != null)
                {
                    accessorials.Add(paperlessPackingListSpecialService);
                }
            }

            return accessorials;
        }

        /// <summary>
        /// Builds the per-package accessorial list. Order of the steps matters because later steps
        /// look at what earlier steps added.
        /// </summary>
        public virtual List<SpecialService> GetAccessorialsToSend(Core.Shipment shipment, Integration.DataObjects.Shipping.Package package)
        {
            DateTime shipDate = (package.ShipDateTime == null) ? DateTime.Today : package.ShipDateTime.Date;
            List<SpecialService> accessorials = new List<SpecialService>();

            // Commercial signature is added only for domestic, non-residential packages whose
            // account has the signature preference turned on.
            if (IsCommercialSignatureRequired(shipment, package))
            {
                SpecialService commercialSignatureSpecialService = GetSpecialServiceByName(AccessorialNames.CommercialSignatureRequired);
                if (commercialSignatureSpecialService != null)
                {
                    accessorials.Add(commercialSignatureSpecialService);
                }
            }

            if (IsGroundUsps)
            {
                if (IsUspsOversizeApplicable && Zd.DimensionalRestrictions.Dimensions.IsUspsOverSize(this.Abbreviation, package))
                {
                    SpecialService onlyPackageSpc = GetSpecialServiceByName(Zd.DimensionalRestrictions.RequiredAccessorialNames.UspsOversize);

                    if (onlyPackageSpc != null)
                    {
                        accessorials.Add(onlyPackageSpc);
                    }
                }


                // A special endorsement name depends on the service, the package and the ship
                // date. An empty result means no endorsement is added.
                string specialEndo = Zd.DimensionalRestrictions.GetRequiredAccessorial(this.Abbreviation, package, shipDate);

                if (!string.IsNullOrEmpty(specialEndo))
                {
                    SpecialService specialEndorsementAccessorial = GetSpecialServiceByName(specialEndo);

                    if (specialEndorsementAccessorial != null)
                    {
                        accessorials.Add(specialEndorsementAccessorial);
                    }

                }

                var state = shipment.ShipmentInfo.ShipToAddress.State;

                // Package-level country surcharges for postal-partner ground services are taken
                // only when the ship-to state is in the postal state list, and always priced as
                // non-residential. Other services get theirs in the non-postal block below with
                // the real residential flag.
                if (RatingLookups.CountryLookup.RegionCodes.UsStateCodes.IsAnyUsRegionCode(state))
                {

                    List<SpecialService> addlUspsCharges = GetSurcharges(shipment, SpecialServiceType.Package, false, shipDate);

                    if ((addlUspsCharges != null) && (addlUspsCharges.Count() > 0))
                    {
                        accessorials.AddRange(addlUspsCharges);
                    }
                }

                // The default endorsement is added only when the package carries none of the
                // standard endorsements. Any single match stops the search.
                var hasDefaultEndorsement = true;

                //don't add the default endorsement if another standard endorsement is present.
                foreach(var endo in Zd.DimensionalRestrictions.GetEndorsements())
                {
                   if(this.HasSpecialService(package, endo))
                   {
                        hasDefaultEndorsement = false;
                        break;
                   }
                 
                }
               

                if(hasDefaultEndorsement)
                {
                    SpecialService specialEndorsementAccessorial = GetSpecialServiceByName(Zd.DimensionalRestrictions.RequiredAccessorialNames.DefaultEndorsement);

                    if (specialEndorsementAccessorial != null)
                    {
                        accessorials.Add(specialEndorsementAccessorial);
                    }
                }
            }

            var filteredPackages = shipment.ShipmentInfo;

            var checker = new App.Shipping.Support.ShipmentReferenceLookup(filteredPackages, package);


            // The large package surcharge uses the residential variant when the package or
            // shipment has Residential Delivery.
            if (IsLargePackageSurchargeRequired(package))
            {
                ApplyAccessPointRules(package);
                var accessPointSpecServiceName = checker.ContainsName(DeliveryAndPickupAccessorilas.Residential)
                                          ? DalsalorSiteRateCode.AccessorialNames.LargePackageSurchargeResidential
                                          : DalsalorSiteRateCode.AccessorialNames.LargePackageSurcharge;

                SpecialService accessPointSpecCharge = GetSpecialServiceByName(accessPointSpecServiceName);
                if (accessPointSpecCharge != null)
                {
                    accessorials.Add(accessPointSpecCharge);
                }
            }

            string dimRequired = GetLargeOrHeavyForDimRequired(package);

            if (!string.IsNullOrEmpty(dimRequired))
            {
                SpecialService largeHeavySpecCharge = GetSpecialServiceByName(dimRequired);
                if (largeHeavySpecCharge != null)
                {
                    accessorials.Add(largeHeavySpecCharge);
                }
            }

            var isResidential = checker.ContainsName(DeliveryAndPickupAccessorilas.Residential);

            if (!IsGroundUsps)
            {
                List<SpecialService> addlCharges = GetSurcharges(shipment, SpecialServiceType.Package, isResidential, shipDate);

                if ((addlCharges != null) && (addlCharges.Count() > 0))
                {
                    accessorials.AddRange(addlCharges);
                }
            }

            // Date-window surcharges are added per package for domestic services. International
            // ones are added once per shipment in the shipment-level overload, so one shipment
            // never gets both sets.
            if (!IsInternational && Zd.DalsalorPeakSeasonSurcharges.IsPeakSeasonActive(ServiceCode, shipDate))
            {
                // Both flags look at what this method has already gathered as well as what the
                // user picked. StartsWith also matches the residential and peak variants, so the
                // large package and handling checks earlier in this method must stay above this
                // block.
                var hasLargePkg = accessorials.Any(x => x.SpecialServiceName.StartsWith(AccessorialNames.LargePackageSurcharge, StringComparison.OrdinalIgnoreCase)) || checker.ContainsAnyName(new[] { AccessorialNames.LargePackageSurcharge, AccessorialNames.LargePackageSurchargeResidential });

                var hasAdditionalHandling = accessorials.Any(x => x.SpecialServiceName.StartsWith(AccessorialNames.AdditionalHandling, StringComparison.OrdinalIgnoreCase)) || checker.ContainsAnyName(new[] { AccessorialNames.AdditionalHandling, AccessorialNames.AdditionalHandling_Weight, AccessorialNames.AdditionalHandling_Length, AccessorialNames.AdditionalHandling_Width });


                var domesticSurcharges = Zd.DalsalorPeakSeasonSurcharges.GetCachedSurcharges(at.dD.dK.eA(shipment.SiteName).SiteAddress.CreateAddressInfo(), shipment.ShipmentInfo.ShipToAddress.CreateAddressInfo(), ServiceCode, shipDate, isResidential, hasAdditionalHandling, hasLargePkg);

                foreach (var domesticCharge in domesticSurcharges)
                {
                    SpecialService surchargeSpecialService = GetSpecialServiceByName(domesticCharge.SpecialServiceName);

                    if (surchargeSpecialService != null)
                    {
                        surchargeSpecialService.PubCharge = domesticCharge.FlatRate;
                        surchargeSpecialService.NegCharge = domesticCharge.FlatRate;

                        accessorials.Add(surchargeSpecialService);
                    }
                }
            }

            // Hazardous goods on Canada service add the international dangerous goods charge
            // unless it was picked already. Air services inside the country get the inaccessible
            // charge unless the accessible one was chosen. Ground, postal-partner and other
            // international services add neither.
            if (checker.Any(x => x.ServiceName == "Hazardous Materials"))
            {
                if (IsCanada)
                {
                    if (!checker.Any(x => x.ServiceName == AccessorialNames.InternationalDangerousGoods))
                    {
                        SpecialService dangerousGoods = GetSpecialServiceByName(AccessorialNames.InternationalDangerousGoods);
                        if (dangerousGoods != null)
                        {
                            accessorials.Add(dangerousGoods);

                        }
                    }
                }

                if (!IsGround && !IsGroundUsps && !IsInternational)
                {
                    if (!checker.Any(x => x.ServiceName == AccessorialNames.HazardousMaterialsAirAccessible))
                    {
                        SpecialService hazardousMaterials = GetSpecialServiceByName(AccessorialNames.HazardousMaterialsAirInaccessible);
                        if (hazardousMaterials != null)
                        {
                            accessorials.Add(hazardousMaterials);

                        }
                    }
                }
            }

            // Regulated goods are mapped to the adult signature accessorial, which is added unless
            // the user picked it already.
            if (checker.Any(x => x.ServiceName == "Regulated Goods"))
            {
                if (!checker.Any(x => x.ServiceName == AccessorialNames.RegulatedGoods))
                {
                    SpecialService regulatedGoods = GetSpecialServiceByName(AccessorialNames.RegulatedGoods);
                    if (regulatedGoods != null)
                    {
                        accessorials.Add(regulatedGoods);

                    }
                }
            }

            // Worldwide Economy always needs a paperless invoice on each package, and it is added
            // if missing.
            if (IsWorldwideEconomy)
            {
                if (!checker.Any(x => x.ServiceName == AccessorialNames.PaperlessInvoice))
                {
                    SpecialService paperlessInvoice = GetSpecialServiceByName(AccessorialNames.PaperlessInvoice);
                    if (paperlessInvoice != null)
                    {
                        accessorials.Add(paperlessInvoice);

                    }
                }
            }

            return accessorials;
        }


        /// <summary>
        /// Returns false when the account properties are missing or are not DALSALOR account properties.
        /// </summary>
        protected virtual bool IsCommercialSignatureRequired(Core.Shipment shipment, Integration.DataObjects.Shipping.Package package)
        {
            if (IsInternational)
            {
                return false;
            }

            var accessorialChecker = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo, package);

            if (accessorialChecker.ContainsName("Residential Delivery"))
            {
                return false;
            }

            Account account = at.dD.dK.eA(shipment.SiteName).GetAccount(shipment.ShipmentInfo.SiteAccount);

            return account.AccountProperties != null
                   && account.AccountProperties.Item != null
                   && account.AccountProperties.Item is DalsalorAccountProperties
                   && ase.AseIntegrationUtilities.ValidateYesNoProperty(account.AccountProperties.Item as DalsalorAccountProperties, "sigReqAcctPref");
        }

        /// <summary>
        /// Third-party billing is detected when the Billing Options shipment accessorial has the
        /// value "T". Any other value, or a missing option, counts as not selected.
        /// </summary>
        protected virtual bool IsBillDutyDeliveryOptionSelected(Core.Shipment shipment)
        {
            var accessorialChecker = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo);

            if (accessorialChecker.ContainsName("Billing Options"))
            {
                var billingOptions = accessorialChecker.FindByName("Billing Options");
                if (billingOptions != null && billingOptions.OptionValue == "T")
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// For residential deliveries the area surcharges prefer the residential variant and fall
        /// back to the plain name when the residential one is not available for this rate code.
        /// Other surcharge names are used as they come.
        /// </summary>
        protected virtual List<SpecialService> GetSurcharges(Core.Shipment shipment, SpecialServiceType appliesTo, bool isResidential, DateTime? shipDate)
        {
            List<SpecialService> surcharges = new List<SpecialService>();

            foreach (string surchargeName in GetCountrySurcharges(shipment.ShipmentInfo.ShipToAddress, shipDate))
            {
                if (isResidential)
                {
                    if (DeliveryAndPickupAccessorilas.DeliveryAreaSurcharge.Equals(surchargeName, StringComparison.OrdinalIgnoreCase))
                    {
                        AddFirstAvailableSurcharge(surcharges, appliesTo, DeliveryAndPickupAccessorilas.DeliveryAreaSurcharge_Residential, DeliveryAndPickupAccessorilas.DeliveryAreaSurcharge);
                        continue;
                    }

                    if (DeliveryAndPickupAccessorilas.ExtendedAreaSurcharge.Equals(surchargeName, StringComparison.OrdinalIgnoreCase))
                    {
                        AddFirstAvailableSurcharge(surcharges, appliesTo, DeliveryAndPickupAccessorilas.ExtendedAreaSurcharge_Residential, DeliveryAndPickupAccessorilas.ExtendedAreaSurcharge);
                        continue;
                    }
                }

                AddFirstAvailableSurcharge(surcharges, appliesTo, surchargeName);
            }

            return surcharges;
        }

        /// <summary>
        /// Names are tried in the order given. Only the first one that is available for this rate
        /// code and matches the required shipment or package type is added, so at most one is added
        /// per call. A name whose type does not match is skipped and the next one is tried.
        /// </summary>
        protected virtual void AddFirstAvailableSurcharge(List<SpecialService> accessorials, SpecialServiceType appliesTo, params string[] surchargeNames)
        {
            foreach (string surchargeName in surchargeNames)
            {
                if (IsSpecialServiceSupported(surchargeName))
                {
                    SpecialService surcharge = GetSpecialServiceByName(surchargeName);
                    if (surcharge != null && surcharge.SpecialServiceType == appliesTo)
                    {
                        accessorials.Add(GetSpecialServiceByName(surchargeName));
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Empty for packaging types that have no special code.
        /// </summary>
        public string GetPackagingType()
        {
            if (ServiceType == CarrierServiceType.DalsalorLetter)
            {
                return "LTR";
            }

            if (ServiceType == CarrierServiceType.Dalsalor10KgBox)
            {
                return "10 KG BOX";
            }

            if (ServiceType == CarrierServiceType.Dalsalor25KgBox)
            {
                return "25 KG BOX";
            }

            return string.Empty;
        }

        /// <summary>
        /// Case-insensitive membership in the export accessorial set. Null or empty names are never
        /// accepted.
        /// </summary>
        public bool CanAccessorialBeProcessedByDalsalorAht(string specialServiceName)
        {
            if (string.IsNullOrEmpty(specialServiceName))
            {
                return false;
            }

            return All_Export_Order_Accessorial_Names.Contains(specialServiceName, StringComparer.InvariantCultureIgnoreCase);

        }

        public bool IsMexicoService
        {
            get { return false; }
        }

        public bool IsCanadaOrMexico
        {
            get { return Abbreviation == "UPSIC" || Abbreviation == "UPSIM"; }
        }

        public bool IsCanada
        {
            get { return Abbreviation == "UPSIC"; }
        }

        public bool IsWorldwideEconomy
        {
            get { return Abbreviation == "UPSIWWEDDP" || Abbreviation == "UPSIWWEDDU"; }
        }

        public bool IsWorldwideExpressFreight
        {
            get { return Abbreviation == "UPSI1F" || Abbreviation == "UPSI1FM"; }
        }

        public bool IsWorldwideExpressPlus
        {
            get { return ServiceCode == "54"; }
        }

        /// <summary>
        /// Postal-partner ground services also count as ground.
        /// </summary>
        public bool IsGround
        {
            get
            {
                if (Abbreviation == "UPSG")
                {
                    return true;
                }

                if (Abbreviation == "UPSGFP")
                {
                    return true;
                }

                if (Abbreviation == "UPSGR")
                {
                    return true;
                }

                if (Abbreviation == "UPSGH")
                {
                    return true;
                }

                if (IsGroundUsps)
                {
                    return true;
                }

                return false;
            }
        }

        public bool IsGroundFreightPricing
        {
            get { return Abbreviation == "UPSGFP"; }
        }

        public bool IsGroundUsps
        {
            get { return Zd.DimensionalRestrictions.IsSurePostService(Abbreviation); }
        }

        public bool IsUspsLightweight
        {
            get { return Zd.DimensionalRestrictions.IsSurePostBasicService(Abbreviation); }
        }

        public bool IsUspsBoundPrintedMatter
        {
            get { return Zd.DimensionalRestrictions.IsBoundPrintedMatterService(Abbreviation); }
        }

        public bool IsUspsOversizeApplicable
        {
            get { return Zd.DimensionalRestrictions.IsSurePostOnePoundService(Abbreviation); }
        }

        public bool IsUspsOversizeEligible
        {
            get { return Zd.DimensionalRestrictions.IsSurePostOnePoundService(Abbreviation); }
        }

        public bool IsUspsMediaMail
        {
            get { return Zd.DimensionalRestrictions.IsMediaMailService(Abbreviation); }
        }

        public bool IsUspsReturns
        {
            get { return Zd.DimensionalRestrictions.IsReturnsService(Abbreviation); }
        }

        /// <summary>
        /// Order matters because the checks use prefixes: the longer names, such as Next Day Air
        /// Saver, 2nd Day Air A.M. and Express Freight Midday, must be checked before their shorter
        /// prefixes or they would map to the shorter label. The Early code is checked first by
        /// method code, not by name.
        /// </summary>
        public string LabelServiceName
        {
            get
            {
                if (Abbreviation.StartsWith("DALSALOR1A"))
                {
                    return "DALSALOR NEXT DAY AIR EARLY";
                }

                if (Name.StartsWith("DALSALOR Next Day Air Saver", StringComparison.CurrentCultureIgnoreCase))
                {
                    return "DALSALOR NEXT DAY AIR SAVER";
                }

                if (Name.StartsWith("DALSALOR Next Day Air", StringComparison.CurrentCultureIgnoreCase))
                {
                    return "DALSALOR NEXT DAY AIR";
                }

                if (Name.StartsWith("DALSALOR 2nd Day Air A.M.", StringComparison.CurrentCultureIgnoreCase))
                {
                    return "DALSALOR 2ND DAY AIR A.M.";
                }

                if (Name.StartsWith("DALSALOR 2nd Day Air", StringComparison.CurrentCultureIgnoreCase))
                {
                    return "DALSALOR 2ND DAY AIR";
                }

                if (Name.StartsWith("DALSALOR 3 Day Air Select", StringComparison.CurrentCultureIgnoreCase))
                {
                    return "DALSALOR 3 DAY SELECT";
                }

                if (Name.StartsWith("DALSALOR Ground", StringComparison.CurrentCultureIgnoreCase))
                {
                    return "DALSALOR GROUND";
                }

                if (Name.StartsWith("DALSALOR Worldwide Express Plus", StringComparison.CurrentCultureIgnoreCase))
                {
                    return "DALSALOR EXPRESS PLUS";
                }

                if (Name.StartsWith("DALSALOR Worldwide Express Freight Midday", StringComparison.CurrentCultureIgnoreCase))
                {
                    return "DALSALOR EXPRESS FREIGHT MIDDAY";
                }

                if (Name.StartsWith("DALSALOR Worldwide Express Freight", StringComparison.CurrentCultureIgnoreCase))
                {
                    return "DALSALOR EXPRESS FREIGHT";
                }

                if (Name.StartsWith("DALSALOR Worldwide Express", StringComparison.CurrentCultureIgnoreCase))
                {
                    return "DALSALOR EXPRESS";
                }

                if (Name.StartsWith("DALSALOR Worldwide Saver", StringComparison.CurrentCultureIgnoreCase))
                {
                    return "DALSALOR SAVER";
                }

                if (Name.StartsWith("DALSALOR Worldwide Expedited", StringComparison.CurrentCultureIgnoreCase))
                {
                    return "DALSALOR EXPEDITED";
                }

                if (Name.StartsWith("DALSALOR Standard", StringComparison.CurrentCultureIgnoreCase))
                {
                    return "DALSALOR STANDARD";
                }

                if (Name.StartsWith("DALSALOR SurePost", StringComparison.CurrentCultureIgnoreCase))
                {
                    return "DALSALOR SUREPOST";
                }

                if (Abbreviation.Equals("UPSIWWEDDP", StringComparison.CurrentCultureIgnoreCase))
                {
                    return "DALSALOR ECONOMY DDP";
                }

                if (Abbreviation.Equals("UPSIWWEDDU", StringComparison.CurrentCultureIgnoreCase))
                {
                    return "DALSALOR ECONOMY DDU";
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Depends on the label name, so an empty label name gives an empty icon. Some returned
        /// values keep a trailing space, and that space is part of the value.
        /// </summary>
        public string LabelServiceIcon
        {
            get
            {
                if (LabelServiceName == "DALSALOR EXPRESS" || LabelServiceName == "DALSALOR NEXT DAY AIR")
                {
                    return "1 ";
                }

                if (LabelServiceName == "DALSALOR NEXT DAY AIR EARLY" || LabelServiceName == "DALSALOR EXPRESS PLUS")
                {
                    return "1+";
                }

                if (LabelServiceName == "DALSALOR EXPRESS FREIGHT")
                {
                    return "1P";
                }

                if (LabelServiceName == "DALSALOR EXPRESS FREIGHT MIDDAY")
                {
                    return "1";
                }

                if (LabelServiceName.Contains("SAVER"))
                {
                    return "1P";
                }

                if (LabelServiceName == "DALSALOR EXPEDITED" || LabelServiceName == "DALSALOR 2ND DAY AIR")
                {
                    return "2 ";
                }

                if (LabelServiceName == "DALSALOR 2ND DAY AIR A.M.")
                {
                    return "2A";
                }

                if (LabelServiceName == "DALSALOR 3 DAY SELECT")
                {
                    return "3 ";
                }

                if (LabelServiceName == "DALSALOR STANDARD" || LabelServiceName == "DALSALOR GROUND" || LabelServiceName == "DALSALOR SUREPOST")
                {
                    return "BLACK SQUARE";
                }

                if (LabelServiceName == "DALSALOR ECONOMY DDP" || LabelServiceName == "DALSALOR ECONOMY DDU")
                {
                    return "BLACK SQUARE";
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// A Large Package Surcharge that is already on the package forces the charge, and this
        /// check runs before the letter check, so a letter carrying it still returns true.
        /// Worldwide Express Freight always returns false, even when the surcharge is present.
        /// </summary>
        protected virtual bool IsLargePackageSurchargeRequired(Integration.DataObjects.Shipping.Package package)
        {
            if (IsWorldwideExpressFreight)
            {
                return false;
            }

            if (HasSpecialService(package, AccessorialNames.LargePackageSurcharge))
            {
                return true;
            }

            if (ServiceType == CarrierServiceType.DalsalorLetter)
            {
                return false;
            }

            if (IsPackageHeavyOrLarge(package))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A package with no dimensions at all, all three being zero, is raised to the default
        /// weight of 90 when it weighs less than that. This changes the caller's package object,
        /// and the new weight is seen by every later step that reads ActualWeight on this package.
        /// </summary>
        protected virtual void ApplyAccessPointRules(Integration.DataObjects.Shipping.Package package)
        {
            if (package.Length == 0 && package.Width == 0 && package.Height == 0 && package.ActualWeight < PackageSpecifications.MinWeightIntlExtendedSurcharge)
            {
                package.ActualWeight = PackageSpecifications.MinWeightIntlExtendedSurcharge;
            }
        }

        protected virtual IEnumerable<string> GetCountrySurcharges(Integration.DataObjects.Shipping.Address address, DateTime? shipDate)
        {
            var addr = address.CreateAddressInfo();
            var rates = NE.AddressSurcharges.GetSurcharges(SiteName, ServiceProvider, Abbreviation, addr, shipDate);

            return rates.ConvertAll(x => x.SpecialServiceName);

        }

        /// <summary>
        /// A case-insensitive match at shipment level or on any package that is not deleted is
        /// enough. A null package list is not guarded against.
        /// </summary>
        protected virtual bool HasSpecialService(WeltaZo.Integration.DataObjects.Shipping.Shipment shipment, string specialServiceName)
        {
            if (shipment.SpecialServices != null && shipment.SpecialServices.Any(x => x.SpecialServiceName.Equals(specialServiceName, StringComparison.InvariantCultureIgnoreCase)))
            {
                return true;
            }

            foreach (var package in shipment.Packages)
            {
                if (package.Status != PackageStatus.MarkedDeleted)
                {
                    if (package.SpecialServices != null)
                    {
                        if (package.SpecialServices.Any(x => x.SpecialServiceName.Equals(specialServiceName, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Case-insensitive match. A null special service list means not present.
        /// </summary>
        protected virtual bool HasSpecialService(Integration.DataObjects.Shipping.Package package, string specialServiceName)
        {
            if (package.SpecialServices == null)
            {
                return false;
            }
            return package.SpecialServices.FirstOrDefault(x => x.SpecialServiceName.Equals(specialServiceName, StringComparison.InvariantCultureIgnoreCase)) != null;
        }

        /// <summary>
        /// Large Package Surcharge and the additional-handling names are treated as exclusive: when
        /// the large package rule applies, an empty string is returned so both are never sent for
        /// the same package. Letters and Worldwide Express Freight never get either.
        /// </summary>
        public virtual string GetLargeOrHeavyForDimRequired(Integration.DataObjects.Shipping.Package package)
        {
            if (IsWorldwideExpressFreight)
            {
                return string.Empty;
            }

            if (IsLargePackageSurchargeRequired(package))
            {
                return string.Empty;
            }

            //not added for letters
            if (this.ServiceType == CarrierServiceType.DalsalorLetter)
            {
                return string.Empty;
            }

            var shipDate = (package.ShipDateTime == null) ? DateTime.Today : package.ShipDateTime.Date;
            // Passes null for unboxed, so the unboxed rule never applies through this overload.
            return GetLargeOrHeavyForDimRequired(package.ActualWeight, package.Length, package.Width, package.Height, shipDate, default(bool?));

        }

        public virtual string GetLargeOrHeavyForDimRequired(PackageInfo packageInfo, DateTime shipDate)
        {
            if (packageInfo == null)
            {
                return string.Empty;
            }

            return GetLargeOrHeavyForDimRequired(packageInfo.ActualWeight, packageInfo.DimLength, packageInfo.DimWidth, packageInfo.DimHeight, shipDate, packageInfo.IsUnboxed);
        }

        /// <summary>
        /// Checks run in a fixed order and the first match wins, so a package that is both
        /// overweight and too long is reported only as the weight surcharge. International services
        /// compare against their own weight limit and never fall through to the domestic one.
        /// Example with the default limits: a 60 lb domestic package returns the weight name, while
        /// the same package international (limit 55) also returns it, but a 52 lb international one
        /// does not.
        /// </summary>
        protected virtual string GetLargeOrHeavyForDimRequired(decimal actualWeight, int length, int width, int height, DateTime shipDate, bool? isUnboxed)
        {
            if (IsInternational)
            {
                if (actualWeight > MinWeightInternationalForLargeSize())
                {
                    return AccessorialNames.AdditionalHandling_Weight;
                }
            }
            else if (actualWeight > MinWeightForLargeSize())
            {
                return AccessorialNames.AdditionalHandling_Weight;
            }

            // Length plus girth is length + 2×width + 2×height. Example: 40×20×15 gives 40 + 40 +
            // 30 = 110, which is above the default 105, so the length name is returned even though
            // no single side is over its limit.
            if ((decimal)MinLengthPlusGirthForLargeSize(length, width, height) > MinLengthPlusGirthForLargeSize())
            {
                return AccessorialNames.AdditionalHandling_Length;
            }

            if (length > MinLengthForLargeSize())
            {
                return AccessorialNames.AdditionalHandling_Length;
            }
            if (width > MinWidthForLargeSize())
            {
                return AccessorialNames.AdditionalHandling_Width;
            }
            // Height only counts when it is the larger of the two short sides, so a tall, narrow
            // box is still charged under the width name. It is compared against the value from
            // MinHeightForLargeSize.
            if (height > width && height > MinHeightForLargeSize())
            {
                return AccessorialNames.AdditionalHandling_Width;
            }

            // An unboxed package gets the general handling name only when no size or weight rule
            // matched first. The package overload passes null here, so this applies only to
            // callers using the PackageInfo overload.
            if (isUnboxed.HasValue && isUnboxed.Value)
            {
                return DalsalorSiteRateCode.AccessorialNames.AdditionalHandling;
            }

            return string.Empty;
        }

        public virtual bool IsPackageHeavyOrLarge(Integration.DataObjects.Shipping.Package package)
        {
            if (package == null)
            {
                return false;
            }

            return IsPackageHeavyOrLarge(package.Length, package.Width, package.Height);
        }

        public virtual bool IsPackageHeavyOrLarge(PackageInfo packageInfo)
        {
            if (packageInfo == null)
            {
                return false;
            }

            return IsPackageHeavyOrLarge(packageInfo.DimLength, packageInfo.DimWidth, packageInfo.DimHeight);
        }

        /// <summary>
        /// Uses the fixed package limits with no configuration override. A length of 97 or more, or
        /// a length plus girth of 131 or more, counts as large. Both limits are inclusive, unlike
        /// the strict "greater than" checks used for additional handling.
        /// </summary>
        protected virtual bool IsPackageHeavyOrLarge(int length, int width, int height)
        {
            if (length >= PackageSpecifications.MinDimensionsForIsLarge)
            {
                return true;
            }

            if (MinLengthPlusGirthForLargeSize(length, width, height) >= PackageSpecifications.MinHeavyBigLengthAdditionalHandling)
            {
                return true;
            }
            return false;
        }

        protected virtual int MinLengthPlusGirthForLargeSize(int length, int width, int height)
        {
            return length + (2 * width) + (2 * height);
        }

        /// <summary>
        /// A configured value of zero or less falls back to the default, so the limit is always
        /// positive. Example: a setting of 0 gives 55.
        /// </summary>
        protected virtual decimal MinWeightInternationalForLargeSize()
        {
            var intlAddHandling = new CarrierData.RegionalCarrierProperties("DALSALOR").GetIntProperty("MinWeightForAdditionalHandlingIntl", PackageSpecifications.MinWeightIntlAdditionalHandling);

            return (intlAddHandling > 0) ? intlAddHandling : PackageSpecifications.MinWeightIntlAdditionalHandling;
        }
        
        protected virtual decimal MinWeightForLargeSize()
        {
            var addHandling = new CarrierData.RegionalCarrierProperties("DALSALOR").GetIntProperty("MinWeightForAdditionalHandling", PackageSpecifications.MinWeightAdditionalHandling);

            return (addHandling > 0) ? addHandling : PackageSpecifications.MinWeightAdditionalHandling;
        }
        protected virtual decimal MinLengthPlusGirthForLargeSize()
        {
            var lowerLimit = new CarrierData.RegionalCarrierProperties("DALSALOR").GetIntProperty("MinLengthPlusGirthForAdditionalHandling", PackageSpecifications.MinLengthPlusGirthAdditionalHandling);

            return (lowerLimit > 0) ? lowerLimit : PackageSpecifications.MinLengthPlusGirthAdditionalHandling;
        }

        protected virtual int MinLengthForLargeSize()
        {
            var lowerLimit = new CarrierData.RegionalCarrierProperties("DALSALOR").GetIntProperty("MinLengthForAdditionalHandling", PackageSpecifications.MinLengthAdditionalHandling);

            return (lowerLimit > 0) ? lowerLimit : PackageSpecifications.MinLengthAdditionalHandling;
        }

        protected virtual int MinWidthForLargeSize()
        {
            var lowerLimit = new CarrierData.RegionalCarrierProperties("DALSALOR").GetIntProperty("MinWidthForAdditionalHandling", PackageSpecifications.MinWidthAdditionalHandling);

            return (lowerLimit > 0) ? lowerLimit : PackageSpecifications.MinWidthAdditionalHandling;
        }

        /// <summary>
        /// Reads the same configuration key and default as the width limit, so height and width
        /// always share one limit.
        /// </summary>
        protected virtual int MinHeightForLargeSize()
        {
            var lowerLimit = new CarrierData.RegionalCarrierProperties("DALSALOR").GetIntProperty("MinWidthForAdditionalHandling", PackageSpecifications.MinWidthAdditionalHandling);

            return (lowerLimit > 0) ? lowerLimit : PackageSpecifications.MinWidthAdditionalHandling;
        }


        public static decimal MaxWeightForDalsalorAccessPoint()
        {
            var pickupLimit = new CarrierData.RegionalCarrierProperties("DALSALOR").GetIntProperty("MaxWeightForDalsalorAccessPoint", PackageSpecifications.MaxDalsalorAccessPointWeight);

            return (pickupLimit > 0) ? pickupLimit : PackageSpecifications.MaxDalsalorAccessPointWeight;
        }

        public static decimal MaxLengthForDalsalorAccessPoint()
        {
            var pickupLimit = new CarrierData.RegionalCarrierProperties("DALSALOR").GetIntProperty("MaxLengthForDalsalorAccessPoint", PackageSpecifications.MaxDalsalorAccessPointLength);

            return (pickupLimit > 0) ? pickupLimit : PackageSpecifications.MaxDalsalorAccessPointLength;
        }

        public static decimal MaxLengthPlusGirthForDalsalorAccessPoint()
        {
            var pickupLimit = new CarrierData.RegionalCarrierProperties("DALSALOR").GetIntProperty("MaxLengthPlusGirthForDalsalorAccessPoint", PackageSpecifications.MaxDalsalorAccessPointLengthGirth);

            return (pickupLimit > 0) ? pickupLimit : PackageSpecifications.MaxDalsalorAccessPointLengthGirth;
        }

        /// <summary>
        /// Unlike the other limits, a configured value of zero or less is returned as it is, with
        /// no fallback to the default.
        /// </summary>
        public static decimal MinHazmatLpgForMexicoDimsReporting()
        {
            return new CarrierData.RegionalCarrierProperties("DALSALOR").GetIntProperty("MinBillableWeightAdditionalHandlingDims", PackageSpecifications.MinWeightForAdjustment);
        }
    }
}
