/*
 * Assembles a SmartPost close request from the parent credentials and the account's user
 * credentials, account number, meter number and hub id. Each request gets a new transaction id.
 * Unlike the ground builders, it sends no close date and no document specification.
 */
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;
using WeltaZo.FDX.Integration.Common;
using Fws = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close;

namespace WeltaZo.FDX.Integration.Connection
{
    /// <summary>
    /// Builds the SmartPost close request
    /// </summary>
    internal class FdxSmartPostCloseRequestBuilder
    {
        /// <summary>
        /// Credentials used as the parent credential of the request.
        /// </summary>
        private readonly FwsCredentials _fwsCredentials;

        /// <summary>
        /// Supplies the user credential, client numbers and the SmartPost hub id.
        /// </summary>
        private readonly FdxAccountProperties _accountProperties;

        public FdxSmartPostCloseRequestBuilder(FwsCredentials fwsCredentials, FdxAccountProperties accountProperties)
        {
            _fwsCredentials = fwsCredentials;
            _accountProperties = accountProperties;
        }

        /// <summary>
        /// Each call builds a new request with a new transaction id. FwsHubID is copied as it
        /// stands, so whatever value the account properties hold, including null, is what the
        /// request carries.
        /// </summary>
        public Fws.SmartPostCloseRequest CreateRequest()
        {
            return new Fws.SmartPostCloseRequest()
            {
                WebAuthenticationDetail = new Fws.WebAuthenticationDetail()
                {
                    ParentCredential = new Fws.WebAuthenticationCredential() { Key = _fwsCredentials.Key, Password = _fwsCredentials.Password },
                    UserCredential = new Fws.WebAuthenticationCredential() { Key = _accountProperties.FwsUserKey, Password = _accountProperties.FwsUserPwd }
                },
                ClientDetail = new Fws.ClientDetail() { AccountNumber = _accountProperties.FwsAccountNumber, MeterNumber = _accountProperties.MeterNumber },
                TransactionDetail = new Fws.TransactionDetail() { CustomerTransactionId = TransactionIdHelper.NewTransactionId(7) },
                Version = new Fws.VersionId(),
                HubId = _accountProperties.FwsHubID
            };
        }
    }
}
