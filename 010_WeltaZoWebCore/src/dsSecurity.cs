namespace WeltaZo.Web.Core
{
    using System;
    using System.Data;
    using WeltaZo.Web.Core.Engine;

    /// <summary>
    /// User Security Details
    /// </summary>
    public class dsSecurity
    {
        /// <summary>
        /// instance of  dsSecurity class
        /// </summary>
        private WeltaZo.Web.Core.Engine.dsSecurity security = new WeltaZo.Web.Core.Engine.dsSecurity();

        /// <summary>
        /// Default Constructor
        /// </summary>
        public dsSecurity()
        {
        }

        /// <summary>
        /// Gets the entire Forms list.
        /// </summary>
        /// <returns> forms list including information of Forms list</returns>
        public DataSet GetFormList()
        {
            // Every method in this class passes straight through to the engine dsSecurity instance
            // it holds.
            return security.GetFormList();
        }

        /// <summary>
        /// Adds the forms list.
        /// </summary>
        /// <param name="sFormName">Name of the form.</param>
        /// <param name="sViewName">Name of the view.</param>
        /// <param name="bShow">if set to <c>true</c> [show].</param>
        /// <param name="bSetStartPage">if set to <c>true</c> [set start page].</param>
        /// <param name="UserGroupID">The user group ID.</param>
        /// <param name="sMenuName">Name of the menu.</param>
        /// <param name="sFormType">Type of the form.</param>
        /// <returns>return ID of the added FormList</returns>
        public int AddFormsList(string sFormName, string sViewName, bool bShow, bool bSetStartPage, int UserGroupID, string sMenuName, string sFormType)
        {
            // Whatever the engine returns as the new form-list ID is passed back to the caller
            // unchanged.
            return security.AddFormsList(sFormName, sViewName, bShow, bSetStartPage, UserGroupID, sMenuName, sFormType);
        }

        /// <summary>
        /// To get the user group details
        /// </summary>
        /// <returns>user group details</returns>
        public DataSet GetUserGroups()
        {
            return security.GetUserGroups();
        }

        /// <summary>
        /// To get the menu details
        /// </summary>
        /// <returns>Menu details</returns>
        public DataSet GetMenus()
        {
            return security.GetMenus();
        }

        /// <summary>
        /// Deletes a forms' usergroups
        /// </summary>
        /// <param name="FormList_ID">The form list ID.</param>
        /// <param name="UserGroup_ID">The user group ID.</param>
        /// <returns><c>1</c> if success else <c>0</c></returns>
        public int Delete_FormsUserGroups(int FormList_ID, int UserGroup_ID)
        {
            // Returns 1 on success and 0 otherwise, as the engine reports.
            return security.Delete_FormsUserGroups(FormList_ID, UserGroup_ID);
        }

        /// <summary>
        /// Gets the Report settings information
        /// </summary>
        /// <returns>Report settings information</returns>
        public System.Data.DataSet GetReportSettings()
        {
            return security.GetReportSettings();
        }

        /// <summary>
        /// Adds the site to the report settings
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="siteServiceCode">The site service code.</param>
        /// <param name="reportName">Name of the report.</param>
        public void AddReportSetting(string siteName, string siteServiceCode, string reportName)
        {
            security.AddReportSetting(siteName, siteServiceCode, reportName);
        }

        /// <summary>
        /// Deletes the report settings
        /// </summary>
        /// <param name="id">The id.</param>
        public void DeleteReportSetting(int id)
        {
            security.DeleteReportSetting(id);
        }
    }
}
