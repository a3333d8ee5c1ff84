/*
 * Supplies a paged, filterable view of the TransactionExceptionLog table to a data-bound grid,
 * plus the list of sources to filter by. GetPageData and GetCount both run one batch that returns
 * two result sets: a row count for the filter first, then the rows of the requested page.
 * GetPageData stores that count in the per-request HttpContext.Items, so a GetCount call later in
 * the same request returns it without querying again. If GetCount runs first, it runs the whole
 * batch itself just to read the count.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.UI.WebControls;
using WeltaZo.Plugins;

namespace WeltaZo.Web.Support
{
    /// <summary>
    /// This is the TransactionExceptionLog datasource for the TransactionExceptionLog user control.
    /// </summary>
    public class TransactionExceptionsDatasource
    {
        public IEnumerable<ListItem> GetErrorSources()
        {
            // Maps a null or empty SourceType to '*Not Specified' and adds a '*Any' entry. The
            // union drops duplicates, and "order by 1" sorts by the source text.
            string sql = @"select distinct case when NullIf(SourceType,'') is Null then '*Not Specified' else SourceType end as Source from TransactionExceptionLog union select '*Any' as SourceType order by 1";
            using (OleDbConnection cn = new OleDbConnection(Connections.WeltaZo))
            {
                cn.Open();
                List<ListItem> sources = new List<ListItem>();
                using (OleDbCommand cm = new OleDbCommand(sql, cn))
                {
                    using (OleDbDataReader dr = cm.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // Text and value are both the source text, which GetResults matches
                            // against '*Any' and '*Not Specified' or compares exactly.
                            sources.Add(new ListItem(dr[0].ToString(), dr[0].ToString()));
                        }
                    }
                }
                return sources;
            }
        }

        public int GetCount(string source)
        {
            // This key is the one GetPageData writes. The cached count is keyed only by this name,
            // so within one request it is returned whatever source is passed.
            const string objKey = "TransactionExceptionsDatasource.GetPageData";
            object value = HttpContext.Current.Items[objKey];
            if (value is int)
            {
                return (int)value;
            }
            
            // The row window 1..50 only bounds the page statement; the count from the first result
            // set does not depend on it.
            using (DataSet ds = GetResults(source, 1, 50))
            {
                return GetCountFromResults(ds);
            }
        }

        public DataTable GetPageData(string source, int startRowIndex, int maximumRows)
        {
            using (DataSet ds = GetResults(source, startRowIndex, maximumRows))
            {
                HttpContext.Current.Items["TransactionExceptionsDatasource.GetPageData"] = GetCountFromResults(ds);
                return GetDataFromResults(ds);
            }
        }

        private static int GetCountFromResults(DataSet results)
        {
            // The count is the first column of the first row of the first result set; zero when
            // the batch returned nothing.
            if (results != null && results.Tables.Count > 0 && results.Tables[0].Rows.Count > 0)
            {
                return (int) results.Tables[0].Rows[0][0];
            }
            return 0;
        }

        private static DataTable GetDataFromResults(DataSet results)
        {
            // The second result set holds the page rows; null when fewer than two sets came back.
            if (results != null && results.Tables.Count >= 2)
            {
                return results.Tables[1];
            }
            return null;
        }

        private static DataSet GetResults(string source, int startRowIndex, int maximumRows)
        {
            // Both statements use the same filter. With '*Not Specified', rows with a null or
            // empty SourceType match; any other value other than '*Any' must equal SourceType
            // exactly.
            string cmdText = @"
select 
    count(1)
from 
(	
    select 
    ROW_NUMBER() OVER
        (ORDER BY 
            t.DateTimeOccured desc
        ) as RowNum,
    t.DateTimeOccured,
	t.SourceType,
	t.SourceMethod,
	t.Strength,
	t.ErrorRef1,
	t.ErrorRef2,
	t.ErrorMessage,
	t.StackTraceMin
from 
    TransactionExceptionLog t
where 
    t.DateTimeOccured between '1/1/1980' and getdate() and 
	IsNull(t.SourceType,'') = case when ? = '*Any' then t.SourceType when ? = '*Not Specified' then '' else ? end 
) v	
;
select 
    *
from 
(	
    select 
    ROW_NUMBER() OVER
        (ORDER BY 
            t.DateTimeOccured desc
        ) as RowNum,
    t.DateTimeOccured,
	t.SourceType,
	t.SourceMethod,
	t.Strength,
	t.ErrorRef1,
	t.ErrorRef2,
	t.ErrorMessage,
	t.StackTraceMin
from 
    TransactionExceptionLog t
where 
    t.DateTimeOccured between '1/1/1980' and getdate() and 
	IsNull(t.SourceType,'') = case when ? = '*Any' then t.SourceType when ? = '*Not Specified' then '' else ? end 
) v	
where 
    v.RowNum BETWEEN ? AND ?
;
";
            using (OleDbConnection cn = new OleDbConnection(Connections.WeltaZo))
            {
                cn.Open();
                DataSet ds = new DataSet();
                using (OleDbDataAdapter da = new OleDbDataAdapter(cmdText, cn))
                {
                    // OleDb binds '?' placeholders by position, so these names are only labels.
                    // The order must follow the marks: three for the count statement, three for
                    // the page statement, then the two row bounds.
                    da.SelectCommand.Parameters.AddWithValue("@countSourceA", source ?? string.Empty);
                    da.SelectCommand.Parameters.AddWithValue("@countSourceB", source ?? string.Empty);
                    da.SelectCommand.Parameters.AddWithValue("@countSourceC", source ?? string.Empty);
                    da.SelectCommand.Parameters.AddWithValue("@selectSourceA", source ?? string.Empty);
                    da.SelectCommand.Parameters.AddWithValue("@selectSourceB", source ?? string.Empty);
                    da.SelectCommand.Parameters.AddWithValue("@selectSourceC", source ?? string.Empty);

                    // these are the rownumbers.
                    da.SelectCommand.Parameters.AddWithValue("@betweenA", (startRowIndex + 1));
                    // startRowIndex is zero-based and RowNum one-based. For example, startRowIndex
                    // 20 and maximumRows 10 select RowNum 21 through 30 inclusive.
                    da.SelectCommand.Parameters.AddWithValue("@betweenB", (startRowIndex + maximumRows));

                    // Fill loads the two result sets as Tables[0] and Tables[1]. The DataSet is
                    // returned open, and each caller disposes it.
                    da.Fill(ds);
                    return ds;
                }
            }

        }
    }
}
