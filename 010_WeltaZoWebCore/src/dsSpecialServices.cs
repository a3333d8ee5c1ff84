namespace WeltaZo.Web.Core
{
    using System.Data;
    using WeltaZo.Plugins.dsBaseClass;
    using WeltaZo.Plugins.Helpers;

    /// <summary>
    /// dsSpecialServices Class that can be called from this and other modules in the solution
    /// </summary>
    public class dsSpecialServices
    {
        #region HazmatGlobalVars

        /// <summary>
        /// instance of  WeltaZo.Web.Core.Engine.dsGlobalHazmat class
        /// </summary>
        private WeltaZo.Web.Core.Engine.dsGlobalHazmat globalHazmat = new WeltaZo.Web.Core.Engine.dsGlobalHazmat();

        /// <summary>
        /// instance of SpecialServices class
        /// </summary>
        private WeltaZo.Web.Core.Engine.dsSpecialServices dsSpecial = new WeltaZo.Web.Core.Engine.dsSpecialServices();
        #endregion

        /// <summary>
        /// Default Constructor
        /// </summary>
        public dsSpecialServices()
        {
        }

        #region Special Services

        /// <summary>
        /// Gets the details of special service for the given requested service
        /// </summary>
        /// <param name="siteName">The Site Name</param>
        /// <param name="requestedService">The requested service.</param>
        /// <param name="specialServiceName">Name of the special service.</param>
        /// <returns>returns special services details</returns>
        public SpecialServicesDataSet GetSpecialService(string siteName, string requestedService, string specialServiceName)
        {
            // Special-service lookups pass straight through to the engine instance this object
            // holds.
            return dsSpecial.GetSpecialService(siteName, requestedService, specialServiceName);
        }

        /// <summary>
        /// Gets the Special Services Types
        /// </summary>
        /// <param name="siteName">The Site Name</param>
        /// <param name="requestedService">The Services that should be returned from the select.</param>
        /// <param name="speacialServiceName">Name of the special service.</param>
        /// <returns>returns specialservice types</returns>
        public DataSet GetSpecialServiceTypes(string siteName, string requestedService, string speacialServiceName)
        {
            return dsSpecial.GetSpecialServiceTypes(siteName, requestedService, speacialServiceName);
        }
        #endregion

        #region Global Hazmat

        /// <summary>
        /// Sets global hazmat services
        /// </summary>
        /// <param name="siteName">The Site Name</param>
        /// <param name="sGHItemLookupID">The Item Lookup ID</param>
        /// <returns>global hazmat services</returns>
        public Engine.dsGlobalHazmat SetGlobalHazmatProperties(string siteName, string sGHItemLookupID)
        {
            // This sets properties on the shared globalHazmat field and returns that same
            // instance. A later call on this object changes the object returned by an earlier
            // call.
            globalHazmat.SetGlobalHazmatProperties(siteName, sGHItemLookupID);
            return globalHazmat;
        }

        /// <summary>
        /// Gets the global hazmat services.
        /// </summary>
        /// <param name="siteName">The Site Name</param>
        /// <param name="sGHItemLookupID">The Item Lookup ID</param>
        /// <returns>Returns the global hazmat services</returns>
        public DataSet GetGlobalHazmat(string siteName, string sGHItemLookupID)
        {
            return globalHazmat.GetGlobalHazmat(siteName, sGHItemLookupID);
        }

        /// <summary>
        /// Finds the global hazmat.
        /// </summary>
        /// <param name="siteName">The Site Name</param>
        /// <param name="sGHItemLookupID">The Item Lookup ID</param>
        /// <returns>global hazmat details</returns>
        public DataSet FindGlobalHazmat(string siteName, string sGHItemLookupID)
        {
            return globalHazmat.FindGlobalHazmat(siteName, sGHItemLookupID);
        }

        /// <summary>
        /// Gets all global hazmat.
        /// </summary>
        /// <param name="siteName">The Site Name</param>
        /// <returns>Global hazmat</returns>
        public DataSet GetAllGlobalHazmat(string siteName)
        {
            return globalHazmat.GetAllGlobalHazmat(siteName);
        }

        #endregion

        /// <summary>
        /// Update the COD Amount for a package.
        /// </summary>
        /// <param name="siteName">The Site Name</param>
        /// <param name="orderNumber">order number as a string.</param>
        /// <param name="shipmentNumber">shipment number as a string.</param>
        /// <param name="sPackageNumber">package number as a string.</param>
        /// <param name="totalCharge">total charge after successful rate</param>
        /// <returns>
        /// number of rows affected
        /// </returns>
        public int UpdateCODAmount(string siteName, string orderNumber, string shipmentNumber, string sPackageNumber, decimal totalCharge)
        {
            // Returns the number of rows affected, as reported by the engine.
            return dsSpecial.UpdateCODAmount(siteName, orderNumber, shipmentNumber, sPackageNumber, totalCharge);
        }

        /// <summary>
        /// Updates the total freight charge (freight, insurance, and COD if any) for SetTotal rate request
        /// </summary>
        /// <param name="siteName">The site name.</param>
        /// <param name="orderNumber">order number as a string.</param>
        /// <param name="shipmentNumber">shipment number as a string.</param>
        /// <param name="packageNumber">package number as a string.</param>
        /// <param name="totalAmount">The totalAmount value after the rate was given.</param>
        public void UpdateCODAmountSetTotal(string siteName, string orderNumber, string shipmentNumber, string packageNumber, decimal totalAmount)
        {
            dsSpecial.UpdateCODAmountSetTotal(siteName, orderNumber, shipmentNumber, packageNumber, totalAmount);
        }

        /// <summary>
        /// Updates the handling charge for a shipment
        /// </summary>
        /// <param name="siteName">The site name.</param>
        /// <param name="orderNumber">order number as a string.</param>
        /// <param name="shipmentNumber">shipment number as a string.</param>
        /// <param name="option">The option of the handling charge</param>
        /// <param name="rate">Rate of the handling charge</param>
        public decimal UpdateShipmentHandlingCharge(string siteName, string orderNumber, string shipmentNumber, HandlingChargeTypeOption option, string rate)
        {
            // The rate is passed on as the raw string; the engine returns the resulting handling
            // charge.
            return dsSpecial.UpdateShipmentHandlingCharge(siteName, orderNumber, shipmentNumber, option, rate);
        }


        /// <summary>
        /// Updates the package handling charge
        /// </summary>
        /// <param name="siteName">The site name.</param>
        /// <param name="orderNumber">The order number.</param>
        /// <param name="shipmentNumber">The shipment number.</param>
        /// <param name="currentPackage">The current package.</param>
        /// <param name="option">The option.</param>
        /// <param name="rate">The handling charge.</param>
        /// <param name="isLastPackage">If this is the last package<c>true</c>; else <c>false</c>.</param>
        /// <param name="isOneOfOne">If this is a one of one shipment <c>true</c>; else <c>false.</c>.</param>
        /// <returns>The handling charge amount</returns>
        public decimal UpdatePackageHandlingCharge(string siteName, string orderNumber, string shipmentNumber, int currentPackage, HandlingChargeTypeOption option, string rate, bool isLastPackage, bool isOneOfOne)
        {
            // The last-package and one-of-one flags are passed on unchanged for the engine to
            // decide how the charge is applied.
            return dsSpecial.UpdatePackageHandlingCharge(siteName, orderNumber, shipmentNumber, currentPackage, option, rate, isLastPackage, isOneOfOne);
        }
    }
}
