/// <summary>
/// Supplies this carrier's config, validator, request handler, rater, ship processor, labels and
/// void handlers.
/// </summary>
internal class UpgServiceFactory : App.Shipping.Support.CarrierFactoryBase
{
	public override App.Shipping.Support.AccountProviderBase CreateConfig()
	{
		return new CarrierRequestSettings();
	}

    public override ValidationRuleSet CreateValidator(ValidationContext context)
    {
        return new UpgShipmentValidator(context);
    }

	public override App.Shipping.Support.MessageProviderBase CreateRequestHandler()
	{
		return new RequestAuditor();
	}

	public override App.Shipping.Support.PackageProviderBase CreatePackageRater(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package)
	{
		return new PackageRating(shipment, package);
	}

	public override App.Shipping.Support.ShipmentProcessor CreateShipmentProcess(WeltaZo.Core.Shipment shipment)
	{
		return new UpgShipmentProcess(shipment);
	}
	public override WeltaZo.Integration.DataObjects.Shipping.PackageLabel GetPackageLabel(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, WeltaZo.Integration.DataObjects.Shipping.LabelType labelType)
	{
		System.Byte[] label;
		// AC labels are the PDFs saved at ship time, always stored and read back as package 1.
		if (labelType == WeltaZo.Integration.DataObjects.Shipping.LabelType.AC)
		{
			LabelStore labelStore = new LabelStore();
			label = labelStore.GetLabel(shipment.SiteName, shipment.ShipmentInfo.ShipmentIdentifier.OrderNumber, shipment.ShipmentInfo.ShipmentIdentifier.ShipmentNumber, 1);
			return new WeltaZo.Integration.DataObjects.Shipping.PackageLabel
			{
				Encoding = WeltaZo.Integration.DataObjects.Shipping.LabelEncoding.Pdf, 
				PackageIdentifier = package.PackageIdentifier, 
				Label = label, 
				LabelType = WeltaZo.Integration.DataObjects.Shipping.LabelType.AC, 
				Package = package
			};
		}
		// Every other label type is rebuilt as ZPL from the current shipment data on each request.
		ZplLabelBuilder labelBuilder = new ZplLabelBuilder(shipment, package);
		return CreateZplLabel(package.PackageIdentifier, labelBuilder.BuildZpl());
	}

	public override App.Shipping.Support.VoidHandler CreateVoidHandler()
	{
		return new PackageVoidHandler();
	}

	public override App.Shipping.Support.VoidShipmentHandler CreateVoidShipmentHandler()
	{
		return new UpgShipmentVoider();
	}

    public UpgServiceFactory()
	{
	}
}
