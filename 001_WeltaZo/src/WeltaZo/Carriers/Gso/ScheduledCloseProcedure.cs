using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Resources.Logging;
using System;

namespace WeltaZo.Carriers.Gso
{
    /// <summary>
    /// Close-out step that allocates the carrier's close in the database when a scheduled close
    /// runs.
    /// </summary>
    internal class ScheduledCloseProcedure : DS.Eh
    {
        /// <summary>
        /// The account, close number and time are not passed on; the stored procedure takes no
        /// parameters here.
        /// </summary>
        protected override void En(Account account, int closeNumber, DateTime closeDateTime)
        {
            this.AllocateClose();
        }

        protected virtual void AllocateClose()
        {
            try
            {
                using (var db = new Bx.DI(DataSources.WeltaZo))
                {
                    db.DJ("pelreto_Allocate_Gso_Close", null);
                }
            }
            catch (Exception ex)
            {
                var logging = new SimpleLogging();
                logging.Log(ex);
            }
        }
    }
}
