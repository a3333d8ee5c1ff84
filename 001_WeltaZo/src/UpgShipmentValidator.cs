internal class UpgShipmentValidator : qg.rh
{
    /// <summary>
    /// Rules are added only in ContextMode.None, and any other mode gets an empty rule set.
    /// </summary>
    public UpgShipmentValidator(qg.qZ context)
	{
		if (context.rc == qg.qX.qD)
		{
			Add(new qg.qM
			{
				qT = qg.qE.qF,
				qN = new System.Func<qg.qZ, System.Boolean>(WeltaZo.Carriers.Upg.ShippingMethod.ServiceRules.HasFreightItems), 
				qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.BillOfLading.IsRequired
			});
			Add(new qg.qM
			{
				qT = qg.qE.qH,
				qN = new System.Func<qg.qZ, System.Boolean>(WeltaZo.Carriers.Upg.ShippingMethod.ServiceRules.HasUndeliverableEmailAddress), 
				qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.SpecialService.UndeliverableEmailAddressRequired
			});
			Add(new qg.qM
			{
				qT = qg.qE.qF,
				qN = new System.Func<qg.qZ, System.Boolean>(WeltaZo.Carriers.Upg.ShippingMethod.ServiceRules.HasValidNmfcItems), 
				qW = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.Shipment.UpgFreightPricingNmfcNumberFormat
			});
		}
	}
}
