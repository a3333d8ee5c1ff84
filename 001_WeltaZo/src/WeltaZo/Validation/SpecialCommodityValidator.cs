/*
 * Four public checks decide whether an international shipment that declares a special commodity
 * may proceed, returning true to allow it. Each one treats missing or non-applicable input as
 * allowed, so in this class only HasApproval can return false. The e-cigarette and hemp/CBD checks
 * differ only in the option code and account property name they pass to HasApproval, and the
 * Worldwide Express Plus variants skip the profile Enabled test. HasApproval finds the
 * special-commodities service by name, matches its first option to the code, then looks up the
 * named property in the account's property bag.
 */
namespace WeltaZo.Validation
{
    using System;
    using System.Linq;
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.DataObjects.Shipping;
    using ServiceProfile = ase.SiteServiceInspector;
    using ShippingRequestContext = qg.qZ;
    using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;

    /// <summary>
    /// Validates international special commodity services against the approvals stored on the DALSALOR account.
    /// </summary>
    internal sealed class SpecialCommodityValidator
    {
        /// <summary>
        /// HasApproval matches this against SpecialServiceName case-insensitively.
        /// </summary>
        private const string SpecialCommoditiesServiceName = "International Special Commodities";
        /// <summary>
        /// Compared with the first option value of the special service to tell which commodity is
        /// declared.
        /// </summary>
        private const string ECigaretteOption = "039";
        private const string HempCbdOption = "040";
        /// <summary>
        /// Only this exact property value denies the shipment; any other value allows it.
        /// </summary>
        private const string NotApprovedValue = "000";

        /// <summary>
        /// Private so the class cannot be instantiated; all members are static.
        /// </summary>
        private SpecialCommodityValidator()
        {
        }

        /// <summary>
        /// Checks the e-cigarette approval for the requested service.
        /// </summary>
        /// <param name="context">The shipment context.</param>
        /// <returns><c>true</c> if the shipment may be processed.</returns>
        public static bool ValidateECigarettes(ShippingRequestContext context)
        {
            // With no request there is nothing to validate, so the shipment is allowed.
            if (context == null || context.Request == null)
            {
                return true;
            }

            // The as cast yields null when Item is some other type, and then this check does not
            // apply.
            SiteService siteService = context.Request.RequestedService.Item as SiteService;
            if (siteService == null)
            {
                return true;
            }

            // The profile is built from the site name and site service code; its IsInternational
            // and Enabled flags decide whether the approval is required.
            ServiceProfile profile = new ServiceProfile(context.Request.ShipmentIdentifier.SiteName, siteService.SiteServiceCode);
            if (!profile.IsInternational)
            {
                return true;
            }

            // No special services means no commodity is declared.
            if (context.Request.SpecialServices == null || context.Request.SpecialServices.Length == 0)
            {
                return true;
            }

            // A disabled profile skips the approval requirement; the Worldwide Express Plus
            // variants have no such step.
            if (!profile.Enabled)
            {
                return true;
            }

            return HasApproval(context, ECigaretteOption, "iscECig");
        }

        /// <summary>
        /// Checks the e-cigarette approval for the requested Worldwide Express Plus service.
        /// </summary>
        /// <param name="context">The shipment context.</param>
        /// <returns><c>true</c> if the shipment may be processed.</returns>
        public static bool ValidateECigarettesWorldwideExpressPlus(ShippingRequestContext context)
        {
            if (context == null || context.Request == null)
            {
                return true;
            }

            SiteService siteService = context.Request.RequestedService.Item as SiteService;
            if (siteService == null)
            {
                return true;
            }

            ServiceProfile profile = new ServiceProfile(context.Request.ShipmentIdentifier.SiteName, siteService.SiteServiceCode);
            if (!profile.IsInternational)
            {
                return true;
            }

            if (context.Request.SpecialServices == null || context.Request.SpecialServices.Length == 0)
            {
                return true;
            }

            // Same path as ValidateECigarettes without the Enabled test, reading a separate
            // account property.
            return HasApproval(context, ECigaretteOption, "iscECigWXP");
        }

        /// <summary>
        /// Checks the hemp/CBD approval for the requested service.
        /// </summary>
        /// <param name="context">The shipment context.</param>
        /// <returns><c>true</c> if the shipment may be processed.</returns>
        public static bool ValidateHempCbd(ShippingRequestContext context)
        {
            if (context == null || context.Request == null)
            {
                return true;
            }

            SiteService siteService = context.Request.RequestedService.Item as SiteService;
            if (siteService == null)
            {
                return true;
            }

            ServiceProfile profile = new ServiceProfile(context.Request.ShipmentIdentifier.SiteName, siteService.SiteServiceCode);
            if (!profile.IsInternational)
            {
                return true;
            }

            if (context.Request.SpecialServices == null || context.Request.SpecialServices.Length == 0)
            {
                return true;
            }

            if (!profile.Enabled)
            {
                return true;
            }

            // Uses the hemp/CBD option code with its own account property.
            return HasApproval(context, HempCbdOption, "iscHempCBD");
        }

        /// <summary>
        /// Checks the hemp/CBD approval for the requested Worldwide Express Plus service.
        /// </summary>
        /// <param name="context">The shipment context.</param>
        /// <returns><c>true</c> if the shipment may be processed.</returns>
        public static bool ValidateHempCbdWorldwideExpressPlus(ShippingRequestContext context)
        {
            if (context == null || context.Request == null)
            {
                return true;
            }

            SiteService siteService = context.Request.RequestedService.Item as SiteService;
            if (siteService == null)
            {
                return true;
            }

            ServiceProfile profile = new ServiceProfile(context.Request.ShipmentIdentifier.SiteName, siteService.SiteServiceCode);
            if (!profile.IsInternational)
            {
                return true;
            }

            if (context.Request.SpecialServices == null || context.Request.SpecialServices.Length == 0)
            {
                return true;
            }

            // Like ValidateHempCbd but without the Enabled test and with the Worldwide Express
            // Plus property.
            return HasApproval(context, HempCbdOption, "iscHempCBDWXP");
        }

        /// <summary>
        /// Returns false only when the declared option matches and the account either lacks the
        /// named property or holds the not-approved value.
        /// </summary>
        private static bool HasApproval(ShippingRequestContext context, string optionCode, string propertyName)
        {
            // Only the first service with a matching name is considered.
            SpecialService specialService = context.Request.SpecialServices.FirstOrDefault(
                x => x.SpecialServiceName.Equals(SpecialCommoditiesServiceName, StringComparison.OrdinalIgnoreCase));
            if (specialService == null || specialService.SpecialServiceOptions == null || specialService.SpecialServiceOptions.Length == 0)
            {
                return true;
            }

            // Only the first option is examined; for example, options "040" then "039" in the
            // e-cigarette check compare "040" with "039", differ, and allow the shipment.
            if (!specialService.SpecialServiceOptions[0].Value.Equals(optionCode, StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            // Account properties come from the request context; if none are available, the
            // shipment is allowed.
            DalsalorAccountProperties accountProperties = context.GetRequestContext();
            if (accountProperties == null)
            {
                return true;
            }

            if (accountProperties.DalsalorPropertiesBag == null || accountProperties.DalsalorPropertiesBag.Length == 0)
            {
                return true;
            }

            // string.Compare with ignoreCase true does a case-insensitive, culture-sensitive name
            // match.
            DalsalorBagProperty property = accountProperties.DalsalorPropertiesBag.FirstOrDefault(
                x => string.Compare(x.DalsalorPropertyName, propertyName, true) == 0);
            // A non-empty bag that lacks the property denies, unlike a missing or empty bag, which
            // allows; for example, a bag without "iscHempCBD" fails the hemp/CBD check.
            if (property == null)
            {
                return false;
            }

            // String != is an exact ordinal comparison, so "000" denies while, for example, "001"
            // allows.
            return property.DalsalorPropertyValue != NotApprovedValue;
        }
    }
}
