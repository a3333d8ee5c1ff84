/// <summary>
/// Special-service worker that prices any special service at nothing. All four constructor
/// arguments go to the base worker unchanged.
/// </summary>
internal class UpgRateResult : WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceWorker
{
	public UpgRateResult(WeltaZo.Integration.DataObjects.Rating.ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, WeltaZo.Integration.DataObjects.Rating.PackageRate rate, System.Collections.Generic.List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList) : base(serviceInfo, specialServiceInfo, rate, specialServiceInfoList)
	{
	}
	/// <summary>
	/// Only SpecialServiceName is read; the charge gets that name with public and negotiated
	/// amounts of Decimal.Zero.
	/// </summary>
	public override WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge GetRate()
	{
		return new WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge(this.SpecialServiceInfo.SpecialServiceName)
		{
			PublicCharge = System.Decimal.Zero,
			NegotiatedCharge = System.Decimal.Zero
		};
	}
}
