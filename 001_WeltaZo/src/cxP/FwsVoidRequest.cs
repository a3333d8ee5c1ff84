/*
 * Builds a delete-shipment request that voids by tracking number. The constructor stores the
 * credentials, account properties, void mode, service and tracking number. CreateRequest combines
 * them with a transaction id from ES(7). The void mode sets how much is deleted, and the service's
 * carrier code selects the tracking id type through the service map, so service must be non-null
 * when CreateRequest runs.
 */
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using FwsCredentials = cwp.FdxCredential;
using FdxHelperEK = Ex.IdentifierGenerator;
using EnumerationHelper = cxP.FdxServiceMap;
using DeleteShipmentRequest = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.DeleteShipmentRequest;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;

namespace cxP
{
	internal class FwsVoidRequest
	{
		private readonly FwsCredentials credentials;
		private readonly FdxAccountProperties accountProperties;
		private readonly bool voidShipment;
		private readonly SiteService service;
		private readonly string trackingNumber;

		public FwsVoidRequest(FwsCredentials fwsCredentials, FdxAccountProperties accountProperties, bool voidShipment, SiteService service, string trackingNumber)
		{
			credentials = fwsCredentials;
			this.accountProperties = accountProperties;
			this.voidShipment = voidShipment;
			this.service = service;
			this.trackingNumber = trackingNumber;
		}

		public DeleteShipmentRequest CreateRequest()
		{
			return new DeleteShipmentRequest()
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
				DeletionControl = voidShipment == true ? DeletionControlType.DELETE_ALL_PACKAGES : DeletionControlType.LEGACY,
				TrackingId = new TrackingId()
				{
					TrackingNumber = trackingNumber,
					TrackingIdType = EnumerationHelper.Lookup(service.CarrierServiceCode).ShipTrackingIdType,
					TrackingIdTypeSpecified = true
				}
			};
		}
	}
}
