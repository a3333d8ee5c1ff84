using WeltaZo.Integration.DataObjects.Shipping;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Rules;
using WeltaZo.Integration.Siter;
#endif
using ExecutionContext = qg.qZ;
using SiteServiceInfo = ase.SiteServiceInspector;


namespace WeltaZo.Integration.DynamicImports
{
    /// <summary>
    /// Each rule returns true when it cannot apply, so only a definite mismatch fails.
    /// </summary>
    internal sealed class CustomsReferenceValidationRules
    {
        private CustomsReferenceValidationRules() {}

        static CustomsReferenceValidationRules() {}

    #region

		//Customs reference is required for international services without an exemption
		public static bool ValidateCustomsReference(ExecutionContext context)
		{
			// No context means valid
			if (context == null || context.Shipment == null)
				return true;
			
			SiteService serviceResult = context.Shipment.RequestedService.Item as SiteService;
			
			//Anything without a site service is not checked here
			if (serviceResult == null)
				return true;
			
			SiteServiceInfo site = new SiteServiceInfo(context.Shipment.ShipmentIdentifier.SiteName, serviceResult.SiteServiceCode);
			
			if (site.IsInternational)
			{
				// Both Brazil flags exempt an international service before the reference is looked
				// at; the order between them does not change the result.
				if (site.SiteServiceSupportsBrazilFromAnyCountry)
					return true;
				
				if (site.SiteSupportsBrazilRERule)
					return true;
				
				// Only international services reach this check; domestic services always pass.
				return CustomsReferenceValidator.IsCustomsReferencePresent(context.Shipment);
				
			}
			return true;
		}
	//Customs reference is required for commercial shipments on international services without an exemption
    public static bool ValidateCommercialCustomsReference(ExecutionContext context)
    {
        // No context means valid
        if (context == null || context.Shipment == null)
            return true;

        SiteService serviceResult = context.Shipment.RequestedService.Item as SiteService;

        //Anything without a site service is not checked here
        if (serviceResult == null)
            return true;

        SiteServiceInfo site = new SiteServiceInfo(context.Shipment.ShipmentIdentifier.SiteName, serviceResult.SiteServiceCode);

        if (site.IsInternational)
        {
            if (site.SiteServiceSupportsBrazilFromAnyCountry)
                return true;

            if (site.SiteSupportsBrazilRERule)
                return true;

            // Same exemptions as the plain customs reference rule, but checks the commercial
            // reference instead.
            return CustomsReferenceValidator.IsCommercialCustomsReferencePresent(context.Shipment);

        }
        return true;
    }
	//Numeric customs reference is required for international services without an exemption
    public static bool ValidateCustomsReferenceNumber(ExecutionContext context)
    {
        // No context means valid
        if (context == null || context.Shipment == null)
            return true;

        SiteService serviceResult = context.Shipment.RequestedService.Item as SiteService;

        //Anything without a site service is not checked here
        if (serviceResult == null)
            return true;

        SiteServiceInfo site = new SiteServiceInfo(context.Shipment.ShipmentIdentifier.SiteName, serviceResult.SiteServiceCode);

        if (site.IsInternational)
        {
            if (site.SiteServiceSupportsBrazilFromAnyCountry)
                return true;

            if (site.SiteSupportsBrazilRERule)
                return true;

            // Same exemptions again, but the reference must also be a number, not just present.
            return CustomsReferenceValidator.IsCustomsReferenceANumber(context.Shipment);

        }
        return true;
    }

    //Customs ID# validation is required (Numeric)
    public static bool ValidateCustomsReferenceNumeric(ExecutionContext context)
    {
        // No context means valid
        if (context == null || context.Shipment == null)
            return true;

        SiteService serviceResult = context.Shipment.RequestedService.Item as SiteService;

        //Anything without a site service is not checked here
        if (serviceResult == null)
            return true;

        SiteServiceInfo site = new SiteServiceInfo(context.Shipment.ShipmentIdentifier.SiteName, serviceResult.SiteServiceCode);

        // Unlike the rule above, no Brazil exemption applies here, so every international service
        // needs a numeric reference.
        if (!site.IsInternational) //not required for rule to fire
            return true;

        return CustomsReferenceValidator.IsCustomsReferenceANumber(context.Shipment);

    }


    #endregion
    }
}
