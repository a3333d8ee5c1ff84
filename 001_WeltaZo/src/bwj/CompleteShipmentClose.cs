/*
 * Extends shipment close so that a stored procedure runs against the WeltaZo data source after the
 * base close has finished. Any exception from that procedure is logged and not raised.
 */
using WeltaZo.CarrierCoreServices;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Managers;
using WeltaZo.Integration.DataObjects.Management;
using System;

namespace bwj
{
	internal class CompleteShipmentClose : ShipmentClose
	{
        protected override void Close(Account account, int closeNumber, DateTime closeDateTime)
        {
            base.Close(account, closeNumber, closeDateTime);
            // Runs only after base.Close returns. If the base close throws, the procedure never
            // runs.
            Completeclose();
        }

        protected virtual void Completeclose()
        {
            try
            {
                using (var dbb = new Bx.DatabaseClient(DataSources.WeltaZo))
                {                   
                    // The procedure is called with no parameters.
                    dbb.ExecuteNonQueryProcedure(@"pelreto_Allocate_Sds_Close", null);
                }
            }
            catch (Exception ex)
            {
                var log = new WeltaZo.Integration.Resources.Logging.SimpleLogging();
                log.Log(ex);
            }
        }
    }
}
