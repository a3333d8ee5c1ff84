/*
 * Checks a shipment and its packages against lists of rules and throws one chained
 * WeltaZoException when any fail. ShipmentValidationRules and PackageValidationRules each add qM
 * entries pairing a predicate qN over a qZ context with a message key qW and a qT value.
 * RuleValidator gets its rules from rd.re for the context and runs them. ShipmentValidator,
 * PackageValidator and ShipmentPackageValidator build one qZ per level, qX.qF or qX.qG, and the
 * first RuleValidator to throw stops the rest. ShipmentRules supplies the shipment-level
 * predicates; each returns true to pass and treats a missing context, shipment or needed part as a
 * pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using qg;

namespace WeltaZo.QualityGateway
{
    internal class ShipmentValidationRules : rh
    {
        /// <summary>
        /// All eight entries carry qT qE.qF, and RuleValidator records at most one failure per qT
        /// value.
        /// </summary>
        public ShipmentValidationRules(qZ context)
        {
            Add(new qM { qT = qE.qF, qN = ShipmentRules.IsNotSolmerenRatingSiteName, qW = MessageKeys.Exceptions.Validation.Shipment.SolmerenRatingSiteName });
            Add(new qM { qT = qE.qF, qN = ShipmentRules.IsShipToZipCodeValid, qW = MessageKeys.Exceptions.Validation.Shipment.ShipToZipCodeFormat });
            Add(new qM { qT = qE.qF, qN = ShipmentRules.HasShipToDesignation, qW = MessageKeys.Exceptions.Validation.Shipment.ShipToDesignation });
            Add(new qM { qT = qE.qF, qN = ShipmentRules.HasShipToCity, qW = MessageKeys.Exceptions.Validation.Shipment.ShipToCity });
            Add(new qM { qT = qE.qF, qN = ShipmentRules.IsDestinationCountryValid, qW = MessageKeys.Exceptions.Validation.Shipment.DestinationCountryName });
            Add(new qM { qT = qE.qF, qN = ShipmentRules.IsServiceAvailableForDestinationCountry, qW = MessageKeys.Exceptions.Validation.Shipment.ServiceDestinationCountryName });
            Add(new qM { qT = qE.qF, qN = ShipmentRules.HasRequiredSpecialServices, qW = MessageKeys.Exceptions.Validation.Shipment.SpecialServiceOccurence });
            Add(new qM { qT = qE.qF, qN = ShipmentRules.AreSpecialServiceParametersValid, qW = MessageKeys.Exceptions.Validation.Shipment.SpecialServiceParameter });
        }
    }

    internal class PackageValidationRules : rh
    {
        /// <summary>
        /// Three entries carry qT qE.qG and the last carries qE.qI, so a commodity-quantity failure
        /// is keyed apart from the other package failures.
        /// </summary>
        public PackageValidationRules(qZ context)
        {
            Add(new qM { qT = qE.qG, qN = qy.qz, qW = MessageKeys.Exceptions.Validation.Package.MaximumPackageCount });
            Add(new qM { qT = qE.qG, qN = qy.qB, qW = MessageKeys.Exceptions.Validation.Package.SpecialServiceOccurence });
            Add(new qM { qT = qE.qG, qN = qy.qC, qW = MessageKeys.Exceptions.Validation.Package.SpecialServiceParameter });
            Add(new qM { qT = qE.qI, qN = qy.qD, qW = MessageKeys.Exceptions.Validation.PackageCommodity.CommodityQuantityMustBeGreaterThanZero });
        }
    }

    internal class RuleValidator : rk
    {
        private readonly qZ context;
        /// <summary>
        /// Fixed at construction from rd.re, so the rule set follows the context passed in.
        /// </summary>
        private readonly IEnumerable<qM> rules;

        public RuleValidator(qZ context)
        {
            this.context = context;
            rules = rd.re(this.context);
        }

        /// <summary>
        /// Runs the rules in order. A passing rule is skipped; a failing one records its message
        /// key under its qT. When a second failure arrives with a qT already recorded, the loop
        /// stops and later rules go unchecked. Example: rules A, B and C all carry qT qE.qF, and A
        /// and B fail. A is recorded, B stops the loop, C never runs, and one message is thrown.
        /// </summary>
        public virtual void W()
        {
            var failures = new Dictionary<string, MessageKey>();
            foreach (var rule in rules)
            {
                if (rule.qN(context)) {
                    continue;
                }

                if (failures.ContainsKey(rule.qT) == true)
                {
                    break;
                }
                failures.Add(rule.qT, rule.qW);
            }
            // Nothing is thrown when every rule passed.
            if (failures.Count > 0)
            {
                ThrowValidationFailure(failures.Values.GetEnumerator());
            }
        }

        /// <summary>
        /// Builds a chain from the recorded keys, skipping null ones; each new exception takes the
        /// one built before it as inner. The thrown outer exception carries the Validation.Failed
        /// message with the FailedSchemaValidation number. Its inner is null if every key was null.
        /// </summary>
        private void ThrowValidationFailure(IEnumerator<MessageKey> failures)
        {
            WeltaZoException inner = null;
            while (failures.MoveNext() == true)
            {
                if (failures.Current == null) {
                    continue;
                }

                inner = new WeltaZoException(MessageManager.GetMessage(failures.Current), MessageManager.GetMessageNumber(failures.Current), inner);
            }
            throw new WeltaZoException(MessageManager.GetMessage(MessageKeys.Exceptions.Validation.Failed), MessageManager.GetMessageNumber(MessageKeys.Exceptions.FailedSchemaValidation), inner);
        }
    }

    internal class ShipmentValidator : rk
    {
        protected readonly WeltaZo.Integration.DataObjects.Shipping.Shipment shipment;

        public ShipmentValidator(WeltaZo.Integration.DataObjects.Shipping.Shipment shipment)
        {
            this.shipment = shipment;
        }

        /// <summary>
        /// The shipment-level pass uses the first package, so Packages needs at least one entry.
        /// Then each package in New status gets a package-level pass, and other packages are
        /// skipped. The first failure throws and ends the method.
        /// </summary>
        public void W()
        {
            new RuleValidator(new qZ(qX.qF, shipment, shipment.Packages[0])).W();
            foreach (var package in shipment.Packages)
            {
                if (package.Status == WeltaZo.Integration.DataObjects.Shipping.PackageStatus.New)
                {
                    new RuleValidator(new qZ(qX.qG, shipment, package)).W();
                }
            }
        }
    }

    internal class PackageValidator : rk
    {
        protected readonly WeltaZo.Integration.DataObjects.Shipping.Shipment shipment;
        protected readonly WeltaZo.Integration.DataObjects.Shipping.Package package;

        public PackageValidator(WeltaZo.Integration.DataObjects.Shipping.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package)
        {
            this.shipment = shipment;
            this.package = package;
        }

        /// <summary>
        /// Runs the package level only, with no shipment-level pass.
        /// </summary>
        public void W()
        {
            new RuleValidator(new qZ(qX.qG, shipment, package)).W();
        }
    }

    internal class ShipmentPackageValidator : rk
    {
        protected readonly WeltaZo.Integration.DataObjects.Shipping.Shipment shipment;
        protected readonly WeltaZo.Integration.DataObjects.Shipping.Package package;

        public ShipmentPackageValidator(WeltaZo.Integration.DataObjects.Shipping.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package)
        {
            this.shipment = shipment;
            this.package = package;
        }

        /// <summary>
        /// Runs the shipment level, then the package level, for one package. A shipment-level
        /// failure throws before the package is checked.
        /// </summary>
        public void W()
        {
            new RuleValidator(new qZ(qX.qF, shipment, package)).W();
            new RuleValidator(new qZ(qX.qG, shipment, package)).W();
        }
    }

    internal sealed class ShipmentRules
    {
        static ShipmentRules()
        {
        }

        private ShipmentRules()
        {
        }

        /// <summary>
        /// Fails only when the site name equals RatingDefaults.ApplicationName, ignoring case. A
        /// missing identifier or site name passes.
        /// </summary>
        public static bool IsNotSolmerenRatingSiteName(qZ context)
        {
            if (context == null || context.gC == null || context.gC.ShipmentIdentifier == null)
            {
                return true;
            }
            if (context.gC.ShipmentIdentifier.SiteName == null)
            {
                return true;
            }
            return context.gC.ShipmentIdentifier.SiteName.Equals(WeltaZo.Business.Rating.RatingDefaults.ApplicationName, StringComparison.InvariantCultureIgnoreCase) == false ? true : false;
        }

        public static bool IsShipToZipCodeValid(qZ context)
        {
            if (context == null || context.gC == null || context.gC.ShipToAddress == null)
            {
                return true;
            }
            // Only a ship-to country named "United States", in any case, gets a postal-code check,
            // and only the length is tested. "1234" or empty fails; "12345" and "12345-6789" pass.
            if (context.gC.ShipToAddress.CountryName.Equals("United States", StringComparison.InvariantCultureIgnoreCase) == true)
            {
                if (string.IsNullOrEmpty(context.gC.ShipToAddress.PostalCode) == true || context.gC.ShipToAddress.PostalCode.Length < 5)
                {
                    return false;
                }
            }
            return true;
        }

        public static bool HasShipToDesignation(qZ context)
        {
            // Either a company name or a contact name is enough.
            return context == null || context.gC == null || context.gC.ShipToAddress == null ? true : !string.IsNullOrEmpty(context.gC.ShipToAddress.CompanyName) || !string.IsNullOrEmpty(context.gC.ShipToAddress.ContactName);
        }

        public static bool HasShipToCity(qZ context)
        {
            if (context == null || context.gC == null || context.gC.ShipToAddress == null)
            {
                return true;
            }
            if (string.IsNullOrEmpty(context.gC.ShipToAddress.City))
            {
                return false;
            }
            return true;
        }

        public static bool IsDestinationCountryValid(qZ context)
        {
            if (context == null || context.gC == null || context.gC.ShipToAddress == null)
            {
                return true;
            }
            // Passes when CountryLookup resolves the country name to a country.
            return RatingLookups.CountryLookup.ResolveCountry(context.gC.ShipToAddress.CountryName) != null;
        }

        public static bool IsServiceAvailableForDestinationCountry(qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }
            // Only a requested service that is a SiteService is checked; any other kind passes.
            var siteService = context.gC.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;
            if (siteService == null)
            {
                return true;
            }
            // The carrier abbreviations FDX, FXF, BAN, UPG and XPO, compared ignoring case, pass
            // without a country check.
            if (string.Compare("FDX", siteService.CarrierAbbreviation, true) == 0)
            {
                return true;
            }
            if (string.Compare("FXF", siteService.CarrierAbbreviation, true) == 0)
            {
                return true;
            }
            if (string.Compare("BAN", siteService.CarrierAbbreviation, true) == 0)
            {
                return true;
            }
            if (string.Compare("UPG", siteService.CarrierAbbreviation, true) == 0)
            {
                return true;
            }
            if (string.Compare("XPO", siteService.CarrierAbbreviation, true) == 0)
            {
                return true;
            }
            var serviceInfo = new at.ShippingService(context.gC.ShipmentIdentifier.SiteName, siteService.CarrierAbbreviation, siteService.SiteServiceCode);
            // LSO with service code M passes for a destination that resolves to ISO code MX.
            if (string.Compare("LSO", siteService.CarrierAbbreviation, true) == 0 && serviceInfo.ServiceCode == "M" && RatingLookups.CountryLookup.ResolveCountry(context.gC.ShipToAddress.CountryName)?.IsoAlpha2 == "MX")
            {
                return true;
            }
            // Otherwise the destination must be in US jurisdiction or the service must be
            // international, so a domestic-only service to a foreign country fails.
            return RatingLookups.CountryLookup.IsUsJurisdiction(context.gC.ShipToAddress.CountryName) || serviceInfo.IsInternational;
        }

        public static bool HasRequiredSpecialServices(qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            var siteService = context.gC.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;

            if (siteService == null)
            {
                return true;
            }

            // Gets the required special services for the site and service code; when none are
            // required, the rule passes.
            var specialSyncType = WeltaZo.Integration.Resources.BusinessLogicLayers.SpecialServiceGateway.GetRequiredSpecialServices(context.gC.ShipmentIdentifier.SiteName, siteService.SiteServiceCode);
            if (specialSyncType.Count == 0)
            {
                return true;
            }

            foreach (var syncType in specialSyncType)
            {
                // A package-level requirement must be named by every package that is not Deleted,
                // and a package with no special services fails. Once all packages name it, the
                // method returns true without looking at requirements listed after it.
                if (syncType.SpecialServiceType == WeltaZo.Integration.DataObjects.Shipping.SpecialServiceType.Package)
                {
                    foreach (var package in context.gC.Packages)
                    {
                        if (package.Status != WeltaZo.Integration.DataObjects.Shipping.PackageStatus.Deleted)
                        {
                            if (package.SpecialServices == null)
                            {
                                return false;
                            }
                            if (!package.SpecialServices.Select(x => x.SpecialServiceName).Contains(syncType.SpecialServiceName))
                            {
                                return false;
                            }
                        }
                    }
                    return true;
                }
                // A shipment-level requirement must appear by name among the shipment's own
                // special services, and names must match exactly.
                if (context.gC.SpecialServices == null || !context.gC.SpecialServices.Select(x => x.SpecialServiceName).Contains(syncType.SpecialServiceName))
                {
                    return false;
                }
            }

            return true;
        }

        public static bool AreSpecialServiceParametersValid(qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            // A shipment with no special services has nothing to check.
            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            foreach (var specialService in context.gC.SpecialServices)
            {
                var requestedService = context.gC.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;
                if (requestedService == null)
                {
                    return true;
                }
                // Each special service is checked against the parameter rules for its site,
                // carrier, service code and special-service name. The first one that fails
                // ValidateShipmentLevel fails the rule.
                var specialServiceParameterKeys = new at.ValidatingSpecialService(context.gC.ShipmentIdentifier.SiteName, requestedService.CarrierAbbreviation, requestedService.SiteServiceCode, specialService.SpecialServiceName);
                if (!specialServiceParameterKeys.ValidateShipmentLevel(specialService))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
