/*
 * Edits the field layout of a site's form profile, one workstation profile at a time. Each row in
 * the grid is a label and a control, ordered by CTL_Position. Bind reloads the profile, keeps it
 * in Session["GenericFormSetup"], and limits the field drop-down to fields not yet used. The add,
 * delete and move handlers work on that session copy and save the whole DataSet through
 * AddWebPageSetup before calling Bind again. Positions are kept as a gap-free 1..n sequence,
 * because moving and renumbering rely on the neighbours being exactly one apart.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web.UI.WebControls;
using WeltaZo.Plugins;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;

namespace WeltaZo.Web.Management
{
    public partial class GenericFormSetup : BasePage
    {
        /// <summary>
        /// These fixed CSS classes and pixel widths are written into each new field row.
        /// </summary>
        private readonly string LabelCssClass = "Label";
        private readonly int LabelWidthPx = 115;
        private readonly string TextBoxCssClass = "TextBox";
        private readonly int TextBoxWidthPx = 233;
        private DataServices dataServices = new DataServices();
        private string dsConnection = Connections.WeltaZo;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadFormList();
                ListItem li = ddlChooseForm.Items.FindByValue("Generic Form");
                if (li == null)
                {
                    // "Generic Form" is added at the top and selected when the site has no profile
                    // by that name.
                    ddlChooseForm.Items.Insert(0, new ListItem("Generic Form", "Generic Form"));
                    ddlChooseForm.SelectedIndex = 0;
                }
                else
                {
                    li.Selected = true;
                }
                txtFormName.Text = ddlChooseForm.SelectedItem.Text;
                txtFormName.Enabled = true;

                ddlControlType.Items.Add(new ListItem("Text Box", "TextBox"));
                ddlControlType.Items.Add(new ListItem("Check Box", "CheckBox"));
                ddlControlType.SelectedIndex = 0;

                DataSet ds = dataServices.ListWorkStationsBySite(CurrentSiteName);

                ddlWorkstation.DataSource = ds;
                ddlWorkstation.DataTextField = "WorkstationName";
                ddlWorkstation.DataBind();
                if (ddlWorkstation.Items.FindByText("default") == null)
                {
                    // The "All (default)" entry stores the value "default". It is added only when
                    // no workstation is already named "default".
                    ddlWorkstation.Items.Insert(0, new ListItem("All (default)", "default"));
                }
                // The workstation choice is disabled, so every profile edited here uses the item
                // selected above.
                ddlWorkstation.Enabled = false;
                Bind();
            }
        }

        private void BindBaseClassFields()
        {
            BindingHelper.BindBaseClass(ddlChooseField);

            if (IsDorveren())
            {
                // DorverenOrderType is offered only when the WeltaZo.Dorveren.dll assembly is
                // present in the search path.
                ddlChooseField.Items.Add("DorverenOrderType");
            }

            ddlChooseField.SelectedIndex = 0;
        }

        private void Bind()
        {
            BindBaseClassFields();

            DataSet ds = dataServices.ListFormProfileBySite(CurrentSiteName, txtFormName.Text, ddlWorkstation.SelectedValue);
            if (ds == null || ds.Tables.Count == 0)
            {
                // The session copy is replaced even when nothing was loaded. In that case the grid
                // is not rebound.
                Session["GenericFormSetup"] = ds;
                return;
            }
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // Fields already on the form are removed from the choices, so a field cannot be
                // placed twice.
                BindingHelper.RemoveItemByText(ddlChooseField, row["TextBox_ID"].ToString());
            }

            Session["GenericFormSetup"] = ds;
            // The grid shows the rows sorted by CTL_Position, not in the order they were stored.
            managementDataGrid.DataSource = new DataView(ds.Tables[0], string.Empty, "CTL_Position", DataViewRowState.CurrentRows);
            managementDataGrid.DataBind();
        }

        private static bool IsDorveren()
        {
           return new System.IO.FileInfo(System.IO.Path.Combine(AppDomain.CurrentDomain.RelativeSearchPath, @"WeltaZo.Dorveren.dll")).Exists;
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            managementDataGrid.DeleteCommand += managementDataGrid_DeleteCommand;
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            this.Page.Validate();
            // With no listed field and no user-defined name, the three validators are marked
            // invalid, and the IsValid check below then stops the handler.
            if (ddlChooseField.SelectedIndex <= 0 && string.IsNullOrEmpty(txtUserDefined.Text))
            {
                cvChooseField.IsValid = false;
                cvUdf.IsValid = false;
                cvDataField.IsValid = false;
            }
            if (!this.Page.IsValid) return;

            // The profile is read again and put into the session before NextPosition runs, so the
            // new position is based on stored data.
            DataSet ds = dataServices.ListFormProfileBySite(CurrentSiteName, txtFormName.Text, ddlWorkstation.SelectedValue);
            Session["GenericFormSetup"] = ds;
            if (ds == null || ds.Tables.Count == 0) return;

            int position = NextPosition();

            DataRow row = ds.Tables[0].NewRow();

            string fieldLabel = txtFieldLabel.Text.Length > 0
                                    ? txtFieldLabel.Text
                                    : ddlChooseField.Text;

            row["PageSetupName"] = txtFormName.Text;
            row["ControlType"] = ddlControlType.SelectedItem.Value;
            row["CTL_Position"] = position;
            // A user-defined name, if given, replaces the chosen field as the control id.
            row["TextBox_ID"] = string.IsNullOrEmpty(txtUserDefined.Text) ? ddlChooseField.Text : txtUserDefined.Text;
            // The label id is "lbl" followed by the label text and a random number. For the label
            // "Weight" it reads "lblWeight" with the number appended.
            row["Label_ID"] = string.Format("lbl{0}{1}", fieldLabel, AppHelper.GetRandomNumber());
            row["LabelName"] = fieldLabel;
            row["TextBoxName"] = string.Empty;
            row["TextBoxCssClass"] = this.TextBoxCssClass;
            row["LabelCssClass"] = this.LabelCssClass;
            row["TextBold"] = false;
            row["LabelBold"] = chkLabelIsBold.Checked;
            row["LabelWidth"] = this.LabelWidthPx;
            row["TextBoxWidth"] = this.TextBoxWidthPx;
            row["SiteName"] = CurrentSiteName;
            row["WorkstationProfile"] = ddlWorkstation.SelectedValue;
            ds.Tables[0].Rows.Add(row);

            dataServices.AddWebPageSetup(CurrentSiteName, ds);

            // Resetting the form drop-down does not change txtFormName, so the Bind below shows
            // the same form again.
            ddlChooseForm.SelectedIndex = 0;
            ddlControlType.SelectedIndex = 0;
            ddlChooseField.SelectedIndex = 0;
            txtFieldLabel.Text = string.Empty;
            chkLabelIsBold.Checked = false;

            Bind();
        }

        protected void ddlChooseField_SelectedIndexChanged(object sender, EventArgs e)
        {
            txtFieldLabel.Text = ddlChooseField.SelectedItem.Text;
        }

        private int NextPosition()
        {
            var ds = Session["GenericFormSetup"] as DataSet;
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) return 1;

            // Quotes are doubled so the filter stays valid for names containing an apostrophe.
            // With positions 1, 2 and 3 the max is 3 and the result is 4. With no matching rows
            // Compute returns DBNull and the result is 1.
            object o = ds.Tables[0].Compute("Max(CTL_Position)", "PageSetupName='" + txtFormName.Text.Replace("'", "''") + "'");
            if (o == null || o == DBNull.Value) return 1;
            else return (int)o + 1;
        }

        private void managementDataGrid_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            var ds = Session["GenericFormSetup"] as DataSet;
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) return;

            // Cell 7 of each grid row holds the CTL_Position value.
            int position = int.Parse(e.Item.Cells[7].Text.Trim());
            DataRow deletedRow = FindFirstByPosition(ds.Tables[0], position);
            string profile = deletedRow["WorkstationProfile"].ToString();
            ds.Tables[0].Rows.Remove(deletedRow);

            // Update any positions to being reorder..
            foreach (DataRow r in ds.Tables[0].Select("CTL_Position > " + position))
            {
                r["CTL_Position"] = int.Parse(r["CTL_Position"].ToString()) - 1;
            }

            ds.Tables[0].AcceptChanges();
            if (ds.Tables[0].Rows.Count > 0)
            {
                dataServices.AddWebPageSetup(CurrentSiteName, ds);
            }
            else
            {
                // When the last row is gone, the workstation's whole setup is deleted instead of
                // saving an empty set, and the workstation choice goes back to its first item.
                dataServices.DeleteWebPageSetupForWorkstation(CurrentSiteName, profile);
                ddlWorkstation.SelectedIndex = 0;
            }
            Bind();
        }

        protected void managementDataGrid_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            // Delete is handled by managementDataGrid_DeleteCommand, which InitializeComponent
            // wires up. The grid raises this handler too for that command, so it returns here.
            if (e.CommandName == "Delete") return;

            var ds = Session["GenericFormSetup"] as DataSet;
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) return;

            int position = int.Parse(e.Item.Cells[7].Text);
            DataRow currentRow = FindFirstByPosition(ds.Tables[0], position);
            if (currentRow == null) return;

            // Move Up button clicked
            if (e.CommandName == "MoveUp" && e.Item.ItemIndex > 0)
            {
                // Moving swaps positions with the neighbour exactly one step away. For position 3,
                // this row becomes 2 and the row at 2 becomes 3. At either end no neighbour is
                // found, and the handler returns without saving.
                DataRow prevRow = FindFirstByPosition(ds.Tables[0], position - 1);
                if (prevRow == null) return;
                currentRow["CTL_Position"] = position - 1;
                prevRow["CTL_Position"] = position;
            }

            // Move Down button clicked
            if (e.CommandName == "MoveDown" && e.Item.ItemIndex < ds.Tables[0].Rows.Count)
            {
                DataRow nextRow = FindFirstByPosition(ds.Tables[0], position + 1);
                if (nextRow == null) return;
                currentRow["CTL_Position"] = position + 1;
                nextRow["CTL_Position"] = position;
            }

            ds.Tables[0].AcceptChanges();
            dataServices.AddWebPageSetup(CurrentSiteName, ds);

            Bind();
        }

        private DataRow FindFirstByPosition(DataTable source, int pos)
        {
            if (source == null) return null;
            // If several rows share a position, only the first one found is returned. No match
            // gives null.
            DataRow[] foundRows = source.Select("CTL_Position=" + pos);
            if (foundRows == null || foundRows.Length == 0) return null;
            return foundRows[0];
        }

        protected void ddlWorkstation_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
        }

        private void LoadFormList()
        {
            ddlChooseForm.Items.Clear();
            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                // 'Shipments' is left out of the form choices. The list is sorted by the single
                // selected column.
                string sql = "Select distinct PageSetupName from rstFormProfile where " +
                             "PageSetupName <> 'Shipments' and SiteName=? order by 1";
                using (OleDbCommand cmd = new OleDbCommand(sql, conn))
                {
                    // OleDb binds '?' placeholders by position, so the parameter name is only a
                    // label. A missing site name in the session is sent as an empty string.
                    cmd.Parameters.AddWithValue("@SiteName", Session["SiteName"] as string ?? string.Empty);
                    OleDbDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        ddlChooseForm.Items.Add(reader.GetString(0));
                    }
                }
            }
        }

        protected void ddlChooseForm_SelectedIndexChanged(object sender, EventArgs e)
        {
            txtFormName.Text = ddlChooseForm.SelectedItem.Text;
            Bind();
        }
    }
}
