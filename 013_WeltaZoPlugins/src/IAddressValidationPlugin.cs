/*
 * Contract for plugins that list supported countries and validate shipping addresses.
 */
using System.Collections.Generic;

namespace WeltaZo.Plugins
{
	public interface IAddressValidationPlugin
	{
		IEnumerable<string> GetSupportedCountryNames();
		ShippingAddress Validate(ShippingAddress address);
	}
}
