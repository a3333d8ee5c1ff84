/*
 * Serves paged carrier search results. GetPageData fetches one page and caches the total row count
 * in HttpContext.Items, and GetCount returns that cached count when it runs later in the same
 * request. Both turn their search arguments into criteria through MakeCarrierInfoSearchCriteria.
 */
using System.Collections.Generic;
using System.Web;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.ManagementConsole.Components;

namespace WeltaZo.ManagementConsole.Views
{
    public class CarrierInfoSearchManager
    {
        /// <summary>
        /// Get total record count; reuses the count cached by GetPageData when present
        /// </summary>       
        public int GetCount(string searchByField, string searchByText, int filterIndex)
        {
            // The Items entry lives for one request only. Without it, a single-row query for page
            // 1 is made just to read TotalRecords.
            var count = HttpContext.Current.Items["CarrierInfoSearchManager.GetPageData"];
            if (count is int)
            {
                return (int)count;
            }
            var criteria = this.MakeCarrierInfoSearchCriteria(searchByField, searchByText, filterIndex);
            return ServiceHelper.GetCarrierInfo(criteria.SiteName, criteria.CarrierAbbreviation, criteria.CarrierName, criteria.IsActive, criteria.IsGeneric, criteria.IsLicensed, 1, 1).TotalRecords;
        }

        /// <summary>
        /// Get Data
        /// </summary>     
        public IEnumerable<CarrierInfo> GetPageData(string searchByField, string searchByText, int filterIndex, int startRowIndex, int maximumRows)
        {
            // The incoming start index is raised by one before the call, so 0 becomes 1 and 20
            // becomes 21. This matches the start of 1 that GetCount uses in its own query.
            startRowIndex = ++startRowIndex;
            var criteria = this.MakeCarrierInfoSearchCriteria(searchByField, searchByText, filterIndex);
            var result = ServiceHelper.GetCarrierInfo(criteria.SiteName, criteria.CarrierAbbreviation, criteria.CarrierName, criteria.IsActive, criteria.IsGeneric, criteria.IsLicensed, startRowIndex, maximumRows);
            HttpContext.Current.Items["CarrierInfoSearchManager.GetPageData"] = result.TotalRecords;
            return result.CarrierInfo;
        }

        public void DeleteCarrierCommand(string CarrierAbbreviation)
        {
            // A null or empty abbreviation makes the delete a silent no-op.
            if (!string.IsNullOrEmpty(CarrierAbbreviation))
            {
                ServiceHelper.DeleteCarrier(CarrierAbbreviation);
            }
        }

        protected CarrierInfoSearchCriteria MakeCarrierInfoSearchCriteria(string searchByField, string searchByText, int filterIndex)
        {
            var criteria = new CarrierInfoSearchCriteria();
            // An unrecognised field name sets no text filter.
            switch (searchByField)
            {
                case "SiteName":
                    criteria.SiteName = searchByText;
                    break;
                case "CarrierAbbreviation":
                    criteria.CarrierAbbreviation = searchByText;
                    break;
                case "CarrierName":
                    criteria.CarrierName = searchByText;
                    break;
            }
            // A filterIndex of 1 sets IsActive true, 2 sets IsActive false, 3 sets IsGeneric true
            // and 4 sets IsLicensed true. Zero, negatives and anything above 4 set no flag, so at
            // most one flag is ever set.
            var filters = filterIndex - 1;
            if (filters >= 0)
            {
                if (filters == 0)
                    criteria.IsActive = true;
                if (filters == 1)
                    criteria.IsActive = false;
                                               
                if (filters == 2)
                    criteria.IsGeneric = true;
                if (filters == 3)
                    criteria.IsLicensed = true;
                
            }
            return criteria;
        }
    }
}
