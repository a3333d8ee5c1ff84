/*
 * Serves as the data source for a workstation grid, filtering and paging the full workstation list
 * in memory. GetPageData runs the filter and stores the total matching count in
 * HttpContext.Current.Items, and GetCount reads it back. GetCount therefore only returns the right
 * total after GetPageData has run in the same request. The filter text picks workstations by
 * Active or Inactive status, by client manager port when it is a number from 49152 to 65535
 * (negated with a "!= " prefix), or by a case-insensitive name prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.ManagementConsole.Components;

namespace WeltaZo.ManagementConsole.Views
{
    public class WorkstationsViewDatasource
    {
        public WorkstationsViewDatasource()
        {
        }

        /// <summary>
        ///     This is used the GridView.SelectCount property
        /// </summary>
        public int GetCount(string filterText)
        {
            var context = HttpContext.Current;
            var count = context.Items["WorkstationsViewDatasource.GetPageData"];
            // Returns 0 when GetPageData has not stored a count during this request.
            return count is int ? (int)count : 0;
        }

        /// <summary>
        ///     This returns the workstations data for the gridview
        /// </summary>
        public IEnumerable<Workstation> GetPageData(string filterText, int startRowIndex, int maximumRows)
        {
            var pagedData = GetWorkstationsView(filterText, startRowIndex, maximumRows);
            HttpContext.Current.Items["WorkstationsViewDatasource.GetPageData"] = pagedData.TotalRecords;
            return pagedData.data;
        }

        /// <summary>
        ///     This just deletes the workstation with the given name
        /// </summary>
        public void DeleteWorkstation(string WorkStationName)
        {
            if (!string.IsNullOrEmpty(WorkStationName))
                ServiceHelper.DeleteWorkstation(WorkStationName);
        }

        /// <summary>
        ///     This wraps the paged and filtered data for the grid view
        /// </summary>
        public WorkstationsViewPagedData GetWorkstationsView(string filterText, int startRowIndex, int maximumRows)
        {
            var workstations = ServiceHelper.GetAllWorkstations();

            // "!=" is detected anywhere, but only "!= " with a trailing space is removed. So "!=
            // 50000" becomes a negated "50000", while "!=50000" stays as is and falls through to
            // the name-prefix match.
            var isNegation = filterText.Contains("!=");
            if (isNegation)
            {
                filterText = filterText.Replace("!= ", "");
            }

            if (!string.IsNullOrWhiteSpace(filterText))
            {
                if (string.Compare(filterText, "Active", true) == 0)
                {
                    workstations = workstations.Where(x => x.IsActive);
                }
                else if (string.Compare(filterText, "Inactive", true) == 0)
                {
                    workstations = workstations.Where(x => x.IsActive == false);
                }
                else if (IsPortNumber(filterText))
                {
                    // Only the port filter honours negation; "!= Active" filters the same way as
                    // "Active".
                    if (isNegation)
                    {
                        workstations = workstations.Where(x => x.ClientManagerPort != filterText);
                    }
                    else if (!isNegation)
                    {
                        workstations = workstations.Where(x => x.ClientManagerPort == filterText);
                    }
                }
                else
                {
                    workstations = workstations.Where(x =>
                        x.WorkstationName.StartsWith(filterText, StringComparison.OrdinalIgnoreCase));
                }
            }

            // TotalRecords counts all filtered workstations, not just the page, so the grid can
            // size its pager.
            var pagedResult = workstations.Skip(startRowIndex).Take(maximumRows);
            return new WorkstationsViewPagedData
            {
                data = pagedResult,
                TotalRecords = workstations.Count()
            };
        }

        /// <summary>
        /// "50000" returns true, while "8080" and "abc" return false because the first is outside
        /// 49152 to 65535 and the second does not parse.
        /// </summary>
        private static bool IsPortNumber(string filterText)
        {
            int value;
            var isNum = int.TryParse(filterText, out value);
            if (isNum)
                if (value >= 49152 && value <= 65535)
                    return true;

            return false;
        }
    }

    /// <summary>
    /// Carries one page of workstations together with the total count across all pages.
    /// </summary>
    public class WorkstationsViewPagedData
    {
        public IEnumerable<Workstation> data;
        public int TotalRecords;
    }
}
