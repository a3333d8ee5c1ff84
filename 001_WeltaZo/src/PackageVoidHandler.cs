/// <summary>
/// Refuses package-level voids. Each call throws a WeltaZoException whose message and message
/// number both come from the PackageLevelVoidNotAllowed key.
/// </summary>
internal class PackageVoidHandler : WeltaZo.Core.Processing.PackageVoider
{
	public override void VoidPackage(WeltaZo.Core.Shipment shipment, System.Int32 packageNumber)
	{
		throw new WeltaZo.Integration.Exceptions.WeltaZoException(WeltaZo.Integration.Resources.MessageManager.GetMessage(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Shipping.PackageLevelVoidNotAllowed), 
            WeltaZo.Integration.Resources.MessageManager.GetMessageNumber(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Shipping.PackageLevelVoidNotAllowed));
	}
}
