/*
 * Special-service rate worker for freight whose GetRate reports every special service with zero
 * public and negotiated charges. As a result, special services add no cost to a freight rate
 * produced through FreightRatingProvider. The constructor only forwards its four arguments to
 * SpecialServiceWorker.
 */
using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Rating;
using clh;
using NE;
using WeltaZo.Carriers.Dalsalor.Services.RatingWorkers;

namespace WeltaZo.Integration.Helpers
{
	internal class FreightServiceRate : SpecialServiceWorker
	{
		public FreightServiceRate(ServiceInfo serviceInfo, SpecialServiceInfo specialServiceInfo, PackageRate rate, List<SpecialServiceInfo> specialServiceInfoList) : base(serviceInfo, specialServiceInfo, rate, specialServiceInfoList)
		{
		}

		/// <summary>
		/// Returns a value built on SpecialServiceInfo.SpecialServiceName with both charges set to zero.
		/// </summary>
		public override WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge GetRate()
		{
			return new WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceCharge(SpecialServiceInfo.SpecialServiceName)
			{
				PublicCharge = decimal.Zero,
				NegotiatedCharge = decimal.Zero
			};
		}
	}
}
