/*
 * The default manifest type is the same-day route code for the shipment's five-digit ZIP base and
 * default ship date.
 */
namespace boy;

#pragma warning restore 436

internal class PittOhioServiceCode : at.ShippingBindingInformation
{
	public PittOhioServiceCode(WeltaZo.Integration.DataObjects.Shipping.Shipment shipment) : base(shipment)
	{
	}

	public override string GetDefaultManifestType()
	{
		return Routing.SameDayRouteLookup.GetRouteCode(GetZip5WithFiller().Base, GetDefaultShipDate());
	}
}
