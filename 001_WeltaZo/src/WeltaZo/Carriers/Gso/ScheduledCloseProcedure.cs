/*
 * Handles a scheduled close by running one stored procedure against the WeltaZo data source,
 * logging any exception instead of throwing it.
 */
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Resources.Logging;
using System;

namespace WeltaZo.Carriers.Gso
{
    internal class ScheduledCloseProcedure : WeltaZo.CarrierCoreServices.ShipmentClose
    {
        protected override void Close(Account account, int closeNumber, DateTime closeDateTime)
        {
            this.AllocateClose();
        }

        protected virtual void AllocateClose()
        {
            try
            {
                using (var db = new Bx.DatabaseClient(DataSources.WeltaZo))
                {
                    // An empty parameter set is passed, so the same procedure runs for every
                    // close.
                    db.ExecuteNonQueryProcedure("pelreto_Allocate_Gso_Close", new WeltaZo.Data.StatementParameters());
                }
            }
            catch (Exception ex)
            {
                // Nothing is rethrown, so a failed procedure never reaches the caller of Close.
                var logging = new SimpleLogging();
                logging.Log(ex);
            }
        }
    }
}
