using System.Collections.Generic;

namespace WeltaZo.Plugins
{
	/// <summary>
	/// Expose the On_Lookup and On_Ship methods needed to create an DailyPickup plugin.
	/// </summary>
	public interface IDailyPickupPlugin
	{
		/// <summary>
		/// Both hooks return the shipment to use afterwards, which may be the instance that was
		/// passed in.
		/// </summary>
		dsBaseClass.dsBaseClass On_Lookup(dsBaseClass.dsBaseClass dsBase, IEnumerable<PickupTimeSetting> pickupTimes);

		dsBaseClass.dsBaseClass On_Ship(dsBaseClass.dsBaseClass dsBase, IEnumerable<PickupTimeSetting> pickupTimes);
	}
}
