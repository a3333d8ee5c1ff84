using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Rating;
using clh;
using NE;

namespace WeltaZo.Integration.Helpers
{
	internal class FreightServiceRate : RA
	{
		public FreightServiceRate(ServiceInfo serviceInfo, Se specialServiceInfo, PackageRate rate, List<Se> specialServiceInfoList) : base(serviceInfo, specialServiceInfo, rate, specialServiceInfoList)
		{
		}

		/// <summary>
		/// Returns a value built on RC.lk with both Sa and Sd set to zero.
		/// </summary>
		public override RV Og()
		{
			return new RV(RC.lk)
			{
				Sa = decimal.Zero,
				Sd = decimal.Zero
			};
		}
	}
}
