/*
 * Closes shipments for an account and then clears that site's stored freight documents; a request
 * to close a single subset is always refused with an exception.
 */
using System;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources.Logging;

namespace clh
{
    class CloseCgi : WeltaZo.CarrierCoreServices.ShipmentClose
    {
        public override string CloseAccountBatch(int subsetId, Account account)
        {
            throw App.Shipping.Support.ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Closing.ClosingSubsetNotSupported);
        }

        protected override void Close(Account account, int closeNumber, DateTime closeDateTime)
        {
            // The base close runs first, so cleanup happens only after it returns without
            // throwing.
            base.Close(account, closeNumber, closeDateTime);
            this.CleanUpSite(account.SiteName);
        }

        protected virtual void CleanUpSite(string siteName)
        {
            if (String.IsNullOrEmpty(siteName))
            {
                return;
            }

            // Cleanup errors are logged and swallowed, so a finished close never fails because of
            // them; if the table cleanup throws, FreightLabelStorage is not cleared.
            try
            {
                using (zq.FreightLtlDocumentTBL p = new zq.FreightLtlDocumentTBL())
                {
                    p.CleanupShippingDocuments(siteName);
                }
                WeltaZo.Integration.Helpers.FreightLabelStorage.ClearSiteDocuments(siteName);
            }
            catch (Exception ex)
            {
                SimpleLogging logging = new SimpleLogging();
                logging.Log(ex);
            }
        }
    }
}
