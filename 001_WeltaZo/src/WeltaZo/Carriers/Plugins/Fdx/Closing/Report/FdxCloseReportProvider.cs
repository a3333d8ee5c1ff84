/*
 * Routes close-report requests for an FDX account by account generation. Next-gen accounts go to a
 * closer created by DirectConfigProvider, and all others go to FdxExpressCloseReportProvider.
 */
using WeltaZo.Carriers.Fdx;
using WeltaZo.Carriers.Fdx.Closing;
using WeltaZo.Carriers.Fdx.Fsms;
using WeltaZo.Integration.DataObjects.Logging;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;


namespace WeltaZo.Carriers.Plugins.Fdx.Closing.Report
{
    internal class FdxCloseReportProvider : CarrierCloseReportProvider
    {
        #region CarrierCloseReportProvider Methods
        public override string Get(Account account)
        {
            // Get and GetSubset use the same generation check, so an account reads its full report
            // and its subsets from the same source.
            if (FdxAccountSettings.AccountIsNextGen(account))
            {
                var helper = DirectConfigProvider.CreateFwsCloser();
                return helper.Get(account);
            }
            else
            {
                // A new helper is built on every call, so no state is kept between requests.
                var helper = new FdxExpressCloseReportProvider();
                return helper.Get(account);
            }
        }

        public override string GetSubset(int subsetId, Account account)
        {
            if (FdxAccountSettings.AccountIsNextGen(account))
            {
                var helper = DirectConfigProvider.CreateFwsCloser();
                return helper.GetSubset(subsetId, account);
            }
            else
            {
                var helper = new FdxExpressCloseReportProvider();
                return helper.GetSubset(subsetId, account);
            }
        }
        #endregion
    }
}
