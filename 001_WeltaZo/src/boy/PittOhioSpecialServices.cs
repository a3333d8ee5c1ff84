/*
 * Supplies the shipment's mandatory special services. It takes the list from
 * PittOhioServiceCharges for the site and carrier service code, then drops any service the
 * shipment already has. The result can be empty.
 */
namespace boy;

#pragma warning restore 436
internal class PittOhioSpecialServices : at.ShippingBindingDalsalorInformation
{
	public PittOhioSpecialServices(WeltaZo.Core.Shipment shipment) : base(shipment)
	{
	}

	protected override System.Collections.Generic.List<WeltaZo.Integration.DataObjects.Shipping.SpecialService> GetMandatorySpecialServices()
	{
		var shipmentBaseService = new PittOhioServiceCharges(Shipment.SiteName, GetCarrierServiceCode(Shipment)).GetShipmentSpecialServices(Shipment);
		
		var additionalSpecialServices = new System.Collections.Generic.List<WeltaZo.Integration.DataObjects.Shipping.SpecialService>();
		foreach (var shipmentBaseSpecialService in shipmentBaseService)
		{
			// The check is by service name, so a charge the shipment already carries is not added
			// a second time.
			if ( !Shipment.HasShipmentSpecialService((shipmentBaseSpecialService.SpecialServiceName)))
			{
				additionalSpecialServices.Add(shipmentBaseSpecialService);
			}
		}
		
		return additionalSpecialServices;
	}
}
