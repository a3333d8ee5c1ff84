/*
 * Carrier gateway contract. It ships a package under a tracking number that the caller supplies,
 * and voids by tracking number. It rates either from site, shipment and service objects or from
 * bare zips, dimensions, weight, ship date and declared value, and it closes.
 */
using System;

using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Providers;

using CoreShipment = WeltaZo.Core.Shipment;

namespace WeltaZo.Carriers.Gateways {
	internal interface ICarrierGateway {
		ShipResult Ship(SiteContext site, CoreShipment shipment, Package package, GatewayService service, string trackingNumber);

		void Void(string trackingNumber);

		RateResult Rate(SiteContext site, CoreShipment shipment, Package package, GatewayService service);

		RateResult Rate(string serviceTypeCode, string fromZip, string shipToZip, decimal weight, int length, int width, int height, DateTime shipdate, decimal declaredValue);

		void Close();
	}
}
