using WeltaZo.Integration.Resources;

namespace StpValidationRules
{
    /// <summary>
    /// Shipment-level contexts get the contact and export rules, and package-level contexts get the
    /// dimension and commodity rules. Any other level gets no rules.
    /// </summary>
    internal class StpShipmentValidationRules : ValidationRuleSet
    {
        public StpShipmentValidationRules(ValidationContext context)
        {
            if (context.Level == ValidationTrigger.Shipment)
            {
                Add(new ValidationRule() { Level = ValidationSeverity.Shipment, RuleFunction = StpValidationChecks.IsContactNameValid, PropertyId = MessageKeys.Exceptions.Validation.Shipment.ShipToContact });
                Add(new ValidationRule() { Level = ValidationSeverity.ShipmentExport, RuleFunction = StpValidationChecks.IsExportRequired, PropertyId = MessageKeys.Exceptions.Validation.ShipmentExport.IsRequired });                
            }

            if (context.Level == ValidationTrigger.Package)
            {
                Add(new ValidationRule() { Level = ValidationSeverity.Package, RuleFunction = DimensionValidation.RequireDimensionLength, PropertyId = MessageKeys.Exceptions.Validation.Package.DimensionLength });
                Add(new ValidationRule() { Level = ValidationSeverity.PackageCommodity, RuleFunction = StpValidationChecks.HasPackageCommodity, PropertyId = MessageKeys.Exceptions.Validation.PackageCommodity.IsRequired });
            }
        }
    }
}
