/*
 * Builds the PMD validation rule list for one context and adds a rule according to the context's
 * rc value.
 */
using qg;

namespace boo
{
    /// <summary>
    /// Holds validations for PMD.
    /// </summary>
    internal class PmdValidations : rh
    {
        public PmdValidations(qZ context)
        {
            // With qX.qF the rule checks Saturday Delivery availability through
            // PmdValidationRules; with qX.qG it adds a dimension length rule; any other value
            // leaves the list empty.
            if (context.rc == qX.qF)
            {
                this.Add(new qM
                {
                    qT = qE.qF,
                    qN = PmdValidationRules.IsSaturdayDeliveryAvailable,
                    qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.SpecialService.SaturdayDeliveryNotValidForServiceAndDestination
                });
            }

            if (context.rc == qX.qG)
            {
                this.Add(new qM
                {
                    qT = qE.qG,
                    qN = qy.qA,
                    qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Package.DimensionLength
                });
            }
        }
    }
}
