namespace WeltaZo.Web.Core
{
    using System;
    using System.Data;
    using WeltaZo.Plugins;
    using WeltaZo.Plugins.dsBaseClass;

    /// <summary>
    /// Manifest History
    /// </summary>
    public class History
    {
        /// <summary>
        /// instance of History class
        /// </summary>
        private WeltaZo.Web.Core.Engine.History history = new WeltaZo.Web.Core.Engine.History();

        /// <summary>
        /// instance  of App
        /// </summary>
        private WeltaZo.Web.Core.Engine.dsApp_Services app = new WeltaZo.Web.Core.Engine.dsApp_Services();

        /// <summary>
        /// Repeats business logic and processing based on attributes of any past shipment
        /// Index, CurrentIndex, SiteName, OrderNumber, ShipmentNumber, Total[] - list of all orders
        /// </summary>
        /// <param name="siteName">The Site Name</param>
        /// <param name="orderNumber">order number as a string.</param>
        /// <param name="shipmentNumber">shipment number as a string.</param>
        /// <returns>DataSet values.</returns>
        public DataSet ShipmentDetail(string siteName, string orderNumber, string shipmentNumber)
        {
            // Most members of this class pass straight through to the engine History instance it
            // holds.
            return history.ShipmentDetail(siteName, orderNumber, shipmentNumber);
        }

        /// <summary>
        /// Lookup search fields by site.
        /// </summary>
        /// <param name="siteName">Identifier for the site.</param>
        /// <returns>A DataSet of all the search fields for the chosen Site.</returns>
        public DataSet ListHistorySearchFieldsBySite(string siteName)
        {
            return history.ListHistorySearchFieldsBySite(siteName);
        }

        /// <summary>
        /// Inserts a new Search Field for use in History grid search functionality.
        /// </summary>
        /// <param name="siteName">Identifier for the Site.</param>
        /// <param name="sFormName">The name for the form where the search bar will be inserted.</param>
        /// <param name="sSearchFieldName">Unique identifier of the database column used for searching.</param>
        /// <param name="sUserDefinedName">Name to be visible on the user screens.</param>
        /// <param name="SearchOrder">Number identifying which order the fields will be laid out on the form
        /// left to right; top to bottom.</param>
        /// <param name="sTableName">Identifier for the table containing the search field.</param>
        public void AddSearchField(string siteName, string sFormName, string sSearchFieldName, string sUserDefinedName, int SearchOrder, string sTableName)
        {
            history.AddSearchField(siteName, sFormName, sSearchFieldName, sUserDefinedName, SearchOrder, sTableName);
        }

        /// <summary>
        /// Deletes a search field.
        /// </summary>
        /// <param name="siteName">Identifier for the Site</param>
        /// <param name="sFormName">This is the name of the form the search bar will be inserted and the data will be retrieved</param>
        /// <param name="sSearchFieldName">An unique identifier of the database column used for searching</param>
        public void RemoveSearchField(string siteName, string sFormName, string sSearchFieldName)
        {
            history.RemoveSearchField(siteName, sFormName, sSearchFieldName);
        }

        /// <summary>
        /// Allows the user to edit the criteria of a search field
        /// </summary>
        /// <param name="siteName">Identifier for the Site.</param>
        /// <param name="sFormName">The name for the form where the search bar will be inserted.</param>
        /// <param name="sSearchFieldName">Unique identifier of the database column used for searching.</param>
        /// <param name="sUserDefinedName">Name to be visible on the user screens.</param>
        /// <param name="sSearchOrder">Number identifying which order the fields will be laid out on the form
        /// left to right; top to bottom.</param>
        public void EditSearchField(string siteName, string sFormName, string sSearchFieldName, string sUserDefinedName, string sSearchOrder)
        {
            history.EditSearchField(siteName, sFormName, sSearchFieldName, sUserDefinedName, sSearchOrder);
        }

        /// <summary>
        /// Gets the history for a manifest
        /// </summary>
        /// <param name="siteName">The Site Name</param>
        /// <param name="orderNumber">The order number.</param>
        /// <param name="shipmentNumber">The shipment number.</param>
        /// <returns>a dataset listing all records for the shipment.</returns>
        public DataSet ListSwogByMaster(string siteName, string orderNumber, string shipmentNumber)
        {
            return history.ListSwogByMaster(siteName, orderNumber, shipmentNumber);
        }

        /// <summary>
        /// Voids the package by package number id.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="orderNumber">The order number.</param>
        /// <param name="shipmentNumber">The shipment number.</param>
        /// <param name="sPackageNumber">The package number.</param>
        /// <returns>
        /// The number of remaining rows or -1 if already empty
        /// </returns>
        public int VoidPackageByPackageNumber(string siteName, string orderNumber, string shipmentNumber, string sPackageNumber)
        {
            // Perform Void
            int iRow = app.VoidPackage(siteName, orderNumber, shipmentNumber, sPackageNumber);

            // Return a result of the Data Set
            DataSet ds = ShipmentDetail(siteName, orderNumber, shipmentNumber);

            // The refreshed detail only writes a row count to debug output. The method's result is
            // always the value that VoidPackage returned.
            if ((ds != null) && (ds.Tables.Count > 0))
            {
                int count = ds.Tables[0].Rows.Count;
                System.Diagnostics.Debug.WriteLine(count);
            }

            return iRow;
        }

        /// <summary>
        /// Voids a shipment
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="orderNumber">The order number.</param>
        /// <param name="shipmentNumber">The shipment number.</param>
        /// <returns>Return False value. If Void was Successful</returns>
        public bool VoidShipment(string siteName, string orderNumber, string shipmentNumber)
        {
            // Per the existing doc comment, false means the void succeeded.
            return app.VoidShipment(siteName, orderNumber, shipmentNumber);
        }

        /// <summary>
        /// Holds the shipment.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="orderNumber">The order number.</param>
        /// <param name="shipmentNumber">The shipment number.</param>
        public void HoldShipment(string siteName, string orderNumber, string shipmentNumber)
        {
            app.HoldShipment(siteName, orderNumber, shipmentNumber);
        }

        /// <summary>
        /// Releases the shipment.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="orderNumber">The order number.</param>
        /// <param name="shipmentNumber">The shipment number.</param>
        public void ReleaseShipment(string siteName, string orderNumber, string shipmentNumber)
        {
            app.ReleaseShipment(siteName, orderNumber, shipmentNumber);
        }

        /// <summary>
        /// Gets all the Special services for a shipment from a regular shipment table
        /// </summary>
        /// <param name="siteName">The Site Name</param>
        /// <param name="orderNumber">The order number.</param>
        /// <param name="shipmentNumber">The shipment number.</param>
        /// <returns>ShipmentOption DataSet</returns>
        public DataSet ShipmentSpecialServices(string siteName, string orderNumber, string shipmentNumber)
        {
            return history.ShipmentSpecialServices(siteName, orderNumber, shipmentNumber);
        }

        /// <summary>
        /// Gets all the Special Services for a package from a regular shipment table
        /// </summary>
        /// <param name="siteName">The Site Name.</param>
        /// <param name="orderNumber">The order number.</param>
        /// <param name="shipmentNumber">The shipment number.</param>
        /// <returns>ShipmentOption DataSet</returns>
        public DataSet PackageSpecialServices(string siteName, string orderNumber, string shipmentNumber)
        {
            return history.PackageSpecialServices(siteName, orderNumber, shipmentNumber);
        }

        /// <summary>
        /// Gets the Close History for a carrier given the start and end date time.
        /// </summary>
        /// <param name="siteName">The Site Name</param>
        /// <param name="carrierAbbreviation">The carrier abbreviation.</param>
        /// <param name="accountName">Name of the account.</param>
        /// <param name="accountNumber">The Account Number.</param>
        /// <param name="beginDate">The Beginning Date to search close history by.</param>
        /// <param name="endDate">The End Date to search close history by.</param>
        /// <returns>Return a DataSet containing the Close records</returns>
        public DataSet ListCloseCarrierHistory(string siteName, string carrierAbbreviation, string accountName, string accountNumber, DateTime beginDate, DateTime endDate)
        {
            return history.ListCloseCarrierHistory(siteName, carrierAbbreviation, accountName, accountNumber, beginDate, endDate);
        }

        /// <summary>
        /// Gets the shipped package.
        /// </summary>
        /// <param name="siteName">The site name.</param>
        /// <param name="orderNumber">The order number.</param>
        /// <param name="shipmentNumber">The shipment number.</param>
        /// <param name="packageNumber">The package number.</param>
        /// <returns>the dsBaseClass</returns>
        public dsBaseClass GetShippedPackage(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
        {
            return history.GetShippedPackage(siteName, orderNumber, shipmentNumber, packageNumber);
        }

        /// <summary>
        /// Gets a shipment from history
        /// </summary>
        /// <param name="siteName">The site name.</param>
        /// <param name="orderNumber">The order number.</param>
        /// <param name="shipmentNumber">The shipment number.</param>
        /// <returns>the dsBaseClass</returns>
        public dsBaseClass GetShipment(string siteName, string orderNumber, string shipmentNumber)
        {
            return history.GetShipment(siteName, orderNumber, shipmentNumber);
        }

        /// <summary>
        /// Recalls the shipment.
        /// </summary>
        /// <param name="dsBase">The dsBase class.</param>
        /// <returns>The ds base class</returns>
        public dsBaseClass RecallShipment(dsBaseClass dsBase)
        {
            // Returns whatever the engine returns; the doc comment does not say whether this is
            // the same dsBase instance that was passed in.
            return history.RecallShipment(dsBase);
        }
    }
}
