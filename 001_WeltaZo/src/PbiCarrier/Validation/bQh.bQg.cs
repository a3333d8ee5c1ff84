using System;
using System.Linq;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.CarrierModule;
#endif
using WeltaZo.Integration.DataObjects.Management;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.ValidationRules;
#endif
using qg;
using PbiCarrier.Data;

namespace PbiCarrier.Validation
{
    /// <summary>
    /// The PBI rules on the qg rule sets. Only the failing rule of the shipment trigger is added:
    /// the qg validator reports failures alone, and the other rules of the carrier only warned
    /// (export record) or passed without a warning (commodities), so none of them stops a shipment.
    /// </summary>
    internal class PbiShipmentValidator : rh
    {
        /// <summary>
        /// Rules are added only for the Initial and Complete levels; any other level produces an
        /// empty collection.
        /// </summary>
        public PbiShipmentValidator(qZ context)
        {
            if (context.rc == qX.qF)
            {
                this.Add(new qM
                {
                    qT = qE.qF,
                    qN = PbiValidationRules.IsShipperNumberPresent,
                    qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Account.ShipperNumberRequired
                });
#if VALIDATION_WARNINGS // the rule validator (QualityGateway) reports failures alone: these rules only warn or pass without a warning
                // A missing export record only warns at the initial level. The package commodity
                // rules below check export data again at the complete level.
                this.Add(new ValidationRule
                {
                    Result = ValidationResult.Warn,
                    RuleFunction = PbiValidationRules.IsShipmentExportPresent,
                    MessageKey = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.ShipmentExport.IsRequired
                });
#endif
            }
#if VALIDATION_WARNINGS // the rule validator (QualityGateway) reports failures alone: these rules only warn or pass without a warning
            if (context.Level == ValidationLevel.Complete)
            {
                this.Add(new ValidationRule
                {
                    Result = ValidationResult.PassNowarn,
                    RuleFunction = PbiValidationRules.IsPackageCommodityPresent,
                    MessageKey = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.PackageCommodity.IsRequired
                });
                this.Add(new ValidationRule
                {
                    Result = ValidationResult.PassNowarn,
                    RuleFunction = PbiValidationRules.AreCommodityWeightsPoundsOrKilograms,
                    MessageKey = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.PackageCommodity.CommodityWeightMustBePoundsOrKilograms
                });
            }
#endif
        }
    }

    internal sealed class PbiValidationRules
    {
        private PbiValidationRules()
        {
        }
        /// <summary>
        /// Accounts with no site account number pass this check, so only accounts that have a
        /// number are required to carry a ShipperID.
        /// </summary>
        public static bool IsShipperNumberPresent(qZ context)
        {
            if (context == null || context.Shipment == null)
            {
                return true;
            }

            if (context.Shipment.SiteAccount == null || string.IsNullOrEmpty(context.Shipment.SiteAccount.SiteAccountNumber))
            {
                return true;
            }

            var acctProps = GetPbiAccountProperties(context);
            if (acctProps == null || string.IsNullOrEmpty(acctProps.ShipperID))
            {
                return false;
            }

            return true;
        }

        private static PbiAccountProperties GetPbiAccountProperties(qZ context)
        {
            if (context != null && context.Shipment != null && context.Shipment.SiteAccount != null)
            {
                var account = at.dD.dK.eA(context.SiteName).GetAccountByIdentifier(context.Shipment.SiteAccount);
                // Falls back to reading the properties from the database when the loaded account
                // carries none.
                if (account.AccountProperties == null || account.AccountProperties.Item == null)
                {
                    return PbiAccountData.GetAccountProperties(account);
                }

                // An account whose properties belong to another carrier yields null here, which
                // fails the shipper number check.
                return account.AccountProperties.Item as PbiAccountProperties;
            }
            return null;
        }

#if VALIDATION_WARNINGS // only the export record warning calls it, and the embargoed states it reads stand nowhere
        /// <summary>
        /// True means valid. Destinations outside the US, Puerto Rico and the Virgin Islands need
        /// ShipmentExport; country names are compared ignoring case.
        /// </summary>
        public static bool IsShipmentExportPresent(ValidationContext context)
        {
            if (context == null || context.Shipment == null)
            {
                return true;
            }

            if (context.Shipment.ShipToAddress == null)
            {
                return true;
            }

            // If neither of these tests are true then ShipmentExport is required.
            if (string.Compare(context.Shipment.ShipToAddress.CountryName, "united states", true) != 0 &&    // not in US
                string.Compare(context.Shipment.ShipToAddress.CountryName, "puerto rico", true) != 0 &&      // not in Puerto Rico
                string.Compare(context.Shipment.ShipToAddress.CountryName, "virign islands (u.s.)", true) != 0)    // not in Virgin Islands
            {
                return (context.Shipment.ShipmentExport != null);
            }

            // The shipment is going to the US so a special circumstance exists.
            // If the shipment is going to US embargoed states, ShipmentExport is required.
            if (context.Shipment.ShipToAddress.CountryName.ToLower() == "united states" && WeltaZo.Rating.Geography.UnitedStates.States.IsEmbargoed(context.Shipment.ShipToAddress.State))
            {
                // Virgin Islands and Puerto Rico are US "States" but not embargoed.
                return ((string.Compare(context.Shipment.ShipToAddress.State, "VI", true) == 0) ||
                        (string.Compare(context.Shipment.ShipToAddress.State, "PR", true) == 0) ||
                        (context.Shipment.ShipmentExport != null));
            }

            // US non-embargoed states, Puerto Rico and the Virgin Islands need no export record.
            return true;
        }
#endif

        public static bool IsPackageCommodityPresent(qZ context)
        {
            if (context == null || context.Shipment == null || context.Package == null)
            {
                return true;
            }

            if (context.Shipment.ShipmentExport == null)
            {
                // not required, only when shipmentexport is included
                return true;
            }

            // An empty commodity array fails the same way as a null one.
            return (context.Package.PackageCommodityList != null && context.Package.PackageCommodityList.Length > 0);
        }

        /// <summary>
        /// HasLength, HasWidth and HasHeight treat zero, negative values and a missing package as
        /// invalid. None of them is added by PbiShipmentValidator.
        /// </summary>
        public static bool HasLength(qZ context)
        {
            if (context == null || context.Package == null)
            {
                return false;
            }

            if (context.Package.Length <= 0)
            {
                return false;
            }

            return true;
        }

        public static bool HasWidth(qZ context)
        {
            if (context == null || context.Package == null)
            {
                return false;
            }

            if (context.Package.Width <= 0)
            {
                return false;
            }

            return true;
        }

        public static bool HasHeight(qZ context)
        {
            if (context == null || context.Package == null)
            {
                return false;
            }

            if (context.Package.Height <= 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unlike the other rules, this one reads context.Shipment without a null check on context,
        /// so a null context throws.
        /// </summary>
        public static bool AreCommodityWeightsPoundsOrKilograms(qZ context)
        {
            if (context.Shipment == null)
            {
                return true;
            }

            if (context.Shipment == null ||
                context.Shipment.ShipmentExport == null)
            {
                return true;
            }

            if (context.Package == null ||
               context.Package.PackageCommodityList == null)
            {
                return true;
            }

            // Units are matched by prefix, so "LBS" and "KGM" both pass; a null CommodityUOM
            // throws, and an empty list passes.
            return context.Package.PackageCommodityList.All(c =>
                c.CommodityUOM.StartsWith("LB", StringComparison.OrdinalIgnoreCase) ||
                c.CommodityUOM.StartsWith("KG", StringComparison.OrdinalIgnoreCase));
        }

    }
}
