/*
 * Serves two paged grids of the most recent closing and shipping documents.
 * ClosingDocLogDataSource and ShipingDocLogDataSource are built the same way: GetResults runs a
 * two-statement SQL batch whose first result is a row count capped at 500 and whose second is one
 * page of rows ordered by document id descending. GetPageData stores the count in
 * HttpContext.Items under a class-specific key, so a later GetCount in the same request returns it
 * without querying again. The page class itself has no logic.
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
	/// Summary description for ViewDocumentLog.
	/// </summary>
	public partial class ViewDocumentLog : SupportBasePage
	{
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}

	public class ClosingDocLogDataSource
	{
		public int GetCount()
		{
			object pageDataResult = HttpContext.Current.Items[GetPageDataHttpItemName];
			// The key is only set by GetPageData, so the cached count exists only after a page has
			// been fetched in this request.
			if (pageDataResult is int)
				return (int)pageDataResult;

			// Without a cached value, a page query is run just for its first table; the page
			// bounds 1 and 50 do not change the count, which covers all rows up to 500.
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
				// Items lives for one request, so the stored count never carries into a later
				// postback.
				HttpContext.Current.Items[GetPageDataHttpItemName] = GetCountFromResults(results);
				return GetDataFromResults(results);
			}
		}

		/// <summary>
		/// Page size used only for the fallback query in GetCount.
		/// </summary>
		private const int NUMBER_OF_ROWS_TO_SHOW = 50;
		private const string GetPageDataHttpItemName = "ClosingDocLogDataSource.GetPageData";

		private static int GetCountFromResults(DataSet results)
		{
			// The count arrives as a boxed int from count(1); an empty or missing result gives 0
			// instead of throwing.
			if ((results != null) && (results.Tables.Count > 0) && (results.Tables[0].Rows.Count > 0))
				return (int)results.Tables[0].Rows[0][0];

			return 0;
		}

		private static DataTable GetDataFromResults(DataSet results)
		{
			// A missing second result set yields null rather than an empty table.
			if ((results != null) && (results.Tables.Count >= 2))
				return results.Tables[1];

			return null;
		}

		/// <summary>
		/// Returns the filled DataSet to the caller, which owns and disposes it; the connection and
		/// adapter close here.
		/// </summary>
		private static DataSet GetResults(int startRowIndex, int maximumRows)
		{
			// ROW_NUMBER numbers rows newest id first and both statements keep RowNum <= 500, so
			// paging never reaches older documents. The two '?' markers in the second statement
			// are bound by position.
			string SELECT_STATEMENTS =
				"\r\n" +
				"select \r\n" +
				"\tcount(1)\r\n" +
				"from \r\n" +
				"(\r\n" +
				"select \r\n" +
				"\tROW_NUMBER() OVER\r\n" +
				"\t\t\t(ORDER BY \r\n" +
				"\t\t\t\tt1.[ClosingDocumentId] desc\r\n" +
				"\t\t\t) as RowNum,\r\n" +
				"\tt1.ClosingDocumentId,\r\n" +
				"\tt1.SiteName,\r\n" +
				"\tt1.AccountNumber,\r\n" +
				"\tt1.CloseNumber,\r\n" +
				"\tt1.ExpiresAt,\r\n" +
				"\tt1.Name,\r\n" +
				"\tt2.DocumentType,\r\n" +
				"\tt2.ContentType\r\n" +
				"from \r\n" +
				"\tClosingDocument (nolock) t1\r\n" +
				"\tinner join  ClosingDocumentType (nolock)  t2 on t1.ClosingDocumentTypeId = t2.ClosingDocumentTypeId\r\n" +
				") v\r\n" +
				"where\r\n" +
				"\tv.RowNum <= 500\r\n" +
				";\r\n" +
				"select \r\n" +
				"\t*\r\n" +
				"from \r\n" +
				"(\r\n" +
				"select \r\n" +
				"\tROW_NUMBER() OVER\r\n" +
				"\t\t\t(ORDER BY \r\n" +
				"\t\t\t\tt1.[ClosingDocumentId] desc\r\n" +
				"\t\t\t) as RowNum,\r\n" +
				"\tt1.ClosingDocumentId,\r\n" +
				"\tt1.SiteName,\r\n" +
				"\tt1.AccountNumber,\r\n" +
				"\tt1.CloseNumber,\r\n" +
				"\tt1.ExpiresAt,\r\n" +
				"\tt1.Name,\r\n" +
				"\tt2.DocumentType,\r\n" +
				"\tt2.ContentType\r\n" +
				"from \r\n" +
				"\tClosingDocument (nolock) t1\r\n" +
				"\tinner join  ClosingDocumentType (nolock)  t2 on t1.ClosingDocumentTypeId = t2.ClosingDocumentTypeId\r\n" +
				") v\r\n" +
				"where\r\n" +
				"\tv.RowNum <= 500 and \r\n" +
				"    v.RowNum BETWEEN ? AND ?\r\n" +
				";";
			using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo))
			{
				connection.Open();
				DataSet results = new DataSet();
				using (OleDbDataAdapter adapter = new OleDbDataAdapter(SELECT_STATEMENTS, connection))
				{
					// The grid's zero-based start becomes one-based RowNum bounds: startRowIndex 0
					// and maximumRows 50 give 1 to 50, 50 gives 51 to 100, and 480 gives 481 to
					// 530, of which only 481 to 500 can be returned.
					adapter.SelectCommand.Parameters.AddWithValue("@betweenA", startRowIndex + 1);
					adapter.SelectCommand.Parameters.AddWithValue("@betweenB", startRowIndex + maximumRows);
					adapter.Fill(results);
					return results;
				}
			}
		}
	}

	/// <summary>
	/// Same pattern as ClosingDocLogDataSource, reading ShippingDocument joined to its type table;
	/// its own Items key keeps its count apart from the closing log's on the same page.
	/// </summary>
	public class ShipingDocLogDataSource
	{
		public int GetCount()
		{
			object pageDataResult = HttpContext.Current.Items[GetPageDataHttpItemName];
			if (pageDataResult is int)
				return (int)pageDataResult;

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
				// Stored under this class's key so the closing grid's count cannot be read here.
				HttpContext.Current.Items[GetPageDataHttpItemName] = GetCountFromResults(results);
				return GetDataFromResults(results);
			}
		}

		private const int NUMBER_OF_ROWS_TO_SHOW = 50;
		private const string GetPageDataHttpItemName = "ShipingDocLogDataSource.GetPageData";

		private static int GetCountFromResults(DataSet results)
		{
			if ((results != null) && (results.Tables.Count > 0) && (results.Tables[0].Rows.Count > 0))
				return (int)results.Tables[0].Rows[0][0];

			return 0;
		}

		private static DataTable GetDataFromResults(
			DataSet results)
		{
			if ((results != null) && (results.Tables.Count >= 2))
				return results.Tables[1];

			return null;
		}

		private static DataSet GetResults(int startRowIndex, int maximumRows)
		{
			// Ordered by ShippingDocumentId descending and capped at 500 rows in both statements,
			// like the closing query.
			string SELECT_STATEMENTS =
				"\r\n" +
				"select \r\n" +
				"\tcount(1)\r\n" +
				"from \r\n" +
				"(\r\n" +
				"\tselect \r\n" +
				"\t\tROW_NUMBER() OVER\r\n" +
				"\t\t\t(ORDER BY \r\n" +
				"\t\t\t\tt1.[ShippingDocumentId] desc\r\n" +
				"\t\t\t) as RowNum,\r\n" +
				"\t\tt1.ShippingDocumentId,\r\n" +
				"\t\tt1.SiteName,\r\n" +
				"\t\tt1.OrderNumber,\r\n" +
				"\t\tt1.ShipmentNumber,\r\n" +
				"\t\tt1.ExpiresAt,\r\n" +
				"\t\tt2.DocumentType,\r\n" +
				"\t\tt2.ContentType \r\n" +
				"\tfrom \r\n" +
				"\t\tShippingDocument (nolock)  t1 \r\n" +
				"\t\tinner join ShippingDocumentType (nolock)  t2 on t1.ShippingDocumentTypeId = t2.ShippingDocumentTypeId\r\n" +
				") v\r\n" +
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
				"\t\t\t\tt1.[ShippingDocumentId] desc\r\n" +
				"\t\t\t) as RowNum,\r\n" +
				"\t\tt1.ShippingDocumentId,\r\n" +
				"\t\tt1.SiteName,\r\n" +
				"\t\tt1.OrderNumber,\r\n" +
				"\t\tt1.ShipmentNumber,\r\n" +
				"\t\tt1.ExpiresAt,\r\n" +
				"\t\tt2.DocumentType,\r\n" +
				"\t\tt2.ContentType \r\n" +
				"\tfrom \r\n" +
				"\t\tShippingDocument (nolock)  t1 \r\n" +
				"\t\tinner join ShippingDocumentType (nolock)  t2 on t1.ShippingDocumentTypeId = t2.ShippingDocumentTypeId\r\n" +
				") v\r\n" +
				"where \r\n" +
				"\tv.RowNum <= 500 and \r\n" +
				"    v.RowNum BETWEEN ? AND ?\r\n" +
				";\r\n" +
				";";
			using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo))
			{
				connection.Open();
				DataSet results = new DataSet();
				using (OleDbDataAdapter adapter = new OleDbDataAdapter(SELECT_STATEMENTS, connection))
				{
					// OleDb binds '?' by position, so these names are ignored and the order must
					// match the BETWEEN markers.
					adapter.SelectCommand.Parameters.AddWithValue("@betweenA", startRowIndex + 1);
					adapter.SelectCommand.Parameters.AddWithValue("@betweenB", startRowIndex + maximumRows);
					adapter.Fill(results);
					return results;
				}
			}
		}
	}
}
