/*
 * Builds a version-capture request for the registration service. The parent credential is filled
 * from credentials.aLg and credentials.XL. The user credential, account number and meter number
 * come from the account properties. A fixed vendor platform string is included.
 */
using WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Registration;
using WeltaZo.Integration.DataObjects.Management;

namespace crp
{
    internal class VersionCaptureRequestBuilder
    {
        /// <summary>
        /// This same constant is sent as VendorProductPlatform in every request.
        /// </summary>
        private static readonly string VendorProductPlatform = "<vendor-product-platform>";
        private readonly cmb.cmx credentials;
        private readonly FxfAccountProperties account;

        public VersionCaptureRequestBuilder(cmb.cmx fwsCredentials, FxfAccountProperties accountProperties)
        {
            credentials = fwsCredentials;
            account = accountProperties;
        }

        /// <summary>
        /// Each call builds a new request from the stored fields and the VersionId constructor
        /// defaults; nothing is cached.
        /// </summary>
        public VersionCaptureRequest BuildRequest()
        {
            return new VersionCaptureRequest
            {
                WebAuthenticationDetail = new WebAuthenticationDetail
                {
                    ParentCredential = new WebAuthenticationCredential
                    {
                        Key = credentials.aLg,
                        Password = credentials.XL
                    },
                    UserCredential = new WebAuthenticationCredential
                    {
                        Key = account.FwsUserKey,
                        Password = account.FwsUserPwd
                    }
                },
                ClientDetail = new ClientDetail
                {
                    AccountNumber = account.FwsAccountNumber,
                    MeterNumber = account.MeterNumber
                },
                Version = new VersionId(),
                VendorProductPlatform = VendorProductPlatform
            };
        }
    }
}
