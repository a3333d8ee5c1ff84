/*
 * Connects the carrier's parts to the shipping framework's CarrierModule, with each override
 * returning a new object for one job. Package labels are built by PittOhioLabelBuilder, and its
 * ToString output becomes the label text. Shipment services come from PittOhioSpecialServices.
 * Close transmission is handed to DttCarrier under this module's CarrierName. cT returns a
 * DomesticShipmentValidator for the given context.
 */
namespace boy;

#pragma warning restore 436

internal class PittOhioCarrierModule : ShippingServices.CarrierModule
{
	public override App.Shipping.Support.AccountManagerBase GetAccountRepository()
	{
		return new cbO.GenAccountRepository();
	}

	public override ShippingServices.PackageShipper GetPackageShipper(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package)
	{
		return new PittOhioPackageShipper(shipment, package);
	}

	public override ShippingServices.ShipmentShipper GetShipmentShipper(WeltaZo.Core.Shipment shipment)
	{
		return new PittOhioSpecialServices(shipment);
	}

	public override ShippingServices.CloseTransmitter GetCloseTransmitter()
	{
		return new WeltaZo.Carrier.DTT.DttCarrier(CarrierName);
	}

	public override WeltaZo.Integration.DataObjects.Shipping.PackageLabel GetPackageLabel(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, WeltaZo.Integration.DataObjects.Shipping.LabelType labelType)
	{
		// The builder reads all the data in its constructor. Its ToString then renders ZPL or EPL,
		// and it throws CarrierModuleException for any other label type.
		var pitt = new PittOhioLabelBuilder(shipment, package, labelType);
		return CreatePackageLabel(package.PackageIdentifier, pitt.ToString());
	}

	public override qg.rh cT(qg.qZ context)
	{
		return new Validators.DomesticShipmentValidator(context);
	}
}
