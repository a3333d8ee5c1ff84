namespace boy;

#pragma warning restore 436

internal class PittOhioServiceCode : at.iI
{
	public PittOhioServiceCode(WeltaZo.Integration.DataObjects.Shipping.Shipment shipment) : base(shipment)
	{
	}

	public override string gZ()
	{
		return bpI.aBP.gZ(iJ().iU, G());
	}
}
