/*
 * Shows the error log in a paged grid, filtered by the error source chosen in a drop-down list.
 * The page fills the list once, passes the selected value as the source input parameter in the
 * Selecting handler, and returns to the first page when the choice changes. ErrorLogDataSource
 * runs a two-statement batch per page, first a count and then a row slice. It keeps the count in
 * HttpContext.Current.Items so GetCount can reuse it within the request.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI.WebControls;
using WeltaZo.Plugins;

namespace WeltaZo.Web.Support
{
    public partial class ViewErrorLog : SupportBasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The source list is filled once, on the first request.
            if (!Page.IsPostBack)
            {
                var available = new ErrorLogDataSource().GetErrorSources();
                AvailableSourceList.Items.AddRange(available.ToArray());
            }
        }

        protected void ObjectDataSource1_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // With nothing selected, the empty string falls through to the CASE's else branch. As
            // a result, only rows whose ErrorSource is NULL or empty match.
            if (AvailableSourceList.SelectedIndex < 0)
            {
                e.InputParameters["source"] = string.Empty;
            }
            else
            {
                e.InputParameters["source"] = AvailableSourceList.SelectedValue;
            }
        }

        protected void AvailableSourceList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Resetting to the first page keeps the grid from asking for a page beyond a shorter
            // filtered result.
            AdminLog.PageIndex = 0;
            AdminLog.DataBind();
        }
    }

    public class ErrorLogDataSource
    {
        internal const string CachedCountKey = "ErrorLogDataSource.GetPageData";

        public IEnumerable<ListItem> GetErrorSources()
        {
            // NULL or empty sources are folded into *Not Specified, and *Any is added to the list.
            // The union drops duplicates, and order by 1 sorts the combined list.
            const string sql = @"select distinct case when NullIf(ErrorSource,'') is Null then '*Not Specified' else ErrorSource end as Source from rstErrorLog union select '*Any' as ErrorSource order by 1";

            using (var conn = new System.Data.OleDb.OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                var results = new List<System.Web.UI.WebControls.ListItem>();
                using (var cmd = new System.Data.OleDb.OleDbCommand(sql, conn))
                {
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            results.Add(new System.Web.UI.WebControls.ListItem(reader[0].ToString(), reader[0].ToString()));
                        }
                    }
                }
                return results;
            }

        }

        /// <summary>
        /// With no cached value, the batch runs with fixed bounds 1 and 50. Those bounds only shape
        /// the page statement, so the count covers every matching row.
        /// </summary>
        public int GetCount(string source)
        {
            var countValue = System.Web.HttpContext.Current.Items[CachedCountKey];
            if (countValue is int)
            {
                return (int) countValue;
            }

            using (var results = GetResults(source, 1, 50))
            {
                return GetCountFromResults(results);
            }
        }

        public DataTable GetPageData(string source, int startRowIndex, int maximumRows)
        {
            using (var results = GetResults(source, startRowIndex, maximumRows))
            {
                System.Web.HttpContext.Current.Items[CachedCountKey] = GetCountFromResults(results);
                return GetDataFromResults(results);
            }
        }

        private static int GetCountFromResults(DataSet results)
        {
            return results != null && results.Tables.Count > 0 && results.Tables[0].Rows.Count > 0
                ? (int) results.Tables[0].Rows[0][0]
                : 0;
        }

        private static DataTable GetDataFromResults(DataSet results)
        {
            return results != null && results.Tables.Count >= 2
                ? results.Tables[1]
                : null;
        }

        #region SQL

        private static DataSet GetResults(string source, int startRowIndex, int maximumRows)
        {
            // The CASE chooses what ErrorSource is compared with. *Any compares it to itself, so
            // every row matches. *Not Specified compares it to Space(0), so NULL or empty sources
            // match. Any other value must match exactly. In the page statement, Workstation is
            // escaped with & replaced first, so a<b&c becomes a&lt;b&amp;c and the new entities
            // are not escaped again.
            const string sql = @"
select 
    count(1)
from 
(	
    select 
    ROW_NUMBER() OVER
        (ORDER BY 
            t.[ErrorDate] desc
        ) as RowNum,
    t.[ErrorDate],
	t.SiteName,
	t.OrderNumber,
	t.ShipmentNumber,
	t.PackageNumber,
	t.ErrorNumber,
	t.ErrorSource,
	t.ErrorMessage,
	t.ErrorDescription as Ref1,
	t.Workstation as Ref2
from 
    rstErrorLog t
where 
    t.[ErrorDate] between '1/1/1980' and getdate() and 
    IsNull(t.ErrorSource,'') = case when ? = '*Any' then IsNull(t.ErrorSource,'') when ? = '*Not Specified' then Space(0) else ? end 
) v	
;
select 
    *
from 
(	
	select 
		ROW_NUMBER() OVER
			(ORDER BY 
				t.[ErrorDate] desc
			) as RowNum,
		t.[ErrorDate],
		t.SiteName,
		t.OrderNumber,
		t.ShipmentNumber,
		t.PackageNumber,
		t.ErrorNumber,
		t.ErrorSource,
		t.ErrorMessage,
		t.ErrorDescription as Ref1,
		Replace(Replace(Replace(t.Workstation,'&','&amp;'),'<', '&lt;'),'>', '&gt;') as Ref2
	from 
		rstErrorLog t
	where 
		t.[ErrorDate] between '1/1/1980' and getdate() and 
        IsNull(t.ErrorSource,'') = case when ? = '*Any' then IsNull(t.ErrorSource,'') when ? = '*Not Specified' then Space(0) else ? end 
) v	
where 
    v.RowNum BETWEEN ? AND ?
;

";

            using (var conn = new System.Data.OleDb.OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                var results = new DataSet();
                using (var adapter = new System.Data.OleDb.OleDbDataAdapter(sql, conn))
                {
                    // Each statement uses ? three times inside its CASE, so the source is bound
                    // six times, count statement first, because OleDb binds by position. A null
                    // source becomes an empty string. The last two values bound RowNum; for
                    // example, startRowIndex 50 and maximumRows 25 give rows 51 to 75.
                    adapter.SelectCommand.Parameters.AddWithValue("@countSourceA", source ?? string.Empty);
                    adapter.SelectCommand.Parameters.AddWithValue("@countSourceB", source ?? string.Empty);
                    adapter.SelectCommand.Parameters.AddWithValue("@countSourceC", source ?? string.Empty);

                    adapter.SelectCommand.Parameters.AddWithValue("@selectSourceA", source ?? string.Empty);
                    adapter.SelectCommand.Parameters.AddWithValue("@selectSourceB", source ?? string.Empty);
                    adapter.SelectCommand.Parameters.AddWithValue("@selectSourceC", source ?? string.Empty);

                    adapter.SelectCommand.Parameters.AddWithValue("@betweenA", startRowIndex + 1);
                    adapter.SelectCommand.Parameters.AddWithValue("@betweenB", startRowIndex + maximumRows);
                    adapter.Fill(results);
                    return results;
                }
            }
        }

        #endregion
    }
}
