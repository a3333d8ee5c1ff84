/*
 * After the base class finishes its close-completion handling, cleans up close data for the
 * account's site and only logs any exception from that cleanup, so a cleanup failure does not
 * escape OnCloseCompleted.
 */
using System;
using WeltaZo.Integration.Close;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.FDX.Integration.DataAccess;

namespace WeltaZo.FDX.Integration.Connection
{
    /// <summary>
    /// Close processing for the carrier
    /// </summary>
    internal class FdxCloseProcessor : CloseProcessorBase
    {
        public FdxCloseProcessor()
        {
        }

        protected override void OnCloseCompleted(Account account, int closeNumber, DateTime closeDateTime)
        {
            // The base handler runs first, so its work is done even when the cleanup that follows
            // fails.
            base.OnCloseCompleted(account, closeNumber, closeDateTime);

            try
            {
                using (CloseCleanupDataAccess cleanupDataAccess = new CloseCleanupDataAccess())
                {
                    cleanupDataAccess.Cleanup(account.SiteName);
                }
            }
            catch (Exception x)
            {
                WeltaZo.Integration.Resources.Logging.SimpleLogging sLogging = new WeltaZo.Integration.Resources.Logging.SimpleLogging();
                sLogging.Log(x);
            }
        }
    }
}
