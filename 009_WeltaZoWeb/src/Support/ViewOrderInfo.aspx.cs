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
	/// Summary description for ViewOrderInfo.
	/// </summary>
	public partial class ViewOrderInfo : SupportBasePage
	{
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}

		protected void LookpuButton_Click(object sender, System.EventArgs e)
		{
			OrderInfoResults.Visible = true;
			OrderInfoResults.DataBind();
		}

		/// <summary>
		/// A blank or missing order number cancels the select and hides the grid, so the lookup
		/// procedure is not called with empty input.
		/// </summary>
		protected void ObjectDataSource1_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
		{
			if (!e.InputParameters.Contains("orderNumber"))
			{
				e.Cancel = true;
				OrderInfoResults.Visible = false;
			}
			else
			{
				object orderNumberParameter = e.InputParameters["orderNumber"];
				if ((orderNumberParameter == null) || (orderNumberParameter.ToString().Trim().Length == 0))
				{
					e.Cancel = true;
					OrderInfoResults.Visible = false;
				}
			}
		}
	}

	/// <summary>
	/// Paged order lookup through pelreto_OrderNumberLookup. The first result set of that procedure
	/// must be the count and the second the page of rows.
	/// </summary>
	public class OrderInfoDataSource
	{
		/// <summary>
		/// Returns the count already stored in this request, if any. Otherwise it runs the lookup
		/// for the first rows only to read the count.
		/// </summary>
		public int GetCount(string orderNumber)
		{
			object pageDataResult = HttpContext.Current.Items[GetPageDataHttpItemName];
			if (pageDataResult is int)
				return (int)pageDataResult;

			using (DataSet results = GetResults(orderNumber, 1, NUMBER_OF_ROWS_TO_SHOW))
			{
				return GetCountFromResults(results);
			}
		}

		/// <summary>
		/// Runs the lookup for one page of rows and keeps the total row count for the current request.
		/// </summary>
		/// <param name="startRowIndex">0 or more</param>
		/// <param name="maximumRows">1 or more</param>
		/// <returns>DataTable that holds the contents of a page</returns>
		public DataTable GetPageData(string orderNumber, int startRowIndex, int maximumRows)
		{
			using (DataSet results = GetResults(orderNumber, startRowIndex, maximumRows))
			{
				HttpContext.Current.Items[GetPageDataHttpItemName] = GetCountFromResults(results);
				return GetDataFromResults(results);
			}
		}

		private const int NUMBER_OF_ROWS_TO_SHOW = 50;
		private const string GetPageDataHttpItemName = "OrderInfoDataSource.GetPageData";

		private static int GetCountFromResults(DataSet results)
		{
			if ((results != null) && (results.Tables.Count > 0) && (results.Tables[0].Rows.Count > 0))
				return (int)results.Tables[0].Rows[0][0];

			return 0;
		}

		private static DataTable GetDataFromResults(DataSet results)
		{
			if ((results != null) && (results.Tables.Count >= 2))
				return results.Tables[1];

			return null;
		}

		/// <summary>
		/// A null order number is sent as an empty string. The row bounds turn the zero-based start
		/// index into an inclusive one-based range.
		/// </summary>
		private static DataSet GetResults(string orderNumber, int startRowIndex, int maximumRows)
		{
			using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo))
			{
				connection.Open();
				DataSet results = new DataSet();
				using (OleDbDataAdapter adapter = new OleDbDataAdapter("pelreto_OrderNumberLookup", connection))
				{            
					adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
					adapter.SelectCommand.Parameters.AddWithValue("@orderNumber", orderNumber ?? string.Empty);
					adapter.SelectCommand.Parameters.AddWithValue("@betweenA", startRowIndex + 1);
					adapter.SelectCommand.Parameters.AddWithValue("@betweenB", startRowIndex + maximumRows);
					adapter.Fill(results);
					return results;
				}
			}
		}
	}
}
