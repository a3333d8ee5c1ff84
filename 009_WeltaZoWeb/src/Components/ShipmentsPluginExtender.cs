/*
 * Combines two IShipmentsPlugin2 implementations so that one host call runs both of them, in an
 * order that depends on the hook. For reset, lookup, Before_Ship, peripherals, notes, drop-down,
 * SWOG, international and rate-shop hooks, the standard runs first. Where those hooks return
 * dsBaseClass, the extender receives the standard's result and the extender's own result is
 * returned. For After_Ship, On_Shipment_Totals, After_Last_Package and both void hooks, the
 * extender runs first on the original arguments, its return value is discarded, and the caller
 * gets the standard's result.
 */
using WeltaZo.Plugins;
using WeltaZo.Plugins.DataIn;
using WeltaZo.Plugins.DataOut;
using WeltaZo.Plugins.dsBaseClass;

namespace WeltaZo.Web.Components
{
    /// <summary>
    /// Delegate implements Wrapper/Decorator pattern:
    /// - Note: Each call is passed to both the original and the extended implementation.
    /// 
    /// Implementing the IShipmentsPlugin2 interface to keep things simple and consistent for future plugin features
    /// </summary>
    public class ShipmentsPluginExtender : IShipmentsPlugin2
    {
        /// <summary>
        /// Neither field is ever null: a null constructor argument becomes an EmptyShipmentsPlugin,
        /// so either side can be omitted.
        /// </summary>
        private readonly IShipmentsPlugin2 standard;
        private readonly IShipmentsPlugin2 extender;

        public ShipmentsPluginExtender(IShipmentsPlugin2 standard, IShipmentsPlugin2 extender)
        {
            this.standard = standard ?? new EmptyShipmentsPlugin();
            this.extender = extender ?? new EmptyShipmentsPlugin();
        }

        public void ResetPage()
        {
            // If the standard's reset throws, the extender's reset never runs.
            this.standard.ResetPage();
            extender.ResetPage();
        }

        public void On_Lookup(dsBaseClass dsBase, LookupDataIn dataIn)
        {
            // Both calls share the same dsBase and dataIn, so the extender sees anything the
            // standard has already written into either object.
            this.standard.On_Lookup(dsBase, dataIn);
            extender.On_Lookup(dsBase, dataIn);
        }

        public dsBaseClass Before_Lookup(dsBaseClass dsBase)
        {
            // The extender works on whatever the standard returns; if that is another instance,
            // the extender never sees the original dsBase.
            dsBaseClass result = this.standard.Before_Lookup(dsBase);
            return extender.Before_Lookup(result);
        }

        public dsBaseClass After_Lookup(dsBaseClass dsBase)
        {
            dsBaseClass result =
            this.standard.After_Lookup(dsBase);
            return extender.After_Lookup(result);
        }

        public dsBaseClass Before_Ship(dsBaseClass dsBase)
        {
            dsBaseClass result = this.standard.Before_Ship(dsBase);
            return extender.Before_Ship(result);
        }

        public dsBaseClass After_Ship(dsBaseClass dsBase, PackageDataOut package)
        {
            // The extender goes first and gets the original dsBase rather than a chained one; its
            // return value is ignored, so only the standard's result reaches the caller.
            extender.After_Ship(dsBase, package);
            return this.standard.After_Ship(dsBase, package);
        }

        public dsBaseClass On_Shipment_Totals(dsBaseClass dsBase, PackageDataOut package, ShipmentDataOut shipment)
        {
            // Package and shipment are passed unchanged to both plugins, in the same
            // extender-first order.
            extender.On_Shipment_Totals(dsBase, package, shipment);
            return this.standard.On_Shipment_Totals(dsBase, package, shipment);
        }

        public dsBaseClass After_Last_Package(dsBaseClass dsBase, PackageDataOut package, ShipmentDataOut shipment)
        {
            extender.After_Last_Package(dsBase, package, shipment);
            return this.standard.After_Last_Package(dsBase, package, shipment);
        }

        public dsBaseClass After_Peripherals(dsBaseClass dsBase)
        {
            dsBaseClass result = this.standard.After_Peripherals(dsBase);
            return extender.After_Peripherals(result);
        }

        public void On_VoidShipment(dsBaseClass dsBase, ShipmentDataOut shipment)
        {
            // If the extender throws, the standard's void handling never runs.
            extender.On_VoidShipment(dsBase, shipment);
            this.standard.On_VoidShipment(dsBase, shipment);
        }

        public void On_VoidPackage(dsBaseClass dsBase, PackageDataOut package)
        {
            extender.On_VoidPackage(dsBase, package);
            this.standard.On_VoidPackage(dsBase, package);
        }

        public dsBaseClass GetShippingNotes(dsBaseClass dsBase)
        {
            // From here on, every hook returns to standard-first chaining, as in Before_Lookup.
            dsBaseClass result = this.standard.GetShippingNotes(dsBase);
            return extender.GetShippingNotes(result);
        }

        public dsBaseClass GetDropDownListValues(dsBaseClass dsBase)
        {
            dsBaseClass result = this.standard.GetDropDownListValues(dsBase);
            return extender.GetDropDownListValues(result);
        }

        public dsBaseClass SetDropDownListValues(dsBaseClass dsBase)
        {
            dsBaseClass result = this.standard.SetDropDownListValues(dsBase);
            return extender.SetDropDownListValues(result);
        }

        public dsBaseClass Before_SWOG_Add(dsBaseClass dsBase)
        {
            dsBaseClass result = this.standard.Before_SWOG_Add(dsBase);
            return extender.Before_SWOG_Add(result);
        }

        public dsBaseClass After_SWOG_Add(dsBaseClass dsBase)
        {
            dsBaseClass result = this.standard.After_SWOG_Add(dsBase);
            return extender.After_SWOG_Add(result);
        }

        public dsBaseClass Before_International(dsBaseClass dsBase)
        {
            dsBaseClass result = this.standard.Before_International(dsBase);
            return extender.Before_International(result);
        }

        public dsBaseClass After_International(dsBaseClass dsBase)
        {
            dsBaseClass result = this.standard.After_International(dsBase);
            return extender.After_International(result);
        }

        public dsBaseClass Before_RateShop(dsBaseClass dsBase)
        {
            dsBaseClass result = this.standard.Before_RateShop(dsBase);
            return extender.Before_RateShop(result);
        }

        public dsBaseClass After_RateShop(dsBaseClass dsBase)
        {
            dsBaseClass result = this.standard.After_RateShop(dsBase);
            return extender.After_RateShop(result);
        }
    }
}
