/*
 * Adds this carrier's closing behaviour on top of the shared close controller. Subset closing is
 * refused, and the close step runs the base work and then writes a manifest file followed by an
 * invoice file for the account's site. Each writer skips an empty site name and logs any exception
 * instead of rethrowing it, so a failed manifest still lets the invoice be written and does not
 * fail the close.
 */
using System;
using WeltaZo.Carriers.Abstract;
using WeltaZo.Core;
using WeltaZo.Integration.Data.Tms;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.TmsIntegration;
using Dl = WeltaZo.Integration.Data;

namespace WeltaZo.Carriers.Gso.Management
{
    class CloseController : Abstract.CloseController
    {

        /// <summary>
        /// Always ends in an exception carrying the ClosingSubsetNotSupported message, so a subset
        /// cannot be closed for this carrier.
        /// </summary>
        public override string ClosingSubset(int subsetId, WeltaZo.Integration.DataObjects.Management.Account account)
        {
            throw ExceptionHelper.ThrowMessage(MessageKeys.Exceptions.Closing.ClosingSubsetNotSupported);
        }

        protected override void HandleExperimentalStuff(Account account, int closeNumber, DateTime closeDateTime)
        {
            // The base work runs first, so both files are built only after it completes.
            base.HandleExperimentalStuff(account, closeNumber, closeDateTime);

            WriteOutGsoManifest(account.SiteName);
            WriteOutGsoInvoice(account.SiteName);
        }

        protected virtual void WriteOutGsoManifest(String siteName)
        {

            if (string.IsNullOrEmpty(siteName))
            {
                return;
            }

            try
            {
                // The wrapper is disposed when BuildFile returns or throws, before the catch block
                // logs the error.
                using (TmsWrappers.OutboundGsoManifest tmsGso = new TmsWrappers.OutboundGsoManifest())
                {
                    tmsGso.BuildFile(siteName);
                }
            }
            catch (Exception x)
            {
                Integration.Resources.Logging.SimpleLogging conLog = new Integration.Resources.Logging.SimpleLogging();
                conLog.Log(x);
            }
        }
        protected virtual void WriteOutGsoInvoice(String siteName)
        {

            if (string.IsNullOrEmpty(siteName))
            {
                return;
            }

            try
            {
                using (TmsWrappers.OutboundGSOInvoice tmsGso = new TmsWrappers.OutboundGSOInvoice())
                {
                    tmsGso.BuildFile(siteName);
                }
            }
            catch (Exception x)
            {
                Integration.Resources.Logging.SimpleLogging conLog = new Integration.Resources.Logging.SimpleLogging();
                conLog.Log(x);
            }
        }
    }
}
