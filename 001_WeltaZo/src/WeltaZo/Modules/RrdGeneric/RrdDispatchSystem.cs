using System;
using WeltaZo.Common;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Resources.Logging;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Processing;
#endif

namespace WeltaZo.Modules.RrdGeneric
{
    /// <summary>
    /// Adds a stored-procedure run after the standard close routine.
    /// </summary>
    class RrdDispatchSystem : WeltaZo.CarrierCoreServices.ShipmentClose
    {
        public RrdDispatchSystem() : base()
        {
        }

        protected override void Close(Account account, int closeNumber, DateTime closeDateTime)
        {
            // The base close runs first; the procedure below only runs if it completes without
            // throwing.
            base.Close(account, closeNumber, closeDateTime);

            try
            {
                using (Bx.DatabaseClient data = new Bx.DatabaseClient(DataSources.WeltaZo))
                {
                    data.ExecuteNonQueryProcedure("pelreto_Allocate_Pos_LM_Close", null);
                }
            }
            catch (Exception ex)
            {
                SimpleLogging logging = new SimpleLogging();
                logging.Log(ex);
            }
        }
    }
} 
