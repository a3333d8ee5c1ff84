/*
 * Applies LSO eligibility rules to a shipment held in a qZ context. Each public static predicate
 * returns true when its rule passes or does not apply, including when the context or its shipment
 * is null, and false when the rule is broken. The rules resolve the shipment's account through
 * GetAccount and classify the requested service through GetServiceInfo. Partner-mode and simple
 * accounts skip both the general validation and the Saturday check.
 */
using System;
using System.Linq;
using App.Shipping.Support;
using bRZ;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using qg;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;

namespace ShippingRules
{
    /// <summary>
    /// Validation rules applied to LSO shipments
    /// </summary>
    internal sealed class ShipmentRules
    {
        private ShipmentRules()
        {
        }

        /// <summary>
        /// Passes the site account's site name to at.dD.dK.eA, then asks the returned object for
        /// the account matching the shipment's site account.
        /// </summary>
        private static Account GetAccount(qZ context)
        {
            return at.dD.dK.eA(context.Shipment.SiteAccount.SiteName).GetAccount(context.Shipment.SiteAccount);
        }

        /// <summary>
        /// Built from the shipment identifier's site name and the service's site code. Its
        /// IsMexicoService, IsPlusService, IsNoonService and CarrierServiceCode values drive the
        /// rules below.
        /// </summary>
        private static LsoSpecialServiceInfo GetServiceInfo(qZ context, SiteService service)
        {
            return new LsoSpecialServiceInfo(context.Shipment.ShipmentIdentifier.SiteName, service.SiteServiceCode);
        }

        public static bool PassesLsoValidation(qZ context)
        {
            if (context == null || context.Shipment == null)
                return true;

            var account = GetAccount(context);
            if (account != null)
            {
                var properties = account.AccountProperties.Item as LsoAccountProperties;
                if (properties.LsoMode == LsoMode.Partner)
                    return true;
                if (properties.IsSimple.HasValue && properties.IsSimple.Value)
                    return true;
            }

            // Reached only when the account is missing or is neither in partner mode nor simple. A
            // ShippingException from Validate means failure, while other exceptions propagate.
            var policy = new LsoShipmentWrapper(context.Shipment);
            try
            {
                policy.Validate();
            }
            catch (ShippingException)
            {
                return false;
            }
            return true;
        }

        public static bool HasValidDestinationCountry(qZ context)
        {
            if (context == null || context.Shipment == null)
                return true;

            var service = context.Shipment.RequestedService.Item as SiteService;
            if (service == null)
                return true;

            var country = context.Shipment.ShipToAddress.CountryName;
            // Mexico services accept Mexico or Puerto Rico, and other services accept United
            // States or Puerto Rico, all ignoring case. Canada fails either way, and MEXICO passes
            // only for a Mexico service.
            if (GetServiceInfo(context, service).IsMexicoService)
                return country.Equals("Mexico", StringComparison.OrdinalIgnoreCase) || country.Equals("Puerto Rico", StringComparison.InvariantCultureIgnoreCase);

            return country.Equals("United States", StringComparison.OrdinalIgnoreCase) || country.Equals("Puerto Rico", StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool IsMexicoServiceEnabled(qZ context)
        {
            if (context == null || context.Shipment == null)
                return true;

            var service = context.Shipment.RequestedService.Item as SiteService;
            if (service == null)
                return true;

            // Only a Mexico service is checked. An unset MexicoServiceEnabled counts as false, and
            // an account with no properties passes.
            if (GetServiceInfo(context, service).IsMexicoService)
            {
                var account = GetAccount(context);
                if (account.AccountProperties != null)
                    return (account.AccountProperties.Item as LsoAccountProperties).MexicoServiceEnabled.GetValueOrDefault();
            }
            return true;
        }

        public static bool IsPlusServiceEnabled(qZ context)
        {
            if (context == null || context.Shipment == null)
                return true;

            var service = context.Shipment.RequestedService.Item as SiteService;
            if (service == null)
                return true;

            // Same pattern as the Mexico rule, gated by IsPlusService and PlusServiceEnabled; the
            // Noon rule below repeats it with its own flags.
            if (GetServiceInfo(context, service).IsPlusService)
            {
                var account = GetAccount(context);
                if (account.AccountProperties != null)
                    return (account.AccountProperties.Item as LsoAccountProperties).PlusServiceEnabled.GetValueOrDefault();
            }
            return true;
        }

        public static bool IsNoonServiceEnabled(qZ context)
        {
            if (context == null || context.Shipment == null)
                return true;

            var service = context.Shipment.RequestedService.Item as SiteService;
            if (service == null)
                return true;

            if (GetServiceInfo(context, service).IsNoonService)
            {
                var account = GetAccount(context);
                if (account.AccountProperties != null)
                    return (account.AccountProperties.Item as LsoAccountProperties).NoonServiceEnabled.GetValueOrDefault();
            }
            return true;
        }

        public static bool IsAccountVerified(qZ context)
        {
            if (context == null || context.Shipment == null)
                return true;

            var service = context.Shipment.RequestedService.Item as SiteService;
            if (service == null)
                return true;

            var serviceInfo = GetServiceInfo(context, service);
            var account = GetAccount(context);
            if (account.AccountProperties != null)
            {
                var properties = account.AccountProperties.Item as LsoAccountProperties;
                // Verification is required for simple accounts, Plus services and partner-mode
                // accounts. In those cases an unset IsVerified fails, and every other case passes.
                if (properties != null
                    && (properties.IsSimple.GetValueOrDefault() || serviceInfo.IsPlusService || properties.LsoMode == LsoMode.Partner))
                {
                    return properties.IsVerified.GetValueOrDefault();
                }
            }
            return true;
        }

        public static bool IsSaturdayDeliveryAllowed(qZ context)
        {
            // A shipment without special services passes this rule without any further check.
            if (context == null || context.Shipment == null || context.Shipment.SpecialServices == null)
                return true;

            if (context.Shipment.SpecialServices == null)
                return true;

            var account = GetAccount(context);
            if (account != null)
            {
                var properties = account.AccountProperties.Item as LsoAccountProperties;
                if (properties.LsoMode == LsoMode.Partner)
                    return true;
                if (properties.IsSimple.HasValue && properties.IsSimple.Value)
                    return true;
            }

            if (!(context.Shipment.RequestedService.Item is SiteService))
                return true;

            foreach (SpecialService specialService in context.Shipment.SpecialServices)
            {
                // Only the first Saturday Delivery entry is examined, and its result is returned
                // at once.
                if (specialService.SpecialServiceName.Equals("Saturday Delivery", StringComparison.InvariantCultureIgnoreCase))
                {
                    var package = context.Shipment.Packages.FirstOrDefault();
                    // Uses the first package's ship date, or the current time when there is no
                    // package or date. Any day but Friday fails before the wrapper is asked
                    // whether Saturday delivery is available.
                    var shipDate = package == null || package.ShipDateTime == null ? DateTime.Now : package.ShipDateTime.Date;
                    if (shipDate.DayOfWeek != DayOfWeek.Friday)
                        return false;

                    return new LsoShipmentWrapper(context.Shipment).IsSaturdayDeliveryAvailable();
                }
            }
            return true;
        }

        public static bool RequiresResidentialDelivery(qZ context)
        {
            if (context == null || context.Shipment == null || context.Shipment.SpecialServices == null)
                return true;

            if (context.Shipment.SpecialServices == null)
                return true;

            var service = context.Shipment.RequestedService.Item as SiteService;
            if (service == null)
                return true;

            // For carrier service code LSOEC, the shipment must list Residential Delivery, matched
            // ignoring case; other services pass.
            if (GetServiceInfo(context, service).CarrierServiceCode == "LSOEC")
            {
                return context.Shipment.SpecialServices
                    .Any(x => string.Compare(x.SpecialServiceName, "Residential Delivery", true) == 0);
            }
            return true;
        }
    }
}
