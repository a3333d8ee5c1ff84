using System.Collections.Generic;

namespace WeltaZo.Plugins
{
	/// <summary>
	/// Expose the On_QuickRate and After_Ship methods needed to create an external rate api plugin.
	/// </summary>
	public interface IExternalRatePlugin
	{
		/// <summary>
		/// Returns quotes for the given site services, for use alongside the built-in rating.
		/// </summary>
		IEnumerable<ExternalRateResult> On_QuickRate(dsBaseClass.dsBaseClass dsBase, IEnumerable<SiteServiceInfo> siteServiceInfo);

		/// <summary>
		/// Called once the shipment has shipped. Returns nothing.
		/// </summary>
		void After_Ship(dsBaseClass.dsBaseClass dsBase);
	}
}
