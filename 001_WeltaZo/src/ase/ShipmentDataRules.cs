using System;
using System.Collections.Generic;
using System.Linq;

#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.DataObjects.Common;
#endif
using WeltaZo.Integration.DataObjects.Shipping;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using ase.dataProcessing.dataValidation.Extensions;
using ase.Dependencies.MasterData.enums;
using ase.dataProcessing.dataValidation;
using ase.Rules;
#endif
using App.Shipping.Support;
using qg;

namespace ase
{
    /// <summary>
    /// Rules that check one package's hazardous-goods data; each returns true to pass and false to
    /// fail, and a missing shipment or package always passes.
    /// </summary>
    internal static class ShipmentDataRules
    {
        public static bool ShipmentHazmatWithHazContents(qZ context)
        {
            if (context.Shipment == null || context.Package == null)
            {
                return true;
            }

            // Without special services, res stays false and the rule passes.
            bool res = false;
            // get DG flag from SpecialServices
            if (context.Package.SpecialServices != null && context.Package.SpecialServices.Count() > 0)
            {
                // Check the special Services for Hazmat 
                var SpecialServicesHAZARDOUSMATERIALS = new List<SpecialService>(context.Package.SpecialServices);
                // ToLower on the name throws if any special service has a null name; the other
                // rules use string.Compare, which accepts null.
                res = SpecialServicesHAZARDOUSMATERIALS.Exists(delegate (SpecialService accessorial)
                {
                    return (accessorial.SpecialServiceName.ToLower() == "hazardous materials");
                });
                
                // If dry ice in list 
                if (res)
                {
                    // A package marked as both hazardous materials and dry ice skips the
                    // destination limits below.
                    if (SpecialServicesHAZARDOUSMATERIALS.Exists(delegate (SpecialService accessorial)
                    {
                        return (accessorial.SpecialServiceName.ToLower() == "dry ice");
                    }))
                    {
                        res = false;
                    }
                }
            }

            if (res)
            {
                // next example throws invalid cast exception if I don't check whether service is site service
                SiteService serviceType = context.Shipment.RequestedService.Item as SiteService;
                if (serviceType == null)
                {
                    return true;
                }

                SiteServiceInspector serviceValue = new SiteServiceInspector(context.Shipment.ShipmentIdentifier.SiteName, serviceType.SiteServiceCode);

                // The destination limits below apply only to the service with mnemonic "UPSG";
                // every other service passes.
                if (serviceValue.Abbreviation.Equals("UPSG"))
                {
                    // validate that the destination isn't limited
                    if (context.Shipment.ShipToAddress.CountryName.Equals("United States", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // These comparisons throw if the ShipTo state or postal code is null.
                        if (context.Shipment.ShipToAddress.State.Equals("AK", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // invalid
                            return false;
                        }
                        if (context.Shipment.ShipToAddress.State.Equals("HI", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // invalid
                            return false;
                        }
                        if (context.Shipment.ShipToAddress.State.Equals("PR", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // invalid
                            return false;
                        }
                        // Only the exact postal code "90704" with state CA is blocked; postal code
                        // extensions do not match.
                        if (context.Shipment.ShipToAddress.State.Equals("CA", StringComparison.InvariantCultureIgnoreCase)
                            && context.Shipment.ShipToAddress.PostalCode.Equals("90704", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // invalid
                            return false;
                        }
                    }

                    // Puerto Rico is blocked whether it is given as a country name or as a US
                    // state.
                    if (context.Shipment.ShipToAddress.CountryName.Equals("Puerto Rico", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // invalid
                        return false;
                    }
                }
            }

            return true;
        }

        public static bool ShipmentHazmatWithoutHazContents(qZ context)
        {
            if (context.Shipment == null || context.Package == null)
            {
                return true;
            }

            // With no declared contents there is nothing to check, so the package passes.
            if (context.Package.PackageHazmatList == null || context.Package.PackageHazmatList.Length == 0)
            {
                return true;
            }

            // Declared contents with no special services fail, since the hazardous materials
            // service cannot be present.
            if (context.Package.SpecialServices == null)
            {
                return false;
            }

            // Check the special Services for Hazmat
            var SpecialServicesHAZARDOUSMATERIALS = new List<SpecialService>(context.Package.SpecialServices);
            return SpecialServicesHAZARDOUSMATERIALS.Exists(delegate (SpecialService accessorial) { return string.Compare(accessorial.SpecialServiceName, "hazardous materials", true) == 0; });
        }

        public static bool ShipmentHazContentsWithoutHazmat(qZ context)
        {
            if (context.Shipment == null || context.Package == null)
            {
                return true;
            }

            // get DG flag from SpecialServices 
            if (context.Package.SpecialServices != null && context.Package.SpecialServices.Count() > 0)
            {
                // Check the special Services for Hazmat
                var SpecialServicesHAZARDOUSMATERIALS = new List<SpecialService>(context.Package.SpecialServices);
                // Declared contents are required only when the hazardous materials service is
                // present; the service alone, with no contents, fails.
                if (SpecialServicesHAZARDOUSMATERIALS.Exists(delegate (SpecialService accessorial) { return string.Compare(accessorial.SpecialServiceName, "hazardous materials", true) == 0; }))
                {
                    // return flag (packages contents exists...)
                    if (context.Package.PackageHazmatList == null || context.Package.PackageHazmatList.Length == 0)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public static bool ShipmentHazUnsupportedUNID(qZ context)
        {
            // Each UN number is listed with and without the "UN" prefix so that both forms match
            // exactly; the match is case-sensitive.
            string[] UNIDALL = new string[] { "UN3090", "UN3091", "UN3480", "UN3481", "3090", "3091", "3480", "3481" };

            string[] IBRARR = new string[] { "AE", "AU", "BG", "BR", "CN", "CR", "ID", "IL", "IN", "IO", "MO", "MX", "NZ", "RO", "SA", "SK", "TH", "TR", "VI", "VN" };

            if (context.Shipment == null || context.Package == null)
            {
                return true;
            }

            // get DG flag from SpecialServices 
            if (context.Package.SpecialServices != null && context.Package.SpecialServices.Count() > 0)
            {
                // Check the special Services for Hazmat
                var SpecialServicesHAZARDOUSMATERIALS = new List<SpecialService>(context.Package.SpecialServices);
                if (SpecialServicesHAZARDOUSMATERIALS.Exists(delegate (SpecialService accessorial)
                { return string.Compare(accessorial.SpecialServiceName, "hazardous materials", true) == 0; }))
                {
                    // The country name is turned into a code before comparing against the
                    // two-letter list.
                    var cod = RatingLookups.CountryLookup.ResolveCountry(context.Shipment.ShipToAddress.CountryName);
                    if (IBRARR.Contains(cod?.IsoAlpha2))
                    {
                        if (context.Package.PackageHazmatList != null && context.Package.PackageHazmatList.Length > 0)
                        {
                            foreach (PackageHazmat haz in context.Package.PackageHazmatList)
                            {
                                // For the listed destination countries every declared item must
                                // have one of the listed UN numbers; a single other item fails the
                                // package.
                                if (!UNIDALL.Contains(haz.UNIDNumber))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }

        public static bool ShipmentHazUnsupportedServiceType(qZ context)
        {
            if (context.Shipment == null || context.Package == null)
            {
                return true;
            }

            // A package with no special services cannot carry the hazardous materials service and
            // passes.
            if (context.Package.SpecialServices == null)
            {
                return true;
            }

            SiteService serviceType = context.Shipment.RequestedService.Item as SiteService;
            if (serviceType == null)
            {
                return true;
            }

            SiteServiceInspector serviceValue = new SiteServiceInspector(context.Shipment.ShipmentIdentifier.SiteName, serviceType.SiteServiceCode);
            if (serviceValue.IsHazSupported)
            {
                // Anything is fine
                return true;
            }
            else
            {
                var SpecialServicesHAZARDOUSMATERIALS = new List<SpecialService>(context.Package.SpecialServices);
                // On services without hazardous support, a hazardous package fails only when its
                // actual weight is above MaxAllowedPounds; lighter packages pass.
                return !(SpecialServicesHAZARDOUSMATERIALS.Exists(delegate (SpecialService accessorial) { return string.Compare(accessorial.SpecialServiceName, "hazardous materials", true) == 0; })
                            && context.Package.ActualWeight > SiteServiceInspector.MaxAllowedPounds);
            }
        }

        public static bool ShipmentHazExcessiveUNID(qZ context)
        {
            if (context.Shipment == null || context.Package == null)
            {
                return true;
            }

            if (context.Package.PackageHazmatList == null)
            {
                return true;
            }
            // At most three declared items per package; an empty list passes.
            return context.Package.PackageHazmatList.Length <= 3;
        }

        public static bool ShipmentHazUnsupportedRegulationIndicator(qZ context)
        {
            if (context.Shipment == null || context.Package == null)
            {
                return true;
            }

            if (context.Package.PackageHazmatList == null)
            {
                return true;
            }

            foreach (var hazMat in context.Package.PackageHazmatList)
            {
                string regulationIndicator;
                // Items without a regulation indicator are skipped rather than rejected.
                if (hazMat.RegulationIndicator.HasValue)
                {
                    // The enum is compared by its name, uppercased, against the supported
                    // regulation names.
                    regulationIndicator = hazMat.RegulationIndicator.ToString() ?? string.Empty;

                    var supportedRegulationIndicators = new List<string>(new[] { "ADR", "CFR", "IATA", "TDG" });
                    if (!supportedRegulationIndicators.Contains(regulationIndicator.ToUpper()))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Regulatory quantity code LR is not supported
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static bool ShipmentHazUnsupportedQuantityLimitedIndicator(qZ context)
        {
            if (context.Shipment == null || context.Package == null)
            {
                return true;
            }

            if (context.Package.PackageHazmatList == null || context.Package.PackageHazmatList.Length == 0)
            {
                return true;
            }

            // The comparison ignores case, so "lr" is also rejected; a null code does not match.
            if (context.Package.PackageHazmatList.Any(x => string.Compare(x.RegulatoryQuantityCode, "LR", true) == 0))
            {
                return false;
            }

            return true;
        }

        public static bool ShipmentContainsHazmatMissingClassOrDivision(qZ context)
        {
            if (context.Shipment == null || context.Package == null)
            {
                return true;
            }

            if (context.Package.PackageHazmatList == null)
            {
                return true;
            }

            foreach (var hazMat in context.Package.PackageHazmatList)
            {
                // Every item needs a class or division number, whatever its regulation indicator.
                if (string.IsNullOrEmpty(hazMat.ClassDivisionNumber))
                {
                    return false;
                }
            }
            return true;
        }

        public static bool HazSpclProvTextIndicatorIsMissing(qZ context)
        {
            if (context.Shipment == null || context.Package == null)
            {
                return true;
            }

            if (context.Package.PackageHazmatList == null)
            {
                return true;
            }

            foreach (PackageHazmat hazMat in context.Package.PackageHazmatList)
            {
                // Only IATA items need packing instructions; a missing indicator is not IATA.
                if (hazMat.RegulationIndicator == RegulationIndicator.IATA
                    && string.IsNullOrEmpty(hazMat.PackingInstructions))
                {
                    return false;
                }                
            }
            
            return true;
        }

        public static bool HazSpclProvTextPackageTypeIsMissing(qZ context)
        {
            if (context.Shipment == null || context.Package == null)
            {
                return true;
            }

            if (context.Package.PackageHazmatList == null)
            {
                return true;
            }

            foreach (PackageHazmat hazMat in context.Package.PackageHazmatList)
            {
                // Only IATA items need a packaging type.
                if (hazMat.RegulationIndicator == RegulationIndicator.IATA
                    && string.IsNullOrEmpty(hazMat.PackagingType))
                {
                    return false;
                }
            }

            return true;
        }

        public static bool ShipmentContainsMissingEmergencyPhone(qZ context)
        {
            if (context.Shipment == null || context.Package == null)
            {
                return true;
            }

            if (context.Package.PackageHazmatList == null)
            {
                return true;
            }

            foreach (var hazMat in context.Package.PackageHazmatList)
            {
                // Only CFR items must carry an emergency phone number.
                if (hazMat.RegulationIndicator == RegulationIndicator.CFR
                        && string.IsNullOrEmpty(hazMat.EmergencyPhone))
                {
                    return false;
                }
            }
            return true;
        }

        public static bool HazmatEmergencyPhoneContactIsMissing(qZ context)
        {
            if (context.Shipment == null || context.Package == null)
            {
                return true;
            }

            if (context.Package.PackageHazmatList == null)
            {
                return true;
            }

            foreach (var hazMat in context.Package.PackageHazmatList)
            {
                // CFR items always need an emergency contact; items under other regulations need
                // one only once a phone number is given.
                if (hazMat.RegulationIndicator == RegulationIndicator.CFR && string.IsNullOrEmpty(hazMat.EmergencyPhoneContact))
                {
                    return false;
                }

                if (hazMat.RegulationIndicator.HasValue && !string.IsNullOrEmpty(hazMat.EmergencyPhone) && string.IsNullOrEmpty(hazMat.EmergencyPhoneContact))
                {
                    return false;
                }
            }
            return true;
        }

        public static bool HazmatEmergencyPhoneEqualToEmergencyContact(qZ context)
        {
            if (context.Shipment == null || context.Package == null)
            {
                return true;
            }

            if (context.Package.PackageHazmatList == null)
            {
                return true;
            }

            foreach (var hazMat in context.Package.PackageHazmatList)
            {
                // Equality ignores case, and two null or two empty values also count as equal, so
                // an item with a regulation indicator whose phone and contact are both blank
                // fails.
                if (hazMat.RegulationIndicator.HasValue
                    && string.Compare(hazMat.EmergencyPhone, hazMat.EmergencyPhoneContact, true) == 0)
                {
                    return false;
                }
            }

            return true;
        }

        public static bool EmergencyPhoneHasValidCharacters(qZ context)
        {
            if (context.Shipment == null || context.Package == null)
            {
                return true;
            }

            if (context.Package.PackageHazmatList == null)
            {
                return true;
            }

            foreach (PackageHazmat haz in context.Package.PackageHazmatList)
            {
                // A blank phone passes here; the presence rules above decide whether one is
                // required.
                if (!String.IsNullOrEmpty(haz.EmergencyPhone))
                {
                    bool extOptFound = false;
                    // EXT & OPT uppercase
                    // 'EXT' and 'OPT' are valid lettered entries.
                    bool result = haz.EmergencyPhone.Any(x => char.IsLetter(x));
                    if (result)
                    {
                        // All letters are joined together, so "EXT" split by digits or spaces
                        // still counts, while mixed or lowercase letters such as "ext" fail.
                        String value = new String(haz.EmergencyPhone.Where(x => char.IsLetter(x)).ToArray());
                        if (!value.Equals("EXT") && !value.Equals("OPT"))
                        {
                            return false;
                        }

                        extOptFound = true;
                    }

                    for (int i = 0; i < haz.EmergencyPhone.Length; i++)
                    {
                        char c = haz.EmergencyPhone[i];
                        // Whitespace is allowed only when EXT or OPT was found; otherwise only
                        // digits, '.', '+', '(', ')' and '-' are allowed.
                        if (!char.IsLetter(c) && !(char.IsWhiteSpace(c) && extOptFound) && !char.IsDigit(c) && !c.Equals('.')
                            && !c.Equals('+') && !c.Equals('(') && !c.Equals(')') && !c.Equals('-'))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        //There contains atleast one hazmat package in the shipment which has AllPackedInOneFlag is true
        //And Q Value amount not present
        public static bool PackageHazmatMissingAllPackedInOnePackageQValueValue(qZ context)
        {
            if (context.Shipment == null || context.Package == null)
            {
                return true;
            }

            if (context.Package.PackageHazmatList == null)
            {
                return true;
            }

            // When any item is marked all packed in one, every item, not just the marked ones,
            // needs a Q value.
            if (context.Package.PackageHazmatList.FirstOrDefault(x => x.AllPackedInOneFlag) != null)
            {
                foreach (var packageHaz in context.Package.PackageHazmatList)
                {
                    if (!packageHaz.QValue.HasValue)
                    {
                        return false;
                    }

                    decimal temp = packageHaz.QValue.GetValueOrDefault();
                    // A Q value must lie in the range above 0 up to 1; for example 0.5 and 1 pass,
                    // while 0 and 1.01 fail.
                    if (temp <= Decimal.Zero || temp > Decimal.One)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        internal static bool PackageHazmatMissingPackagingTypeQuantityValue(qZ context)
        {
            // This rule does not check Shipment; only a null context or package passes early.
            if (context == null || context.Package == null)
            {
                return true;
            }

            if (context.Package.PackageHazmatList == null || context.Package.PackageHazmatList.Length == 0)
            {
                return true;
            }

            foreach (PackageHazmat packageHaz in context.Package.PackageHazmatList)
            {
                // A packaging type with a quantity of zero fails; an item with no packaging type
                // passes whatever its quantity.
                if (!String.IsNullOrEmpty(packageHaz.PackagingType) && packageHaz.PackagingTypeQuantity == 0)
                {
                    return false;
                }
            }
            return true;
        }

        internal static bool PackageHazmatMissingTransportationMode(qZ context)
        {
            if (context == null || context.Package == null)
            {
                return true;
            }

            // Traverse all packages
            if (context.Package.PackageHazmatList == null || context.Package.PackageHazmatList.Length == 0)
            {
                return true;
            }

            foreach (PackageHazmat haz in context.Package.PackageHazmatList)
            {
                // if regulation indicator is ADR then TransporationMode is not applicable so skip
                if (haz.RegulationIndicator.HasValue)
                {
                    // ADR items are skipped whatever their other fields hold.
                    if (haz.RegulationIndicator.Value == RegulationIndicator.ADR)
                    {
                        continue;
                    }
                }
                // if CAOF is set then Transportation mode is not applicable so skip
                if (haz.CargoAircraftOnlyFlag == false)
                {
                    // also if regulatory modes code is not LQ/FR skip
                    if (haz.RegulatoryQuantityCode == "LQ" || haz.RegulatoryQuantityCode == "FR")
                    {
                        if (String.IsNullOrEmpty(haz.TransportationMode))
                        {
                            return false;
                        }
                        else
                        {
                            // check strings allowed
                            if (!(new string[] { 
                                    "Ground",
                                    "Passenger Aircraft",
                                    "Cargo Aircraft Only",
                                    "CAO"
                                }.Any(x => x.Equals(haz.TransportationMode, StringComparison.OrdinalIgnoreCase)))
                            )
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }
    }
}
