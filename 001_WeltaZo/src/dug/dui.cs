/*
 * Extends the shared shipment close: after the base close finishes, a stored procedure runs on the
 * WeltaZo database. A failure there is only logged, so the close still completes.
 */
using Bx;
using WeltaZo.Integration.Resources;
using System;

namespace dug
{
    internal class dui : WeltaZo.CarrierCoreServices.ShipmentClose
    {
        protected override void Close(WeltaZo.Integration.DataObjects.Management.Account account, int closeNumber, System.DateTime closeDateTime)
        {
            // Base close runs first; if it throws, the procedure below is not run.
            base.Close(account, closeNumber, closeDateTime);
            aas();
        }

        /// <summary>
        /// Virtual, so a subclass can replace the post-close step.
        /// </summary>
        protected virtual void aas()
        {
            try
            {
                using (DatabaseClient sqlServer = new DatabaseClient(DataSources.WeltaZo))
                {
                    sqlServer.ExecuteScalarProcedure("pelreto_DailySequenceAsendia_Close", null);
                }
            }
            catch (Exception ex)
            {
                WeltaZo.Integration.Resources.Logging.SimpleLogging simpleLogging = new WeltaZo.Integration.Resources.Logging.SimpleLogging();
                simpleLogging.Log(ex);
            }
        }
    }
}
