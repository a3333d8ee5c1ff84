/*
 * Builds the registration version-capture request. It sends the parent credential, the account's
 * user credential, the account and meter numbers, a default version id and a fixed vendor platform
 * string.
 */
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Registration;
using WeltaZo.Integration.DataObjects.Management;
using Registration = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Registration;

namespace WeltaZo.Carriers.Fxf
{
	class VersionCaptureRequestBuilder
	{
		public VersionCaptureRequestBuilder( cwp.FdxCredential fwsCredentials, FxfAccountProperties accountProperties )
		{
			credentials = fwsCredentials;
			account = accountProperties;
		}

		/// <summary>
		/// Each call returns a new request object, and the builder keeps no state besides its two
		/// read-only fields.
		/// </summary>
		public VersionCaptureRequest Build()
		{
			return new VersionCaptureRequest() {
				WebAuthenticationDetail = new Registration.WebAuthenticationDetail() {
					ParentCredential = new Registration.WebAuthenticationCredential() {
						Key = credentials.Key,
						Password = credentials.Password
					},
					UserCredential = new Registration.WebAuthenticationCredential() {
						Key = account.FwsUserKey,
						Password = account.FwsUserPwd
					}
				},
				ClientDetail = new ClientDetail() {
					AccountNumber = account.FwsAccountNumber,
					MeterNumber = account.MeterNumber
				},
				Version = new VersionId(),
				VendorProductPlatform = vendorProductPlatform
			};
		}

		private readonly cwp.FdxCredential credentials;
		private readonly FxfAccountProperties account;
		/// <summary>
		/// Shared by every instance and sent unchanged in each request.
		/// </summary>
		private static readonly string vendorProductPlatform = "YOUR_VENDOR_PRODUCT_PLATFORM";
	}
}
