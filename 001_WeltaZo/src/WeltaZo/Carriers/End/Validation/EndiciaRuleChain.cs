namespace WeltaZo.Carriers.End.Validation {
    using WeltaZo.Carriers.Common.Validation;
    using WeltaZo.Integration.Resources;

    /// <summary>
    /// Endicia implementation of <see cref="RuleChain"/>
    /// </summary>
    internal class EndiciaRuleChain : RuleChain {

        /// <summary>
        /// Initializes a new instance of the <see cref="EndiciaRuleChain"/> class.
        /// </summary>
        public EndiciaRuleChain(ValidationContext context) {
            // The rule set depends on the stage. Stages other than Shipment and Package get an
            // empty chain.
            if (context.Stage == ValidationStage.Shipment) {
                this.Add(new ValidationRule {
                                   Severity = RuleSeverity.Failure,
                                   Rule = EndiciaRules.HasShipToContact,
                                   MessageKey = MessageKeys.Exceptions.Validation.Shipment.ShipToContact
                               });

                // A missing export record for a non-domestic destination is only a warning, so it
                // does not block the shipment by itself.
                this.Add(new ValidationRule {
                                   Severity = RuleSeverity.Warning,
                                   Rule = EndiciaRules.HasRequiredShipmentExport,
                                   MessageKey = MessageKeys.Exceptions.Validation.ShipmentExport.IsRequired
                               });
            }

            if (context.Stage == ValidationStage.Package) {
                this.Add(new ValidationRule {
                                   Severity = RuleSeverity.Information,
                                   Rule = CommonRules.IsDimensionLengthValid,
                                   MessageKey = MessageKeys.Exceptions.Validation.Package.DimensionLength
                               });

                // Missing commodities is an Error, but only when the shipment has export data (see
                // HasPackageCommodities).
                this.Add(new ValidationRule {
                                   Severity = RuleSeverity.Error,
                                   Rule = EndiciaRules.HasPackageCommodities,
                                   MessageKey = MessageKeys.Exceptions.Validation.PackageCommodity.IsRequired
                               });
            }
        }
    }
}
