/*
 * Shows the newest carrier log entries in a paged grid that can be filtered by event description.
 * For each page, one batch counts the newest 500 matching log rows and returns the requested
 * slice; log rows are joined to their site account and site. GetPageData keeps the count in
 * HttpContext.Current.Items, so GetCount and CarrierLog_DataBound reuse it within the request.
 * GetEventTypes fills the filter list from recent event descriptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using WeltaZo.Plugins;

namespace WeltaZo.Web.Support
{
    public partial class ViewCarrierLog : SupportBasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The count comes from the cache and is at most 500 because of the SQL cap. A missing or
        /// zero count clears the heading.
        /// </summary>
        protected void CarrierLog_DataBound(object sender, EventArgs e)
        {
            var countValue = System.Web.HttpContext.Current.Items[CarrierLogDataSource.CachedCountKey];
            if (countValue is int && (int) countValue > 0)
            {
                CarrierLogTitle.Text = "Carrier Log - Last " + ((int) countValue) + " entries (newest to oldest)";
            }
            else
            {
                CarrierLogTitle.Text = string.Empty;
            }
        }
    }

    public class CarrierLogDataSource
    {
        internal const string CachedCountKey = "CarrierLogDataSource.GetPageData";

        /// <summary>
        /// Returns the count that an earlier GetPageData cached in this request; otherwise it runs
        /// the whole batch only to read the first result set.
        /// </summary>
        public int GetCount(string searchFilter, int startRowIndex, int maximumRows)
        {
            var countValue = System.Web.HttpContext.Current.Items[CachedCountKey];
            if (countValue is int)
            {
                return (int)countValue;
            }

            using (var results = GetResults(searchFilter, startRowIndex, maximumRows))
            {
                return GetCountFromResults(results);
            }
        }

        public DataTable GetPageData(string searchFilter, int startRowIndex, int maximumRows)
        {
            using (var results = GetResults(searchFilter, startRowIndex, maximumRows))
            {
                System.Web.HttpContext.Current.Items[CachedCountKey] = GetCountFromResults(results);
                return GetDataFromResults(results);
            }
        }

        private static int GetCountFromResults(DataSet results)
        {
            return results != null && results.Tables.Count > 0 && results.Tables[0].Rows.Count > 0
                ? (int)results.Tables[0].Rows[0][0]
                : 0;
        }

        private static DataTable GetDataFromResults(DataSet results)
        {
            return results != null && results.Tables.Count >= 2
                ? results.Tables[1]
                : null;
        }

        #region SQL

        /// <summary>
        /// An empty searchFilter becomes NULL through NULLIF, so coalesce compares EventDesc to
        /// itself and no filter applies. The inner joins drop log rows whose site account or site
        /// is missing.
        /// </summary>
        private static DataSet GetResults(string searchFilter, int startRowIndex, int maximumRows)
        {
            const string sql = @"

select 
    count(1)
from 
(	
    select 
		ROW_NUMBER() OVER
			(ORDER BY 
				t.[LogDateTime] desc
			) as RowNum,
		t.[LogDateTime],
		SiteName, 
		AccountNumber,
		t.EventDesc,
		t.[Status],
		t.ErrorNumber as Ref1,
		t.ErrorDesc as Ref2
	from 
		rstSites (nolock)
		inner join rstSiteAccounts (nolock) on SiteId = Site_Id 
		inner join rstCarrierLog t on SiteAccountID = t.SiteAccount_ID 
	where 
		(t.[LogDateTime] between '1/1/1980' and getdate()) AND
        t.EventDesc = coalesce(NULLIF(?,''),t.EventDesc)
) v	
where 
	v.RowNum <= 500
;
select 
    *
from 
(	
	select 
		ROW_NUMBER() OVER
			(ORDER BY 
				t.[LogDateTime] desc
			) as RowNum,
		t.[LogDateTime],
		SiteName, 
		AccountNumber,
		t.EventDesc,
		t.[Status],
		t.ErrorNumber as Ref1,
		t.ErrorDesc as Ref2
	from 
		rstSites (nolock)
		inner join rstSiteAccounts (nolock) on SiteId = Site_Id 
		inner join rstCarrierLog t on SiteAccountID = t.SiteAccount_ID 
	where 
		(t.[LogDateTime] between '1/1/1980' and getdate()) AND
        t.EventDesc = coalesce(NULLIF(?,''),t.EventDesc)
) v	
where 
	v.RowNum <= 500 and 
    v.RowNum BETWEEN ? AND ?
;
";

            using (var conn = new System.Data.OleDb.OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                var results = new DataSet();
                using (var adapter = new System.Data.OleDb.OleDbDataAdapter(sql, conn))
                {
                    // OleDb binds positionally, so these values must match the order of the ?
                    // marks in the batch. With startRowIndex 0 and maximumRows 25, the bounds are
                    // 1 and 25.
                    adapter.SelectCommand.Parameters.AddWithValue("@eventDesc", searchFilter);
                    adapter.SelectCommand.Parameters.AddWithValue("@eventDesc2", searchFilter);
                    adapter.SelectCommand.Parameters.AddWithValue("@betweenA", startRowIndex + 1);
                    adapter.SelectCommand.Parameters.AddWithValue("@betweenB", startRowIndex + maximumRows);
                    adapter.Fill(results);
                    return results;
                }
            }
        }

        #endregion

        /// <summary>
        /// Only distinct, non-empty EventDesc values among the newest 500 log rows are offered;
        /// descriptions that occur only in older rows never appear.
        /// </summary>
        public List<System.Web.UI.WebControls.ListItem> GetEventTypes()
        {
            const string sql = @"
select 
    distinct v.EventDesc
from 
(	
    select 
		ROW_NUMBER() OVER
			(ORDER BY 
				t.[LogDateTime] desc
			) as RowNum,
		t.[LogDateTime],
		t.EventDesc 
	from 
		rstCarrierLog (nolock) t
	where 
		NullIF(t.EventDesc,'') is not null 
) v	
where 
	v.RowNum <= 500
;";

            using (var conn = new System.Data.OleDb.OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new System.Data.OleDb.OleDbCommand(sql,conn))
                {
		            using (var reader = cmd.ExecuteReader())
		            {
		                var usedItems = new List<System.Web.UI.WebControls.ListItem>()
		                              {
		                                  new System.Web.UI.WebControls.ListItem("*Any", string.Empty)
		                              };

		                var allNames = new List<string>(500);
		                while (reader.Read())
		                {
		                    allNames.Add(reader["EventDesc"].ToString());
		                }

                        // Each name lands in exactly one of the two loops. Names with at least one
                        // lowercase letter come first, sorted; names with none come after, sorted.
                        // For example, Shipped, ERROR and Void give *Any, Shipped, Void, ERROR.
                        foreach (var item in allNames.Where(x => x.Any(y => char.IsLower(y))).OrderBy(x => x))
                        {
                            usedItems.Add(new System.Web.UI.WebControls.ListItem(item, item));
                        }
		                foreach (var item in allNames.Where(x => x.All(y => !char.IsLower(y))).OrderBy(x => x))
		                {
		                    usedItems.Add(new System.Web.UI.WebControls.ListItem(item, item));
		                }

		                return usedItems;
                    }
                }
            }
        }
    }
}
