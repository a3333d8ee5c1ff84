#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.DataObjects.RequestResponse;
using WeltaZo.Processing;
#endif
using System;
using System.Runtime.Serialization.Json;
using System.Linq;
using WeltaZo.Integration.DataObjects.Shipping;
using App.Shipping.Support;
using PipelineContext = qg.qZ;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;
using WeltaZo.Integration.DataObjects.Management;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using Pelreto.Processing;
#endif
using Newtonsoft.Json;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using Integration.Shipping;
#endif

namespace ase
{
    /// <summary>
    /// Holds only static predicates, one per condition. Each takes the pipeline context and returns
    /// true when the special service call may go ahead. A missing context, request or service list
    /// always passes, so gaps in the input never block a shipment.
    /// </summary>
    sealed class returnsPackCollectConditions
    {
        /// <summary>
        /// The private constructor stops instances from being made, because every member is static.
        /// </summary>
        private returnsPackCollectConditions()
        {
        }

        /// <summary>
        /// Called by the SolutionManager engine for determining if the special condition call should happen.
        /// </summary>
        /// <param name="context">The pipeline context that encapsulates the request and response</param>
        /// <returns>A boolean indicating if the special condition call should happen</returns>
        public static bool ValidateSpecialService_ReturnsPackCollect_PackageCountOfOne(PipelineContext context)
        {
            if (context == null || context.Request == null) return true;
            if (context.Request.SpecialServices == null || context.Request.SpecialServices.Length == 0) return true;
            foreach (SpecialService specialService in context.Request.SpecialServices)
            {
                // StartsWith matches the plain service and every variant, RS1 and RS3 included. So
                // any Pack and Collect service is held to a single label package.
                if (specialService.SpecialServiceName.StartsWith("DALSALOR Returns Pack and Collect", StringComparison.OrdinalIgnoreCase))
                {
                    // The first matching service decides the result. Any later matching entries
                    // are never looked at.
                    return context.Request.PackageCountForLabels == 1;
                }
            }
            return true;
        }

        /// <summary>
        /// Called by the SolutionManager engine for determining if the special condition call should happen.
        /// </summary>
        /// <param name="context">The pipeline context that encapsulates the request and response</param>
        /// <returns>A boolean indicating if the special condition call should happen</returns>
        public static bool ValidateSpecialService_ReturnsPackCollectRS1(PipelineContext context)
        {
            if (context == null || context.Request == null) return true;
            if (context.Request.SpecialServices == null || context.Request.SpecialServices.Length == 0) return true;
            foreach (SpecialService specialService in context.Request.SpecialServices)
            {
                // Equals, not StartsWith, so this check applies to the RS1 variant only and not to
                // RS3 or the base service.
                if (specialService.SpecialServiceName.Equals("DALSALOR Returns Pack and Collect RS1", StringComparison.OrdinalIgnoreCase))
                {
                    // Account properties are fetched only once a matching service is found.
                    // Requests without the service never read account settings.
                    DalsalorAccountProperties props = context.GetRequestContext();
                    // A missing account context fails the check, unlike the missing request checks
                    // above, which pass.
                    if (props == null) return false;
                    // Only the first option's value is read. It must be one of PC1 to PC5, and any
                    // other value, including a differently cased one, fails.
                    switch (specialService.SpecialServiceOptions[0].Value)
                    {
                        case "PC1":
                            // Each box code maps to its own yes/no account property. For example,
                            // PC1 on RS1 needs packandcollectRS1Box1 to be set to yes.
                            return AseIntegrationUtilities.ValidateYesNoProperty(props, "packandcollectRS1Box1");
                           
                        case "PC2":
                            return AseIntegrationUtilities.ValidateYesNoProperty(props, "packandcollectRS1Box2");
                          
                        case "PC3":
                            return AseIntegrationUtilities.ValidateYesNoProperty(props, "packandcollectRS1Box3");
                          
                        case "PC4":
                            return AseIntegrationUtilities.ValidateYesNoProperty(props, "packandcollectRS1Box4");
                           
                        case "PC5":
                            return AseIntegrationUtilities.ValidateYesNoProperty(props, "packandcollectRS1Box5");
                          
                        // An unrecognised box code always fails, so a new box code needs its own
                        // case here.
                        default:
                            return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Called by the SolutionManager engine for determining if the special condition call should happen.
        /// </summary>
        /// <param name="context">The pipeline context that encapsulates the request and response</param>
        /// <returns>A boolean indicating if the special condition call should happen</returns>
        public static bool ValidateSpecialService_ReturnsPackCollectRS3(PipelineContext context)
        {
            if (context == null || context.Request == null) return true;
            if (context.Request.SpecialServices == null || context.Request.SpecialServices.Length == 0) return true;
            foreach (SpecialService specialService in context.Request.SpecialServices)
            {
                // This mirrors the RS1 check but reads the packandcollectRS3Box properties. Keep
                // the two switches in step when adding box codes.
                if (specialService.SpecialServiceName.Equals("DALSALOR Returns Pack and Collect RS3", StringComparison.OrdinalIgnoreCase))
                {
                    DalsalorAccountProperties props = context.GetRequestContext();
                    if (props == null) return false;
                    switch (specialService.SpecialServiceOptions[0].Value)
                    {
                        case "PC1":
                            return AseIntegrationUtilities.ValidateYesNoProperty(props, "packandcollectRS3Box1");

                        case "PC2":
                            return AseIntegrationUtilities.ValidateYesNoProperty(props, "packandcollectRS3Box2");

                        case "PC3":
                            return AseIntegrationUtilities.ValidateYesNoProperty(props, "packandcollectRS3Box3");

                        case "PC4":
                            return AseIntegrationUtilities.ValidateYesNoProperty(props, "packandcollectRS3Box4");

                        case "PC5":
                            return AseIntegrationUtilities.ValidateYesNoProperty(props, "packandcollectRS3Box5");

                        default:
                            return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Called by the SolutionManager engine for determining if the special condition call should happen.
        /// </summary>
        /// <param name="context">The pipeline context that encapsulates the request and response</param>
        /// <returns>A boolean indicating if the special condition call should happen</returns>
        public static bool ValidateSpecialService_ReturnsPackCollect(PipelineContext context)
        {
            if (context == null || context.Request == null) return true;
            // Only a SiteService can be inspected for international status. Any other kind of
            // requested service passes.
            SiteService requestedService = context.Request.RequestedService.Item as SiteService;
            if (requestedService == null) return true;
            if (context.Request.SpecialServices == null || context.Request.SpecialServices.Length == 0) return true;
            foreach (SpecialService specialService in context.Request.SpecialServices)
            {
                // Only domestic shipments need package instructions. International Pack and
                // Collect passes without them.
                if (specialService.SpecialServiceName.StartsWith("DALSALOR Returns Pack and Collect", StringComparison.OrdinalIgnoreCase) &&
                    !new SiteServiceInspector(context.Request.ShipmentIdentifier.SiteName, requestedService.SiteServiceCode).IsInternational)
                {
                    ReferenceValue packageInstruction = new ReferenceValue(specialService);
                    // The check passes only when the customer has written package instructions. A
                    // null or empty value fails.
                    return String.IsNullOrEmpty(packageInstruction.FirstValue) ? false : true;
                }
            }
            return true;
        }
    }
    /// <summary>
    /// Conditions for the Returns Exchange service: it needs a single label package, an account
    /// flag, and package instructions on domestic shipments.
    /// </summary>
    sealed class returnsExchangeCondition
    {
        private returnsExchangeCondition()
        {
        }

        /// <summary>
        /// Called by the SolutionManager engine for determining if the special condition call should happen.
        /// </summary>
        /// <param name="context">The pipeline context that encapsulates the request and response</param>
        /// <returns>A boolean indicating if the special condition call should happen</returns>
        public static bool ValidateSpecialService_ReturnsExchange(PipelineContext context)
        {
            if (context == null || context.Request == null) return true;
            if (context.Request.SpecialServices == null || context.Request.SpecialServices.Length == 0) return true;
            foreach (SpecialService specialService in context.Request.SpecialServices)
            {
                // StartsWith also catches names that extend "DALSALOR Returns Exchange". The
                // instruction check further down uses exact equality instead.
                if (specialService.SpecialServiceName.StartsWith("DALSALOR Returns Exchange", StringComparison.OrdinalIgnoreCase))
                {
                    return context.Request.PackageCountForLabels == 1 ? true : false;
                }
            }
            return true;
        }

        /// <summary>
        /// Passes only when the account's returnsExchange yes/no property allows the service.
        /// Unlike the sibling checks, a null account context is handed straight to the validator
        /// rather than failing here.
        /// </summary>
        public static bool ValidateSpecialService_ReturnsExchange_Properties(PipelineContext context)
        {
            if (context == null || context.Request == null) return true;
            if (context.Request.SpecialServices == null || context.Request.SpecialServices.Length == 0) return true;
            foreach (SpecialService specialService in context.Request.SpecialServices)
            {
                if (specialService.SpecialServiceName.StartsWith("DALSALOR Returns Exchange", StringComparison.OrdinalIgnoreCase))
                {
                    var props = context.GetRequestContext();
                    return AseIntegrationUtilities.ValidateYesNoProperty(props, "returnsExchange");
                }
            }
            return true;
        }

        /// <summary>
        /// Called by the SolutionManager engine for determining if the special condition call should happen.
        /// </summary>
        /// <param name="context">The pipeline context that encapsulates the request and response</param>
        /// <returns>A boolean indicating if the special condition call should happen</returns>
        public static bool ValidateSpecialService_ReturnsExchange_PackageInstructions(PipelineContext context)
        {
            if (context == null || context.Request == null) return true;
            SiteService requestedService = context.Request.RequestedService.Item as SiteService;
            if (requestedService == null) return true;
            if (context.Request.SpecialServices == null || context.Request.SpecialServices.Length == 0) return true;
            foreach (SpecialService specialService in context.Request.SpecialServices)
            {
                // Here the name must match exactly and ignore case. A longer variant name skips
                // the instruction requirement.
                if (specialService.SpecialServiceName.Equals("DALSALOR Returns Exchange", StringComparison.InvariantCultureIgnoreCase) &&
                    !new SiteServiceInspector(context.Request.ShipmentIdentifier.SiteName, requestedService.SiteServiceCode).IsInternational)
                {
                    var packageInstruction = new ReferenceValue(specialService);
                    return String.IsNullOrEmpty(packageInstruction.FirstValue) ? false : true;
                }
            }
            return true;
        }
    }
    /// <summary>
    /// Gates Time In Transit Insurance on the account's tntFlex yes/no property.
    /// </summary>
    sealed class protectedPackageNotification
    {
        private protectedPackageNotification()
        {
        }

        public static bool ValidateSpecialService_TimeInTransitInsurance(PipelineContext context)
        {
            // The services are gathered from both the request and the response, so a missing
            // response passes the check before that collection is built.
            if (context == null || context.Request == null || context.Response == null) return true;
            var specServices = new ShipmentReferenceLookup(context.Request, context.Response);
            return (specServices.ContainsName("Time In Transit Insurance")) ? AseIntegrationUtilities.ValidateYesNoProperty(context.GetRequestContext(), "tntFlex") : true;
        }
    }
    /// <summary>
    /// Gates Expanded Parcel Insurance on the account's expandedFlex yes/no property.
    /// </summary>
    sealed class expandedLiabilityNotification
    {
        private expandedLiabilityNotification()
        {
        }

        public static bool ValidateSpecialService_ExpandedLiability(PipelineContext context)
        {
            if (context == null || context.Request == null || context.Response == null) return true;
            var specServices = new ShipmentReferenceLookup(context.Request, context.Response);
            return (specServices.ContainsName("Expanded Parcel Insurance")) ? AseIntegrationUtilities.ValidateYesNoProperty(context.GetRequestContext(), "expandedFlex") : true;
        }
    }
    /// <summary>
    /// Gates Flexible Parcel Basic Insurance on the account's basicFlex yes/no property.
    /// </summary>
    sealed class additionalLiabilityNotification
    {
        private additionalLiabilityNotification()
        {
        }

        public static bool ValidateSpecialService_AdditionalLiability(PipelineContext context)
        {
            if (context == null || context.Request == null || context.Response == null) return true;
            var specServices = new ShipmentReferenceLookup(context.Request, context.Response);
            return (specServices.ContainsName("Flexible Parcel Basic Insurance")) ? AseIntegrationUtilities.ValidateYesNoProperty(context.GetRequestContext(), "basicFlex") : true;
        }
    }
    /// <summary>
    /// Hundredweight rating is allowed only when the account has cwtEnabled set to yes. The single
    /// piece service also needs exactly one label package.
    /// </summary>
    sealed class cwtHundredWeightConditions
    {
        private cwtHundredWeightConditions()
        {
        }

        /// <summary>
        /// Called by the SolutionManager engine for determining if the special condition call should happen.
        /// </summary>
        /// <param name="context">The pipeline context that encapsulates the request and response</param>
        /// <returns>A boolean indicating if the special condition call should happen</returns>
        public static bool ValidateCwtService_Property_Enabled(PipelineContext context)
        {
            if (context == null || context.Request == null) return true;
            SiteService requestedService = context.Request.RequestedService.Item as SiteService;
            if (requestedService == null) return true;
            // This check keys off the requested service type, not a special service entry. Any
            // Hundredweight service needs cwtEnabled.
            if (new SiteServiceInspector(context.Request.ShipmentIdentifier.SiteName, requestedService.SiteServiceCode).ServiceType == CarrierServiceType.Hundredweight)
            {
                DalsalorAccountProperties props = context.GetRequestContext();
                if (props == null) return false;
                return AseIntegrationUtilities.ValidateYesNoProperty(props, "cwtEnabled");
            }
            return true;
        }

        /// <summary>
        /// Called by the SolutionManager engine for determining if the special condition call should happen.
        /// </summary>
        /// <param name="context">The pipeline context that encapsulates the request and response</param>
        /// <returns>A boolean indicating if the special condition call should happen</returns>
        public static bool ValidateSpecialService_HundredWeightMultiPiece(PipelineContext context)
        {
            if (context == null || context.Request == null) return true;
            if (context.Request.SpecialServices == null || context.Request.SpecialServices.Length == 0) return true;
            // Shipments of the old CW package type skip the multi piece check altogether.
            if (PipelineContextExtensions.IsOldCwPackageType(context)) return true; //if this is a CW shipment, do NOT call this special services condition
            foreach (SpecialService specialService in context.Request.SpecialServices)
            {
                if (specialService.SpecialServiceName.StartsWith("Hundredweight MultiPiece Rating", StringComparison.OrdinalIgnoreCase))
                {
                    DalsalorAccountProperties props = context.GetRequestContext();
                    if (props == null) return false;
                    return AseIntegrationUtilities.ValidateYesNoProperty(props, "cwtEnabled");
                }
            }
            return true;
        }

        /// <summary>
        /// Called by the SolutionManager engine for determining if the special condition call should happen.
        /// </summary>
        /// <param name="context">The pipeline context that encapsulates the request and response</param>
        /// <returns>A boolean indicating if the special condition call should happen</returns>
        public static bool ValidateSpecialService_HundredWeightSinglePiece(PipelineContext context)
        {
            if (context == null || context.Request == null) return true;
            if (context.Request.SpecialServices == null || context.Request.SpecialServices.Length == 0) return true;
            // Shipments of the old CW package type skip this check as well, in the same way as the
            // multi piece check.
            if (PipelineContextExtensions.IsOldCwPackageType(context)) return true; //if this is a CW shipment, do NOT call this special services condition
            foreach (SpecialService specialService in context.Request.SpecialServices)
            {
                if (specialService.SpecialServiceName.StartsWith("Hundredweight SinglePiece Rating", StringComparison.OrdinalIgnoreCase))
                {
                    DalsalorAccountProperties props = context.GetRequestContext();
                    if (props == null) return false;
                    return AseIntegrationUtilities.ValidateYesNoProperty(props, "cwtEnabled");
                }
            }
            return true;
        }

        /// <summary>
        /// Called by the SolutionManager engine for determining if the special condition call should happen.
        /// </summary>
        /// <param name="context">The pipeline context that encapsulates the request and response</param>
        /// <returns>A boolean indicating if the special condition call should happen</returns>
        public static bool ValidateSpecialService_HundredWeightSinglePiece_PackageCountOfOne(PipelineContext context)
        {
            if (context == null || context.Request == null) return true;
            if (context.Request.SpecialServices == null || context.Request.SpecialServices.Length == 0) return true;
            if (PipelineContextExtensions.IsOldCwPackageType(context)) return true;
            foreach (SpecialService specialService in context.Request.SpecialServices)
            {
                // Exact name match, so a longer variant name is not held to the one package rule
                // that the StartsWith check above enforces.
                if (specialService.SpecialServiceName.Equals("Hundredweight SinglePiece Rating", StringComparison.InvariantCultureIgnoreCase))
                {
                    return context.Request.PackageCountForLabels == 1 ? true : false;
                }
            }
            return true;
        }
    }
    /// <summary>
    /// Gates the two economy service codes on their account properties and limits them to a single
    /// label package.
    /// </summary>
    sealed class worldWideExpressRateLookupCondition
    {
        private worldWideExpressRateLookupCondition()
        {
        }

        /// <summary>
        /// Called by the SolutionManager engine for determining if the special condition call should happen.
        /// </summary>
        /// <param name="context">The pipeline context that encapsulates the request and response</param>
        /// <returns>A boolean indicating if the special condition call should happen</returns>
        public static bool ValidateWwex_RateLookup(PipelineContext context)
        {
            if (context == null || context.Request == null) return true;
            SiteService requestedService = context.Request.RequestedService.Item as SiteService;
            if (requestedService == null) return true;
            SiteServiceInspector inspector = new SiteServiceInspector(context.Request.ShipmentIdentifier.SiteName, requestedService.SiteServiceCode);
            // Only the two listed service codes read an account property. Any other code that the
            // inspector flags still passes.
            if (inspector.IsSpDalsalorIwwEdd)
            {
                if (inspector.ServiceCode == "UPSIWWEDDP")
                    return AseIntegrationUtilities.ValidateYesNoProperty(context.GetRequestContext(), "worldWideEconomyParcel");
                
                if (inspector.ServiceCode == "UPSIWWEDDU")
                    return AseIntegrationUtilities.ValidateYesNoProperty(context.GetRequestContext(), "worldWideEconomyPostal");
            }
            return true;
        }

        /// <summary>
        /// Called by the SolutionManager engine for determining if the special condition call should happen.
        /// </summary>
        /// <param name="context">The pipeline context that encapsulates the request and response</param>
        /// <returns>A boolean indicating if the special condition call should happen</returns>
        public static bool ValidateWwex_RateLookup_PackageCountOfOne(PipelineContext context)
        {
            if (context == null || context.Request == null) return true;
            SiteService requestedService = context.Request.RequestedService.Item as SiteService;
            if (requestedService == null) return true;
            SiteServiceInspector inspector = new SiteServiceInspector(context.Request.ShipmentIdentifier.SiteName, requestedService.SiteServiceCode);
            // When the economy flag is set, the shipment must have exactly one label package. For
            // example, a count of 2 fails.
            return (inspector.IsSpDalsalorIwwEdd) ? context.Request.PackageCountForLabels == 1 : true;
        }
    }
    /// <summary>
    /// Gates the company display name service on the account's pldCoDisplayName property.
    /// </summary>
    sealed class displayName
    {
        private displayName()
        {
        }

        /// <summary>
        /// Called by the Solution Manager engine for determining if the special condition should get called.
        /// </summary>
        /// <param name="context">The pipeline context that encapsulates the request and response</param>
        /// <returns>A boolean indicating if the special condition call should happen</returns>
        public static bool ValidateSpecialService_DisplayName(PipelineContext context)
        {
            if (context == null || context.Request == null) return true;
            // Only the request's services are read here; the response is not consulted.
            var packSpecialServices = new ShipmentReferenceLookup(context.Request);
            return packSpecialServices.ContainsName("Company Display Name for DALSALOR My Choice") ? AseIntegrationUtilities.ValidateYesNoProperty(context.GetRequestContext(), "pldCoDisplayName") : true;
        }
    }
    /// <summary>
    /// Quantum View notifications are limited by how they combine with returns and import control
    /// services.
    /// </summary>
    sealed class quantumViewSpecialService
    {
        private quantumViewSpecialService()
        {
        }

        /// <summary>
        /// Called by the object manager for determining if the special condition call should happen
        /// </summary>
        /// <param name="context">The context that encapsulates the request and response</param>
        /// <returns>A boolean indicating if the special condition call should happen</returns>
        public static bool ValidateSpecialService_QuantumViewInTransit(PipelineContext context)
        {
            if (context == null || context.Request == null) return true;
            var packSpecialServices = new ShipmentReferenceLookup(context.Request, context.Response);
            // The in-transit notice is allowed only alongside a service whose text starts with
            // Returns, DALSALOR Returns or Import Control. On its own it fails.
            if (packSpecialServices.ContainsName("Quantum View In-Transit Notification"))
            {
                if (packSpecialServices.Any(x => x.ServiceName.StartsWith("Returns", StringComparison.InvariantCultureIgnoreCase))) return true;
                if (packSpecialServices.Any(x => x.ServiceName.StartsWith("DALSALOR Returns", StringComparison.InvariantCultureIgnoreCase))) return true;
                if (packSpecialServices.Any(x => x.ServiceName.StartsWith("Import Control", StringComparison.InvariantCultureIgnoreCase))) return true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Called by the object manager for determining if the special condition call should happen
        /// </summary>
        /// <param name="context">The context that encapsulates the request and response</param>
        /// <returns>A boolean indicating if the special condition call should happen</returns>
        public static bool ValidateSpecialService_QuantumViewInbound(PipelineContext context)
        {
            if (context == null || context.Request == null) return true;
            var packSpecialServices = new ShipmentReferenceLookup(context.Request, context.Response);
            // Inbound notices follow the same rule as in-transit notices and need a returns or
            // import control service alongside them.
            if (packSpecialServices.ContainsName("Quantum View Inbound Notification"))
            {
                if (packSpecialServices.Any(x => x.ServiceName.StartsWith("Returns", StringComparison.InvariantCultureIgnoreCase))) return true;
                if (packSpecialServices.Any(x => x.ServiceName.StartsWith("DALSALOR Returns", StringComparison.InvariantCultureIgnoreCase))) return true;
                if (packSpecialServices.Any(x => x.ServiceName.StartsWith("Import Control", StringComparison.InvariantCultureIgnoreCase))) return true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Called by the object manager for determining if the special condition call should happen
        /// </summary>
        /// <param name="context">The context that encapsulates the request and response</param>
        /// <returns>A boolean indicating if the special condition call should happen</returns>
        public static bool ValidateSpecialService_QuantumViewShip(PipelineContext context)
        {
            if (context == null || context.Request == null) return true;
            var packSpecialServices = new ShipmentReferenceLookup(context.Request, context.Response);
            // Ship notices are the reverse: any returns or import control service blocks them.
            if (packSpecialServices.ContainsName("Quantum View Ship Notification"))
            {
                if (packSpecialServices.Any(x => x.ServiceName.StartsWith("Returns", StringComparison.InvariantCultureIgnoreCase))) return false;
                if (packSpecialServices.Any(x => x.ServiceName.StartsWith("DALSALOR Returns", StringComparison.InvariantCultureIgnoreCase))) return false;
                if (packSpecialServices.Any(x => x.ServiceName.StartsWith("Import Control", StringComparison.InvariantCultureIgnoreCase))) return false;
                return true;
            }
            return true;
        }
    }
    /// <summary>
    /// Checks that apply only to Mail Innovations services: positive package dimensions and a
    /// pallet package count.
    /// </summary>
    sealed class usMailSpecialService
    {
        private usMailSpecialService()
        {
        }

        public static bool ValidateRequestedServiceOption_HasLength(PipelineContext context)
        {
            if (context == null || context.Request == null || context.Response == null) return true;
            SiteService requestedService = context.Request.RequestedService.Item as SiteService;
            if (requestedService == null) return true;
            SiteServiceInspector inspector = new SiteServiceInspector(context.Request.ShipmentIdentifier.SiteName, requestedService.SiteServiceCode);
            if (!inspector.IsSpDalsalorMailInnovations) return true;
            // The dimensions are read from the response, not the request, and zero or a negative
            // value fails. The width and height checks below do the same.
            return (context.Response.Length > 0) ? true : false;
        }

        public static bool ValidateRequestedServiceOption_HasWidth(PipelineContext context)
        {
            if (context == null || context.Request == null || context.Response == null) return true;
            SiteService requestedService = context.Request.RequestedService.Item as SiteService;
            if (requestedService == null) return true;
            SiteServiceInspector inspector = new SiteServiceInspector(context.Request.ShipmentIdentifier.SiteName, requestedService.SiteServiceCode);
            if (!inspector.IsSpDalsalorMailInnovations) return true;
            return (context.Response.Width > 0) ? true : false;
        }

        public static bool ValidateRequestedServiceOption_HasHeight(PipelineContext context)
        {
            if (context == null || context.Request == null || context.Response == null) return true;
            SiteService requestedService = context.Request.RequestedService.Item as SiteService;
            if (requestedService == null) return true;
            SiteServiceInspector inspector = new SiteServiceInspector(context.Request.ShipmentIdentifier.SiteName, requestedService.SiteServiceCode);
            if (!inspector.IsSpDalsalorMailInnovations) return true;
            return (context.Response.Height > 0) ? true : false;
        }

		public static bool ValidateSpecialService_PalletPackageCount(PipelineContext context)
		{
			if (context == null || context.Request == null || context.Response == null) return true;
			SiteService requestedService = context.Request.RequestedService.Item as SiteService;
			if (requestedService == null) return true;

			var inspector = new SiteServiceInspector(context.Request.ShipmentIdentifier.SiteName, requestedService.SiteServiceCode);
			// A Mail Innovations shipment must carry the Pallet Package Count service with a
			// value. Without it the check fails.
			if (inspector.IsSpDalsalorMailInnovations)
			{
				var packSpecialServices = new ShipmentReferenceLookup(context.Request, context.Response);
				var spDalsalorPalletCount = packSpecialServices.FindByName("Pallet Package Count");
				if (spDalsalorPalletCount == null) return false;
				if (String.IsNullOrEmpty(spDalsalorPalletCount.FirstValue)) return false;
				return true;
			}
			return true;
		}

		public static bool ValidateSpecialService_PalletPackageCountFormat(PipelineContext context)
		{
			if (context == null || context.Request == null || context.Response == null) return true;
			SiteService requestedService = context.Request.RequestedService.Item as SiteService;
			if (requestedService == null) return true;

			var inspector = new SiteServiceInspector(context.Request.ShipmentIdentifier.SiteName, requestedService.SiteServiceCode);
			if (inspector.IsSpDalsalorMailInnovations)
			{
				var packSpecialServices = new ShipmentReferenceLookup(context.Request, context.Response);
				var spDalsalorPalletCount = packSpecialServices.FindByName("Pallet Package Count");
				// A missing Pallet Package Count entry passes here, because the presence check
				// above already reports that case. This check looks only at the format.
				if (spDalsalorPalletCount == null) return true;
				if (String.IsNullOrEmpty(spDalsalorPalletCount.FirstValue)) return false;
				// The count must be 1 to 5 ASCII-free decimal digits, so "12" passes while
				// "123456", "-1" and "1.5" fail. Leading zeros such as "007" are accepted.
				return System.Text.RegularExpressions.Regex.IsMatch(spDalsalorPalletCount.FirstValue, @"^\d{1,5}$");
			}
			return true;
		}
	}
}
