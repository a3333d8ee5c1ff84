using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Web.Core.Engine;
using System.Data;
using WeltaZo.Plugins;
namespace WeltaZo.Web.Core
{
    /// <summary>
    /// Shipping API
    /// </summary>
    public class Shipping
    {
        /// <summary>
        /// Thin wrapper. Each method forwards straight to the service objects created here.
        /// </summary>
        private dsApp_Services app = new dsApp_Services();
        private DataServices dataServices = new DataServices();
        private History history = new History();
        /// <summary>
        /// A single dsBillOfLading instance is shared by this Shipping object.
        /// SetGlobalBOLProperties changes it and returns that same instance, so successive calls
        /// overwrite each other's properties.
        /// </summary>
        private dsBillOfLading billOfLading = new dsBillOfLading();
        private string dsConnection = Connections.WeltaZo;

        /// <summary>
        /// Initializes a new instance of the <see cref="Shipping" /> class.
        /// </summary>
        public Shipping()
        {
        }

        /// <summary>
        /// dsBaseClass contains all set mothod and get method. Please see comments inside the classes for group's description.
        /// returns boolean on pass and error will be an exception
        /// </summary>
        /// <param name="dsBase"></param>
        /// <returns></returns> 
        public bool Inspect(dsBaseClass dsBase)
        {
            return this.app.Inspect(dsBase);
        }

        /// <summary>
        /// When you create a new order, call this function before label creation.
        /// </summary>
        /// <param name="dsBase">dsBaseClass Object.</param>
        public void BaseQuickShip(dsBaseClass dsBase)
        {
            this.app.BaseQuickShip(dsBase);
        }

        /// <summary>
        /// Call this function to void a shipment.
        /// </summary>
        /// <param name="siteName">Site Name in your web.config.</param>
        /// <param name="orderNumber">ordernumber Ordernumber.</param>
        /// <param name="shipmentNumber">Shipment number Shipmentnumber.</param>
        public void VoidShipment(string siteName, string orderNumber, string shipmentNumber)
        {
            this.app.VoidShipment(siteName, orderNumber, shipmentNumber);
        }

        /// <summary>
        /// Call this function to void a package by using Package Number.
        /// </summary>
        /// <param name="siteName">Site Name in your web.config.</param>
        /// <param name="orderNumber">ordernumber Ordernumber.</param>
        /// <param name="shipmentNumber">Shipment number Shipmentnumber.</param>
        /// <param name="sPackageNumber">Package number Packagenumber.</param>
        public void VoidPackageByPackageNumber(string siteName, string orderNumber, string shipmentNumber, string sPackageNumber)
        {
            this.app.VoidPackage(siteName, orderNumber, shipmentNumber, sPackageNumber);
        }

        /// <summary>
        /// Add a BOL goes with a Shipment
        /// </summary>
        /// <param name="billOfLading"></param>
        public int AddBillOfLading(dsBillOfLading billOfLading)
        {
            // Runs on the dsBillOfLading passed in, not on the billOfLading field.
            return billOfLading.AddBillOfLading();
        }

        /// <summary>
        /// Gets the BOL's
        /// This function return all Global BOLs.
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet GetAllGlobalBOL(string siteName)
        {
            return billOfLading.GetAllGlobalBOL(siteName);
        }

        /// <summary>
        /// This function return Building a Global BOL.
        /// </summary>
        /// <param name="sGBOLItemLookupID">GBOL Item Lookup ID</param>
        /// <returns>Global BOL</returns>
        public dsBillOfLading SetGlobalBOLProperties(string siteName, string sGBOLItemLookupID)
        {
            // Returns the shared field after it has been filled, not a new copy.
            billOfLading.SetGlobalBOLProperties(siteName, sGBOLItemLookupID);
            return billOfLading;
        }

        /// <summary>
        /// To delete a Shipment BOL
        /// </summary>
        /// <returns>int </returns>
        public int DeleteLineBOL(string siteName, string orderNumber, string shipmentNumber, string sFreightClass, string sDescriptionOfGoods)
        {
            return billOfLading.DeleteLineBOL(siteName, orderNumber, shipmentNumber, sFreightClass, sDescriptionOfGoods);
        }

        /// <summary>
        /// Add a BOL goes with a Global BOL
        /// use STO freight master and link it to the BOL and create a global BOL
        /// </summary>
        /// <returns>int</returns>
        public int AddGlobalBOL(dsBillOfLading billOfLading)
        {
            // The parameter hides the field, so the caller's object is saved.
            return billOfLading.AddGlobalBOL();
        }

        /// <summary>
        /// Delete a BOL goes with a Global BOL
        /// This function return GBOL delete(deactivate).
        /// </summary>
        /// <param name="billOfLading">The Global BOL</param>
        /// <returns>integer</returns>
        public int DeleteGlobalBOL(dsBillOfLading billOfLading)
        {
            // The parameter hides the field, so the caller's object is deactivated.
            return billOfLading.DeleteGlobalBOL();
        }

        /// <summary>
        /// Gets the BOL's
        /// </summary>
        /// <param name="orderNumber">Order Number</param>
        /// <returns>Dataset</returns>
        public DataSet FindShipmentBOL(string siteName, string orderNumber)
        {
            return billOfLading.FindShipmentBOL(siteName, orderNumber);
        }

        /// <summary>
        /// This function return PreferredCarrierAbbreviation
        /// </summary>
        /// <returns>Abbrev String</returns>
        public string GetPreferredCarrierAbbreviation()
        {
            return new ManagedObjectHelper().GetPreferredCarrierAbbreviation();
        }

        public string CheckLabelError(string siteName, string orderNumber, string shipmentNumber, string packageNumber)
        {
            return this.dataServices.CheckLabelError(siteName, orderNumber, shipmentNumber, packageNumber);
        }
    }
}
