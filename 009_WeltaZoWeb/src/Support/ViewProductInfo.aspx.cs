using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WeltaZo.Web.Core;

namespace WeltaZo.Web.Support
{
	/// <summary>
	/// Summary description for ViewProductInfo.
	/// </summary>
	public partial class ViewProductInfo : SupportBasePage
	{
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				BindGrids();
			}
		}

		// Helper procs for building tables and binding to grids

		protected void BindGrids()
		{
			// Build the contents and bind all our grids
			using (DataTable dtProductInfo = ProductInfoAsTable())
			{
				ProductInfo.DataSource = dtProductInfo;
				ProductInfo.DataBind();
			}
		}

		protected DataTable ProductInfoAsTable()
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("Product", typeof(string));
			dt.Columns.Add("Version", typeof(string));

			// Any ".Web." in the product name is replaced with a space for display.
			string productName = ProductHelper.GetProductName().Replace(".Web.", " ");
			string version = ProductHelper.GetProductVersion();
			dt.LoadDataRow(new object[] { productName, version }, true);
			return dt;
		}
	}
}
