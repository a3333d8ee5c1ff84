/*
 * Serves paged site account search results. GetPageData fetches one page and caches the total
 * count in HttpContext.Items, and GetCount reuses that count within the same request.
 * DeleteAccountCommand removes an account. Search arguments become criteria in
 * MakeSiteAccountInfoSearchCriteria.
 */
using System.Collections.Generic;
using System.Web;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.ManagementConsole.Components;

namespace WeltaZo.ManagementConsole.Views
{
    public class SiteAccountInfoSearchManager
    {
        /// <summary>
        /// Get total record count; reuses the count cached by GetPageData when present
        /// </summary>       
        public int GetCount(string searchByField, string searchByText, int filterIndex)
        {
            // The Items entry lasts one request. Without it, a one-row query for page 1 is made
            // only to read TotalRecords.
            var count = HttpContext.Current.Items["SiteAccountInfoSearchManager.GetPageData"];
            if (count is int)
            {
                return (int)count;
            }

            var criteria = this.MakeSiteAccountInfoSearchCriteria(searchByField, searchByText, filterIndex);
            return ServiceHelper.GetSiteAccountInfo(criteria.SiteName, criteria.CarrierAbbreviation, criteria.AccountName, criteria.AccountNumber, criteria.IsActive, 1, 1).TotalRecords;
        }

        /// <summary>
        /// Get Data
        /// </summary>     
        public IEnumerable<SiteAccountInfo> GetPageData(string searchByField, string searchByText, int filterIndex, int startRowIndex, int maximumRows)
        {
            // The start index is raised by one, so 0 becomes 1 and 10 becomes 11. This matches the
            // start of 1 that GetCount uses.
            startRowIndex = ++startRowIndex;
            var criteria = this.MakeSiteAccountInfoSearchCriteria(searchByField, searchByText, filterIndex);
            var result = ServiceHelper.GetSiteAccountInfo(criteria.SiteName, criteria.CarrierAbbreviation, criteria.AccountName, criteria.AccountNumber, criteria.IsActive, startRowIndex, maximumRows);
            HttpContext.Current.Items["SiteAccountInfoSearchManager.GetPageData"] = result.TotalRecords;
            return result.SiteAccountInfo;
        }

        public void DeleteAccountCommand(string SiteName, string CarrierAbbreviation, string AccountNumber)
        {
            // All three keys must be non-empty or nothing is deleted. The service takes them in
            // the order account number, site name, carrier abbreviation.
            if (!string.IsNullOrEmpty(SiteName) && !string.IsNullOrEmpty(CarrierAbbreviation) && !string.IsNullOrEmpty(AccountNumber))
            {
                ServiceHelper.DeleteAccount(AccountNumber, SiteName, CarrierAbbreviation);
            }
        }

        protected SiteAccountInfoSearchCriteria MakeSiteAccountInfoSearchCriteria(string searchByField, string searchByText, int filterIndex)
        {
            var criteria = new SiteAccountInfoSearchCriteria();
            // An unrecognised field name sets no text filter.
            switch (searchByField)
            {
                case "SiteName":
                    criteria.SiteName = searchByText;
                    break;
                case "CarrierAbbreviation":
                    criteria.CarrierAbbreviation = searchByText;
                    break;
                case "AccountName":
                    criteria.AccountName = searchByText;
                    break;
                case "AccountNumber":
                    criteria.AccountNumber = searchByText;
                    break;
            }
            // A filterIndex of 1 sets IsActive true and 2 sets it false. Zero, negatives and
            // anything above 2 leave it null.
            var filters = filterIndex - 1;
            if (filters >= 0)
            {
                if (filters == 0)
                    criteria.IsActive = true;
                if (filters == 1)
                    criteria.IsActive = false;
            }
            return criteria;
        }
    }
}
