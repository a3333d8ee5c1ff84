/*
 * Defines the ASC shipment rule set and the predicates it uses, each of which returns true when
 * its check passes. AscShipmentRuleSet adds entries depending on the context's rc value; each
 * entry pairs one AscValidationRules method with a message key. The account checks read the
 * account's AscAccountProperties, loading them through AscAccountRepository when the account
 * carries no properties.
 */
using System;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;
using AscAccounts;


namespace AscValidation
{
    class AscShipmentRuleSet : qg.rh
    {
        /// <summary>
        /// When context.rc is qg.qX.qF, the shipper number, processing location and export checks
        /// are added. When it is qg.qX.qG, only the commodity check is added; any other value adds
        /// nothing.
        /// </summary>
        public AscShipmentRuleSet(qg.qZ context)
        {
            if (context.rc == qg.qX.qF)
            {
                Add(new qg.qM()
                {
                    qT = qg.qE.qF,
                    qN = AscValidationRules.ValidateShipperNumber,
                    qW = MessageKeys.Exceptions.Validation.Account.ShipperNumberRequired
                });

                Add(new qg.qM()
                {
                    qT = qg.qE.qF,
                    qN = AscValidationRules.ValidateProcessingLocation,
                    qW = MessageKeys.Exceptions.Validation.Account.ProcessingLocationRequired
                });

                Add(new qg.qM()
                {
                    qT = qg.qE.qK,
                    qN = AscValidationRules.ValidateShipmentExport,
                    qW = MessageKeys.Exceptions.Validation.ShipmentExport.IsRequired
                });
            }

            if (context.rc == qg.qX.qG)
            {
                Add(new qg.qM()
                {
                    qT = qg.qE.qI,
                    qN = AscValidationRules.ValidatePackageCommodities,
                    qW = MessageKeys.Exceptions.Validation.PackageCommodity.IsRequired
                });
            }
        }
    }


    internal sealed class AscValidationRules
    {
        private AscValidationRules() { }

        /// <summary>
        /// A missing context, shipment or carrier abbreviation counts as a pass. Otherwise
        /// ShipperNumber must be non-empty, so an account with no rstSiteAccountAsc row, which
        /// loads with a null ShipperNumber, fails.
        /// </summary>
        public static bool ValidateShipperNumber(qg.qZ context)
        {
            if (context == null || context.Shipment == null) return true;
            if (string.IsNullOrEmpty(context.Shipment.SiteAccount.CarrierAbbreviation)) return true;

            AscAccountProperties props = ManagedAccountProperties(context);

            if (props == null || string.IsNullOrEmpty(props.ShipperNumber)) return false;

            return true;
        }

        /// <summary>
        /// Same pattern as ValidateShipperNumber, applied to ProcessingLocation.
        /// </summary>
        public static bool ValidateProcessingLocation(qg.qZ context)
        {
            if (context == null || context.Shipment == null) return true;
            if (string.IsNullOrEmpty(context.Shipment.SiteAccount.CarrierAbbreviation)) return true;

            AscAccountProperties props = ManagedAccountProperties(context);

            if (props == null || string.IsNullOrEmpty(props.ProcessingLocation)) return false;

            return true;
        }

        /// <summary>
        /// Properties already on the account count only if they are AscAccountProperties; any other
        /// type gives null, and the calling rule fails. An account with no properties at all has
        /// them read from the database.
        /// </summary>
        private static AscAccountProperties ManagedAccountProperties(qg.qZ context)
        {
            if (context != null && context.Shipment != null && context.Shipment.SiteAccount != null)
            {
                var anAccount = at.dD.dK.eA(context.Shipment.ShipmentIdentifier.SiteName)
                                                       .GetAccount(context.Shipment.SiteAccount);

                if (anAccount.AccountProperties == null || anAccount.AccountProperties.Item == null)
                {
                    return AscAccountRepository.LoadAscAccountProperties(anAccount);
                }
                return anAccount.AccountProperties.Item as AscAccountProperties;
            }
            return null;
        }

        /// <summary>
        /// For any country name other than puerto rico, virign islands (u.s.) or united states
        /// (compared ignoring case), the rule returns whether export data exists; a null name takes
        /// this path too. The two territory names pass outright. For united states with a valid
        /// state code, VI and PR pass and every other state still needs export data; an invalid
        /// state code passes.
        /// </summary>
        public static bool ValidateShipmentExport(qg.qZ context)
        {
            if (context == null || context.Shipment == null) return true;
            if (context.Shipment.ShipToAddress == null) return true;

            if (String.Compare(context.Shipment.ShipToAddress.CountryName, "puerto rico", true) != 0 &&
                String.Compare(context.Shipment.ShipToAddress.CountryName, "virign islands (u.s.)", true) != 0 &&
                String.Compare(context.Shipment.ShipToAddress.CountryName, "united states", true) != 0)
                return context.Shipment.ShipmentExport != null;

            if (context.Shipment.ShipToAddress.CountryName.ToLower() == "united states" && RatingLookups.CountryLookup.RegionCodes.UsStateCodes.IsValidUsStateCode(context.Shipment.ShipToAddress.State))
            {
                if (String.Compare(context.Shipment.ShipToAddress.State, "VI", true) == 0 ||
                    String.Compare(context.Shipment.ShipToAddress.State, "PR", true) == 0)
                    return true;

                return context.Shipment.ShipmentExport != null;
            }

            return true;
        }

        /// <summary>
        /// Passes when the context, shipment or package is missing; otherwise the commodity array
        /// must exist and hold at least one entry.
        /// </summary>
        public static bool ValidatePackageCommodities(qg.qZ context)
        {
            if (context == null || context.Shipment == null || context.Package == null) return true;
            if (context.Package.PackageCommodityList != null && context.Package.PackageCommodityList.Length > 0) return true;
            return false;
        }

        /// <summary>
        /// Unlike the rules above, a missing context or package fails here, as does a length of
        /// zero or below; the width and height checks follow the same rule.
        /// </summary>
        public static bool ValidateLength(qg.qZ context)
        {
            if (context == null || context.Package == null) return false;
            if (context.Package.Length <= 0) return false;
            return true;
        }

        public static bool ValidateWidth(qg.qZ context)
        {
            if (context == null || context.Package == null) return false;
            if (context.Package.Width <= 0) return false;
            return true;
        }

        public static bool ValidateHeight(qg.qZ context)
        {
            if (context == null || context.Package == null) return false;
            if (context.Package.Height <= 0) return false;
            return true;
        }
    }
}
