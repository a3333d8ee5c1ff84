/*
 * Shows the newest admin history entries in a paged grid that can be filtered by object type. For
 * each page, AdminLogDataSource runs one two-statement batch. The first statement counts the
 * newest 500 matching rows, and the second returns the requested slice. GetPageData stores that
 * count in HttpContext.Current.Items so that GetCount and AdminLog_DataBound can reuse it later in
 * the same request without another query. GetObjectTypes supplies the filter choices.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using WeltaZo.Plugins;

namespace WeltaZo.Web.Support
{
    public partial class ViewAdminLog : SupportBasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The heading uses the count that GetPageData cached for this request. The SQL caps that
        /// count at 500, so a filter that matches 1200 rows still reads "Last 500 entries". If the
        /// count is missing or zero, the heading is cleared.
        /// </summary>
        protected void AdminLog_DataBound(object sender, EventArgs e)
        {
            var countValue = System.Web.HttpContext.Current.Items[AdminLogDataSource.CachedCountKey];
            if (countValue is int && (int) countValue > 0)
            {
                AdminLogTitle.Text = "Admin Log - Last " + ((int) countValue) + " entries (newest to oldest)";
            }
            else
            {
                AdminLogTitle.Text = string.Empty;
            }
        }
    }

    public class AdminLogDataSource
    {
        /// <summary>
        /// HttpContext.Items lives only for the current request, so the cached count is never
        /// carried into another request.
        /// </summary>
        internal const string CachedCountKey = "AdminLogDataSource.GetPageData";

        /// <summary>
        /// The count does not depend on the paging arguments. It is reused when GetPageData already
        /// ran in this request; otherwise the whole batch runs just to read the first result set.
        /// </summary>
        public int GetCount(string searchFilter, int startRowIndex, int maximumRows)
        {
            var countValue = System.Web.HttpContext.Current.Items[CachedCountKey];
            if (countValue is int)
            {
                return (int) countValue;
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

        /// <summary>
        /// Reads the single count(1) value from the first result set. A null DataSet or an empty
        /// first table yields 0.
        /// </summary>
        private static int GetCountFromResults(DataSet results)
        {
            return results != null && results.Tables.Count > 0 && results.Tables[0].Rows.Count > 0
                ? (int) results.Tables[0].Rows[0][0]
                : 0;
        }

        private static DataTable GetDataFromResults(DataSet results)
        {
            if (results != null && results.Tables.Count >= 2)
            {
                var t = results.Tables[1];
                UpdateForDisplay(t);
                return t;
            }
            return null;
        }

        /// <summary>
        /// Only rows whose ObjectType is DimWeightFactor get a rewritten ObjectName; all other rows
        /// keep their stored value.
        /// </summary>
        private static void UpdateForDisplay(DataTable t)
        {
            if (t != null && t.Rows.Count > 0)
            {
                var selected = t.Select("ObjectType='DimWeightFactor'");
                if (selected != null && selected.Length != 0)
                {
                    for (var i = 0; i < selected.Length; i++)
                    {
                        selected[i]["ObjectName"] = ToDwfServiceList(selected[i]["ObjectName"].ToString());
                    }

                    // Commits the edits, so the rows carry no Modified state.
                    t.AcceptChanges();
                }
            }
        }

        /// <summary>
        /// Collects the cs attribute of every item element at any depth and joins the values with
        /// commas. For example, &lt;r&gt;&lt;item cs="A"/&gt;&lt;x&gt;&lt;item
        /// cs="B"/&gt;&lt;/x&gt;&lt;/r&gt; gives "A,B". Items without cs are skipped. Content that
        /// fails to parse, an empty string included, is returned unchanged.
        /// </summary>
        private static string ToDwfServiceList(string content)
        {
            try
            {
                const string serviceIdTag = "item";
                const string attributeName = "cs";

                var serviceIds = from x in XDocument.Parse(content).Descendants(serviceIdTag).Attributes(attributeName) select x.Value;
                return string.Join(",", serviceIds.ToArray());
            }
            catch
            {
                return content;
            }
        }

        #region SQL

        private static DataSet GetResults(string searchFilter, int startRowIndex, int maximumRows)
        {
            // NULLIF turns an empty filter into NULL, so coalesce compares ObjectType to itself
            // and the filter is off. RowNum <= 500 keeps both statements within the newest 500
            // matches.
            const string sql = @"
select 
    count(1)
from 
(	
    select 
    ROW_NUMBER() OVER
        (ORDER BY 
            t.[DateTime] desc
        ) as RowNum,
    t.[DateTime],
	t.ObjectType,
	t.ObjectName,
	t.EventType,
	t.ObjectID as Ref1,
	t.UserName as Ref2,
	t.SiteName as Ref3
from 
    rstAdminHistory t
where 
    t.[DateTime] between '1/1/1980' and getdate() AND
        t.ObjectType = coalesce(NULLIF(?,''),t.ObjectType)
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
				t.[DateTime] desc
			) as RowNum,
		t.[DateTime],
		t.ObjectType,
		t.ObjectName,
		t.EventType,
		t.ObjectID as Ref1,
		t.UserName as Ref2,
		t.SiteName as Ref3
	from 
		rstAdminHistory t
	where 
		t.[DateTime] between '1/1/1980' and getdate() AND
        t.ObjectType = coalesce(NULLIF(?,''),t.ObjectType)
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
                    // OleDb binds each ? by position, so these four values must follow the
                    // placeholder order. With startRowIndex 20 and maximumRows 10, the page
                    // statement returns RowNum 21 through 30.
                    adapter.SelectCommand.Parameters.AddWithValue("@objectType", searchFilter);
                    adapter.SelectCommand.Parameters.AddWithValue("@objectType2", searchFilter);
                    adapter.SelectCommand.Parameters.AddWithValue("@betweenA", startRowIndex + 1);
                    adapter.SelectCommand.Parameters.AddWithValue("@betweenB", startRowIndex + maximumRows);
                    adapter.Fill(results);
                    return results;
                }
            }
        }

        #endregion
        
        /// <summary>
        /// "*Any" comes first, and its empty value makes GetResults skip the object type filter.
        /// </summary>
        public List<System.Web.UI.WebControls.ListItem> GetObjectTypes()
        {
            using (var conn = new System.Data.OleDb.OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new System.Data.OleDb.OleDbCommand("select * FROM rstAdminHistoryObjectTypes", conn))
                {
                    using (var reader = cmd.ExecuteReader())
                    {
                        var usedItems = new List<System.Web.UI.WebControls.ListItem>()
                                        {
                                            new System.Web.UI.WebControls.ListItem("*Any", string.Empty)
                                        };

                        while (reader.Read())
                        {
                            var item = reader["HistoryObjectType"].ToString();
                            usedItems.Add(new System.Web.UI.WebControls.ListItem(item, item));
                        }

                        return usedItems;
                    }
                }
            }
        }
    }
}
