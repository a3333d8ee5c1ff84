/*
 * Wraps another ISpecialServicePlugin and forwards SetSpecialServices to it. Any exception is
 * rethrown as a ShipmentTransactionException with the original as its inner exception. The new
 * exception is tagged with dsBase's site, order, shipment and current package, the plugin source
 * type and the method name.
 */
using System;
using WeltaZo.Plugins;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Web.Support;

namespace WeltaZo.Web.Components
{
    public class SpecialServicePluginController : ISpecialServicePlugin
    {
        private ISpecialServicePlugin actualPlugin;

        public SpecialServicePluginController(ISpecialServicePlugin actualPlugin)
        {
            this.actualPlugin = actualPlugin;
        }

        public void SetSpecialServices(dsBaseClass dsBase)
        {
            try
            {
                this.actualPlugin.SetSpecialServices(dsBase);
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.SpecialServicePlugin, "SetSpecialServices", ex);
            }
        }
    }
}
