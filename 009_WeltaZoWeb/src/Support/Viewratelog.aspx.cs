/*
 * Shows the rate log as a paged grid of its 500 most recent entries. RateLogDataSource runs a
 * two-statement query on rstRateLog ordered by DateTime descending, the first result counting rows
 * up to 500 and the second holding one page; GetPageData stores the count in HttpContext.Items so
 * GetCount in the same request skips a second query.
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

namespace WeltaZo.Web.Support
{
	/// <summary>
	/// Summary description for RateLog.
	/// </summary>
	public partial class Viewratelog : SupportBasePage
	{
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}

	public class RateLogDataSource
	{
		public int GetCount()
		{
			object pageDataResult = HttpContext.Current.Items[GetPageDataHttpItemName];
			if (pageDataResult is int)
				return (int)pageDataResult;

			// Fallback when no page was fetched yet: the count statement ignores the page bounds,
			// so 1 and 50 only satisfy the parameter markers.
			using (DataSet results = GetResults(1, NUMBER_OF_ROWS_TO_SHOW))
			{
				return GetCountFromResults(results);
			}
		}

		/// <summary>
		/// Runs the query for one page of rows and keeps the total row count for the current request.
		/// </summary>
		/// <param name="startRowIndex">0 or more</param>
		/// <param name="maximumRows">1 or more</param>
		/// <returns>DataTable that holds the contents of a page</returns>
		public DataTable GetPageData(int startRowIndex, int maximumRows)
		{
			using (DataSet results = GetResults(startRowIndex, maximumRows))
			{
				HttpContext.Current.Items[GetPageDataHttpItemName] = GetCountFromResults(results);
				// The second table is read by index with no null fallback, so a batch returning
				// fewer than two result sets throws here.
				return results.Tables[1];
			}
		}

		private const int NUMBER_OF_ROWS_TO_SHOW = 50;
		private const string GetPageDataHttpItemName = "RateLogDataSource.GetPageData";

		private static int GetCountFromResults(DataSet results)
		{
			// Missing table or rows give a count of 0; the value must unbox as int.
			if ((results != null) && (results.Tables.Count > 0) && (results.Tables[0].Rows.Count > 0))
				return (int)results.Tables[0].Rows[0][0];

			return 0;
		}

		/// <summary>
		/// Returns a DataSet the caller disposes; the connection closes when this method exits.
		/// </summary>
		private static DataSet GetResults(int startRowIndex, int maximumRows)
		{
			// Both statements keep rows dated between the start of 1980 and the query's run time
			// and cap RowNum at 500, so an entry beyond the 500th newest never appears.
			string SELECT_STATEMENTS =
				"\r\n" +
				"select \r\n" +
				"    count(1)\r\n" +
				"from \r\n" +
				"(\t\r\n" +
				"    select \r\n" +
				"    ROW_NUMBER() OVER\r\n" +
				"        (ORDER BY \r\n" +
				"            t.[DateTime] desc\r\n" +
				"        ) as RowNum,\r\n" +
				"\t\tt.SiteName,\r\n" +
				"\t\tt.CarrierAbbreviation,\r\n" +
				"\t\tt.ServiceCode,\r\n" +
				"\t\tt.DestinationZip,\r\n" +
				"\t\tt.DestinationCountry,\r\n" +
				"\t\tt.PackageDescription,\r\n" +
				"\t\tt.DateTime,\r\n" +
				"\t\tt.Message\r\n" +
				"from \r\n" +
				"    rstRateLog t\r\n" +
				"where \r\n" +
				"    t.[DateTime] between '1/1/1980' and getdate()\r\n" +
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
				"\t\t\t\tt.[DateTime] desc\r\n" +
				"\t\t\t) as RowNum,\r\n" +
				"\t\t\tt.SiteName,\r\n" +
				"\t\t\tt.CarrierAbbreviation,\r\n" +
				"\t\t\tt.ServiceCode,\r\n" +
				"\t\t\tt.DestinationZip,\r\n" +
				"\t\t\tt.DestinationCountry,\r\n" +
				"\t\t\tt.PackageDescription,\r\n" +
				"\t\t\tt.DateTime,\r\n" +
				"\t\t\tt.Message\r\n" +
				"\tfrom \r\n" +
				"\t\trstRateLog t\r\n" +
				"\twhere \r\n" +
				"\t\tt.[DateTime] between '1/1/1980' and getdate()\r\n" +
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
					// Positional bounds for BETWEEN: startRowIndex 100 with maximumRows 50 asks
					// for RowNum 101 to 150.
					adapter.SelectCommand.Parameters.AddWithValue("@betweenA", startRowIndex + 1);
					adapter.SelectCommand.Parameters.AddWithValue("@betweenB", startRowIndex + maximumRows);
					adapter.Fill(results);
					return results;
				}
			}
		}
	}
}
