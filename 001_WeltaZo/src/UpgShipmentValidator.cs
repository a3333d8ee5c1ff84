internal class UpgShipmentValidator : ValidationRuleSet
{
    /// <summary>
    /// Rules are added only in ContextMode.None, and any other mode gets an empty rule set. The
    /// undeliverable-email check is a warning, while the other two are errors.
    /// </summary>
    public UpgShipmentValidator(ValidationContext context)
	{
		if (context.Mode == ValidationContext.ContextMode.None)
		{
			Add(new ValidationRule
			{
				Severity = ValidationSeverity.Error,
				Condition = new System.Func<ValidationContext, System.Boolean>(UpgValidationRules.IsBillOfLadingRequired), 
				MessageKey = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.BillOfLading.IsRequired
			});
			Add(new ValidationRule
			{
				Severity = ValidationSeverity.Warning,
				Condition = new System.Func<ValidationContext, System.Boolean>(UpgValidationRules.IsUndeliverableEmailRequired), 
				MessageKey = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.SpecialService.UndeliverableEmailAddressRequired
			});
			Add(new ValidationRule
			{
				Severity = ValidationSeverity.Error,
				Condition = new System.Func<ValidationContext, System.Boolean>(UpgValidationRules.HasInvalidNmfcNumber), 
				MessageKey = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Shipment.UpgFreightPricingNmfcNumberFormat
			});
		}
	}
}
