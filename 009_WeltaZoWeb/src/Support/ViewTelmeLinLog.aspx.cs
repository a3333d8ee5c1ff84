/*
 * Shows the client manager download log as a paged grid, optionally filtered to one workstation
 * chosen from a list. TelmeLinLogDataSource runs a two-statement query whose first result counts
 * matching rows up to 500 and whose second holds one page ordered by LastModified, newest first;
 * GetPageData stores that count in HttpContext.Items. The page's DataBound handler reads the same
 * public key to build the grid title, and GetWorkstations fills the filter list whose first entry
 * matches every workstation.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WeltaZo.Plugins;
using System.Data.OleDb;
using System.Collections.Generic;


namespace WeltaZo.Web.Support
{
	/// <summary>
	/// Summary description for ViewTelmeLinLog.
	/// </summary>
	public partial class ViewTelmeLinLog : SupportBasePage
	{
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Runs after binding, when GetPageData has stored the count: 37 matches give "Last 37
		/// entries", and a count of 0 or no stored value clears the title.
		/// </summary>
		protected void DownloadLog_DataBound(object sender, EventArgs e)
		{
			object itemCount = HttpContext.Current.Items[TelmeLinLogDataSource.GetPageDataHttpItemName];
			if ((itemCount is int) && ((int)itemCount > 0))
			{
				DownloadLogTitle.Text = "WeltaZo Client Manager Download Log - " +
					"Last " + ((int)itemCount).ToString() + " entries (newest to oldest)";
			}
			else
			{
				DownloadLogTitle.Text = string.Empty;
			}
		}
	}

	public class TelmeLinLogDataSource
	{
		/// <summary>
		/// The fallback query runs with the caller's filter and page bounds, but only its count
		/// result is read.
		/// </summary>
		public int GetCount(string searchFilter, int startRowIndex, int maximumRows)
		{
			object pageDataResult = HttpContext.Current.Items[GetPageDataHttpItemName];
			if (pageDataResult is int)
				return (int)pageDataResult;

			using (DataSet results = GetResults(searchFilter, startRowIndex, maximumRows))
			{
				return GetCountFromResults(results);
			}
		}

		/// <summary>
		/// Runs the query for one page of rows and keeps the total row count for the current request.
		/// </summary>
		/// <param name="startRowIndex">0 or more</param>
		/// <param name="maximumRows">1 or more</param>
		/// <returns>DataTable that holds the contents of a page.  If the searchFilter doesn't obtain any rows, an empty table will be returned</returns>
		public DataTable GetPageData(string searchFilter, int startRowIndex, int maximumRows)
		{
			using (DataSet results = GetResults(searchFilter, startRowIndex, maximumRows))
			{
				HttpContext.Current.Items[GetPageDataHttpItemName] = GetCountFromResults(results);
				return GetDataFromResults(results);
			}
		}

		/// <summary>
		/// Public so the page can read the stored count after binding.
		/// </summary>
		public const string GetPageDataHttpItemName = "TelmeLinLogDataSource.GetPageData";

		private static int GetCountFromResults(DataSet results)
		{
			if ((results != null) && (results.Tables.Count > 0) && (results.Tables[0].Rows.Count > 0))
				return (int)results.Tables[0].Rows[0][0];

			return 0;
		}

		private static DataTable GetDataFromResults(
			DataSet results)
		{
			// An unmatched filter still returns an empty second table; null comes only when the
			// batch returns fewer than two result sets.
			if ((results != null) && (results.Tables.Count >= 2))
				return results.Tables[1];					   
			
				return null;
		}

		private static DataSet GetResults(string searchFilter, int startRowIndex, int maximumRows)
		{
			// NULLIF turns an empty filter into NULL, and coalesce then compares Workstation with
			// itself, so an empty filter lists every workstation while any other value keeps exact
			// matches only. The date range keeps rows from 1980 up to the moment the query runs.
			string SELECT_STATEMENTS =
				"\r\n" +
				"select \r\n" +
				"    count(1)\r\n" +
				"from \r\n" +
				"(\t\r\n" +
				"    select \r\n" +
				"    ROW_NUMBER() OVER\r\n" +
				"        (ORDER BY \r\n" +
				"            t.LastModified desc\r\n" +
				"        ) as RowNum,\r\n" +
				"    t.ID,\r\n" +
				"    t.UserName,\r\n" +
				"\tt.Workstation,\r\n" +
				"\tt.UserAgent,\r\n" +
				"\tt.Version,\r\n" +
				"\tt.LastModified\r\n" +
				"from \r\n" +
				"    TELMELIN_DOWNLOAD_LOG t\r\n" +
				"where \r\n" +
				"    t.LastModified between '1/1/1980' and getdate() AND\r\n" +
				"        t.Workstation = coalesce(NULLIF(?,''),t.Workstation)\r\n" +
				") v\t\r\n" +
				"where \r\n" +
				"\tv.RowNum <= 500\r\n" +
				";\r\n" +
				"select \r\n" +
				"    *\r\n" +
				"from \r\n" +
				"(\t\r\n" +
				"\tselect \r\n" +
				"\t\tROW_NUMBER() OVER\r\n" +
				"\t\t\t(ORDER BY \r\n" +
				"\t\t\t\tt.LastModified desc\r\n" +
				"\t\t\t) as RowNum,\r\n" +
				"\t\tt.ID,\r\n" +
				"        t.UserName,\r\n" +
				"\t    t.Workstation,\r\n" +
				"\t    t.UserAgent,\r\n" +
				"\t    t.Version,\r\n" +
				"\t    t.LastModified\r\n" +
				"    from \r\n" +
				"        TELMELIN_DOWNLOAD_LOG t\r\n" +
				"\twhere \r\n" +
				"\t\tt.LastModified between '1/1/1980' and getdate() AND\r\n" +
				"        t.Workstation = coalesce(NULLIF(?,''),t.Workstation)\r\n" +
				") v\t\r\n" +
				"where \r\n" +
				"\tv.RowNum <= 500 and \r\n" +
				"    v.RowNum BETWEEN ? AND ?\r\n" +
				";\r\n" +
				"\r\n";
			using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo))
			{
				connection.Open();
				DataSet results = new DataSet();
				using (OleDbDataAdapter adapter = new OleDbDataAdapter(SELECT_STATEMENTS, connection))
				{
					// The four '?' markers are bound by position: the filter for the count
					// statement, the filter again for the page statement, then the one-based
					// bounds, such as 1 and 50 for the first page of 50.
					adapter.SelectCommand.Parameters.AddWithValue("@objectType", searchFilter);					
					adapter.SelectCommand.Parameters.AddWithValue("@objectType2", searchFilter);
					adapter.SelectCommand.Parameters.AddWithValue("@betweenA", startRowIndex + 1);
					adapter.SelectCommand.Parameters.AddWithValue("@betweenB", startRowIndex + maximumRows);
					adapter.Fill(results);
					return results;
				}
			}
		}

		/// <summary>
		/// Builds the filter list; the leading "*Any" item has an empty value, which the NULLIF in
		/// GetResults treats as no filter.
		/// </summary>
		public List<ListItem> GetWorkstations()
		{
			using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo))
			{
				connection.Open();

				using (OleDbCommand command = new OleDbCommand("select DISTINCT(Workstation) as Workstation FROM TELMELIN_DOWNLOAD_LOG", connection))
				using (OleDbDataReader reader = command.ExecuteReader())
				{
					List<ListItem> list = new List<ListItem>() { new ListItem("*Any", string.Empty) };
					while (reader.Read())
					{
						// A null Workstation reads as DBNull, whose ToString gives an empty
						// string.
						var filter = reader["Workstation"].ToString();
						list.Add(new ListItem(filter, filter));
					}

					return list;
				}
			}
		}

	}
}
