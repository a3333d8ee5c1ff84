/*
 * User control for keeping service groups: a paged, filterable grid of groups, a panel to add or
 * edit a group, and a list of the services in the chosen group. The mode comes from the ChangeType
 * and GroupId query-string values, which BindState reads on each postback. Each action that
 * changes data reads GroupId from the query string again rather than from control state. Database
 * calls open their own OleDb connection with positional ? parameters, so parameter order, not
 * name, decides binding. After a change, SignalGroupReset passes the group name to
 * ShipmentsPlugin.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security.AntiXss;
using WeltaZo.Plugins;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Web.Components.AppHelper;

namespace WeltaZo.Web.Extensions.Amazon.MWS
{
    public partial class AmazonMWSServiceGroups : UserControl
    {
        /// <summary>
        /// On the first request the panel is only hidden. Query-string state is applied only on
        /// postbacks, so an Edit link opened directly shows no group until the page posts back.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Page.IsPostBack) { BindState(); return; }
            ClearSelectedGroupPanel();
        }

        /// <summary>
        /// "Add" shows an editable, empty name and description with Save and Cancel. "Edit" with a
        /// GroupId that parses as an int shows read-only fields, Delete and the group's services.
        /// ChangeType is compared ignoring case; any other value, or a missing or non-numeric
        /// GroupId, clears the panel.
        /// </summary>
        protected void BindState()
        {
            var QStrings = Request.QueryString;
            if (QStrings != null)
            {
                var changeType = QStrings["ChangeType"];
                if (string.Compare(changeType, "Add", true) == 0)
                {
                    serviceGroupName.Text = "[New Service Group]";
                    NewServiceGroupName.Enabled = true;
                    ServiceGroupDescription.Enabled = true;
                    SelectedGroupPanel.Visible = true;
                    DeleteGroupButton.Visible = false;
                    SaveGroupButton.Visible = true;
                    CancelGroupChangesButton.Visible = true;
                    GroupServicesGridPanel.Visible = false;
                }
                else if (string.Compare(changeType, "Edit", true) == 0)
                {
                    var groupIdString = QStrings["GroupId"];
                    int groupId;
                    if (!String.IsNullOrEmpty(groupIdString) && int.TryParse(groupIdString, out groupId))
                    {
                        NewServiceGroupName.Enabled = false;
                        ServiceGroupDescription.Enabled = false;
                        SelectedGroupPanel.Visible = true;
                        DeleteGroupButton.Visible = true;
                        SaveGroupButton.Visible = false;
                        CancelGroupChangesButton.Visible = true;
                        GroupServicesGridPanel.Visible = true;
                        BindGroupFields(groupId);
                        BindGroupServicesGrid(groupId);
                    }
                    else ClearSelectedGroupPanel();
                }
                else ClearSelectedGroupPanel();
            }
            else ClearSelectedGroupPanel();
        }

        /// <summary>
        /// Fills ServiceOptions with services not yet in the group. The group filter sits in the
        /// LEFT JOIN's ON clause, so services without a matching item come back with a null
        /// ITEM_ID, which the WHERE keeps. With GROUP_ID = ? in the WHERE instead, the null check
        /// would exclude every row.
        /// </summary>
        protected void BindServices(int groupId)
        {
            string sQLStmt =
            @"
SELECT * FROM AMZ_MWS_SERVICE s
LEFT JOIN AMZ_MWS_GROUP_ITEM i ON s.ShippingServiceId = i.ShippingserviceId AND GROUP_ID = ?
WHERE i.ITEM_ID IS NULL
";

            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();

                using (OleDbCommand cmd = new OleDbCommand(sQLStmt, conn))
                {
                    cmd.Parameters.AddWithValue("@GROUP_ID", groupId);
                    using (OleDbDataReader dr = cmd.ExecuteReader())
                    {
                        List<ListItem> services = new List<ListItem>();
                        while (dr.Read())
                        {
                            // The text shows id and name, so id 12 named Ground gives "12:Ground",
                            // while the value is the id alone, which AddServiceButton_Click saves.
                            var text = string.Format("{0}:{1}", dr["ShippingServiceId"].ToString(), dr["ShippingServiceName"].ToString());
                            var value = dr["ShippingServiceId"].ToString();
                            services.Add(new ListItem(text, value));
                        }
                        this.ServiceOptions.DataSource = services;
                        this.ServiceOptions.DataTextField = "Text";
                        this.ServiceOptions.DataValueField = "Value";
                        this.ServiceOptions.DataBind();
                    }
                }
            }
        }

        /// <summary>
        /// A blank name puts "*" on the validator and stops. A name that already exists stops with
        /// a message. Otherwise the handler inserts the group, signals, resets the panel and grid,
        /// and queues the success script. The name is trimmed before checking and saving, but the
        /// description is saved as typed.
        /// </summary>
        protected void SaveGroupButton_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrWhiteSpace(NewServiceGroupName.Text))
            {
                GroupNameValidator.Text = "*";
                GroupNameValidator.IsValid = false;
                return;
            }

            if (GroupExists(NewServiceGroupName.Text.Trim()))
            {
                GroupNameValidator.Text = "Group already exists";
                GroupNameValidator.IsValid = false;
                return;
            }
            AddGroup(NewServiceGroupName.Text.Trim(), ServiceGroupDescription.Text);
            // The signal must come before the cancel handler, because ClearSelectedGroupPanel
            // empties NewServiceGroupName and the signal would otherwise get an empty name.
            SignalGroupReset(NewServiceGroupName.Text.Trim());
            CancelGroupChangesButton_Click(this, new EventArgs());
            ShowMessage();
        }

        /// <summary>
        /// Registers a script that calls ConnectionSuccess once the document is ready. Both it and
        /// jQuery must be present on the page. The fixed type and key mean the block is emitted at
        /// most once per response.
        /// </summary>
        protected void ShowMessage()
        {
            var script = "$(document).ready(function() {ConnectionSuccess();})";
            Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "NotifySuccess", script, true);
        }

        /// <summary>
        /// Hides the panel, drops the grid selection and rebinds the groups grid from
        /// serviceGroupsDataSource, so the list reflects any add or delete.
        /// </summary>
        protected void CancelGroupChangesButton_Click(object sender, EventArgs e)
        {
            ClearSelectedGroupPanel();
            serviceGroupsGrid.SelectedIndex = -1;
            serviceGroupsGrid.DataSourceID = "serviceGroupsDataSource";
            serviceGroupsGrid.DataBind();
        }

        /// <summary>
        /// Deletes the group's items first and then the group row, on one connection. Each
        /// statement runs on its own.
        /// </summary>
        protected void DeleteGroupCommand_Click(object sender, EventArgs e)
        {
            var QStrings = Request.QueryString;
            if (QStrings != null)
            {
                var groupIdString = QStrings["GroupId"];
                int groupId;
                if (!String.IsNullOrEmpty(groupIdString) && int.TryParse(groupIdString, out groupId))
                {
                    using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
                    {
                        conn.Open();
                        using (OleDbCommand cmd = new OleDbCommand("DELETE FROM AMZ_MWS_GROUP_ITEM WHERE GROUP_ID = ?", conn))
                        {
                            cmd.Parameters.AddWithValue("@GROUP_ID", groupId);
                            cmd.ExecuteNonQuery();
                        }

                        using (OleDbCommand cmd = new OleDbCommand("DELETE FROM AMZ_MWS_GROUP WHERE GROUP_ID = ?", conn))
                        {
                            cmd.Parameters.AddWithValue("@GROUP_ID", groupId);
                            cmd.ExecuteNonQuery();
                        }
                        // During Edit postbacks, Page_Load has already run BindGroupFields, so the
                        // name passed here is the HTML-encoded text it put into
                        // NewServiceGroupName.
                        SignalGroupReset(NewServiceGroupName.Text.Trim());
                    }
                }
            }
            CancelGroupChangesButton_Click(this, new EventArgs());
        }

        /// <summary>
        /// A missing SiteName in session and a null name both become empty strings before they are
        /// handed to SetDropDownListValues under the id amz.mws.group.reset.
        /// </summary>
        private void SignalGroupReset(string groupName)
        {
            var parms = new dsBaseClass()
            {
                SiteName = (Session["SiteName"] as string) ?? string.Empty,
                DropDownListId = "amz.mws.group.reset",
                DropDownListValue = groupName ?? string.Empty
            };
            ShipmentsPlugin.SetDropDownListValues(parms);
        }

        /// <summary>
        /// GridView hides the pager when all rows fit on one page; this keeps the bottom pager row
        /// shown anyway.
        /// </summary>
        protected void serviceGroupsGrid_PreRender(object sender, EventArgs e)
        {
            GridViewRow pagerRow = serviceGroupsGrid.BottomPagerRow;
            if (pagerRow != null && !pagerRow.Visible) { pagerRow.Visible = true; }
        }

        protected void serviceGroupsDataSource_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // Passes the filter box text to the select method's filterText parameter each time the
            // data source selects.
            e.InputParameters["filterText"] = filter.Text;
        }

        protected void filterButton_Click(object sender, EventArgs e)
        {
            ClearSelectedGroupPanel();
            serviceGroupsGrid.SelectedIndex = -1;
            serviceGroupsGrid.DataSourceID = "serviceGroupsDataSource";
            serviceGroupsGrid.DataBind();
            // Returns to the first page after rebinding, so a new filter does not open on a page
            // number that may no longer exist.
            serviceGroupsGrid.SetPageIndex(0);
        }

        protected void serviceGroupsGrid_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Only records the new page index; the grid's DataSourceID binding then loads that
            // page.
            serviceGroupsGrid.PageIndex = e.NewPageIndex;
        }

        protected void ClearSelectedGroupPanel()
        {
            SelectedGroupPanel.Visible = false;
            ServiceGroupDescription.Text = string.Empty;
            NewServiceGroupName.Text = string.Empty;
            // Binding a null source empties the services grid.
            GroupServicesGrid.DataSource = null;
            GroupServicesGrid.DataBind();
        }

        /// <summary>
        /// Called from the Object Data Source on the Service Groups Tab
        /// </summary>
        /// <returns></returns>
        public int GetCount(string filterText)
        {
            // No query is run here. The method returns the total that GetPageData stored in
            // HttpContext.Items for the current request, so GetPageData must run first in that
            // request. Otherwise, or if the stored value is not a boxed int, it returns 0.
            var countObj = HttpContext.Current.Items["Amazon.MWS.ServiceGroups.GetPageData"];
            if (countObj is int) { return (int)countObj; }
            return 0;
        }

        /// <summary>
        /// Called from the Object Data Source on the Service GroupsTab
        /// </summary>
        /// <returns></returns>
        public DataTable GetPageData(string filterText, int startRowIndex, int maximumRows)
        {
            // Turns the zero-based start index into a one-based row number. For example,
            // startRowIndex 20 with maximumRows 10 gives pageBegin 21 and pageEnd 31.
            var startRow = startRowIndex + 1;
            var endRow = startRow + maximumRows;

            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand("pelreto_AmzMwsFilterServiceGroups", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@criteria", filterText);
                    cmd.Parameters.AddWithValue("@pageBegin", startRow);
                    cmd.Parameters.AddWithValue("@pageEnd", endRow);
                    var result = new DataSet();
                    using (OleDbDataAdapter dataAdapter = new OleDbDataAdapter(cmd))
                    {
                        dataAdapter.Fill(result);
                    }
                    // The procedure returns two result sets: the page of rows in the first table,
                    // and in the second a single value that GetCount later returns as the total.
                    HttpContext.Current.Items["Amazon.MWS.ServiceGroups.GetPageData"] = result.Tables[1].Rows[0][0];

                    return result.Tables[0];
                }
            }
        }

        /// <summary>
        /// Compares GroupName exactly and casts the COUNT scalar straight to int. The result is
        /// true only when the count is exactly 1.
        /// </summary>
        protected bool GroupExists(string groupName)
        {
            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand("SELECT COUNT(1) FROM AMZ_MWS_GROUP WHERE GroupName = ?", conn))
                {
                    cmd.Parameters.AddWithValue("@GroupName", groupName);
                    return (int)cmd.ExecuteScalar() == 1;
                }
            }
        }

        /// <summary>
        /// Inserts only the name and description; GROUP_ID is not passed, and this method does not
        /// read back the new id.
        /// </summary>
        protected void AddGroup(string groupName, string description)
        {
            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand("INSERT INTO AMZ_MWS_GROUP (GroupName, Description) VALUES (?,?)", conn))
                {
                    cmd.Parameters.AddWithValue("@GroupName", groupName);
                    cmd.Parameters.AddWithValue("@Description", description);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Values are HTML-encoded before they go into the label and text boxes, and
        /// NewServiceGroupName copies the already-encoded label text. If no row matches, the fields
        /// are left as they were.
        /// </summary>
        protected void BindGroupFields(int groupId)
        {
            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand("SELECT * FROM AMZ_MWS_GROUP WHERE GROUP_ID = ?", conn))
                {
                    cmd.Parameters.AddWithValue("@GROUP_ID", groupId);
                    using (OleDbDataReader dr = cmd.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            serviceGroupName.Text = AntiXssEncoder.HtmlEncode(dr["GroupName"].ToString(), false);
                            NewServiceGroupName.Text = serviceGroupName.Text;
                            ServiceGroupDescription.Text = AntiXssEncoder.HtmlEncode(dr["Description"].ToString(), false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The grid shows the group's services with their names through an INNER JOIN. The
        /// drop-down of the remaining services is then rebuilt, so the two lists stay in step after
        /// each add or remove.
        /// </summary>
        protected void BindGroupServicesGrid(int groupId)
        {
            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand("SELECT i.*, s.ShippingServiceName FROM AMZ_MWS_GROUP_ITEM i INNER JOIN AMZ_MWS_SERVICE s ON i.ShippingServiceId = s.ShippingServiceId WHERE i.GROUP_ID = ?", conn))
                {
                    cmd.Parameters.AddWithValue("@GROUP_ID", groupId);
                    using (OleDbDataAdapter adapter = new OleDbDataAdapter(cmd))
                    {
                        var dataTable = new DataTable();
                        adapter.Fill(dataTable);
                        this.GroupServicesGrid.DataSource = dataTable;
                        this.GroupServicesGrid.DataBind();
                    }
                }
            }
            this.BindServices(groupId);
        }

        protected void AddServiceButton_Click(object sender, EventArgs e)
        {
            // Does nothing without a selected service; the GroupId check below also ends quietly
            // when it is missing or not numeric.
            if (String.IsNullOrEmpty(ServiceOptions.SelectedValue)) return;
            var QStrings = Request.QueryString;
            if (QStrings != null)
            {
                var groupIdString = QStrings["GroupId"];
                int groupId;
                if (!String.IsNullOrEmpty(groupIdString) && int.TryParse(groupIdString, out groupId))
                {
                    using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
                    {
                        conn.Open();
                        using (OleDbCommand cmd = new OleDbCommand("pelreto_AmzMwsAddGroupItem", conn))
                        {
                            cmd.CommandType = CommandType.StoredProcedure;
                            // The stored procedure's parameters are bound by position in the order
                            // added: group id first, then the selected service id as a string.
                            cmd.Parameters.AddWithValue("@GROUP_ID", groupId);
                            cmd.Parameters.AddWithValue("@ShippingSServiceId", ServiceOptions.SelectedValue);
                            cmd.ExecuteNonQuery();
                        }
                    }
                    SignalGroupReset(NewServiceGroupName.Text.Trim());
                    BindGroupServicesGrid(groupId);
                }
            }
        }

        protected void RemoveButton_Click(object sender, EventArgs e)
        {
            // Finds the clicked row's ShippingServiceId label through the button's naming
            // container. The id is passed to the delete as the label's text.
            var container = ((sender as Button).NamingContainer as GridViewRow);
            var serviceIdLabel = container.FindControl("ShippingServiceId") as Label;

            if (!String.IsNullOrEmpty(serviceIdLabel.Text))
            {
                var QStrings = Request.QueryString;
                if (QStrings != null)
                {
                    var groupIdString = QStrings["GroupId"];
                    int groupId;
                    if (!String.IsNullOrEmpty(groupIdString) && int.TryParse(groupIdString, out groupId))
                    {
                        using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
                        {
                            conn.Open();
                            using (OleDbCommand cmd = new OleDbCommand("DELETE FROM AMZ_MWS_GROUP_ITEM WHERE GROUP_ID = ? AND ShippingServiceId = ?", conn))
                            {
                                cmd.Parameters.AddWithValue("@GROUP_ID", groupId);
                                cmd.Parameters.AddWithValue("@ShippingServiceId", serviceIdLabel.Text);
                                cmd.ExecuteNonQuery();
                            }
                        }
                        SignalGroupReset(NewServiceGroupName.Text.Trim());
                        BindGroupServicesGrid(groupId);
                    }
                }
            }
        }
    }
}
