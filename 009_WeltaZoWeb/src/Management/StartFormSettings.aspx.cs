/*
 * Assigns a start form to a user and workstation pair, and edits or removes those assignments. All
 * data access goes through static methods of StartFormDataSource, named with the full global::
 * path because the page's ObjectDataSource field of that name would otherwise be found first.
 * Choosing a user reloads the workstation list, and Add stores the chosen user, workstation and
 * start form, then refreshes the grid. Grid commands remove a row, make a row's start form list
 * editable, or save the edited start form, each identifying the row by its first data key.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WeltaZo.Web.Management
{
    public partial class StartFormSettings : Core.BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindUsers();
            }
        }

        /// <summary>
        /// Clearing first keeps a repeated call from stacking items. The placeholder is inserted
        /// after DataBind because binding replaces the list's items, and since it is added as a
        /// string, its value is its own text.
        /// </summary>
        protected void BindUsers()
        {
            // purge entries
            UserList.Items.Clear();
            // bind users
            UserList.DataSource = global::WeltaZo.Web.Management.StartFormDataSource.GetUsers();
            UserList.DataBind();
            UserList.Items.Insert(0, "-- Select --");
        }

        /// <summary>
        /// Runs on each user change. Because the placeholder's value is its text, choosing it also
        /// passes the IsNullOrEmpty check and calls GetWorkstations with "-- Select --".
        /// </summary>
        protected void UserList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // purge entries
            WorkstationList.Items.Clear();
            // based on user combo, bind workstations
            if (!string.IsNullOrEmpty(UserList.SelectedValue))
            {
                WorkstationList.DataSource = global::WeltaZo.Web.Management.StartFormDataSource.GetWorkstations(UserList.SelectedValue);
                WorkstationList.DataBind();
            }
        }

        /// <summary>
        /// Index 0 is the placeholder and -1 means nothing is selected, so both stop the add. The
        /// workstation and start form values are passed as they are selected.
        /// </summary>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            if (UserList.SelectedIndex <= 0) // make sure we have at least 1 user selected
                return;
            
            // add item
            global::WeltaZo.Web.Management.StartFormDataSource.Add(UserList.SelectedValue, WorkstationList.SelectedValue, StartFormList.SelectedValue);
            StartFormGrid.DataBind();
        }

        protected void StartFormGrid_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Remove")
            {
                // The command argument is the row's index on the current grid page and is used to
                // pick that row's key. An empty key skips the removal, but the grid is still
                // refreshed.
                var index = Convert.ToInt32(e.CommandArgument);

                var pkValue = StartFormGrid.DataKeys[index].Values[0].ToString();
                if (pkValue.Length > 0)
                {
                    global::WeltaZo.Web.Management.StartFormDataSource.Remove(pkValue);
                }

                StartFormGrid.DataBind();
            }

            // Edit changes only the controls of the clicked row and leaves the grid's edit index
            // alone. The next DataBind therefore runs RowDataBound, which returns the row to its
            // normal layout.
            if (e.CommandName == "CmdEdit")
            {
                var cmdButton = (Button)e.CommandSource;
                var row = (GridViewRow)cmdButton.NamingContainer;

                var ddlControl = row.FindControl("EditStartFormList") as DropDownList;
                if (ddlControl != null)
                {
                    ddlControl.Enabled = true;
                }
                var btnControlEdit = row.FindControl("btnEdit") as Button;
                if (btnControlEdit != null)
                {
                    btnControlEdit.Visible = false;
                }
                var btnControlUpdate = row.FindControl("btnUpdate") as Button;
                if (btnControlUpdate != null)
                {
                    btnControlUpdate.Visible = true;
                }

                var btnControlCancel = row.FindControl("btnCancel") as Button;
                if (btnControlCancel != null)
                {
                    btnControlCancel.Visible = true;
                }
            }

            if (e.CommandName == "CmdUpdate")
            {
                // The new start form is read from the row's drop-down before DataBind rebuilds the
                // controls. If the drop-down isn't found, an empty string is passed to Update.
                var index = Convert.ToInt32(e.CommandArgument);

                var pkValue = StartFormGrid.DataKeys[index].Values[0].ToString();
                var startFormValue = "";

                var cmdButton = (Button)e.CommandSource;
                var row = (GridViewRow)cmdButton.NamingContainer;
                var ddlControl = row.FindControl("EditStartFormList") as DropDownList;
                if (ddlControl != null)
                {
                    startFormValue = ddlControl.SelectedValue;
                }

                if (pkValue.Length > 0)
                {
                    global::WeltaZo.Web.Management.StartFormDataSource.Update(pkValue, startFormValue);
                    StartFormGrid.DataBind();
                }
            }
        }

        /// <summary>
        /// Sets up each data row from its bound values. The start form list shows the row's
        /// StartFormName and is enabled only in the edit state; Edit is shown outside that state,
        /// while Update and Cancel are shown only inside it. The delete button's tooltip names the
        /// user and workstation. DataItem is cast to DataRowView, so the grid's data has to arrive
        /// as DataView rows.
        /// </summary>
        protected void StartFormGrid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var data = (DataRowView)e.Row.DataItem;

                // bind startform list
                var ddlControl = e.Row.FindControl("EditStartFormList") as DropDownList;
                if (ddlControl != null)
                {
                    ddlControl.SelectedValue = data["StartFormName"].ToString();
                    ddlControl.Enabled = e.Row.RowState == DataControlRowState.Edit;
                }

                // toggle edit mode
                var btnControlEdit = e.Row.FindControl("btnEdit") as Button;
                if (btnControlEdit != null)
                {
                    btnControlEdit.Visible = e.Row.RowState != DataControlRowState.Edit;
                }

                // toggle update mode
                var btnControlUpdate = e.Row.FindControl("btnUpdate") as Button;
                if (btnControlUpdate != null)
                {
                    btnControlUpdate.Visible = e.Row.RowState == DataControlRowState.Edit;
                }

                // toggle cancel mode
                var btnControlCancel = e.Row.FindControl("btnCancel") as Button;
                if (btnControlCancel != null)
                {
                    btnControlCancel.Visible = e.Row.RowState == DataControlRowState.Edit;
                }

                // change tooltip
                var btnControl = e.Row.FindControl("DeleteItem") as Button;
                if (btnControl != null)
                {
                    btnControl.ToolTip = string.Format("Delete setting for {0} with {1}", data["UserName"], data["WorkstationName"]);
                }
            }
        }
    }
}
