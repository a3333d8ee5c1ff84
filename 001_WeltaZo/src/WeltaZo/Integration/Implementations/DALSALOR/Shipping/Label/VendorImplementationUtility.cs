/*
 * Two contracts for in-place changes, one to a ship request and one to a package request, both
 * aliased to the Uhs Ship proxy types.
 */
using PackageRequest = WeltaZo.Carriers.Uhs.Proxy.Ship.PackageType;
using ShipmentRequest = WeltaZo.Carriers.Uhs.Proxy.Ship.ShipmentRequest;

namespace WeltaZo.Integration.Implementations.DALSALOR.Shipping.Label {
	internal interface IShipmentRequestCustomizer {
		void Customize(ShipmentRequest shipRequest);
	}

	internal interface IPackageRequestCustomizer {
		void Customize(PackageRequest packageRequest);
	}
}
