/*
 * Serves the batch shipping log to an ObjectDataSource with server-side paging. One two-statement
 * SQL batch returns the total match count and then one page of rows. GetPageData stores that count
 * in HttpContext.Items under its own key, so a later GetCount in the same request, and the page's
 * DataBound handler, reuse it without another query. GetObjectTypes supplies the message choices,
 * led by an *Any entry.
 */
using System.Linq;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.OleDb;
using WeltaZo.Plugins;
using System.Web;

namespace WeltaZo.Web.Batch
{
    public class BatchShippingLogDataSource
    {
        public int GetCount(string searchFilter, int startRowIndex, int maximumRows)
        {
            // Reuses the count GetPageData left for this request; otherwise runs the full batch
            // just to read its first table.
            var count = HttpContext.Current.Items["BatchShippingLogDataSource.GetPageData"];
            if (count is int)
            {
                return (int)count;
            }

            using (DataSet results = GetResults(searchFilter, startRowIndex, maximumRows))
            {
                return GetCountFromResults(results);
            }
        }

        public DataTable GetPageData(string searchFilter, int startRowIndex, int maximumRows)
        {
            using (DataSet results = GetResults(searchFilter, startRowIndex, maximumRows))
            {
                // The cached count lasts only for the current request, since HttpContext.Items is
                // per request.
                HttpContext.Current.Items["BatchShippingLogDataSource.GetPageData"] = GetCountFromResults(results);
                return GetDataFromResults(results);
            }
        }

        private static int GetCountFromResults(DataSet results)
        {
            if (results != null && results.Tables.Count > 0 && results.Tables[0].Rows.Count > 0)
            {
                // count(1) comes back as a SQL int, so the direct cast holds; with no tables or no
                // rows the result is 0.
                return (int)results.Tables[0].Rows[0][0];
            }
            return 0;
        }

        private static DataTable GetDataFromResults(DataSet results)
        {
            // The second table holds the page rows; the result is null when the batch returned
            // fewer than two tables.
            if (results != null && results.Tables.Count >= 2)
            {
                return results.Tables[1];
            }
            return null;
        }

        private static DataSet GetResults(string searchFilter, int startRowIndex, int maximumRows)
        {
            // Both statements share the same filtered inner query, ordered newest date first; the
            // first counts all its rows, and the second keeps only RowNum within the page bounds.
            // Each row is joined to its batch's MessageNumber 1 row for Description, so a batch
            // without that row drops out, and several such rows repeat entries. NULLIF turns an
            // empty filter into NULL, and coalesce then compares Message with itself, matching
            // every row whose Message is not NULL.
            string sql = @"
                        select 
                            count(1)
                        from 
                        (	
                            select 
                            ROW_NUMBER() OVER
                                (ORDER BY 
                                    t.BatchDate desc
                                ) as RowNum,
                            t.BatchDate,
                        	t.BatchID,
                            v.FileDescription [Description],                        	
                            t.Message,
                        	t.FileName,
                        	t.ImportFormat,
                        	t.UserName,
                        	t.SiteName,
                        	t.Workstation,
                        	t.PrinterType,
                        	t.PrintMode
                        from 
                            rstBatchShippingLog t
                            inner join
							(
								select BatchId, FileDescription from rstBatchShippingLog where MessageNumber = 1 
							) v on t.BatchID = v.BatchID
                        where 
                            t.BatchDate between '1/1/1980' and getdate() AND
                                t.Message = coalesce(NULLIF(?,''),t.Message)
                        ) v	
                        ;
                        select 
                            *
                        from 
                        (	
                        	select 
                        	ROW_NUMBER() OVER
                        		(ORDER BY 
                        			t.BatchDate desc
                        		) as RowNum,
                        	t.BatchDate,
                        	t.BatchID,
                            v.FileDescription [Description],                        	
                            t.Message,
                        	t.FileName,
                        	t.ImportFormat,
                        	t.UserName,
                        	t.SiteName,
                        	t.Workstation,
                        	t.PrinterType,
                        	t.PrintMode
                        from 
                            rstBatchShippingLog t
                            inner join
							(
								select BatchId, FileDescription from rstBatchShippingLog where MessageNumber = 1 
							) v on t.BatchID = v.BatchID
                        where 
                            t.BatchDate between '1/1/1980' and getdate() AND
                                t.Message = coalesce(NULLIF(?,''),t.Message)
                        ) v	
                        where 
                            v.RowNum BETWEEN ? AND ?
                        ;
                        ";

            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                DataSet ds = new DataSet();
                using (OleDbDataAdapter adapter = new OleDbDataAdapter(sql, conn))
                {
                    // OleDb placeholders are positional, so these names are ignored and only their
                    // order matters: filter for the count, filter for the page, then the two
                    // bounds.
                    adapter.SelectCommand.Parameters.AddWithValue("@objectType", searchFilter);
                    adapter.SelectCommand.Parameters.AddWithValue("@objectType2", searchFilter);
                    // ROW_NUMBER starts at 1 while startRowIndex is zero-based: startRowIndex 20
                    // with maximumRows 10 selects RowNum 21 to 30.
                    adapter.SelectCommand.Parameters.AddWithValue("@betweenA", startRowIndex + 1);
                    adapter.SelectCommand.Parameters.AddWithValue("@betweenB", startRowIndex + maximumRows);
                    // Fill reads both result sets, giving Tables[0] the count and Tables[1] the
                    // page.
                    adapter.Fill(ds);
                    return ds;
                }
            }
        }

        public List<ListItem> GetObjectTypes()
        {
            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();

                // Grouping by Message and MessageNumber lets the same text appear once per
                // distinct MessageNumber, ordered by that number.
                using (OleDbCommand command = new OleDbCommand("SELECT Message FROM rstBatchShippingLog GROUP BY Message,MessageNumber Order by MessageNumber", conn))
                using (OleDbDataReader reader = command.ExecuteReader())
                {
                    // The *Any entry has an empty value, which the log query's NULLIF treats as no
                    // filter.
                    var items = new List<ListItem>() { new ListItem("*Any", string.Empty) };
                    while (reader.Read())
                    {
                        var text = reader["Message"].ToString();
                        items.Add(new ListItem(text, text));
                    }
                    return items;
                }
            }
        }
    }
}
