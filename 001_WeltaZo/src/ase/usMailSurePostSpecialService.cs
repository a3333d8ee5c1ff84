using System;
using System.Linq;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.DataObjects.RequestResponse;
#endif
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Processing;
using Integration.Shipping;
using ase;
using Pelreto.Processing;
#endif
using App.Shipping.Support;
using PipelineContext = qg.qZ;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;

namespace ase
{
	/// <summary>
	/// Conditions for services that the inspector marks as SpDalsalorUsps. Most of them read the lws
	/// account properties, and an lwsMailerID of "disabled", compared without case, changes the
	/// result.
	/// </summary>
	sealed class usMailSurePostSpecialService
    {
        private usMailSurePostSpecialService()
        {
        }

        /// <summary>
        /// Called by the SolutionManager engine for determining if the special condition call should happen.
        /// </summary>
        /// <param name="context">The pipeline context that encapsulates the request and response</param>
        /// <returns>A boolean indicating if the special condition call should happen</returns>
        public static bool ValidateSpecialService_PackageCountOfOne(PipelineContext context)
        {
            if (context == null || context.Request == null) return true;
            SiteService requestedService = context.Request.RequestedService.Item as SiteService;
            if (requestedService == null) return true;
            SiteServiceInspector inspector = new SiteServiceInspector(context.Request.ShipmentIdentifier.SiteName, requestedService.SiteServiceCode);
            // Such services must have exactly one label package.
            return (inspector.IsSpDalsalorUsps) ? context.Request.PackageCountForLabels == 1 : true;
        }

        /// <summary>
        /// Called by the SolutionManager engine for determining if the special condition call should happen.
        /// </summary>
        /// <param name="context">The pipeline context that encapsulates the request and response</param>
        /// <returns>A boolean indicating if the special condition call should happen</returns>
        public static bool ValidateSpecialService_NoShippedPackages(PipelineContext context)
        {
            if (context == null || context.Request == null) return true;
            SiteService requestedService = context.Request.RequestedService.Item as SiteService;
            if (requestedService == null) return true;
            SiteServiceInspector inspector = new SiteServiceInspector(context.Request.ShipmentIdentifier.SiteName, requestedService.SiteServiceCode);
            if (inspector.IsSpDalsalorUsps && context.Request.Packages != null)
            {
                // A package that is already shipped, processed or manifested blocks the call. A
                // null package list passes.
                if (context.Request.Packages.Any(x => x.Status == PackageStatus.Shipped || x.Status == PackageStatus.Processed || x.Status == PackageStatus.Manifested)) return false;
            }
            return true;
        }

        /// <summary>
        /// Called by the SolutionManager engine for determining if the special condition call should happen.
        /// </summary>
        /// <param name="context">The pipeline context that encapsulates the request and response</param>
        /// <returns>A boolean indicating if the special condition call should happen</returns>
        public static bool ValidateSpecialService_IsEnabled(PipelineContext context)
        {
            if (context == null || context.Request == null) return true;
            SiteService requestedService = context.Request.RequestedService.Item as SiteService;
            if (requestedService == null) return true;
            SiteServiceInspector inspector = new SiteServiceInspector(context.Request.ShipmentIdentifier.SiteName, requestedService.SiteServiceCode);
            if (inspector.IsSpDalsalorUsps)
            {
                // Only Parcel Select and PMOD are gated by lwsServiceSPPS. Other SpDalsalorUsps
                // services pass this check.
                if (inspector.IsSpDalsalorUspsParcelSelect || inspector.IsSpDalsalorUspsPMOD)
                {
                    DalsalorAccountProperties props = context.GetRequestContext();
                    if (props == null) return false;
                    // A disabled mailer ID blocks the service before the enable flag is read.
                    if (String.Compare(props.GetProperty("lwsMailerID"), "disabled", true) == 0) return false;
                    return AseIntegrationUtilities.ValidateYesNoProperty(props, "lwsServiceSPPS");
                }
            }
            return true;
        }

        /// <summary>
        /// Called by the SolutionManager engine for determining if the special condition call should happen.
        /// </summary>
        /// <param name="context">The pipeline context that encapsulates the request and response</param>
        /// <returns>A boolean indicating if the special condition call should happen</returns>
        public static bool ValidateSpecialService_EndSequenceNumberReached(PipelineContext context)
        {
            if (context == null || context.Request == null) return true;
            SiteService requestedService = context.Request.RequestedService.Item as SiteService;
            if (requestedService == null) return true;
            SiteServiceInspector inspector = new SiteServiceInspector(context.Request.ShipmentIdentifier.SiteName, requestedService.SiteServiceCode);
            if (inspector.IsSpDalsalorUsps)
            {
                DalsalorAccountProperties props = context.GetRequestContext();
                if (props == null) return false;
                // With the mailer disabled, the sequence limit is not checked and the call passes.
                // The enable checks, by contrast, fail when the mailer is disabled.
                if (String.Compare(props.GetProperty("lwsMailerID"), "disabled", true) == 0) return true;
                // The check fails only when the current sequence number equals the end number as
                // the same string. For example, "100" against "100" fails, while "0100" against
                // "100" passes.
                return (props.GetProperty("SurePostCurrentSeqNum") == props.GetProperty("lwsEndSeqNum")) ? false : true;
            }
            return true;
        }

        /// <summary>
        /// Called by the SolutionManager engine for determining if the special condition call should happen.
        /// </summary>
        /// <param name="context">The pipeline context that encapsulates the request and response</param>
        /// <returns>A boolean indicating if the special condition call should happen</returns>
        public static bool ValidateSpecialService_BpmIsEnabled(PipelineContext context)
        {
            if (context == null || context.Request == null) return true;
            SiteService requestedService = context.Request.RequestedService.Item as SiteService;
            if (requestedService == null) return true;
            SiteServiceInspector inspector = new SiteServiceInspector(context.Request.ShipmentIdentifier.SiteName, requestedService.SiteServiceCode);
            if (inspector.IsSpDalsalorUsps && inspector.IsSpDalsalorUspsBpm)
            {
                DalsalorAccountProperties props = context.GetRequestContext();
                if (props == null) return false;
                if (String.Compare(props.GetProperty("lwsMailerID"), "disabled", true) == 0) return false;
                return AseIntegrationUtilities.ValidateYesNoProperty(props, "lwsServiceBPM");
            }
            return true;
        }

        public static bool ValidateSpecialService_MmIsEnabled(PipelineContext context)
        {
            if (context == null || context.Request == null) return true;
            SiteService requestedService = context.Request.RequestedService.Item as SiteService;
            if (requestedService == null) return true;
            SiteServiceInspector inspector = new SiteServiceInspector(context.Request.ShipmentIdentifier.SiteName, requestedService.SiteServiceCode);
            if (inspector.IsSpDalsalorUsps)
            {
                if (inspector.IsSpDalsalorUspsMM)
                {
                    DalsalorAccountProperties props = context.GetRequestContext();
                    if (props == null) return false;
                    if (String.Compare(props.GetProperty("lwsMailerID"), "disabled", true) == 0) return false;
                    return AseIntegrationUtilities.ValidateYesNoProperty(props, "lwsServiceMM");
                }
            }
            return true;
        }

        /// <summary>
        /// Called by the SolutionManager engine for determining if the special condition call should happen.
        /// </summary>
        /// <param name="context">The pipeline context that encapsulates the request and response</param>
        /// <returns>A boolean indicating if the special condition call should happen</returns>
        public static bool ValidateSpecialService_PoBoxIsEnabled(PipelineContext context)
        {
            if (context == null || context.Request == null || context.Response == null) return true;
            SiteService requestedService = context.Request.RequestedService.Item as SiteService;
            if (requestedService == null) return true;
            // A missing ship-to address or state passes before any account settings are read.
            if (context.Request.ShipToAddress == null || String.IsNullOrEmpty(context.Request.ShipToAddress.State)) return true;
            SiteServiceInspector inspector = new SiteServiceInspector(context.Request.ShipmentIdentifier.SiteName, requestedService.SiteServiceCode);
            if (inspector.IsSpDalsalorUsps)
            {
                DalsalorAccountProperties props = context.GetRequestContext();
                if (props == null) return false;
                if (String.Compare(props.GetProperty("lwsMailerID"), "disabled", true) == 0) return false;
                // The PO Box rules apply only when lwsAFPOBox is yes. Otherwise the check passes.
                if (AseIntegrationUtilities.ValidateYesNoProperty(props, "lwsAFPOBox"))
                {
                    ShipmentReferenceLookup packSpecialServices = new ShipmentReferenceLookup(context.Response);
                    // An explicit PO Box service on the response passes. Failing that, the ship-to
                    // state must support PO Box delivery.
                    if (packSpecialServices.FindByName("PO Box") != null) return true;
                    if (Delta.Usps.Zipcode.Instance.StateAbbrSupportsPoBox(context.Request.ShipToAddress.State)) return true;
                    return false;
                }
            }
            return true;
        }

		public static bool ValidateSpecialService_StandardSubClasses(PipelineContext context)
		{
			if (context == null || context.Request == null || context.Response == null) return true;
			SiteService requestedService = context.Request.RequestedService.Item as SiteService;
			if (requestedService == null) return true;

			SiteServiceInspector inspector = new SiteServiceInspector(context.Request.ShipmentIdentifier.SiteName, requestedService.SiteServiceCode);
			if (inspector.IsSpDalsalorUsps)
			{
				if (inspector.IsSpDalsalorUspsPMOD)
				{
					DalsalorAccountProperties props = context.GetRequestContext();
					if (props == null) return false;
					if (String.Compare(props.GetProperty("lwsMailerID"), "disabled", true) == 0) return false;
					var subClass = props.GetProperty("lwsSubClass");
					if (!String.IsNullOrEmpty(subClass))
					{
						// Sub class 77 is stored either with or without a leading zero, so both
						// forms are tested.
						if (subClass == "77" || subClass == "077")
						{
							ShipmentReferenceLookup packSpecialServices = new ShipmentReferenceLookup(context.Response);
							// Sub class 77 requires either the Machinable or the Irregular
							// sub-classification service on the response.
							if (packSpecialServices.FindByName("Sub-classification Machinable") != null) return true;
							if (packSpecialServices.FindByName("Sub-classification Irregular") != null) return true;
							return false;
						}
					}
				}
			}
			return true;
		}
		public static bool ValidateSpecialService_HazmatForAllWorkarounds(PipelineContext context)
		{
			if (context == null || context.Request == null || context.Response == null) return true;
			var packSpecialServices = new ShipmentReferenceLookup(context.Request, context.Response);
			// This prefix match is case-sensitive, unlike the other service name checks.
			if (packSpecialServices.Any(x => x.ServiceName.StartsWith("Content - Hazmat")))
			{
				// The ship-to address is not null-checked here, unlike in the PO Box check.
				if (!Delta.Usps.Zipcode.Instance.StateAbbrSupportsHazmat(context.Request.ShipToAddress.State)) return false;
			}
			return true;
		}
	}
}
