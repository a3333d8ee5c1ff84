namespace boy;

/// <summary>
/// Ships a PIT package as the generic carrier does (PIT accounts are generic carrier accounts: pro
/// numbers from the account's range as tracking numbers), with the PIT same-day route code.
/// </summary>
internal class PittOhioPackageShipper : WeltaZo.AppModules.Gen.GenPackageRate
{
	public PittOhioPackageShipper(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package) : base(shipment, package)
	{
	}

	protected override string GetRouteCode()
	{
		return new PittOhioServiceCode(Shipment.ShipmentInfo).GetDefaultManifestType();
	}
}
