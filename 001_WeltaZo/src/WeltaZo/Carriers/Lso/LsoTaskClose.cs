/*
 * Extends the standard close for LSO. After the base post-processing finishes, the stored
 * procedure pelreto_Allocate_Lso_Close runs against the WeltaZo data source. Failures there are
 * logged and swallowed so they never fail the close itself.
 */
using System;
using WeltaZo.Tasks;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Resources.Logging;
using Extend;

namespace WeltaZo.Carriers.Lso
{
    internal class LsoTaskClose : TaskClose
    {
        protected override void PostProcess(Account account, int closeNumber, DateTime closeDateTime)
        {
            base.PostProcess(account, closeNumber, closeDateTime);
            // Allocation runs after base post-processing, so it sees the close as the base has
            // already finished it.
            GetAllocationDetails();                                                 
        }

        protected virtual void GetAllocationDetails()
        {
           try
            {
                using (var dba = new DbAccess(DataSources.WeltaZo))
                {
                    dba.ExecuteNonQuery("pelreto_Allocate_Lso_Close", null);
                }
            }
            catch (Exception ex)
            {
                // A failed allocation is only logged. The close is still reported as completed.
                var log = new SimpleLogging();
                log.Log(ex);
            }
        }
    }
}
