/*
 * Wraps another address validation plugin and forwards both interface calls to it, returning its
 * results as they are. Any exception from the wrapped plugin is rethrown as a
 * TransactionException. That exception is tagged with the address validation source and the name
 * of the failing method, and it keeps the original as its inner exception.
 */
using System.Collections.Generic;
using WeltaZo.Web.Support;
using Plugin = WeltaZo.Plugins;

namespace WeltaZo.Web.Components
{
    public class AddressValidationPluginController : Plugin.IAddressValidationPlugin
    {
        /// <summary>
        /// Set by the constructor, and every call is forwarded to it.
        /// </summary>
        private Plugin.IAddressValidationPlugin actualPlugin;
        public AddressValidationPluginController(Plugin.IAddressValidationPlugin actualPlugin)
        {
            this.actualPlugin = actualPlugin;
        }

        public IEnumerable<string> GetSupportedCountryNames()
        {
            try
            {
                return this.actualPlugin.GetSupportedCountryNames();
            }
            catch (System.Exception ex)
            {
                throw new TransactionException(TransactionExceptionSourceType.AddressValidationPlugin,
                    "GetSupportedCountryNames", ex);
            }
        }

        public Plugin.ShippingAddress Validate(Plugin.ShippingAddress address)
        {
            try
            {
                return this.actualPlugin.Validate(address);
            }
            catch (System.Exception ex)
            {
                throw new TransactionException(TransactionExceptionSourceType.AddressValidationPlugin, "Validate",
                    ex);
            }
        }

    }
}
