/*
 * Registers, only when the context's rc equals qg.qX.qG, five entries that each pair a check with
 * a validation message key. One covers dimension length through qg.qy.qA, three are dtn's
 * required-dimension checks, and one is its Saturday-delivery check. For any other rc the set
 * stays empty.
 */
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;

namespace dtm
{
    internal class dtl : qg.rh
    {
        public dtl(qg.qZ context)
        {
            if (context.rc == qg.qX.qG)
            {
                Add(new qg.qM { qT = qg.qE.qG, qN = qg.qy.qA, qW = MessageKeys.Exceptions.Validation.Package.DimensionLength });
            Add(new qg.qM { qT = qg.qE.qG, qN = dtn.blx, qW = MessageKeys.Exceptions.Validation.Package.DimensionRequiredLength });
                Add(new qg.qM { qT = qg.qE.qG, qN = dtn.bly, qW = MessageKeys.Exceptions.Validation.Package.DimensionRequiredWidth });
                Add(new qg.qM { qT = qg.qE.qG, qN = dtn.blz, qW = MessageKeys.Exceptions.Validation.Package.DimensionRequiredHeight });
                Add(new qg.qM { qT = qg.qE.qG, qN = dtn.auX, qW = MessageKeys.Exceptions.Validation.SpecialService.SaturdayDeliveryNotValidForServiceAndDestination });
            }
        }
    }
}
