/// <summary>
/// Carrier module that gives the host this carrier's parts. It supplies the account manager,
/// validator, close processor, package and shipment shippers, and the two void processors. It also
/// renders package labels, reading back stored PDF labels for type AC and building ZPL for any
/// other type.
/// </summary>
internal class UpgServiceFactory : ShippingServices.CarrierModule
{
	public override App.Shipping.Support.AccountManagerBase GetAccountRepository()
	{
		return new aDE.UpgAccountManager();
	}

    public override qg.rh cT(qg.qZ context)
    {
        // The validator adds its rules only when the context is in one mode; in any other mode its
        // rule set stays empty.
        return new UpgShipmentValidator(context);
    }

	public override ShippingServices.CloseProcessor GetCloseProcessor()
	{
		return new aDE.UpgClosing();
	}

	public override ShippingServices.PackageShipper GetPackageShipper(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package)
	{
		return new PackageRating(shipment, package);
	}

	public override ShippingServices.ShipmentShipper GetShipmentShipper(WeltaZo.Core.Shipment shipment)
	{
		return new UpgShipmentProcess(shipment);
	}
	public override WeltaZo.Integration.DataObjects.Shipping.PackageLabel GetPackageLabel(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, WeltaZo.Integration.DataObjects.Shipping.LabelType labelType)
	{
		System.Byte[] label;
		// AC labels are the PDFs that UpgShipmentProcess stored under package number 1. They are
		// read back by order and shipment number with package 1, whichever package is asked for.
		if (labelType == WeltaZo.Integration.DataObjects.Shipping.LabelType.AC)
		{
			zq.ShippingDocumentTBL labelStore = new zq.ShippingDocumentTBL();
			label = labelStore.getDocument(shipment.SiteName, shipment.ShipmentInfo.ShipmentIdentifier.OrderNumber, shipment.ShipmentInfo.ShipmentIdentifier.ShipmentNumber, 1);
			return new WeltaZo.Integration.DataObjects.Shipping.PackageLabel
			{
				Encoding = WeltaZo.Integration.DataObjects.Shipping.LabelEncoding.Pdf, 
				PackageIdentifier = package.PackageIdentifier, 
				Label = label, 
				LabelType = WeltaZo.Integration.DataObjects.Shipping.LabelType.AC, 
				Package = package
			};
		}
		// Every other label type is built as ZPL from the shipment and package.
		ZplLabelBuilder labelBuilder = new ZplLabelBuilder(shipment, package);
		return CreatePackageLabel(package.PackageIdentifier, labelBuilder.BuildZpl());
	}

	public override ShippingServices.PackageProcessor GetPackageProcessor()
	{
		// Package-level voids are refused; a void must go through the shipment processor below.
		return new PackageVoidHandler();
	}

	public override ShippingServices.ShipmentProcessor GetShipmentProcessor()
	{
		return new UpgShipmentVoider();
	}

    public UpgServiceFactory()
	{
	}
}
