using System;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.DataObjects.Validation;
#endif

namespace bfo
{
    using at = DS;

    /// <summary>
    /// Close provider for Manifest.
    /// </summary>
    internal class ManifestCloseProvider : WeltaZo.CarrierCoreServices.ShipmentClose
    {
        /// <summary>
        /// Closing by subset is not supported for Manifest.
        /// </summary>
        /// <param name="subsetId">
        /// The subset id.
        /// </param>
        /// <param name="account">
        /// The account.
        /// </param>
        public override string CloseAccountBatch(int subsetId, Account account)
        {
            throw App.Shipping.Support.ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Closing.ClosingSubsetNotSupported);
        }

        /// <summary>
        /// Performs manifest specific close tasks.
        /// </summary>
        /// <param name="account">
        /// The account.
        /// </param>
        /// <param name="closeNumber">
        /// The close number.
        /// </param>
        /// <param name="closeDateTime">
        /// The close date and time.
        /// </param>
        protected override void Close(Account account, int closeNumber, DateTime closeDateTime)
        {
            // Base close work runs first. The temp data is cleared only after it, and only if it
            // returns without throwing.
            base.Close(account, closeNumber, closeDateTime);

            // The SCAN form store is cleared before the carrier temp data. Neither call can fail
            // the close, because both swallow their errors.
            ClearScanFormTempData(account.SiteName);
            ClearCarrierTempData(account.SiteName);
        }

        /// <summary>
        /// An attempt is made to clear out temp data used by the carrier module but if an error 
        /// occurs the error is logged and suppressed because we don't want this to invalidate an 
        /// otherwise successful close.
        /// </summary>
        /// <param name="siteName">
        /// Name of the site.
        /// </param>
        protected virtual void ClearScanFormTempData(string siteName)
        {
            // With no site name there is nothing to scope the clear to, so the method does nothing
            // rather than touch other sites.
            if (string.IsNullOrEmpty(siteName))
            {
                return;
            }

            try
            {
                using (WeltaZo.DataAccess.ClosingDocumentCollection temp = new WeltaZo.DataAccess.ClosingDocumentCollection())
                {
                    temp.DeleteClosingDocuments(siteName);
                }
            }
            catch (Exception ex)
            {
                WeltaZo.Integration.Resources.Logging.SimpleLogging logger = new WeltaZo.Integration.Resources.Logging.SimpleLogging();
                logger.Log(ex);
            }
        }

        /// <summary>
        /// An attempt is made to clear out temp data used by the carrier module but if an error 
        /// occurs the error is logged and suppressed because we don't want this to invalidate an 
        /// otherwise successful close.
        /// </summary>
        /// <param name="siteName">
        /// Name of the site.
        /// </param>
        protected virtual void ClearCarrierTempData(string siteName)
        {
            // The same guard as the SCAN form clear: an empty site name skips the clear.
            if (string.IsNullOrEmpty(siteName))
            {
                return;
            }

            try
            {
                using (zq.ShippingDocumentTBL temp = new zq.ShippingDocumentTBL())
                {
                    temp.CleanupShippingDocuments(siteName);
                }
            }
            catch (Exception ex)
            {
                WeltaZo.Integration.Resources.Logging.SimpleLogging logger = new WeltaZo.Integration.Resources.Logging.SimpleLogging();
                logger.Log(ex);
            }
        }
    }
}
