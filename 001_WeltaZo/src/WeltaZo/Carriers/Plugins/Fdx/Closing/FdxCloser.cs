/*
 * Closes out an FDX account's shipping day. CloseImpl first refreshes the account's properties
 * from the site's management service, or builds defaults when none come back, and then picks a
 * path by account generation. Next-gen accounts send a close report through a configured closer
 * unless an app setting turns web-service reports off. Other accounts log a close transmission
 * with the allowed close type. Whatever happens, a closing record is logged with the outcome, and
 * any failure is rethrown wrapped in a CarrierModuleException.
 */
using System;
using WeltaZo.Carriers.Fdx.Closing;
using WeltaZo.Carriers.Fdx.Fsms;
using WeltaZo.Carriers.Fdx.Rating;
using WeltaZo.Carriers.Fdx.ShipWeight;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Web.WebApi.ApiHelper;

namespace WeltaZo.Carriers.Plugins.Fdx.Closing
{
    class FdxCloser : CarrierCloser
    {
        #region Ctors

        public FdxCloser(string carrierAbbreviation) : base(carrierAbbreviation) { }

        #endregion

        #region CarrierCloser Methods
        public override void CloseImpl(Account account, string closeNumber)
        {
            // Stays true when a next-gen account skips transmission because web-service reports
            // are disabled, so that case is logged as a success.
            bool success = true;

            try
            {
                // Must run first, because both close paths read carrier settings from
                // account.AccountProperties.Item.
                LoadProperties(account);

                if (FdxAccountSettings.AccountIsNextGen(account))
                {
                    if (UseWebServiceForCloseReports)
                    {
                        FsCloseImpl(account, closeNumber);
                    }
                }
                else
                {
                    ExpressCloseImpl(account, closeNumber);
                }
            }
            catch (Exception ex)
            {
                success = false;
                throw new CarrierModuleException("Unable to close transmit FDX", ex);
            }
            finally
            {
                // Runs on success and after the catch has built its wrapper, so the record is
                // written before the exception leaves the method.
                LogClosingRecord(account, closeNumber, DateTime.Now, success);
            }
        }

        protected virtual void LoadProperties(Account account)
        {
            var accountWithProperties = ApiHelper.MgmtSvc.GetSiteService(account.SiteName).LoadAccount(account);

            // Only the Item is copied onto the caller's account. When the service returns nothing
            // usable, the fallback builds default FDX properties from the account itself.
            if (accountWithProperties != null && accountWithProperties.AccountProperties != null && accountWithProperties.AccountProperties.Item != null)
            {
                account.AccountProperties.Item = accountWithProperties.AccountProperties.Item;
            }
            else
            {
                account.AccountProperties = new AccountProperties() { Item = FdxCarrierProperties.BuildFdxAccountProperties(account) };
            }
        }

        protected virtual void ExpressCloseImpl(Account account, string closeNumber)
        {
            var fdxProps = account.AccountProperties.Item as FdxAccountProperties;

            // Without a meter number nothing is rated or logged, and the close completes silently.
            if (!string.IsNullOrEmpty(fdxProps.MeterNumber))
            {
                var fwsProtocolRater = new FdxShipperRater(fdxProps.ServerVersion, fdxProps.MeterNumber);

                string closeEnumType = fwsProtocolRater.GetAllowedCloseEnumTypes().ToString();

                //Done in the specific class rather than the base.
                if (!string.IsNullOrWhiteSpace(closeEnumType))
                {
                    FdxCore.LogCloseTransmission(account.SiteName, account.AccountNumber, closeNumber, closeEnumType);
                }
            }
        }

        protected virtual void FsCloseImpl(Account account, string closeNumber)
        {
            var fsCloser = DirectConfigProvider.CreateFsCloser();
            fsCloser.TransmitCloseReport(account, closeNumber);
        }

        #endregion

        #region Properties

        protected virtual bool UseWebServiceForCloseReports
        {
            get
            {
                // Only a value that parses as true disables reports. "True" returns false, while a
                // missing value, "false" or "yes" all return true.
                var setting = System.Configuration.ConfigurationManager.AppSettings["DisableFwsCloseReports"];
                bool disabled = false;
                if (!string.IsNullOrEmpty(setting) && bool.TryParse(setting, out disabled)
                    && disabled == true
                )
                {
                    return false;
                }
                return true;
            }
        }
        #endregion
    }
}
