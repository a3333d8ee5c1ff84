internal class UpgShipmentValidator : qg.rh
{
    /// <summary>
    /// Rules are added only in ContextMode.None, and any other mode gets an empty rule set. The
    /// undeliverable-email check is a warning, while the other two are errors.
    /// </summary>
    public UpgShipmentValidator(qg.qZ context)
	{
		if (context.rc == qg.qX.qD)
		{
			Add(new qg.qM
			{
				qT = qg.qE.qF,
				qN = new System.Func<qg.qZ, System.Boolean>(WeltaZo.Carriers.Upg.ShippingMethod.ServiceRules.HasFreightItems), 
				qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.BillOfLading.IsRequired
			});
#if VALIDATION_WARNINGS // the rule validator (QualityGateway) reports failures alone: a warning rule added there would stop the shipment
			Add(new ValidationRule
			{
				Severity = ValidationSeverity.Warning,
				Condition = new System.Func<ValidationContext, System.Boolean>(UpgValidationRules.IsUndeliverableEmailRequired), 
				MessageKey = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.SpecialService.UndeliverableEmailAddressRequired
			});
#endif
			Add(new qg.qM
			{
				qT = qg.qE.qF,
				qN = new System.Func<qg.qZ, System.Boolean>(WeltaZo.Carriers.Upg.ShippingMethod.ServiceRules.HasValidNmfcItems), 
				qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Shipment.UpgFreightPricingNmfcNumberFormat
			});
		}
	}
}
