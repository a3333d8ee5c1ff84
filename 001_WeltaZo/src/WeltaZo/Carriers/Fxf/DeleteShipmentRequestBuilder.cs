/*
 * Builds the web-service request that deletes a shipped shipment or one of its packages. The
 * constructor captures a parent credential, the account properties, a void flag, the site service
 * and a tracking number. Build turns them into a new request object on each call, and nothing else
 * is kept between calls.
 */
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using Ship = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;
using DeleteShipmentRequest = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.DeleteShipmentRequest;

namespace WeltaZo.Carriers.Fxf
{
	class DeleteShipmentRequestBuilder
	{
		public DeleteShipmentRequestBuilder( cwp.FdxCredential fwsCredentials, FxfAccountProperties accountProperties, bool voidShipment, SiteService service, string trackingNumber )
		{
			credentials = fwsCredentials;
			account = accountProperties;
			this.voidShipment = voidShipment;
			this.service = service;
			this.trackingNumber = trackingNumber;
		}

		public DeleteShipmentRequest Build()
		{
			// The parent credential comes from the passed-in credential object, and the user
			// credential and client detail come from the account. A true voidShipment deletes all
			// packages under the tracking number, while false deletes only that one. The tracking
			// id type is looked up from the service map by the service's carrier code, and
			// TrackingIdTypeSpecified must be true or the serializer omits the type.
			return new DeleteShipmentRequest() {
				WebAuthenticationDetail = new Ship.WebAuthenticationDetail() {
					ParentCredential = new Ship.WebAuthenticationCredential() {
						Key = credentials.Key,
						Password = credentials.Password
					},
					UserCredential = new Ship.WebAuthenticationCredential() {
						Key = account.FwsUserKey,
						Password = account.FwsUserPwd
					}
				},
				ClientDetail = new ClientDetail() {
					AccountNumber = account.FwsAccountNumber,
					MeterNumber = account.MeterNumber
				},
				Version = new Ship.VersionId(),
				DeletionControl = voidShipment ? DeletionControlType.DELETE_ALL_PACKAGES : DeletionControlType.DELETE_ONE_PACKAGE,
				TrackingId = new Ship.TrackingId() {
					TrackingNumber = trackingNumber,
					TrackingIdType = WeltaZo.Carriers.Fxf.Shared.FxfServiceMap.Get( service.CarrierServiceCode ).TrackingIdType,
					TrackingIdTypeSpecified = true
				}
			};
		}

		private readonly bool voidShipment;
		private readonly SiteService service;
		private readonly string trackingNumber;
		private readonly cwp.FdxCredential credentials;
		private readonly FxfAccountProperties account;
	}
}
