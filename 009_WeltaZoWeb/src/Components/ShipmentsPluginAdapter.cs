/*
 * Lets a plugin written against IShipmentsPlugin be used wherever an IShipmentsPlugin2 is
 * expected. Each member forwards to the wrapped plugin, passing dsBase where the member takes one.
 * The PackageDataOut, ShipmentDataOut and LookupDataIn arguments are dropped because the older
 * methods accept only dsBase, and returned dsBaseClass values come back as is. On_Lookup alone
 * does extra work: after the wrapped plugin runs, it copies the shipment's identifying and
 * reference fields from dsBase into the caller's LookupDataIn.
 */
using WeltaZo.Plugins;
using WeltaZo.Plugins.DataOut;
using DataIn = WeltaZo.Plugins.DataIn;
using dsBaseClass = WeltaZo.Plugins.dsBaseClass;

namespace WeltaZo.Web.Components
{
    /// <summary>
    /// Class that implements the IShipmentsPlugin2 interface, but redirects to an IShipmentsPlugin implementation
    /// </summary>
    public class ShipmentsPluginAdapter : IShipmentsPlugin2
    {
        /// <summary>
        /// Never null, because the constructor substitutes an EmptyShipmentsPlugin1; this lets
        /// every forwarding call skip null checks.
        /// </summary>
        private readonly IShipmentsPlugin target;

        public ShipmentsPluginAdapter(IShipmentsPlugin target)
        {
            this.target = target ?? new EmptyShipmentsPlugin1();
        }

        public void ResetPage()
        {
            this.target.ResetPage();
        }

        public void On_Lookup(dsBaseClass.dsBaseClass dsBase, DataIn.LookupDataIn dataIn)
        {
            // The wrapped plugin receives only dsBase, so it never sees dataIn or its LineItems.
            this.target.On_Lookup(dsBase);
            // The copy runs after the wrapped plugin, so any of these fields it set in dsBase are
            // the values handed on; LineItems on dataIn is left alone.
            dataIn.SiteName = dsBase.SiteName;
            dataIn.OrderNumber = dsBase.OrderNumber;
            dataIn.ShipmentNumber = dsBase.ShipmentNumber;
            dataIn.InternalShipmentNumber = dsBase.InternalShipmentNumber;
            dataIn.ProductCode = dsBase.ProductCode;
            dataIn.ReferenceS1 = dsBase.ReferenceS1;
            dataIn.ReferenceS2 = dsBase.ReferenceS2;
            dataIn.ReferenceS3 = dsBase.ReferenceS3;
            dataIn.ReferenceS4 = dsBase.ReferenceS4;
            dataIn.ReferenceP1 = dsBase.ReferenceP1;
            dataIn.ReferenceP2 = dsBase.ReferenceP2;
        }

        public dsBaseClass.dsBaseClass Before_Lookup(dsBaseClass.dsBaseClass dsBase)
        {
            return this.target.Before_Lookup(dsBase);
        }

        public dsBaseClass.dsBaseClass After_Lookup(dsBaseClass.dsBaseClass dsBase)
        {
            return this.target.After_Lookup(dsBase);
        }

        public dsBaseClass.dsBaseClass Before_Ship(dsBaseClass.dsBaseClass dsBase)
        {
            return this.target.Before_Ship(dsBase);
        }

        public dsBaseClass.dsBaseClass After_Ship(dsBaseClass.dsBaseClass dsBase, PackageDataOut package)
        {
            // The package argument is dropped because the older After_Ship takes only dsBase; the
            // same holds for the package and shipment arguments of the totals, last-package and
            // void hooks below.
            return this.target.After_Ship(dsBase);
        }

        public dsBaseClass.dsBaseClass On_Shipment_Totals(dsBaseClass.dsBaseClass dsBase, PackageDataOut package, ShipmentDataOut shipment)
        {
            return this.target.On_Shipment_Totals(dsBase);
        }

        public dsBaseClass.dsBaseClass After_Last_Package(dsBaseClass.dsBaseClass dsBase, PackageDataOut package, ShipmentDataOut shipment)
        {
            return this.target.After_Last_Package(dsBase);
        }

        public dsBaseClass.dsBaseClass After_Peripherals(dsBaseClass.dsBaseClass dsBase)
        {
            return this.target.After_Peripherals(dsBase);
        }

        public void On_VoidShipment(dsBaseClass.dsBaseClass dsBase, ShipmentDataOut shipment)
        {
            this.target.On_VoidShipment(dsBase);
        }

        public void On_VoidPackage(dsBaseClass.dsBaseClass dsBase, PackageDataOut package)
        {
            this.target.On_VoidPackage(dsBase);
        }

        public dsBaseClass.dsBaseClass GetShippingNotes(dsBaseClass.dsBaseClass dsBase)
        {
            return this.target.GetShippingNotes(dsBase);
        }

        public dsBaseClass.dsBaseClass GetDropDownListValues(dsBaseClass.dsBaseClass dsBase)
        {
            return this.target.GetDropDownListValues(dsBase);
        }

        public dsBaseClass.dsBaseClass SetDropDownListValues(dsBaseClass.dsBaseClass dsBase)
        {
            return this.target.SetDropDownListValues(dsBase);
        }

        public dsBaseClass.dsBaseClass Before_SWOG_Add(dsBaseClass.dsBaseClass dsBase)
        {
            return this.target.Before_SWOG_Add(dsBase);
        }

        public dsBaseClass.dsBaseClass After_SWOG_Add(dsBaseClass.dsBaseClass dsBase)
        {
            return this.target.After_SWOG_Add(dsBase);
        }

        public dsBaseClass.dsBaseClass Before_International(dsBaseClass.dsBaseClass dsBase)
        {
            return this.target.Before_International(dsBase);
        }

        public dsBaseClass.dsBaseClass After_International(dsBaseClass.dsBaseClass dsBase)
        {
            return this.target.After_International(dsBase);
        }

        public dsBaseClass.dsBaseClass Before_RateShop(dsBaseClass.dsBaseClass dsBase)
        {
            return this.target.Before_RateShop(dsBase);
        }

        public dsBaseClass.dsBaseClass After_RateShop(dsBaseClass.dsBaseClass dsBase)
        {
            return this.target.After_RateShop(dsBase);
        }
    }
}
