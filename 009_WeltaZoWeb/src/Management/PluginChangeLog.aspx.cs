/*
 * Backs a page that lists rows of PLUGIN_CHANGE_LOG, newest import first, optionally narrowed to
 * one plugin type. PluginChangeLogDataSource serves paged data: GetPageData and GetCount both call
 * GetResults, which returns a two-table DataSet holding a capped row count and then the requested
 * page. GetPageData stores the count in HttpContext.Current.Items, so a later GetCount in the same
 * request reuses it instead of querying again. GetPluginTypes and GetObjectTypes supply filter
 * choices whose first entry carries an empty value meaning no filter.
 */
namespace WeltaZo.Web.Management
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using WeltaZo.Plugins;
    using Support;
    using System.Data.OleDb;

    public partial class PluginChangeLog : PluginSupportBasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        public System.Web.UI.WebControls.ListItem[] GetPluginTypes()
        {
            // The "-- All --" entry has an empty value, which GetResults turns into NULL through
            // nullif, so coalesce compares PluginType with itself and no type is excluded. Every
            // other value must match PluginType text exactly.
            return new System.Web.UI.WebControls.ListItem[]{ new System.Web.UI.WebControls.ListItem("-- All --", string.Empty),
                                                                new System.Web.UI.WebControls.ListItem("Shipments", "Shipments"),
                                                                new System.Web.UI.WebControls.ListItem("Report", "Report"),
                                                                new System.Web.UI.WebControls.ListItem("Close", "Close"),
                                                                new System.Web.UI.WebControls.ListItem("Label", "Label"),
                                                                new System.Web.UI.WebControls.ListItem("Shipment History", "Shipment History"),
                                                                new System.Web.UI.WebControls.ListItem("Shipment Recorder", "Shipment Recorder"),
                                                                new System.Web.UI.WebControls.ListItem("Special Service", "Special Service"),
                                                                new System.Web.UI.WebControls.ListItem("Daily Pickup", "Daily Pickup"),
                                                                new System.Web.UI.WebControls.ListItem("Package Contents", "Package Contents"),
                                                                new System.Web.UI.WebControls.ListItem("Login", "Login")};
        }

    }

    /// <summary>
    /// Paged source whose methods take the filter, the zero-based start row and the page size.
    /// </summary>
    public class PluginChangeLogDataSource
    {
        public int GetCount(string searchFilter, int startRowIndex, int maximumRows)
        {
            // This is the same key GetPageData writes. Only an Int32 stored there earlier in this
            // request counts as a hit; otherwise the whole batch runs just to read its count.
            object count = HttpContext.Current.Items["PluginChangeLogDataSource.GetPageData"];

            if (count is Int32 == true)
            {
                return (Int32)count;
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
                // The count is stored before the data is returned, so a count call later in the
                // same request skips the database.
                HttpContext.Current.Items["PluginChangeLogDataSource.GetPageData"] =
                    GetCountFromResults(results);

                return GetDataFromResults(results);
            }
        }

        private static Int32 GetCountFromResults(DataSet results)
        {
            if (results != null &&
                results.Tables.Count > 0 &&
                results.Tables[0].Rows.Count > 0)
            {
                // count(1) comes back from SQL Server as an int, so the unboxing cast holds. An
                // empty or missing first table yields 0.
                return (Int32)(results.Tables[0]).Rows[0][0];
            }

            return 0;
        }

        private static DataTable GetDataFromResults(DataSet results)
        {
            if (results != null &&
                results.Tables.Count >= 2)
            {
                // Table 1 holds the page rows from the second select. The method returns null when
                // the batch produced fewer than two tables.
                return results.Tables[1];
            }

            return null;
        }

        private static DataSet GetResults(string searchFilter, int startRowIndex, int maximumRows)
        {
            // Both statements number rows by ImportDate descending and keep only the first 500, so
            // the count never exceeds 500 and any page past row 500 comes back empty. The second
            // statement then keeps RowNum between the last two parameters.
            const string CommandString = @"
select 
    count(1)
from 
(	
    select 
    ROW_NUMBER() OVER
        (ORDER BY 
            t.ImportDate desc
        ) as RowNum,
    t.ImportDate,
	t.PluginType,
	t.[FileName],
	t.UserName,
	t.FileVersion ,
	t.LastModified ,
	t.Reason 
from 
    PLUGIN_CHANGE_LOG t
where 
    t.ImportDate between '1/1/1980' and getdate() AND
        t.PluginType = coalesce(nullif(?,''),t.PluginType)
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
            t.ImportDate desc
        ) as RowNum,
    t.ImportDate,
	t.PluginType,
	t.[FileName],
	t.UserName,
	t.FileVersion ,
	t.LastModified ,
	t.Reason 
	from 
		PLUGIN_CHANGE_LOG t
	where 
    t.ImportDate between '1/1/1980' and getdate() AND
        t.PluginType = coalesce(nullif(?,''),t.PluginType)
) v	
where 
	v.RowNum <= 500 and 
    v.RowNum BETWEEN ? AND ?
;
";

            // The DataSet is filled in memory, so it stays usable after the connection is
            // disposed; callers dispose it.
            using (OleDbConnection connection = new OleDbConnection(WeltaZo.Plugins.Connections.WeltaZo))
            {
                connection.Open();
                DataSet results = new DataSet();
                using (OleDbDataAdapter adapter = new OleDbDataAdapter(CommandString, connection))
                {
                    // OleDb binds ? markers by position, not by name, so these four values fill
                    // the two filter markers and then the page bounds, in that order. For example,
                    // startRowIndex 20 with maximumRows 10 gives rows 21 through 30.
                    adapter.SelectCommand.Parameters.AddWithValue("@objectType", searchFilter);
                    adapter.SelectCommand.Parameters.AddWithValue("@objectType2", searchFilter);
                    adapter.SelectCommand.Parameters.AddWithValue("@betweenA", startRowIndex + 1);
                    adapter.SelectCommand.Parameters.AddWithValue("@betweenB", startRowIndex + maximumRows);

                    adapter.Fill(results);

                    return results;
                }
            }
        }

        public List<System.Web.UI.WebControls.ListItem> GetObjectTypes()
        {
            using (OleDbConnection connection = new OleDbConnection(WeltaZo.Plugins.Connections.WeltaZo))
            {
                connection.Open();
                using (OleDbCommand command = new OleDbCommand("select * FROM rstAdminHistoryObjectTypes", connection))
                {
                    using (System.Data.OleDb.OleDbDataReader reader = command.ExecuteReader())
                    {
                        // "*Any" with an empty value heads the list. Each row of
                        // rstAdminHistoryObjectTypes then adds its HistoryObjectType text as both
                        // label and value.
                        List<System.Web.UI.WebControls.ListItem> items = new List<System.Web.UI.WebControls.ListItem>() { new System.Web.UI.WebControls.ListItem("*Any", string.Empty) };

                        while (reader.Read() == true)
                        {
                            string value = reader["HistoryObjectType"].ToString();
                            items.Add(new System.Web.UI.WebControls.ListItem(value, value));
                        }

                        return items;
                    }
                }
            }
        }
    }
}
