/*
 * Runs the standard end-of-day close for a DHL account through the ShipmentClose base class. It
 * then calls CleanupShippingDocuments for the account's site name. The invoice number comes
 * unchanged from the base class.
 */
using WeltaZo.Integration.DataObjects.Management;
using System;
using WeltaZo.Integration.Resources.Logging;

namespace dfx
{
    /// <summary>
    /// End of day close out for DHL.
    /// </summary>
    internal class DhlCloseOut : WeltaZo.CarrierCoreServices.ShipmentClose
    {
        public DhlCloseOut()
        {
        }

        protected override string GetInvoiceNumber(Account account)
        {
            return base.GetInvoiceNumber(account);
        }

        protected override void Close(Account account, int closeNumber, DateTime closeDateTime)
        {
            // The base close runs first, so the cleanup is only reached if it returns without
            // throwing.
            base.Close(account, closeNumber, closeDateTime);
            try
            {
                using (zq.ShippingDocumentTBL service = new zq.ShippingDocumentTBL())
                {
                    service.CleanupShippingDocuments(account.SiteName);
                }
            }
            catch (Exception ex)
            {
                var log = new SimpleLogging();
                log.Log(ex);
            }
        }
    }
}
