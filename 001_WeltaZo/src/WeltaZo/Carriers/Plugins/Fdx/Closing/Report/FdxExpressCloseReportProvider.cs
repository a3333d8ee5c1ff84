/*
 * Provides close reports for non-next-gen FDX accounts using the base provider's report logic and
 * rejects subset requests. After the base submission record is logged, it re-initializes settings
 * for both FDX core classes on the account's site.
 */
using System;
using WeltaZo.Carriers.Fdx;
using WeltaZo.Carriers.Plugins.Fdx.Closing;
using WeltaZo.Carriers.Fdx.Fsms;
using WeltaZo.Integration.DataObjects.Logging;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Resources.Logging;


namespace WeltaZo.Carriers.Plugins.Fdx.Closing.Report
{
    class FdxExpressCloseReportProvider : CarrierCloseReportProvider
    {
        #region CarrierCloseReportProvider Methods
        public override string GetSubset(int subsetId, Account account)
        {
            // Subsets are not supported here, so every call throws. FdxCloseReportProvider
            // forwards subset requests to this class for non-next-gen accounts.
            throw ExceptionHelper.GetException(MessageKeys.Exceptions.Closing.ClosingSubsetNotSupported);
        }

        protected override string GetCloseReport(Account account)
        {
            return base.GetCloseReport(account);
        }

        protected override void LogCloseSubmissionRecord(Account account, int closeNumber, DateTime closeDateTime)
        {
            base.LogCloseSubmissionRecord(account, closeNumber, closeDateTime);

            // Failures in this block are logged and swallowed, so a settings error never undoes or
            // hides the submission record written above.
            try
            {
                using (FdxExpressCore fdxCore = new FdxExpressCore())
                {
                    fdxCore.InitializeSettings(account.SiteName);
                }

                using (FdxCore expressCore = new FdxCore())
                {
                    expressCore.InitializeSettings(account.SiteName);
                }
            }
            catch (Exception ex)
            {
                SimpleLogging logger = new SimpleLogging();
                logger.Log(ex);
            }
        }
        #endregion
    }
}
