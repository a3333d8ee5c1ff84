using WeltaZo.Integration.DataObjects.Shipping;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Rules;
using WeltaZo.Integration.Siter;
#endif
using ExecutionContext = qg.qZ;
using SiteServiceInfo = ase.SiteServiceInspector;
using System;

namespace WeltaZo.Integration.DynamicImports
{
    /// <summary>
    /// Rule holder with only static members; the private constructor keeps it from being
    /// instantiated.
    /// </summary>
    internal sealed class ServiceDestinationValidationRule
    {
        private ServiceDestinationValidationRule() {}

        static ServiceDestinationValidationRule() {}

        #region 

		// United States and Puerto Rico need a domestic service, all other destinations an international one
		public static bool ValidateServiceForDestination(ExecutionContext context)
		{
			// No context means valid
			if (context == null || context.Shipment == null)
				return true;
			
			// The "as" cast gives null for any item that is not a SiteService, so other service
			// kinds skip this rule.
			SiteService serviceResult = context.Shipment.RequestedService.Item as SiteService;
			//Anything without a site service is not checked here
			if (serviceResult == null)
				return true;
			
			SiteServiceInfo site = new SiteServiceInfo(context.Shipment.ShipmentIdentifier.SiteName, serviceResult.SiteServiceCode);
			// Country names are compared by full name, case-insensitively; a code such as "US" or
			// "PR" would fall through to the international branch.
			if (context.Shipment.ShipToAddress.CountryName.Equals("United States", StringComparison.InvariantCultureIgnoreCase)
			    || context.Shipment.ShipToAddress.CountryName.Equals("Puerto Rico", StringComparison.InvariantCultureIgnoreCase))
			{
				// A destination in the United States or Puerto Rico passes only when the service
				// is not international.
				return !site.IsInternational;
			}
			
			return site.IsInternational; //True means valid
		}
	  #endregion
    }
}
