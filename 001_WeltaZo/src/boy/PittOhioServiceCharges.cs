/*
 * Fixes the carrier code "PIT" for the base shipping service. Builds the shipment's
 * special-service list, which holds only the fuel surcharge. It is added when the service supports
 * it and its PubCharge is above zero; otherwise the list is empty.
 */
using WeltaZo.Integration.DataObjects.Shipping;

namespace boy;

#pragma warning restore 436

internal class PittOhioServiceCharges : at.ShippingService
{
	public PittOhioServiceCharges(string siteName, string siteServiceCode) : base(siteName, "PIT", siteServiceCode)
	{
	}

	public virtual System.Collections.Generic.List<SpecialService> GetShipmentSpecialServices(WeltaZo.Core.Shipment shipment)
	{
		var ss = new System.Collections.Generic.List<SpecialService>();
		const string strFSC = "Fuel Surcharge";
		if (IsSpecialServiceSupported(strFSC))
		{
			var fsc = GetSpecialServiceByName(strFSC);
			if (fsc.PubCharge > 0)
				ss.Add(fsc);
		}
		
		return ss;
	}
}
