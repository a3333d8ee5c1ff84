/*
 * Assembles USPS validation rules for a shipment or a package, and defines the predicates those
 * rules run. The constructor loads account properties into a static field, then adds one group of
 * rules for the Shipment rule set or another for the Package rule set. Each predicate takes a
 * ValidationContext and returns true to pass. Most predicates pass when the context, shipment or
 * package is missing, or when the requested service is not a SiteService. The predicates read the
 * static field, so a rule set must be constructed before its rules run, and the latest
 * construction decides what every predicate sees.
 */
using System;
using System.Linq;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using Pos.Common.Geography;
using Pos.Domain.Services.Usps;
using Pos.Domain.Shipping;
using Pos.Domain.Validation;

namespace Pos.Domain.Services.Validation
{
    class USPSShipmentValidationRules : ValidationRuleSet
    {
        /// <summary>
        /// Static, so every constructor call overwrites it for all instances. Only
        /// ServiceAvailabelForAccountTypeRule checks it for null. Several predicates read its
        /// ConfigurationMode before their context null checks, so it must be set even when the
        /// context is empty.
        /// </summary>
        internal static PosAccountProperties posAccountProperties;
        public USPSShipmentValidationRules(ValidationContext context)
        {
            posAccountProperties = carrierServiceSelectionService.GetAccountProperties(context);
            // Shipment and Package are checked independently, and any other rule set name adds no
            // rules.
            if (context.ruleSetName == (ValidationRuleSetName.Shipment))
            {
                Add(new ValidationRule
                {
                    ruleType = ValidationRuleType.Validation,
                    expression = USPSValidationRulesFunctions.ServiceAvailabelForAccountTypeRule,
                    errorMessage = MessageKeys.Exceptions.Validation.Shipment.ServiceAvailabelForAccountTypeRule
                });

                Add(new ValidationRule
                {
                    ruleType = ValidationRuleType.Validation,
                    expression = USPSValidationRulesFunctions.ExpressMailIntlWithAdditionalHandlingNotAvailable,
                    errorMessage = MessageKeys.Exceptions.Validation.Shipment.POSInternationalAPOPTFASAccountRule
                });

                Add(new ValidationRule
                {
                    ruleType = ValidationRuleType.Requirement,
                    expression = USPSAdditionalValidationRulesFunctions.IsRequired,
                    errorMessage = MessageKeys.Exceptions.Validation.ShipmentExport.IsRequired
                });

                // This predicate reads context.package, so it passes under the Shipment rule set
                // whenever the context has no package.
                Add(new ValidationRule
                {
                    ruleType = ValidationRuleType.DataInitialization,
                    expression = USPSAdditionalValidationRulesFunctions.CommodityWeightsSmallerThanTotalWeight,
                    errorMessage = MessageKeys.Exceptions.Validation.PackageCommodity.CommodityWeightsSmallerThanTotalWeight
                });

                Add(new ValidationRule
                {
                    ruleType = ValidationRuleType.Validation,
                    expression = USPSAdditionalValidationRulesFunctions.RequireFullToAndFrom,
                    errorMessage = MessageKeys.Exceptions.Validation.Shipment.RequireFirstAndLastNameForToAndFrom
                });

                // Reuses the message key of the first shipment rule, so a failure of either rule
                // reports the same error.
                Add(new ValidationRule
                {
                    ruleType = ValidationRuleType.Validation,
                    expression = USPSValidationRulesFunctions.POSRSIsNotApplicableForPOSConfiguration,
                    errorMessage = MessageKeys.Exceptions.Validation.Shipment.ServiceAvailabelForAccountTypeRule
                });
            }

            if (context.ruleSetName == (ValidationRuleSetName.Package))
            {
                Add(new ValidationRule
                {
                    ruleType = ValidationRuleType.PackageValidation,
                    expression = USPSValidationRulesFunctions.DimensionLengthIstRequiredInConfigurationMode,
                    errorMessage = MessageKeys.Exceptions.Validation.Package.DimensionRequiredLength
                });

                Add(new ValidationRule
                {
                    ruleType = ValidationRuleType.PackageValidation,
                    expression = USPSValidationRulesFunctions.DimensionWidthIsRequiredInConfigurationMode,
                    errorMessage = MessageKeys.Exceptions.Validation.Package.DimensionRequiredWidth
                });

                Add(new ValidationRule
                {
                    ruleType = ValidationRuleType.PackageValidation,
                    expression = USPSValidationRulesFunctions.DimensionHeightIsRequiredInConfigurationMode,
                    errorMessage = MessageKeys.Exceptions.Validation.Package.DimensionRequiredHeight
                });

                Add(new ValidationRule
                {
                    ruleType = ValidationRuleType.PackageValidation,
                    expression = CommonValidationRulesFunctions.DimensionLength,
                    errorMessage = MessageKeys.Exceptions.Validation.Package.DimensionLength
                });

                Add(new ValidationRule
                {
                    ruleType = ValidationRuleType.PackageValidation,
                    expression = USPSValidationRulesFunctions.PackageContainerRequiredHazardousMaterialsOrNoneWithContentNonRailroadHazardousMaterialsSelection,
                    errorMessage = MessageKeys.Exceptions.Validation.PackageHazmat.ContentHazmatOptionNotAvailableForService
                });

                Add(new ValidationRule
                {
                    ruleType = ValidationRuleType.DataInitialization,
                    expression = USPSAdditionalValidationRulesFunctions.PackageCommodityIsRequireEvenWeight0,
                    errorMessage = MessageKeys.Exceptions.Validation.PackageCommodity.IsRequired
                });

                Add(new ValidationRule
                {
                    ruleType = ValidationRuleType.DataInitialization,
                    expression = USPSAdditionalValidationRulesFunctions.CommodityIsRequiredAndMinimumCompleteHarmonizedCodeLength10,
                    errorMessage = MessageKeys.Exceptions.Validation.PackageCommodity.HarmonizedCodeIsRequiredAndMinLength
                });

                Add(new ValidationRule
                {
                    ruleType = ValidationRuleType.PackageValidation,
                    expression = USPSAdditionalValidationRulesFunctions.MinimumHeightForInternationalFirstClass,
                    errorMessage = MessageKeys.Exceptions.Validation.Package.MinimumHeightForInternationalFirstClass
                });

                Add(new ValidationRule
                {
                    ruleType = ValidationRuleType.PackageValidation,
                    expression = USPSAdditionalValidationRulesFunctions.LengthLimitsForInternationalFirstClass,
                    errorMessage = MessageKeys.Exceptions.Validation.Package.LengthLimitsForInternationalFirstClass
                });
            }
        }

        /// <summary>
        /// Predicates for service availability, dimensions, hazmat content and POSRS. Its
        /// constructor is private and all its methods are static.
        /// </summary>
        internal sealed class USPSValidationRulesFunctions
        {
            static USPSValidationRulesFunctions()
            {
            }

            private USPSValidationRulesFunctions()
            {
            }

            /// <summary>
            /// Passes when there is no context or shipment, when the request is not a SiteService,
            /// or when the account is in POS configuration. It fails when no account properties are
            /// loaded.
            /// </summary>
            public static Boolean ServiceAvailabelForAccountTypeRule(ValidationContext context)
            {
                if (context is null || context.shipment is null)
                {
                    return true;
                }
                SiteService siteService = context.shipment.RequestedService.Item as SiteService;
                if (siteService is null)
                {
                    return true;
                }

                if (posAccountProperties is null)
                {
                    return false;
                }

                if (posAccountProperties.ConfigurationMode == UspsConfigurationMode.POS)
                {
                    return true;
                }

                // Otherwise the service data for the shipment's site and service code decides. The
                // service must be NDA and the tracking number mode must be POS. For example, an
                // NDA service on an account whose tracking number mode is not POS fails.
                var rd = new ServiceDatas(context.shipment.ShipmentIdentifier.SiteName, siteService.SiteServiceCode);


                if (!rd.NDA)
                {
                    return false;
                }

                return posAccountProperties.TrackingNumberMode == UspsTrackingNumberMode.POS;
            }

            /// <summary>
            /// In POS configuration, every package with a SiteService needs a positive length. In
            /// other modes, only services flagged PreferredFlatRateGiftCard,
            /// PreferredFlatRateEnvelope or FirstClass need one. For example, Length 0 fails in POS
            /// mode but passes on an unflagged service in another mode. The width and height rules
            /// below follow the same pattern for their dimension.
            /// </summary>
            public static bool DimensionLengthIstRequiredInConfigurationMode(ValidationContext context)
            {
                if (context is null || context.shipment is null || context.package is null)
                {
                    return true;
                }

                SiteService siteService = context.shipment.RequestedService.Item as SiteService;
                if (siteService is null)
                {
                    return true;
                }

                if (posAccountProperties.ConfigurationMode == UspsConfigurationMode.POS)
                {
                    return context.package.Length > 0;
                }

                var rd = new ServiceDatas(context.shipment.ShipmentIdentifier.SiteName, siteService.SiteServiceCode);

                if ((rd.PreferredFlatRateGiftCard || rd.PreferredFlatRateEnvelope || rd.FirstClass))
                {
                    return context.package.Length > 0;
                }

                return true;
            }

            public static bool DimensionWidthIsRequiredInConfigurationMode(ValidationContext context)
            {
                if (context is null || context.shipment is null || context.package is null)
                {
                    return true;
                }

                SiteService siteService = context.shipment.RequestedService.Item as SiteService;
                if (siteService is null)
                {
                    return true;
                }

                if (posAccountProperties.ConfigurationMode == UspsConfigurationMode.POS)
                {
                    return context.package.Width > 0;
                }

                var rd = new ServiceDatas(context.shipment.ShipmentIdentifier.SiteName, siteService.SiteServiceCode);

                if ((rd.PreferredFlatRateGiftCard || rd.PreferredFlatRateEnvelope || rd.FirstClass))
                {
                    return context.package.Width > 0;
                }

                return true;
            }

            public static bool DimensionHeightIsRequiredInConfigurationMode(ValidationContext context)
            {
                if (context is null || context.shipment is null || context.package is null)
                {
                    return true;
                }

                SiteService siteService = context.shipment.RequestedService.Item as SiteService;
                if (siteService is null)
                {
                    return true;
                }

                if (posAccountProperties.ConfigurationMode == UspsConfigurationMode.POS)
                {
                    return context.package.Height > 0;
                }

                var rd = new ServiceDatas(context.shipment.ShipmentIdentifier.SiteName, siteService.SiteServiceCode);

                if ((rd.PreferredFlatRateGiftCard || rd.PreferredFlatRateEnvelope || rd.FirstClass))
                {
                    return context.package.Height > 0;
                }

                return true;
            }

            /// <summary>
            /// Passes at once in POS configuration. Otherwise it looks up the package's "Content -
            /// Hazmat" special service. Code 816 passes only if the service data allows hazmat
            /// carrier pickup, and 817 always fails. Any other code, or no such service, passes.
            /// </summary>
            public static Boolean PackageContainerRequiredHazardousMaterialsOrNoneWithContentNonRailroadHazardousMaterialsSelection(ValidationContext context)
            {
                if (posAccountProperties.ConfigurationMode == UspsConfigurationMode.POS)
                {
                    return true;
                }

                if (context is null || context.shipment is null || context.package is null)
                {
                    return true;
                }

                SiteService siteService = context.shipment.RequestedService.Item as SiteService;
                if (siteService is null)
                {
                    return true;
                }

                var reader = new PackageReader(context.shipment, context.package);
                PackageAccessorial packageAccessorial = reader.FindPackageSpecialService("Content - Hazmat");

                if (packageAccessorial != null)
                {
                    if (packageAccessorial.SpecialServicesCode == "816")
                    {
                        var rd = new ServiceDatas(context.siteName, siteService.SiteServiceCode);
                        return rd.HazmatCarrierPickup;
                    }
                    else if (packageAccessorial.SpecialServicesCode == "817")
                    {
                        return false;
                    }
                }

                return true;
            }

            /// <summary>
            /// Returns true on every path.
            /// </summary>
            public static Boolean ExpressMailIntlWithAdditionalHandlingNotAvailable(ValidationContext context)
            {
                if (context is null || context.shipment is null)
                {
                    return true;
                }

                SiteService siteService = context.shipment.RequestedService.Item as SiteService;
                if (siteService is null)
                {
                    return true;
                }

                var configurationMode = posAccountProperties.ConfigurationMode;

                return true;
            }

            /// <summary>
            /// Fails only when the account is not in POS configuration and the carrier service code
            /// is "POSRS". POS mode, or any other code, passes.
            /// </summary>
            public static Boolean POSRSIsNotApplicableForPOSConfiguration(ValidationContext context)
            {
                if (context is null || context.shipment is null)
                {
                    return true;
                }

                SiteService siteService = context.shipment.RequestedService.Item as SiteService;
                if (siteService is null)
                {
                    return true;
                }

                var configurationMode = posAccountProperties.ConfigurationMode;
                if (configurationMode != UspsConfigurationMode.POS && siteService.CarrierServiceCode == "POSRS")
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Predicates for customs data, contact names and size limits for POSI1, plus the SplitName
        /// and CheckUSTerritories helpers.
        /// </summary>
        internal sealed class USPSAdditionalValidationRulesFunctions
        {
            static USPSAdditionalValidationRulesFunctions()
            {
            }

            private USPSAdditionalValidationRulesFunctions()
            {
            }

            /// <summary>
            /// Checked only in POS configuration and only when the package lists commodities.
            /// Otherwise it passes.
            /// </summary>
            public static Boolean CommodityWeightsSmallerThanTotalWeight(ValidationContext context)
            {
                if (context is null || context.shipment is null || context.package is null)
                {
                    return true;
                }

                SiteService siteService = context.shipment.RequestedService.Item as SiteService;
                if (siteService is null)
                {
                    return true;
                }

                if (posAccountProperties.ConfigurationMode == UspsConfigurationMode.POS &&
                    context.package.PackageCommodityList != null && context.package.PackageCommodityList.Length != 0)
                {
                    // Each commodity adds weight times quantity. For example, 1.5 × 2 plus 0.5 × 1
                    // gives 3.5.
                    var commodityWeight = context.package.PackageCommodityList.Sum(commodity => commodity.CommodityWeight * (decimal)commodity.CommodityQuantity);
                    // The total covers the ActualWeight of every package in the shipment, while
                    // the commodity sum covers only the current package. With packages of 2 and 2,
                    // the total is 4, so 3.5 passes.
                    var totalWeight = context.shipment.Packages.Sum(package => package.ActualWeight);
                    return commodityWeight <= totalWeight;
                }

                return true;
            }

            /// <summary>
            /// Outside POS configuration this always passes. In POS mode, a shipment without export
            /// data fails for UscCanada services and for the destinations described below.
            /// </summary>
            public static Boolean IsRequired(ValidationContext context)
            {
                if (context is null || context.shipment is null)
                {
                    return true;
                }
                SiteService siteService = context.shipment.RequestedService.Item as SiteService;
                if (siteService is null)
                {
                    return true;
                }

                if (posAccountProperties.ConfigurationMode == UspsConfigurationMode.POS)
                {
                    // Existing export data satisfies the requirement before any service or
                    // destination check.
                    if (context.shipment.ShipmentExport != null)
                    {
                        return true;
                    }

                    var rd = new ServiceDatas(context.shipment.ShipmentIdentifier.SiteName, siteService.SiteServiceCode);
                    if (rd.UscCanada)
                    {
                        return false;
                    }

                    // Fails when the state passes CheckUSTerritories, or when the country is not
                    // "United States" (case-insensitive). For example, country "United States"
                    // with state "PR" passes, because CheckUSTerritories always returns false for
                    // PR.
                    if (CheckUSTerritories(context.shipment.ShipToAddress.State) ||
                        !context.shipment.ShipToAddress.CountryName.Equals("United States", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return false;
                    }
                }

                return true;
            }

            /// <summary>
            /// POS only. When the ship-to state passes CheckUSTerritories, or the country is not
            /// "United States", the package must list at least one commodity. Commodity weights are
            /// not inspected, so a commodity of weight 0 still satisfies the rule.
            /// </summary>
            public static Boolean PackageCommodityIsRequireEvenWeight0(ValidationContext context)
            {
                if (context is null || context.shipment is null || context.package is null)
                {
                    return true;
                }

                SiteService siteService = context.shipment.RequestedService.Item as SiteService;
                if (siteService is null)
                {
                    return true;
                }

                if (posAccountProperties.ConfigurationMode != UspsConfigurationMode.POS)
                {
                    return true;
                }

                if (CheckUSTerritories(context.shipment.ShipToAddress.State) ||
                    !context.shipment.ShipToAddress.CountryName.Equals("United States", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (context.package.PackageCommodityList is null || context.package.PackageCommodityList.Length == 0)
                    {
                        return false;
                    }
                }

                return true;
            }

            /// <summary>
            /// POS only. Both the ship-to and the ship-from contact names must split into a
            /// non-empty first and last part. "Ann Lee" passes, "Ann" fails because it has no
            /// space, and "Ann " fails because its last part is empty.
            /// </summary>
            public static Boolean RequireFullToAndFrom(ValidationContext context)
            {
                if (posAccountProperties.ConfigurationMode != UspsConfigurationMode.POS)
                {
                    return true;
                }

                if (context is null || context.shipment is null || context.package is null)
                {
                    return true;
                }

                SiteService siteService = context.shipment.RequestedService.Item as SiteService;
                if (siteService is null)
                {
                    return true;
                }

                string firstNameTo;
                string lastNameTo;
                string firstNameFrom;
                string lastNameFrom;

                if (SplitName(context.shipment.ShipToAddress.ContactName, " ", out firstNameTo, out lastNameTo))
                {
                    if (firstNameTo.Length == 0 || lastNameTo.Length == 0)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }

                if (SplitName(context.shipment.ShipFromAddress.ContactName, " ", out firstNameFrom, out lastNameFrom))
                {
                    if (firstNameFrom.Length == 0 || lastNameFrom.Length == 0)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }

                return true;
            }

            /// <summary>
            /// POS only, and only for destinations whose country is not "United States". Each
            /// commodity needs a harmonized code of at least 6 characters, so "12345" fails and
            /// "123456" passes. A package with no commodities passes this rule.
            /// </summary>
            public static Boolean CommodityIsRequiredAndMinimumCompleteHarmonizedCodeLength10(ValidationContext context)
            {
                if (posAccountProperties.ConfigurationMode != UspsConfigurationMode.POS)
                {
                    return true;
                }

                if (context is null || context.shipment is null || context.package is null)
                {
                    return true;
                }

                SiteService siteService = context.shipment.RequestedService.Item as SiteService;
                if (siteService is null)
                {
                    return true;
                }

                if (context.shipment.ShipToAddress.CountryName.Equals("United States",
                StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }

                if (context.package.PackageCommodityList != null && context.package.PackageCommodityList.Length != 0)
                {
                    foreach (var commodity in context.package.PackageCommodityList)
                    {
                        if (string.IsNullOrEmpty(commodity.HarmonizedCode) || commodity.HarmonizedCode.Length < 6)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }

            /// <summary>
            /// POS only. When the package has the special service named "Include Pay On Use Return
            /// Label", the Area of both ZIPs must be exactly 4 characters that int.TryParse
            /// accepts. The origin ZIP is the account's EntryZip when set, otherwise the ship-from
            /// postal code. The destination is the ship-to postal code.
            /// </summary>
            public static Boolean DropOffPkgPickupDateTimeReqForNDAAndTwoDay(ValidationContext context)
            {
                if (posAccountProperties.ConfigurationMode != UspsConfigurationMode.POS)
                {
                    return true;
                }

                if (context.package.SpecialServices.Any(x => x.SpecialServiceName == "Include Pay On Use Return Label"))
                {
                    var fromZipCode = new PostalCodeInfo(string.IsNullOrEmpty(posAccountProperties.EntryZip) ? context.shipment.ShipFromAddress.PostalCode : posAccountProperties.EntryZip).Area;
                    int tempInt;
                    if (string.IsNullOrEmpty(fromZipCode) || fromZipCode.Length != 4 || !int.TryParse(fromZipCode, out tempInt))
                    {
                        return false;
                    }

                    var toZipCode = new PostalCodeInfo(context.shipment.ShipToAddress.PostalCode).Area;
                    if (string.IsNullOrEmpty(toZipCode) || toZipCode.Length != 4 || !int.TryParse(toZipCode, out tempInt))
                    {
                        return false;
                    }
                }

                return true;
            }

            /// <summary>
            /// Returns false with both outputs empty when the splitter does not occur, and a null
            /// or empty splitter becomes a space. IndexOf searches for the whole splitter, but
            /// Split uses only its first character. Two parts become the first and last name.
            /// Otherwise the last part is the last name and the rest are rejoined with spaces, so
            /// "Mary Ann Lee" gives "Mary Ann" and "Lee".
            /// </summary>
            private static Boolean SplitName(string contactName, string splitter, out string firstName, out string lastName)
            {
                firstName = string.Empty;
                lastName = string.Empty;

                if (string.IsNullOrEmpty(splitter))
                {
                    splitter = " ";
                }

                var index = contactName.IndexOf(splitter);
                if (index <= -1)
                {
                    return false;
                }

                var names = contactName.Split(splitter.ToCharArray()[0]);

                if (names.Length == 2)
                {
                    firstName = names[0];
                    lastName = names[1];
                }
                else
                {
                    firstName = string.Join(" ", names.Take(names.Length - 1));
                    lastName = names.Last();
                }

                return true;
            }

            /// <summary>
            /// True only when UsStateLookup recognizes the state and it is not PR or VI
            /// (case-insensitive). So "pr" yields false whatever the lookup says.
            /// </summary>
            public static Boolean CheckUSTerritories(string state)
            {
                // check state in the US
                bool correctState = UsStateLookup.States.IsState(state);
                return correctState && !(state.Equals("PR", StringComparison.InvariantCultureIgnoreCase) ||
                                        state.Equals("VI", StringComparison.InvariantCultureIgnoreCase));
            }

            /// <summary>
            /// POS only. For carrier service code "POSI1" the package height must be at least 4, so
            /// 3.9 fails and 4 passes. Other codes and modes pass.
            /// </summary>
            public static Boolean MinimumHeightForInternationalFirstClass(ValidationContext context)
            {
                if (context is null || context.shipment is null || context.package is null)
                {
                    return true;
                }

                SiteService siteService = context.shipment.RequestedService.Item as SiteService;
                if (siteService is null)
                {
                    return true;
                }

                var configurationMode = posAccountProperties.ConfigurationMode;
                if (configurationMode == UspsConfigurationMode.POS)
                {
                    if (siteService.CarrierServiceCode == "POSI1")
                    {
                        var siteServiceNew = context.shipment.RequestedService.Item as SiteService;
                        if ((siteServiceNew != null) && siteServiceNew.CarrierServiceCode == "POSI1")
                        {
                            return context.package.Height >= (decimal)4;
                        }
                    }
                }

                return true;
            }

            /// <summary>
            /// POS only. For carrier service code "POSI1" the length must lie between 6 and 24
            /// inclusive, so 24 passes while 5 and 24.5 fail. Other codes and modes pass.
            /// </summary>
            public static Boolean LengthLimitsForInternationalFirstClass(ValidationContext context)
            {
                if (context is null || context.shipment is null || context.package is null)
                {
                    return true;
                }

                SiteService siteService = context.shipment.RequestedService.Item as SiteService;
                if (siteService is null)
                {
                    return true;
                }

                var configurationMode = posAccountProperties.ConfigurationMode;
                if (configurationMode == UspsConfigurationMode.POS)
                {
                    if (siteService.CarrierServiceCode == "POSI1")
                    {
                        return ((context.package.Length >= (decimal)6) && (context.package.Length <= (decimal)24));
                    }
                }

                return true;
            }
        }
    }
}
