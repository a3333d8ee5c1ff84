internal class UpgRateResult : CwtRating.RateResultBase
{
	public UpgRateResult(WeltaZo.Integration.DataObjects.Rating.ServiceInfo serviceInfo, CwtRating.SpecialServiceInfo specialServiceInfo, WeltaZo.Integration.DataObjects.Rating.PackageRate rate, System.Collections.Generic.List<CwtRating.SpecialServiceInfo> specialServiceInfoList) : base(serviceInfo, specialServiceInfo, rate, specialServiceInfoList)
	{
	}
	/// <summary>
	/// The summary carries only the carrier charge, with surcharge and discount always zero.
	/// </summary>
	public override CwtRating.RateResult CreateRateSummary()
	{
		return new CwtRating.RateResult(this.RateData.CarrierCharge)
		{
			SurchargeAmount = System.Decimal.Zero,
			DiscountAmount = System.Decimal.Zero
		};
	}
}
