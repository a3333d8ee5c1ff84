/*
 * Support page that lists imported batches in a grid and lets a user delete one batch's data. A
 * Delete button's row command maps the row to its BatchID, removes the rows in the database
 * through a stored procedure, deletes the downloaded zip archive, rebinds the grid and queues a
 * client success or error script. DeleteBatchData takes site, user and workstation from session
 * state and its timeout from app settings.
 */
using WeltaZo.Integration.Resources;
using WeltaZo.Plugins.Data;
using WeltaZo.Web.Batch;
using WeltaZo.Web.Components;
using WeltaZo.Web.Tasks;
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WeltaZo.Web.Support
{
	/// <summary>
	/// Summary description for ViewBatchOrderData.
	/// </summary>
	public partial class ViewBatchOrderData : SupportBasePage
	{
		protected void Page_Load(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Only the "DeleteBatch" command is handled; CommandArgument holds the row index, and the
		/// first data key of that row is the BatchID.
		/// </summary>
		protected void BatchActivityGrid_RowCommand(object sender, GridViewCommandEventArgs e)
		{
			if (e.CommandName == "DeleteBatch")
			{
				try
				{
					// locate the specific BatchOrder object that is being deleted
					int rowIdx = Convert.ToInt32(e.CommandArgument);
					// now delete all batches with this BatchID
					int batchId = Convert.ToInt32(BatchActivityGrid.DataKeys[rowIdx].Values[0]);
					DeleteBatchData(batchId);
					//Clear the Downloaded Batch-zip archive as well
					BatchOrderZipper.DeleteArchive(batchId);
					// Rebinding after both deletes drops the removed batch from the grid in the
					// same response.
					BatchActivityGrid.DataBind();

					Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "result", "$(document).ready(function(){ShowSuccess();});", true);
				}
				catch (Exception ex)
				{
					// Exceptions that are not TransactionException are wrapped with an Application
					// source and the "Delete Batch" label before logging; either way the page
					// queues ShowError. A failure after the database delete leaves that delete in
					// place while the user sees the error.
					if (!(ex is TransactionException))
					{
						new TransactionExceptionLogger().Log(new TransactionException(TransactionExceptionSourceType.Application, "Delete Batch", ex));
					}
					else
					{
						new TransactionExceptionLogger().Log(ex as TransactionException);
					}
					Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "result", "$(document).ready(function(){ShowError();});", true);
				}
			}
		}

		protected void BatchActivityGrid_RowDataBound(object sender, GridViewRowEventArgs e)
		{
			if (e.Row.RowType == DataControlRowType.DataRow)
			{
				DataRowView rowData = (DataRowView)e.Row.DataItem;
				string batchId = rowData["BatchID"].ToString();
				string importedOn = rowData["ImportedOn"].ToString();

				Button b = e.Row.FindControl("DeleteBatchData") as Button;
				if (b != null)
				{
					// Fields are turned to text with ToString, so a DBNull ImportedOn shows as
					// empty in the tooltip.
					b.ToolTip = "Delete Data for Batch " + batchId + " imported on " + importedOn;
				}
			}
		}

		protected void RefeshActivity_Click(object sender, EventArgs e)
		{
			BatchActivityGrid.DataBind();
		}

		/// <summary>
		/// Runs pelreto_DeleteBatchData for one batch and passes the session's site, user and
		/// workstation, using an empty string for any that are missing.
		/// </summary>
		public static void DeleteBatchData(int batchId)
		{
			using (SqlConnection conn = new SqlConnection(ConnectionStringHelper.ToSqlConnectionString(DataSources.WeltaZo)))
			{
				conn.Open();
				using (SqlCommand cmd = new SqlCommand("pelreto_DeleteBatchData", conn))
				{
					cmd.CommandType = CommandType.StoredProcedure;

					cmd.Parameters.Add(new SqlParameter("@sitename", SqlDbType.VarChar) { Value = HttpContext.Current.Session["SiteName"] as string ?? String.Empty });
					cmd.Parameters.Add(new SqlParameter("@batchid", SqlDbType.Int) { Value = batchId });
					cmd.Parameters.Add(new SqlParameter("@user", SqlDbType.VarChar) { Value = HttpContext.Current.Session["UserName"] as string ?? String.Empty });
					cmd.Parameters.Add(new SqlParameter("@workstation", SqlDbType.VarChar) { Value = HttpContext.Current.Session["WorkstationName"] as string ?? String.Empty });

					cmd.CommandTimeout = NonQueryCommandTimeout;

					cmd.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Reads DatabaseClientNonQueryCommandTimeout on each call; a missing, empty or non-numeric
		/// setting gives 360, so "600" yields 600 and "abc" yields 360.
		/// </summary>
		private static int NonQueryCommandTimeout
		{
			get
			{
				var cmdTimeoutAsString = ConfigurationManager.AppSettings["DatabaseClientNonQueryCommandTimeout"];
				int cmdTimeout;
				return ((!string.IsNullOrEmpty(cmdTimeoutAsString)) && int.TryParse(cmdTimeoutAsString, out cmdTimeout)) ? cmdTimeout : 360;
			}
		}
	}
}
