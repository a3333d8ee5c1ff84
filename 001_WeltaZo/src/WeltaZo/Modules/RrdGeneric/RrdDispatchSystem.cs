using System;
using WeltaZo.Common;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Resources.Logging;
using WeltaZo.Processing;

namespace WeltaZo.Modules.RrdGeneric
{
    /// <summary>
    /// Adds a stored-procedure run after the standard close routine.
    /// </summary>
    class RrdDispatchSystem : DispatchSystem
    {
        public RrdDispatchSystem() : base()
        {
        }

        protected override void PerformCloseRoutine(Account account, int closeNumber, DateTime closeDateTime)
        {
            // The base close runs first; the procedure below only runs if it completes without
            // throwing.
            base.PerformCloseRoutine(account, closeNumber, closeDateTime);

            try
            {
                using (SqlAccessLayer data = new SqlAccessLayer(DataSources.WeltaZo))
                {
                    data.NonQuery("pelreto_Allocate_Pos_LM_Close", null);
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
