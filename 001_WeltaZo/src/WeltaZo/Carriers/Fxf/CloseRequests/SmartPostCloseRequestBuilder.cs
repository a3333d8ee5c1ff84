/*
 * Builds a SmartPost close request from the credentials object and account properties kept since
 * construction. It fills the same parent and user credential pair and the same account and meter
 * client detail as the ground builders, and adds the hub id. No close date or document
 * specification is set.
 */
namespace WeltaZo.Carriers.Fxf.CloseRequests
{
    /// <summary>
    /// Represents Package Smart Post Close request object.
    /// </summary>
    internal class SmartPostCloseRequestBuilder
    {
        private readonly cmb.cmx _fwsCredentials;
        private readonly WeltaZo.Integration.DataObjects.Management.FxfAccountProperties _accountProperties;


        /// <summary>
        /// Arguments are stored without checks, so a null fails only when CreateRequest
        /// dereferences it.
        /// </summary>
        public SmartPostCloseRequestBuilder(cmb.cmx fwsCredentials, WeltaZo.Integration.DataObjects.Management.FxfAccountProperties accountProperties)
        {
            _fwsCredentials = fwsCredentials;
            _accountProperties = accountProperties;
        }

        /// <summary>
        /// Returns a new request on each call. HubId is copied straight from FwsHubID without
        /// validation.
        /// </summary>
        public WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.SmartPostCloseRequest CreateRequest()
        {
            return new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.SmartPostCloseRequest()
            {
                WebAuthenticationDetail = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.WebAuthenticationDetail()
                {
                    ParentCredential = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.WebAuthenticationCredential() { Key = _fwsCredentials.aLg, Password = _fwsCredentials.XL },
                    UserCredential = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.WebAuthenticationCredential() { Key = _accountProperties.FwsUserKey, Password = _accountProperties.FwsUserPwd }
                },

                ClientDetail = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.ClientDetail()
                {
                    AccountNumber = _accountProperties.FwsAccountNumber,
                    MeterNumber = _accountProperties.MeterNumber
                },

                Version = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Close.VersionId(),

                HubId = _accountProperties.FwsHubID
            };
        }
    }
}
