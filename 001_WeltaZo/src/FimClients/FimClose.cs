/*
 * Extends the inherited close step so that, once the base class has written its closed message,
 * the close is also recorded through FimCloseData and the site's ship count is refreshed. A failed
 * count update is logged and swallowed.
 */
using System;
using WeltaZo.Integration.Resources.Logging;
using WeltaZo.Integration.DataObjects.Management;
using FedExClients;
using FimData;
using ShipCounting;

namespace FimClients
{
    internal class FimClose : FedExClose
    {
        protected override void WriteClosedMessage(Account account, int closeNumber, DateTime closeDateTime)
        {
            base.WriteClosedMessage(account, closeNumber, closeDateTime);
            FimCloseData.SaveClose(account.SiteName, account.AccountNumber, closeDateTime, closeNumber.ToString());
            UpdateShipCount( account.SiteName );
        }

        protected virtual void UpdateShipCount(string siteName)
        {
            if (string.IsNullOrEmpty(siteName))
            {
                return;
            }

            try
            {
                using (var count = new ShipCounts())
                {
                    count.UpdateCount(siteName);
                }
            }
            catch (System.Exception exception)
            {
                // The exception is logged and not rethrown, so a count failure does not fail a
                // close that has already been saved.
                var logger = new SimpleLogging();
                logger.Log(exception);
            }
        }
    }
}
