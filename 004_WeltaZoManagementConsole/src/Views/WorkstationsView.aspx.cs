/*
 * Lists workstations in a searchable, paged grid and exports the filtered list to an Excel file.
 * Binding each row sets its status text, its activate or inactivate link text, its edit link and
 * its delete confirmation. For the workstation that IsServiceClient recognises, the toggle and
 * delete controls are disabled. The row command toggles a workstation's status through
 * ServiceHelper and rebinds the grid. The export fetches every matching row and writes an xlsx
 * straight to the response.
 */
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.ManagementConsole.Components;
using WeltaZo.ManagementConsole.DatabaseHelpers.Export;
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace WeltaZo.ManagementConsole.Views
{
    public class WorkstationsView : BasePage
    {
        protected HtmlForm form1;
        protected Label TitleLabel;
        protected TextBox searchValueTextBox;
        protected Button searchButton;
        protected GridView workstationGridView;
        protected ObjectDataSource ObjectDataSource1;
        protected Button btnExcelExport;

        public WorkstationsView() : base(TabNames.Workstations)
        {
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void workstationGridView_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType != DataControlRowType.DataRow)
            {
                return;
            }
            // Rows whose data item is not a Workstation are left untouched.
            Workstation workstation = e.Row.DataItem as Workstation;
            if (workstation != null)
            {
                bool isServiceClient = WorkstationIsServiceClient(workstation);
                Label statusLabel = e.Row.FindControl("WorkstationStatus") as Label;
                if (statusLabel != null)
                {
                    statusLabel.Text = workstation.IsActive ? "Active" : "Inactive";
                }

                // This expects the fourth column's first control to be a LinkButton. If it is
                // something else, the as-cast yields null and the toggle text is skipped.
                LinkButton linkButton = e.Row.Cells[3].Controls[0] as LinkButton;
                if (linkButton != null)
                {
                    // The link names the action rather than the state, so an active workstation
                    // shows "Inactivate".
                    linkButton.Text = !workstation.IsActive ? "Activate" : "Inactivate";
                    if (isServiceClient)
                    {
                        linkButton.Enabled = false;
                    }
                }
                HyperLink editWorkstationLink = e.Row.FindControl("EditWorkstationLink") as HyperLink;
                if (editWorkstationLink != null)
                {
                    editWorkstationLink.NavigateUrl = string.Format("WorkstationDetailView.aspx?WorkstationName={0}", (object)
                        Server.UrlEncode(workstation.WorkstationName));
                }

                SetDeleteConfirmMessage(e.Row.Cells[e.Row.Cells.Count - 1], "workstation: " + workstation.WorkstationName);
                ImageButton ibDelete = e.Row.FindControl("ImageButtonDelete") as ImageButton;

                if (ibDelete != null)
                {
                    if (isServiceClient)
                    {
                        ibDelete.Enabled = false;
                    }
                }
            }
        }

        protected bool WorkstationIsServiceClient(Workstation wks)
        {
            // Both the name and the description must match, ignoring case. A workstation named
            // "ServiceClient" with any other description is treated as ordinary and stays
            // editable.
            if (wks != null
                    && String.Compare(wks.WorkstationName, "ServiceClient", ignoreCase: true) == 0
                    && String.Compare(wks.WorkstationDescription, "Shipped At Workstation", ignoreCase: true) == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The "Select" command is used to toggle status. Its argument is the row index within the
        /// current page, which indexes DataKeys to get the workstation name.
        /// </summary>
        protected void usersGridView_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Select")
            {
                int index = Convert.ToInt32(e.CommandArgument);
                bool result = ServiceHelper.ChangeWorkstationStatus(workstationGridView.DataKeys[index].Value.ToString());
                // The grid is rebound before the notification is registered, so the status label
                // and link text already show the new state.
                workstationGridView.DataBind();
                if (result)
                {
                    Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify",
                        "$(document).ready(function(){$.dsNotification('success', 'Workstation updated');});", true);
                }
                else
                {
                    Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify",
                        "$(document).ready(function(){$.dsNotification('error', 'Unable to compelete transaction');});", true);
                }
            }
        }

        protected void searchButton_Click(object sender, EventArgs e)
        {
            // Returning to the first page keeps the grid from pointing past the end of a smaller
            // filtered result.
            workstationGridView.PageIndex = 0;
            workstationGridView.DataBind();
        }

        protected void workstationGridView_RowDeleted(object sender, GridViewDeletedEventArgs e)
        {
            // A null exception means the grid's delete succeeded.
            if (e.Exception == null)
            {
                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify",
                    "$(document).ready(function(){$.dsNotification('success', 'Workstation Deleted');});", true);
            }
            else
            {
                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify",
                    "$(document).ready(function(){$.dsNotification('error', 'Unable to compelete transaction');});", true);
            }
        }

        protected void btnExcelExport_Click(object sender, EventArgs e)
        {
            var wsViewDataSource = new WorkstationsViewDatasource();
            // Start 0 and a maximum of Int32.MaxValue fetch every workstation matching the search
            // text, not just the page on screen.
            var WsDataSource = wsViewDataSource.GetWorkstationsView(searchValueTextBox.Text, 0, Int32.MaxValue);

            System.Data.DataTable DataTable_WorkstationList = new System.Data.DataTable();
            DataTable_WorkstationList.Columns.Add("WorkStationName");
            DataTable_WorkstationList.Columns.Add("WorkstationDescription");
            DataTable_WorkstationList.Columns.Add("ClientManagerPort");
            DataTable_WorkstationList.Columns.Add("IsActive");
            foreach (Workstation wks in WsDataSource.data)
            {
                System.Data.DataRow drTestRow = DataTable_WorkstationList.NewRow();
                drTestRow["WorkStationName"] = wks.WorkstationName;
                drTestRow["WorkstationDescription"] = wks.WorkstationDescription;
                drTestRow["ClientManagerPort"] = wks.ClientManagerPort;
                // IsActive is written as the text "True" or "False".
                drTestRow["IsActive"] = wks.IsActive.ToString();
                DataTable_WorkstationList.Rows.Add(drTestRow);
            }
            DataTable_WorkstationList.AcceptChanges();
            var excelFile = SimpleTableExporter.ExportToExcel(DataTable_WorkstationList, "WeltaZo Workstations");
            Response.AddHeader("Connection", "close");
            Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            // The file name is prefixed with today's date in yyyyMMdd form.
            string Filename = string.Format("{0}_WorkStationsList.xlsx", DateTime.Today.ToString("yyyyMMdd"));
            Response.AddHeader("content-disposition", "attachment; filename=" + Filename);
            // Output is streamed unbuffered. Flush and Close then end the response, so no page
            // markup is appended to the spreadsheet bytes.
            Response.BufferOutput = false;
            Response.BinaryWrite(excelFile);
            Response.Flush();
            Response.Close();
        }

    }
}
