using System.Linq;
using at;
using WeltaZo.Carriers.Uhs.Proxy.Ship;
using WeltaZo.Core;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Core.TradingPartner;
using WeltaZo.Integration.DataObjects.Integration;
#endif
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;

namespace aGK
{
	/// <summary>
	/// Holds a built request with the package identifiers it covers, ordered by package number so
	/// they line up with the request's packages.
	/// </summary>
	internal class UhsShipRequestResult
	{
		public ShipmentRequest Request { get; }

		public IOrderedEnumerable<PackageIdentifier> PackageIdentifiers { get; }

		public UhsShipRequestResult(ShipmentRequest shipmentRequest, IOrderedEnumerable<PackageIdentifier> packages)
		{
			this.Request = shipmentRequest;
			this.PackageIdentifiers = packages;
		}
	}
}
