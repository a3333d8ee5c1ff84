/*
 * Transmits a manifest close by getting a SCAN form from the PWT scan API for the close's tracking
 * numbers and storing it, so that ManifestClosingProvider can read it back later. Transmit skips
 * the API when a form is already stored for that close. Every attempt, whether it succeeds or
 * fails, is written to the close log.
 */
using System;
using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;

namespace bfo
{
    using at = DS;

    internal class ScanFormCloser : WeltaZo.Component.System.EdiCloseDocumentBase
    {
        public ScanFormCloser(string carrierAbbreviation) : base(carrierAbbreviation)
        { }

        public override void Transmit(Account account, string closeNumber)
        {
            // Set to false in the catch before the rethrow, so the finally block logs the failure.
            bool succeeded = true;
            try
            {
                if (!ScanFormExists(account, closeNumber))
                {
                    CreateScanForm(account, closeNumber);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // A failure while logging is swallowed, so the original error is the one
                    // reported.
                    new App.Shipping.Support.AccountEventLogger(account).LogMessage("SCAN Form unavailable", ex.Message);
                }
                catch
                {
                }
                succeeded = false;
                // Every failure, including a non-numeric close number rejected by Convert.ToInt32,
                // surfaces as this exception with code 900 and the original error as its inner
                // exception.
                throw new WeltaZoInstructionException("SCAN form unavailable.", 900, ex);
            }
            finally
            {
                WriteCloseLog(account, closeNumber, DateTime.Now, succeeded);
            }
        }

        protected void CreateScanForm(Account account, string closeNumber)
        {
            WeltaZo.Integration.DataObjects.Shipping.Address siteAddress = global::at.dD.dK.eA(account.SiteName).SiteAddress;

            // Properties already on the account are used; otherwise they are loaded from storage.
            PwtAccountProperties properties = account.AccountProperties.Item as PwtAccountProperties;
            if (properties == null)
            {
                properties = AccountUtil.PwtAccountData.LoadAccountProperties(account);
            }

            IEnumerable<string> trackingNumbers = AccountUtil.CloseData.GetTrackingNumbers(account.SiteName, closeNumber, account.AccountNumber);
            EllaVel.Shipping.USPS.Pwt.PwtScanResult result = EllaVel.Shipping.USPS.Pwt.PwtClient.CallScanApi(siteAddress, trackingNumbers, DateTime.Now, properties);
            if (!result.IsSuccess)
            {
                throw new EllaVel.Shipping.USPS.Pwt.PwtApiException(result.ErrorDescription);
            }

            // The scan form number is recorded against the close before the form itself is stored.
            AccountUtil.CloseData.UpdateConfirmationServiceNumber(account.SiteName, closeNumber, account.AccountNumber, result.ScanFormNumber);

            // Today plus seven days minus one second, so the form expires at 23:59:59 on the sixth
            // day after today.
            DateTime expires = DateTime.Today.AddDays(7d).AddSeconds(-1d);
            using (WeltaZo.DataAccess.ClosingDocumentCollection store = new WeltaZo.DataAccess.ClosingDocumentCollection())
            {
                store.StoreClosingDocument(account.SiteName, account.AccountNumber, Convert.ToInt32(closeNumber), EllaVel.Shipping.USPS.Pwt.PwtScanResult.DocumentName, result.ScanFormBytes, expires);
            }
        }

        /// <summary>
        /// Checks the same site, account, close number and document name key that CreateScanForm
        /// stores under.
        /// </summary>
        protected bool ScanFormExists(Account account, string closeNumber)
        {
            using (WeltaZo.DataAccess.ClosingDocumentCollection store = new WeltaZo.DataAccess.ClosingDocumentCollection())
            {
                return store.ClosingDocumentExists(account.SiteName, account.AccountNumber, Convert.ToInt32(closeNumber), EllaVel.Shipping.USPS.Pwt.PwtScanResult.DocumentName);
            }
        }
    }
}
