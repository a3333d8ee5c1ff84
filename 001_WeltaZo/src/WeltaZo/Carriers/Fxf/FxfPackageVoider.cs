/*
 * Rejects every request to void a single package by always throwing a carrier module exception.
 */
using WeltaZo.Core;
using WeltaZo.Integration.Exceptions;

namespace WeltaZo.Carriers.Fxf
{
	class FxfPackageVoider : WeltaZo.Plugins.Api.PackageVoider
	{
		public override void VoidPackage( Shipment shipment, int packageNumber )
		{
			throw new CarrierModuleException( "Package voiding is not supported for FedEx Freight shipments." );
		}
	}
}
