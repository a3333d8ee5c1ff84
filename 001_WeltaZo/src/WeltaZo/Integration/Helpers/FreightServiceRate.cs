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
		/// Returns a value built on RC.SpecialServiceName with both Sa and Sd set to zero.
		/// </summary>
		public override SpecialServiceCharge GetRate()
		{
			return new SpecialServiceCharge(SpecialServiceInfo.SpecialServiceName)
			{
				PublicCharge = decimal.Zero,
				NegotiatedCharge = decimal.Zero
			};
		}
	}
}
