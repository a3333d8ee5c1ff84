/*
 * Builds a version-capture registration request for the carrier web service from a parent
 * credential and an account's user credential, account number and meter number. Each CreateRequest
 * call builds a new request with a transaction id taken from ES(7) and the fixed vendor platform
 * value. The class keeps no other state, so CreateRequest can be called repeatedly.
 */
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Registration;
using WeltaZo.Integration.DataObjects.Management;
using FwsCredentials = cwp.FdxCredential;
using FdxHelperEK = Ex.IdentifierGenerator;

namespace cxP
{
	internal class FwsVersionRequest
	{
		private readonly FwsCredentials credentials;
		private readonly FdxAccountProperties accountProperties;
		/// <summary>
		/// Shared by every instance and sent unchanged as the request's vendor product platform.
		/// </summary>
		private static readonly string VendorPlatform = "DGRS4126";

		public FwsVersionRequest(FwsCredentials fwsCredentials, FdxAccountProperties accountProperties)
		{
			credentials = fwsCredentials;
			this.accountProperties = accountProperties;
		}

		public VersionCaptureRequest CreateRequest()
		{
			return new VersionCaptureRequest()
			{
				WebAuthenticationDetail = new WebAuthenticationDetail()
				{
					ParentCredential = new WebAuthenticationCredential()
					{
						Key = credentials.Key,
						Password = credentials.Password
					},
					UserCredential = new WebAuthenticationCredential()
					{
						Key = accountProperties.FwsUserKey,
						Password = accountProperties.FwsUserPwd
					}
				},
				ClientDetail = new ClientDetail()
				{
					AccountNumber = accountProperties.FwsAccountNumber,
					MeterNumber = accountProperties.MeterNumber
				},
				TransactionDetail = new TransactionDetail()
				{
					CustomerTransactionId = FdxHelperEK.ES(7)
				},
				Version = new VersionId(),
				VendorProductPlatform = VendorPlatform
			};
		}
	}
}
