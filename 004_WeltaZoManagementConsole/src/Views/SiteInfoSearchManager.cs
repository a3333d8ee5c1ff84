/*
 * Supplies paged site search results and total counts, and deletes sites by name. GetPageData and
 * GetCount both turn a search field, search text and status filter index into criteria and query
 * the service. GetPageData stores the total in the current request's items, so a later GetCount in
 * the same request returns that total without a second service call.
 */
using System;
using System.Collections.Generic;
using System.Web;
using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo.ManagementConsole.Views
{
    /// <summary>
    /// Only the member matching the chosen search field gets text. IsActive stays null when no
    /// status filter is chosen.
    /// </summary>
    [Serializable]
    public class SiteInfoSearchCriteria
    {
        public string SiteName { get; set; }

        public string SiteZip { get; set; }

        public string CarrierAbbreviation { get; set; }

        public bool? IsActive { get; set; }
    }

    public class SiteInfoSearchManager
    {
        public int GetCount(string searchByField, string searchByText, int filterIndex)
        {
            // Set by GetPageData earlier in the same request; HttpContext.Items lasts for one
            // request only.
            object rowCountObject = HttpContext.Current.Items["SiteInfoSearchManager.GetPageData"];
            if (rowCountObject is int)
            {
                return (int)rowCountObject;
            }

            SiteInfoSearchCriteria criteria = this.MakeSiteInfoSearchCriteria(searchByField, searchByText, filterIndex);
            // Asks for a single row starting at row 1 just to read TotalRecords.
            var SiteInfoResult = WeltaZo.ManagementConsole.Components.ServiceHelper.GetSiteInfo(criteria.SiteName, criteria.SiteZip, criteria.CarrierAbbreviation, criteria.IsActive, 1, 1);

            return SiteInfoResult.TotalRecords;
        }


        public IEnumerable<SiteInfo> GetPageData(string searchByField, string searchByText, int filterIndex, int startRowIndex, int maximumRows)
        {
            // startRowIndex is zero-based while the service takes a one-based start row: 0 becomes
            // 1, and 20 becomes 21.
            int startRow = startRowIndex + 1;
            SiteInfoSearchCriteria criteria = this.MakeSiteInfoSearchCriteria(searchByField, searchByText, filterIndex);
            var SiteInfoResult = WeltaZo.ManagementConsole.Components.ServiceHelper.GetSiteInfo(criteria.SiteName, criteria.SiteZip, criteria.CarrierAbbreviation, criteria.IsActive, startRow, maximumRows);
            HttpContext.Current.Items["SiteInfoSearchManager.GetPageData"] = SiteInfoResult.TotalRecords;
            return SiteInfoResult.SiteInfo;
        }


        public void DeleteSiteCommand(string SiteName)
        {
            // A null or empty name does nothing.
            if (string.IsNullOrEmpty(SiteName)) return;
            WeltaZo.ManagementConsole.Components.ServiceHelper.DeleteSite(SiteName);
        }


        protected SiteInfoSearchCriteria MakeSiteInfoSearchCriteria(string searchByField, string searchByText, int filterIndex)
        {
            SiteInfoSearchCriteria SiteInfoSearchCriteria = new SiteInfoSearchCriteria();
            // A field name not listed here leaves all three text criteria null.
            switch (searchByField)
            {

                case "SiteName":
                    SiteInfoSearchCriteria.SiteName = searchByText;
                    break;
                case "SiteZip":
                    SiteInfoSearchCriteria.SiteZip = searchByText;
                    break;
                case "CarrierAbbreviation":
                    SiteInfoSearchCriteria.CarrierAbbreviation = searchByText;
                    break;
            }

            // 0 means all sites, 1 active only and 2 inactive only. Any other value also leaves
            // IsActive null.
            if (filterIndex > 0)
            {
                if (filterIndex == 1)
                    SiteInfoSearchCriteria.IsActive = true;

                if (filterIndex == 2)
                    SiteInfoSearchCriteria.IsActive = false;
            }
            return SiteInfoSearchCriteria;
        }
    }
}
