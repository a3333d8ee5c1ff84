/*
 * Supplies a no-op address validation plugin: it reports support for no countries and returns each
 * address it is given unchanged, without any checks.
 */
using System.Collections.Generic;
using WeltaZo.Plugins;

namespace WeltaZo.Web.Components
{
  public abstract class EmptyPlugin
  {
    public EmptyPlugin()
    {
    }
  }

  public class EmptyAddressValidationPlugin : EmptyPlugin, IAddressValidationPlugin
  {
    public EmptyAddressValidationPlugin()
    {
    }

    public IEnumerable<string> GetSupportedCountryNames()
    {
      return new string[] { };
    }

    public ShippingAddress Validate(ShippingAddress address)
    {
      return address;
    }

  }

}
