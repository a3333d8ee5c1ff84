namespace WeltaZo.Carriers.End.Validation {
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
    using WeltaZo.Carriers.Common.Validation;
#endif
    using qg;
    using WeltaZo.Integration.Resources;

    /// <summary>
    /// Endicia implementation of <see cref="rh"/>. The rule sets report failures alone, so the rules
    /// of the chain that only warned (the export record) or informed (the dimension length) are not
    /// added: neither stopped a shipment.
    /// </summary>
    internal class EndiciaRuleChain : rh {

        /// <summary>
        /// Initializes a new instance of the <see cref="EndiciaRuleChain"/> class.
        /// </summary>
        public EndiciaRuleChain(qZ context) {
            // The rule set depends on the stage. Stages other than Shipment and Package get an
            // empty chain.
            if (context.rc == qX.qF) {
                this.Add(new qM {
                                   qT = qE.qF,
                                   qN = EndiciaRules.HasShipToContact,
                                   qW = MessageKeys.Exceptions.Validation.Shipment.ShipToContact
                               });
#if VALIDATION_WARNINGS // the rule validator (QualityGateway) reports failures alone: a warning or information rule added there would stop the shipment

                // A missing export record for a non-domestic destination is only a warning, so it
                // does not block the shipment by itself.
                this.Add(new ValidationRule {
                                   Severity = RuleSeverity.Warning,
                                   Rule = EndiciaRules.HasRequiredShipmentExport,
                                   MessageKey = MessageKeys.Exceptions.Validation.ShipmentExport.IsRequired
                               });
#endif
            }

            if (context.rc == qX.qG) {
#if VALIDATION_WARNINGS // the rule validator (QualityGateway) reports failures alone: a warning or information rule added there would stop the shipment
                this.Add(new ValidationRule {
                                   Severity = RuleSeverity.Information,
                                   Rule = CommonRules.IsDimensionLengthValid,
                                   MessageKey = MessageKeys.Exceptions.Validation.Package.DimensionLength
                               });

#endif
                // Missing commodities is an Error, but only when the shipment has export data (see
                // HasPackageCommodities).
                this.Add(new qM {
                                   qT = qE.qI,
                                   qN = EndiciaRules.HasPackageCommodities,
                                   qW = MessageKeys.Exceptions.Validation.PackageCommodity.IsRequired
                               });
            }
        }
    }
}
