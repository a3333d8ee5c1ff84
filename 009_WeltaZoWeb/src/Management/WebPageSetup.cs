/*
 * Lets an administrator choose which fields appear on the Shipments form for each workstation, and
 * set their control type, label style and order. The field profile for the current site, form and
 * workstation is loaded into a DataSet. That DataSet is kept in session under WebPageSetup, shown
 * in a grid sorted by CTL_Position, and edited by add, delete and move actions. Each edit changes
 * the session DataSet and saves it through FormProfileHelper. When the profile belongs to the
 * default workstation, it is also pushed to every listed workstation. Each edit then calls Bind,
 * which rebuilds the field list and refreshes the session copy.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using WeltaZo.Plugins.Login;
using DataServices = WeltaZo.Web.Core.DataServices;
using WeltaZo.Plugins;
using System.Collections.Generic;
using System.IO;

namespace WeltaZo.Web.Management
{
	/// <summary>
	/// Registers the page under a display title and path through the ViewableForm attribute.
	/// </summary>
	[Components.ViewableForm("Shipments Page Setup", "Management/WebPageSetup", true)]
	public class WebPageSetup : BasePage
    {
        /// <summary>
        /// Supplies the site's workstation list that fills ddlWorkstation on the first load.
        /// </summary>
        DataServices dataServices = new DataServices();
        protected System.Web.UI.WebControls.ListBox lbx_FieldList;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected dsHeader DsHeader1;
        protected DropDownList ddlChooseForm;
        protected TextBox txtFormName;
        protected DropDownList ddlWorkstation;
        protected DropDownList ddlChooseField;
        protected DropDownList ddlControlType;
        protected TextBox txtFieldLabel;
        protected CheckBox chkLabelIsBold;
        protected Button btnAdd;
        protected DataGrid managementDataGrid;
        string dsConnection = Connections.WeltaZo;
        /// <summary>
        /// These CSS classes and pixel widths are written into every new row that btnAdd_Click
        /// creates.
        /// </summary>
        readonly string LabelCssClass = @"Label";
        readonly int LabelWidthPx = 115;
        readonly string TextBoxCssClass = @"TextBox";
        readonly int TextBoxWidthPx = 233;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // The lists are built only on the first request, because postbacks keep their items
            // through view state.
            if (!IsPostBack)
            {
                ddlChooseForm.Items.Add(new ListItem("Shipments", "Shipments"));
                ddlChooseForm.SelectedIndex = 0;
                txtFormName.Text = ddlChooseForm.SelectedItem.Text;
                txtFormName.Enabled = false;

                ddlControlType.Items.Add(new ListItem("Text Box", "TextBox"));
                ddlControlType.Items.Add(new ListItem("Drop Down List", "DropDownList"));
                ddlControlType.Items.Add(new ListItem("Check Box", "CheckBox"));
                ddlControlType.SelectedIndex = 0;

                DataSet ds = dataServices.ListWorkStationsBySite(CurrentSiteName);
                ddlWorkstation.DataSource = ds;
                ddlWorkstation.DataTextField = "WorkstationName";
                ddlWorkstation.DataBind();
                // Adds an "All (default)" entry with the value default at the top only when the
                // site data has no item whose text is default. This way Bind always has a
                // workstation selected.
                if (ddlWorkstation.Items.FindByText("default") == null)
                {
                    ddlWorkstation.Items.Insert(0, new ListItem("All (default)", "default"));
                }
                // Bind runs last because it reads the form name and the workstation that were just
                // set.
                Bind();
            }
        }

        private void BindBaseClassFields()
        {
            // BindingHelper fills the field choices, and the Dorveren-only field is added only
            // when its assembly file is present.
            BindingHelper.BindBaseClass(ddlChooseField);
            if (IsDorveren())
            {
                ddlChooseField.Items.Add("DorverenOrderType");
            }
            ddlChooseField.SelectedIndex = 0;
        }
        
        private void Bind()
        {
            BindBaseClassFields();
            // The profile is looked up by site, form name and selected workstation value. When
            // there is no profile, the session copy is cleared, so the add, delete and move
            // handlers do nothing until a profile exists.
            var ds = Components.FormProfileHelper.GetFormProfile(CurrentSiteName, txtFormName.Text, ddlWorkstation.SelectedItem.Value);
            if (ds == null || ds.Tables.Count == 0)
            {
                Session["WebPageSetup"] = null;
                return;
            }

            // Removes each field that is already on the profile from the choices, so a field can
            // be placed only once per profile.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                BindingHelper.RemoveItemByText(ddlChooseField, dr["TextBox_ID"].ToString());
            }

            Session["WebPageSetup"] = ds;
            // The grid shows the current rows ordered by CTL_Position, which is the order that the
            // move and delete handlers keep consecutive.
            managementDataGrid.DataSource = new DataView(ds.Tables[0], string.Empty, "CTL_Position", DataViewRowState.CurrentRows);
            managementDataGrid.DataBind();
        }

        private static bool IsDorveren()
        {
            // Only checks whether the file WeltaZo.Dorveren.dll exists in the application domain's
            // relative search path.
            FileInfo fi = new FileInfo(Path.Combine(AppDomain.CurrentDomain.RelativeSearchPath, "WeltaZo.Dorveren.dll"));
            return fi.Exists;
        }

        #region Web Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {    
            managementDataGrid.DeleteCommand += new DataGridCommandEventHandler(managementDataGrid_DeleteCommand);
        }
		#endregion

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Nothing is added while the first entry of the field list is selected.
            if (ddlChooseField.SelectedIndex <= 0)
            {
                return;
            }

            var ds = Session["WebPageSetup"] as DataSet;
            if (ds == null || ds.Tables.Count == 0) { return; }

			int nextPos = NextPosition();
            var newRow = ds.Tables[0].NewRow();
            // An empty label falls back to the field name.
            var labelName = txtFieldLabel.Text.Length > 0 ? txtFieldLabel.Text : ddlChooseField.Text;
            newRow[@"PageSetupName"] = txtFormName.Text;
            newRow[@"ControlType"] = ddlControlType.SelectedItem.Value;
            newRow[@"CTL_Position"] = nextPos;
            newRow[@"TextBox_ID"] = ddlChooseField.Text;
            // The label id joins lbl, the label text and a random number; for a label "Weight" it
            // is lblWeight followed by that number.
            newRow[@"Label_ID"] = string.Format(@"lbl{0}{1}", labelName, Components.AppHelper.GetRandomNumber());
            newRow[@"LabelName"] = labelName;
            newRow[@"TextBoxName"] = string.Empty;
            newRow[@"TextBoxCssClass"] = this.TextBoxCssClass;
            newRow[@"LabelCssClass"] = this.LabelCssClass;
            newRow[@"TextBold"] = false;
            newRow[@"LabelBold"] = chkLabelIsBold.Checked;
            newRow[@"LabelWidth"] = this.LabelWidthPx;
            newRow[@"TextBoxWidth"] = this.TextBoxWidthPx;
            newRow[@"SiteName"] = CurrentSiteName;
            newRow[@"WorkstationProfile"] = ddlWorkstation.SelectedItem.Value;

            ds.Tables[0].Rows.Add(newRow);

            // The save uses the page setup and workstation taken from the table's first row.
            string pageSetupName = ds.Tables[0].Rows[0][@"PageSetupName"].ToString();
            string workstationName = ds.Tables[0].Rows[0][@"WorkstationProfile"].ToString();

            Components.FormProfileHelper.Add(CurrentSiteName, pageSetupName, workstationName, ds);
            // A change to the default profile is copied to every workstation value in the dropdown
            // through Refresh.
            if (IsDefaultWorkstationName(workstationName))
            {
                Components.FormProfileHelper.Refresh(CurrentSiteName, pageSetupName, WorkstationNames);
            }

            // The inputs are reset and the page is rebound, so the field just added leaves the
            // choices.
            ddlChooseForm.SelectedIndex = 0;
            ddlControlType.SelectedIndex = 0;
            ddlChooseField.SelectedIndex = 0;
            txtFieldLabel.Text = string.Empty;
            chkLabelIsBold.Checked = false;

            Bind();
        }

        /// <summary>
        /// Collects the value of every workstation item, including default, for Refresh.
        /// </summary>
        IEnumerable<string> WorkstationNames
        {
            get
            {
                List<string> names = new List<string>();
                foreach (ListItem item in ddlWorkstation.Items)
                {
                    names.Add(item.Value);
                }
                return names;
            }
        }

        static bool IsDefaultWorkstationName(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }
            // The comparison ignores case, so "Default" counts as the default workstation, while
            // null or empty does not.
            return string.Compare(value, "default", true) == 0;
        }

        protected void ddlChooseField_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtFieldLabel.Text = ddlChooseField.SelectedItem.Text;
		}

        private int NextPosition()
        {
            var ds = Session["WebPageSetup"] as DataSet;
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return 1;
            }

            // Finds the highest position among rows of the selected workstation, with any single
            // quote doubled for the filter syntax, so O'Neil becomes 'O''Neil'. If the positions
            // are 1, 2 and 3, the result is 4, and a table with no matching rows gives 1. The cast
            // requires CTL_Position to be an integer column.
            var max = ds.Tables[0].Compute("Max(CTL_Position)", "WorkstationProfile='" + ddlWorkstation.SelectedItem.Value.Replace("'", "''") + "'");
            if (max == null || max == DBNull.Value)
            {
                return 1;
            }

            return ((int)max) + 1;
        }

        private void managementDataGrid_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            var ds = Session["WebPageSetup"] as DataSet;
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return;
            }

            // The position is read from the eighth grid cell, so that column's place in the grid
            // must not change.
            int pos = int.Parse(e.Item.Cells[7].Text.Trim());
            var r = FindFirstByPosition(ds.Tables[0], pos);
            string workstationName = r["WorkstationProfile"].ToString();
            ds.Tables[0].Rows.Remove(r);
            // Closes the gap left by the removed row: deleting position 2 from positions 1 to 4
            // moves 3 and 4 down to 2 and 3.
            foreach (var dr in ds.Tables[0].Select("CTL_Position > " + pos.ToString()))
            {
                dr["CTL_Position"] = int.Parse(dr["CTL_Position"].ToString()) - 1;
            }

            // Commits the removal and renumbering so that the saved DataSet holds only current
            // rows.
            ds.Tables[0].AcceptChanges();

            if (ds.Tables[0].Rows.Count > 0)
            {
                string newPageSetupName = ds.Tables[0].Rows[0][@"PageSetupName"].ToString();
                string newWorkstationName = ds.Tables[0].Rows[0][@"WorkstationProfile"].ToString();

                Components.FormProfileHelper.Add(CurrentSiteName, newPageSetupName, newWorkstationName, ds);
                if (IsDefaultWorkstationName(newWorkstationName))
                {
                    Components.FormProfileHelper.Refresh(CurrentSiteName, newPageSetupName, WorkstationNames);
                }
            }
            else
            {
                // When the last row is removed, the Shipments profile for that workstation is
                // deleted. The dropdown then goes back to its first item, so Bind reloads that
                // workstation.
                string pageSetupName = @"Shipments";
                string workstationName2 = workstationName;
                Components.FormProfileHelper.DeleteAllForWorkstation(CurrentSiteName, pageSetupName, workstationName2);
                if (IsDefaultWorkstationName(workstationName2))
                {
                    Components.FormProfileHelper.Refresh(CurrentSiteName, pageSetupName, WorkstationNames);
                }
                ddlWorkstation.SelectedIndex = 0;
            }

            Bind();
        }
        protected void managementDataGrid_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            // Delete is left to managementDataGrid_DeleteCommand, which is wired in
            // InitializeComponent.
            if (e.CommandName == "Delete")
                return;

            var ds = Session["WebPageSetup"] as DataSet;
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return;
            }
            int pos = int.Parse(e.Item.Cells[7].Text);
            var r = FindFirstByPosition(ds.Tables[0], pos);
            if (r == null) { return; }

            // move up
            if (e.CommandName == @"MoveUp" && e.Item.ItemIndex > 0)
            {
                // Swaps positions with the row above: moving position 3 up gives it 2 and gives
                // the former row 2 the value 3. If there is no row above, nothing changes.
                var rSource = FindFirstByPosition(ds.Tables[0], pos - 1);
                if (rSource == null)
                {
                    return;
                }
                r[@"CTL_Position"] = pos - 1;
                rSource[@"CTL_Position"] = pos;
            }

            // move down
            if (e.CommandName == @"MoveDown" && e.Item.ItemIndex < ds.Tables[0].Rows.Count)
            {
                // Swaps positions with the next row down. The move stops when no row has pos + 1,
                // which is the case for the last row.
                var rSource = FindFirstByPosition(ds.Tables[0], pos + 1);
                if (rSource == null)
                {
                    return;
                }
                r[@"CTL_Position"] = pos + 1;
                rSource[@"CTL_Position"] = pos;
            }
            ds.Tables[0].AcceptChanges();

            string pageSetupName = ds.Tables[0].Rows[0][@"PageSetupName"].ToString();
            string workstationName = ds.Tables[0].Rows[0][@"WorkstationProfile"].ToString();

            Components.FormProfileHelper.Add(CurrentSiteName, pageSetupName, workstationName, ds);
            if (IsDefaultWorkstationName(workstationName))
            {
                Components.FormProfileHelper.Refresh(CurrentSiteName, pageSetupName, WorkstationNames);
            }
            Bind();
        }

        DataRow FindFirstByPosition(DataTable source, int pos)
        {
            if (source == null) { return null; }
            // Returns the first row at the given position, or null when the table is null or has
            // no row there.
            var rs = source.Select(@"CTL_Position=" + pos.ToString());
            if (rs == null || rs.Length == 0) { return null; }
            return rs[0];
        }

        protected void ddlWorkstation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the workstation reloads its own profile and its list of unused fields.
            Bind();
        }


    }
}
