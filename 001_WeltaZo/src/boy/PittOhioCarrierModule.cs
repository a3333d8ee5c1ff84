namespace boy;

#pragma warning restore 436

internal class PittOhioCarrierModule : at.dq
{
	public override at.df cS()
	{
		return new cbO.cbN();
	}

	public override at.gw dk(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package)
	{
		return new bpx(shipment, package);
	}

	public override at.cZ dj(WeltaZo.Core.Shipment shipment)
	{
		return new PittOhioSpecialServices(shipment);
	}

	public override at.dc @do()
	{
		return new boD(bK);
	}

	/// <summary>
	/// Builds the label text for the requested format and wraps it with the package identifier.
	/// </summary>
	public override WeltaZo.Integration.DataObjects.Shipping.PackageLabel cY(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, WeltaZo.Integration.DataObjects.Shipping.LabelType labelType)
	{
		var pitt = new PittOhioLabelBuilder(shipment, package, labelType);
		return dv(package.PackageIdentifier, pitt.ToString());
	}

	public override qg.rh cT(qg.qZ context)
	{
		return new bpH.bpG(context);
	}
}
