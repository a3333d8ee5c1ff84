/*
 * Builds a SmartPost close request using the same parent and user credentials and client detail as
 * the ground close providers, adding the hub ID from the account properties. It sets no close date
 * and no document specification. Each call to CreateSmartPostCloseRequest builds a new request
 * from the stored inputs.
 */
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close;
using WeltaZo.Integration.DataObjects.Management;
using System;

namespace WeltaZo.Carriers.Fxf.Transaction.V21
{
    internal class SmartpostCloseApiRequestProvider
    {
        private readonly cwp.FdxCredential _fwsCredentials;
        private readonly FxfAccountProperties _accountProperties;

        public SmartpostCloseApiRequestProvider(cwp.FdxCredential fwsCredentials, FxfAccountProperties accountProperties)
        {
            _fwsCredentials = fwsCredentials;
            _accountProperties = accountProperties;
        }
        /// <summary>
        /// HubId is copied from FwsHubID as it is, without any check for an empty value.
        /// </summary>
        public SmartPostCloseRequest CreateSmartPostCloseRequest()
        {
            var request = new SmartPostCloseRequest
            {
                WebAuthenticationDetail = new WebAuthenticationDetail
                {
                    ParentCredential = new WebAuthenticationCredential
                    {
                        Key = _fwsCredentials.Key,
                        Password = _fwsCredentials.Password
                    },
                    UserCredential = new WebAuthenticationCredential
                    {
                        Key = _accountProperties.FwsUserKey,
                        Password = _accountProperties.FwsUserPwd
                    },
                },
                ClientDetail = new ClientDetail
                {
                    AccountNumber = _accountProperties.FwsAccountNumber,
                    MeterNumber = _accountProperties.MeterNumber
                },
                Version = new VersionId(),
                HubId = _accountProperties.FwsHubID
            };
            return request;
        }
    }
}
