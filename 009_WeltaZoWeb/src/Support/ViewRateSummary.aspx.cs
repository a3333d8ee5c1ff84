using System;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Data;
using WeltaZo.Plugins;
using System.Data.OleDb;

namespace WeltaZo.Web.Support
{
	/// <summary>
	/// Summary description for ViewRateSummary.
	/// </summary>
	public partial class ViewRateSummary : SupportBasePage
	{
		protected readonly int DEFAULT_RATE_CATEGORY = 0;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				BindGrid();
			}
		}

		protected void BindGrid()
		{
			// Build the contents and bind all our GridView
			using (DataTable dtProductInfo = GetRateSummary(DEFAULT_RATE_CATEGORY))
			{
				RateSummary.DataSource = dtProductInfo;
				RateSummary.DataBind();
			}
		}

		/// <summary>
		/// Runs pelreto_RateSummary for one rate category and returns its first result set, or null
		/// when the procedure returns none.
		/// </summary>
		protected DataTable GetRateSummary(int rateCategory)
		{
			using (OleDbConnection con = new OleDbConnection(Connections.WeltaZo))
			{
				con.Open();
				using (OleDbCommand cmd = new OleDbCommand("pelreto_RateSummary", con))
				{
					cmd.CommandType = CommandType.StoredProcedure;
					// The support timeout is used so that a long-running summary is not cut off by
					// the default command timeout.
					cmd.CommandTimeout = SupportMain.SupportCommandTimeout;
					cmd.Parameters.AddWithValue("@rateCategory", rateCategory);

					// create the dataset that stores the results...
					using (DataSet ds = new DataSet())
					{
						using (OleDbDataAdapter da = new OleDbDataAdapter(cmd))
						{
							da.Fill(ds);
						}

						if (ds.Tables.Count > 0)
							return ds.Tables[0];
						else
							return null;
					}
				}
			}
		}
	}
}
