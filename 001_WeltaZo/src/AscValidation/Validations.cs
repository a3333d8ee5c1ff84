using System;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;
using AscAccounts;


namespace AscValidation
{
    /// <summary>
    /// Rate-time checks: account shipper number and processing location raise warnings only, and
    /// missing required export data is an error. Ship-time check: a package with no commodities is
    /// critical, because the request building needs them.
    /// </summary>
    class AscShipmentRuleSet : ValidationRuleSet
    {
        public AscShipmentRuleSet(ValidationContext context)
        {
            if (context.Stage == ValidationTrigger.PackageRate)
            {
                Add(new ValidationRule()
                {
                    Type = ValidationSeverity.Warning,
                    Rule = AscValidationRules.ValidateShipperNumber,
                    Message = MessageKeys.Exceptions.Validation.Account.ShipperNumberRequired
                });

                Add(new ValidationRule()
                {
                    Type = ValidationSeverity.Warning,
                    Rule = AscValidationRules.ValidateProcessingLocation,
                    Message = MessageKeys.Exceptions.Validation.Account.ProcessingLocationRequired
                });

                Add(new ValidationRule()
                {
                    Type = ValidationSeverity.Error,
                    Rule = AscValidationRules.ValidateShipmentExport,
                    Message = MessageKeys.Exceptions.Validation.ShipmentExport.IsRequired
                });
            }

            if (context.Stage == ValidationTrigger.ShipPackage)
            {
                Add(new ValidationRule()
                {
                    Type = ValidationSeverity.Critical,
                    Rule = AscValidationRules.ValidatePackageCommodities,
                    Message = MessageKeys.Exceptions.Validation.PackageCommodity.IsRequired
                });
            }
        }
    }


    internal sealed class AscValidationRules
    {
        private AscValidationRules() { }

        public static bool ValidateShipperNumber(ValidationContext context)
        {
            // A missing context or carrier abbreviation passes, so this rule fails only when an
            // account is resolvable and its value is empty.
            if (context == null || context.ShipmentInfo == null) return true;
            if (string.IsNullOrEmpty(context.SiteCarrierAbbreviation)) return true;

            AscAccountProperties props = ManagedAccountProperties(context);

            if (props == null || string.IsNullOrEmpty(props.ShipperNumber)) return false;

            return true;
        }

        public static bool ValidateProcessingLocation(ValidationContext context)
        {
            if (context == null || context.ShipmentInfo == null) return true;
            if (string.IsNullOrEmpty(context.SiteCarrierAbbreviation)) return true;

            AscAccountProperties props = ManagedAccountProperties(context);

            if (props == null || string.IsNullOrEmpty(props.ProcessingLocation)) return false;

            return true;
        }

        /// <summary>
        /// Falls back to loading ASC properties straight from the database when the managed account
        /// carries none. Returns null when the shipment has no site account.
        /// </summary>
        private static AscAccountProperties ManagedAccountProperties(ValidationContext context)
        {
            if (context != null && context.ShipmentInfo != null && context.ShipmentInfo.SiteAccount != null)
            {
                var anAccount = AccountManager.Instance.ForSite(context.ShipmentInfo.ShipmentIdentifier.SiteName)
                                                       .Get(context.ShipmentInfo.SiteAccount);

                if (anAccount.AccountProperties == null || anAccount.AccountProperties.Item == null)
                {
                    return AscAccountRepository.LoadAscAccountProperties(anAccount);
                }
                return anAccount.AccountProperties.Item as AscAccountProperties;
            }
            return null;
        }

        /// <summary>
        /// Export data is required for any destination other than Puerto Rico, the U.S. Virgin
        /// Islands or the United States. The territory names are compared case-insensitively
        /// against the exact strings below, so they must match the country names used elsewhere.
        /// </summary>
        public static bool ValidateShipmentExport(ValidationContext context)
        {
            if (context == null || context.ShipmentInfo == null) return true;
            if (context.ShipmentInfo.ShipToAddress == null) return true;

            if (String.Compare(context.ShipmentInfo.ShipToAddress.CountryName, "puerto rico", true) != 0 &&
                String.Compare(context.ShipmentInfo.ShipToAddress.CountryName, "virign islands (u.s.)", true) != 0 &&
                String.Compare(context.ShipmentInfo.ShipToAddress.CountryName, "united states", true) != 0)
                return context.ShipmentInfo.ShipmentExport != null;

            // For the United States with a recognised state code, VI and PR are treated as
            // domestic, while every other state requires export data. An unrecognised state
            // passes.
            if (context.ShipmentInfo.ShipToAddress.CountryName.ToLower() == "united states" && CountryLookup.StateUtility.Instance.IsStateCode(context.ShipmentInfo.ShipToAddress.State))
            {
                if (String.Compare(context.ShipmentInfo.ShipToAddress.State, "VI", true) == 0 ||
                    String.Compare(context.ShipmentInfo.ShipToAddress.State, "PR", true) == 0)
                    return true;

                return context.ShipmentInfo.ShipmentExport != null;
            }

            return true;
        }

        public static bool ValidatePackageCommodities(ValidationContext context)
        {
            if (context == null || context.ShipmentInfo == null || context.Package == null) return true;
            // Passes only when at least one commodity is present. A null list and an empty list
            // both fail.
            if (context.Package.PackageCommodityList != null && context.Package.PackageCommodityList.Length > 0) return true;
            return false;
        }

        /// <summary>
        /// The dimension checks fail on a missing context and on any value of zero or less. None of
        /// them is added by the rule set above.
        /// </summary>
        public static bool ValidateLength(ValidationContext context)
        {
            if (context == null || context.Package == null) return false;
            if (context.Package.Length <= 0) return false;
            return true;
        }

        public static bool ValidateWidth(ValidationContext context)
        {
            if (context == null || context.Package == null) return false;
            if (context.Package.Width <= 0) return false;
            return true;
        }

        public static bool ValidateHeight(ValidationContext context)
        {
            if (context == null || context.Package == null) return false;
            if (context.Package.Height <= 0) return false;
            return true;
        }
    }
}
