/*
 * Supplies paged rows of the user address book log to a grid, limited to ObjectType 'User Address
 * Book' and the newest 500 entries by date. It uses the same design as the exception log source:
 * one batch returns the count first and the page rows second. GetPageData caches the count in
 * HttpContext.Items for the rest of the request. Before rows are returned, any DimWeightFactor
 * rows have their XML ObjectName rewritten as a comma-separated list. GetObjectTypes supplies the
 * filter list entries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Web.UI.WebControls;
using System.Xml.Linq;
using WeltaZo.Plugins;

namespace WeltaZo.Web.Support
{
    public class UABLogDataSource
    {
        public int GetCount(string searchFilter, int startRowIndex, int maximumRows)
        {
            // This key is the one GetPageData writes, and the same key is read when the log page
            // builds its title.
            const string objKey = "UABLogDataSource.GetPageData";
            object value = System.Web.HttpContext.Current.Items[objKey];
            if (value is int)
            {
                return (int) value;
            }
            // Unlike the exception log source, this passes the caller's row window through. The
            // count statement ignores the window either way.
            using (DataSet ds = GetResults(searchFilter, startRowIndex, maximumRows))
            {
                return GetCountFromResults(ds);
            }
        }

        public DataTable GetPageData(string searchFilter, int startRowIndex, int maximumRows)
        {
            using (DataSet ds = GetResults(searchFilter, startRowIndex, maximumRows))
            {
                System.Web.HttpContext.Current.Items["UABLogDataSource.GetPageData"] = GetCountFromResults(ds);
                return GetDataFromResults(ds);
            }
        }

        private static int GetCountFromResults(DataSet results)
        {
            if (results != null && results.Tables.Count > 0 && results.Tables[0].Rows.Count > 0)
            {
                // The count is taken over the 500-row cap, so it never exceeds 500.
                return (int) results.Tables[0].Rows[0][0];
            }
            return 0;
        }

        private static DataTable GetDataFromResults(DataSet results)
        {
            if (results != null && results.Tables.Count >= 2)
            {
                // The table is changed in place before it is handed to the grid.
                DataTable d = results.Tables[1];
                UpdateForDisplay(d);
                return d;
            }
            return null;
        }

        /// <summary>
        /// convert DimWeightFactor into friendly format
        /// </summary>
        /// <param name="t"></param>
        private static void UpdateForDisplay(DataTable t)
        {
            if (t != null && t.Rows.Count > 0)
            {
                // DataTable.Select filters rows in memory by expression; rows of any other object
                // type are left untouched.
                DataRow[] dwfRows = t.Select("ObjectType='DimWeightFactor'");
                if (dwfRows != null && dwfRows.Length > 0)
                {
                    for (int n = 0; n < dwfRows.Length; n++)
                    {
                        // Replaces the stored XML with the list of its cs attribute values.
                        dwfRows[n]["ObjectName"] = ToDwfServiceList(dwfRows[n]["ObjectName"].ToString());
                    }
                    // AcceptChanges marks the edited rows unchanged, so the returned table carries
                    // no pending edits.
                    t.AcceptChanges();
                }
            }
        }

        private static string ToDwfServiceList(string content)
        {
            try
            {
                // For example, "<x><item cs="A"/><item cs="B"/></x>" yields "A,B". Items without a
                // cs attribute are skipped, and XML with no such items yields an empty string.
                IEnumerable<string> r = from x in XDocument.Parse(content).Descendants("item").Attributes("cs")
                    select x.Value;
                return string.Join(",", r.ToArray());
            }
            catch
            {
                return content;
            }
        }

        private static DataSet GetResults(string searchFilter, int startRowIndex, int maximumRows)
        {
            // Both statements keep only RowNum up to 500. A page asked for beyond that returns no
            // rows.
            string cmdText = @"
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
	t.ObjectName as Description,
	t.EventType as Action,
	t.ObjectID as Quantity,
	t.UserName as [User Book],
	t.DoneBy as [Done By]
from 
    rstUserAddressBookLog t
where 
    t.[DateTime] between '1/1/1980' and getdate() AND
        t.ObjectType = 'User Address Book'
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
		t.ObjectName as Description,
		t.EventType as Action,
		t.ObjectID as Quantity,
		t.UserName as [User Book],
		t.DoneBy as [Done By]
	from 
		rstUserAddressBookLog t
	where 
		t.[DateTime] between '1/1/1980' and getdate() AND
        t.ObjectType = 'User Address Book'
) v	
where  
	v.RowNum <= 500 and 
    v.RowNum BETWEEN ? AND ?
;

";
            using (OleDbConnection cn = new OleDbConnection(Connections.WeltaZo))
            {
                cn.Open();
                DataSet ds = new DataSet();
                using (OleDbDataAdapter da = new OleDbDataAdapter(cmdText, cn))
                {
                    // These are two positional bounds on RowNum. For example, startRowIndex 0 and
                    // maximumRows 25 give RowNum 1 through 25.
                    da.SelectCommand.Parameters.AddWithValue("@betweenA", (startRowIndex + 1));
                    da.SelectCommand.Parameters.AddWithValue("@betweenB", (startRowIndex + maximumRows));

                    da.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// Returns the HistoryObjectType of each rstAdminHistoryObjectTypes row for 'User Address
        /// Book', used as both the list text and the value.
        /// </summary>
        public List<ListItem> GetObjectTypes()
        {
            using (OleDbConnection cn = new OleDbConnection(Connections.WeltaZo))
            {
                cn.Open();
                using (OleDbCommand cm =
                    new OleDbCommand("select * from rstAdminHistoryObjectTypes Where HistoryObjectType = 'User Address Book'", cn))
                {
                    using (OleDbDataReader dr = cm.ExecuteReader())
                    {
                        List<ListItem> sources = new List<ListItem>();
                        while (dr.Read())
                        {
                            string accessorialAbbreviation = dr["HistoryObjectType"].ToString();
                            sources.Add(new ListItem(accessorialAbbreviation, accessorialAbbreviation));
                        }
                        return sources;
                    }
                }
            }
        }
    }
}
