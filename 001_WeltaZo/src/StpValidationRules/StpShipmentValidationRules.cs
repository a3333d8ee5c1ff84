/*
 * Builds the rule list from the context's rc value. For qX.qF it adds a ship-to contact-name rule
 * and an export rule. For qX.qG it adds a dimension rule and a package-commodity rule. Each rule
 * pairs a check delegate with a message key. Any other rc value yields no rules.
 */
using WeltaZo.Integration.Resources;
using qg;

namespace StpValidationRules
{
    internal class StpShipmentValidationRules : rh
    {
        public StpShipmentValidationRules(qZ context)
        {
            if (context.rc == qX.qF)
            {
                Add(new qM() { qT = qE.qF, qN = StpValidationChecks.IsContactNameValid, qW = MessageKeys.Exceptions.Validation.Shipment.ShipToContact });
                Add(new qM() { qT = qE.qK, qN = StpValidationChecks.IsExportRequired, qW = MessageKeys.Exceptions.Validation.ShipmentExport.IsRequired });                
            }

            if (context.rc == qX.qG)
            {
                Add(new qM() { qT = qE.qG, qN = qy.qA, qW = MessageKeys.Exceptions.Validation.Package.DimensionLength });
                Add(new qM() { qT = qE.qI, qN = StpValidationChecks.HasPackageCommodity, qW = MessageKeys.Exceptions.Validation.PackageCommodity.IsRequired });
            }
        }
    }
}
