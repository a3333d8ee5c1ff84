/*
 * Builds a list of hazardous-material rows for the current package in the session's dsBaseClass
 * HazmatDataSet and shows them in DataGrid1. On first load it fills the lookup dropdown from the
 * site's global hazmat records, merges open package items when the set is empty, and binds the
 * grid. Picking a lookup entry fills the form from the global record, and the grid's Edit command
 * fills it from the session row. Add writes the form into a new or matching row and can save it
 * back to the managed item store. Page_Load must run first on each request, because it reloads
 * dsBase from session for the add, edit and delete handlers.
 */
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;
using WeltaZo.Web.Core.Engine;
using WeltaZo.Web.ManageItems;
using WeltaZo.Web.Support;
using System;
using System.Data;
using System.Linq;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace WeltaZo.Web
{
    public class HazmatFDXG : BasePage
    {
        /// <summary>
        /// Replaced on each lookup selection by the record returned from glh, so it holds only the
        /// last loaded global item.
        /// </summary>
        private dsGlobalHazmat globalHazmat = new dsGlobalHazmat();
        /// <summary>
        /// Source for both the lookup dropdown entries and the global properties loaded into the
        /// form.
        /// </summary>
        private dsSpecialServices glh = new dsSpecialServices();
        /// <summary>
        /// Not kept in view state; Page_Load reads it from session on every request, postbacks
        /// included.
        /// </summary>
        dsBaseClass dsBase;

        protected HtmlForm Form1;
        protected dsHdrNoMenu DsHdrNoMenu1;
        protected LinkButton btnClose;
        protected DropDownList ddlItemLookupID;
        protected TextBox GHProperShippingName;
        protected TextBox GHTechnicalName;
        protected TextBox GHClassDivisionNumber;
        protected TextBox GHUNIDNumber;
        protected TextBox GHSubRiskClass;
        protected TextBox GHQuantity;
        protected DropDownList ddlUnitOfMeasure;
        protected TextBox GHPackingType;
        protected TextBox GHPackingGroup;
        protected CustomValidator GHPackingGroupValidator;
        protected TextBox GHPackagingType;
        protected TextBox GHLabelsRequired;
        protected TextBox GHAuthorizedContactName;
        protected TextBox GHEmergencyPhone;
        protected TextBox GHEmergencyPhoneContact;
        protected CheckBox SaveItem;
        protected Button btnAdd;
        protected Button btnReset;
        protected Label PageFeedBack;
        protected DataGrid DataGrid1;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // A missing session entry throws here, which the catch below turns into the
                // generic error message.
                dsBase = this.Session["dsBase"] as dsBaseClass;
                if (dsBase == null)
                {
                    throw new ArgumentNullException("dsBase");
                }

                // Only direct children of Form1 are visited. InputAttributes puts the class on the
                // rendered input element rather than on its wrapper.
                foreach (object o in Form1.Controls)
                {
                    if (o is CheckBox)
                    {
                        (o as CheckBox).InputAttributes.Add("class", "Flag");
                    }
                }

                // On postbacks the dropdown items and grid rows come back from view state, so they
                // are only built here.
                if (!this.Page.IsPostBack)
                {
                    FillLists();

                    DataSet ds = glh.GetAllGlobalHazmat(this.CurrentSiteName);


                    // When the global query returns no rows, the dropdown is left as declared in
                    // markup.
                    if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        ddlItemLookupID.Items.Clear();
                        // The placeholder sits at index 0 with value "-1", which is why the
                        // handlers test SelectedIndex > 0 to detect a real choice.
                        ddlItemLookupID.Items.Add(new ListItem("-- Select -- ", "-1"));

                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            // Text and value are both the lookup ID, so code reading
                            // SelectedItem.Text or SelectedValue gets the same string.
                            ddlItemLookupID.Items.Add(new ListItem(ds.Tables[0].Rows[i]["GHItemLookupID"].ToString(), ds.Tables[0].Rows[i]["GHItemLookupID"].ToString()));
                        }
                    }

                    // Package items are merged in only while the session set has no rows; existing
                    // rows are shown as they are.
                    if (!AppHelper.HasRows(dsBase.HazmatDataSet))
                    {
                        PackageHazmatHelper.MergeOpenPackageItems(dsBase);
                    }

                    // Checked again because the merge above may have added rows.
                    if (AppHelper.HasRows(dsBase.HazmatDataSet))
                    {
                        DataGrid1.DataSource = dsBase.HazmatDataSet.Tables[0].DefaultView;
                        DataGrid1.DataBind();
                    }

                    btnClose.Attributes.Add("onclick", "javascript:window.close();");

                    // Stays disabled until a real lookup entry is chosen in
                    // ddlItemLookupID_SelectedIndexChanged.
                    this.SaveItem.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                // An existing TransactionException is logged as is; any other exception is wrapped
                // first.
                var transEx = ex as TransactionException ?? new TransactionException(ex);
                new TransactionExceptionLogger().Log(transEx);
                ShowFeedBack("An unexpected error occurred", true);
            }
        }

        protected void ShowFeedBack(string message, bool isError)
        {
            this.PageFeedBack.Text = message;
            this.PageFeedBack.CssClass = (isError) ? "FeedBackError" : "FeedBackSuccess";
            this.PageFeedBack.Visible = true;
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            bool isNew;
            var item = GetNewOrExistingHazmatItem(this.dsBase, out isNew);

            // The package record is keyed by shipping and technical name, so if either changed
            // (case-insensitively) the record under the old pair is removed before the row is
            // overwritten. Example: a row "Paint"/"Latex" edited to "Paint"/"Oil" deletes the
            // "Paint"/"Latex" record.
            if (!isNew)
            {
                if (string.Compare(item.GHProperShippingName, this.GHProperShippingName.Text, true) != 0
                    || string.Compare(item.GHTechnicalName, this.GHTechnicalName.Text, true) != 0)
                {
                    //delete the current hazmat row from the include hza table for current package
                    PackageHazmatHelper.DeleteIfExists(this.dsBase.SiteName, this.dsBase.OrderNumber,
                                                       this.dsBase.ShipmentNumber, this.dsBase.CurrentPackage,
                                                       item.GHProperShippingName, item.GHTechnicalName);
                }
            }

            // Every field is overwritten from the form, and the regulation indicator is always set
            // to "ORM-D". Unlike the other text fields, the packing group is stored without
            // trimming.
            item.SiteName = this.CurrentSiteName;
            item.GHRegulationIndicator = "ORM-D";
            item.GHProperShippingName = this.GHProperShippingName.Text.Trim();
            item.GHTechnicalName = this.GHTechnicalName.Text.Trim();
            item.GHClassDivisionNumber = this.GHClassDivisionNumber.Text.Trim();
            item.GHSubriskClass = this.GHSubRiskClass.Text.Trim();
            item.GHUNIDNumber = this.GHUNIDNumber.Text.Trim();
            item.GHQuantity = InputHelper.MakeDecimalOrZero(this.GHQuantity.Text);
            item.GHUnitOfMeasure = this.ddlUnitOfMeasure.SelectedItem.Value.Trim();
            item.GHPackingGroup = this.GHPackingGroup.Text;
            item.GHPackagingType = this.GHPackagingType.Text.Trim();
            item.GHEmergencyPhone = GHEmergencyPhone.Text.Trim();
            item.GHEmergencyPhoneContact = GHEmergencyPhoneContact.Text.Trim();
            item.GHPackingType = this.GHPackingType.Text.Trim();
            item.GHLabelsRequired = this.GHLabelsRequired.Text.Trim();
            item.GHAuthorizedContactName = this.GHAuthorizedContactName.Text.Trim();
            // Commits the row added by MakeNew or the edits above, so their row state becomes
            // Unchanged.
            this.dsBase.HazmatDataSet.HazmatTable.AcceptChanges();
            this.dsBase.IsHazmat = true;

            // Copies only the columns the managed item table shares with the hazmat table, into
            // that table's first row, and then saves it.
            if (this.SaveItem.Checked)
            {
                System.Data.DataTable table = ManageItemHelper.FindItem(this.CurrentSiteName, this.ddlItemLookupID.SelectedItem.Text, ManageItemEnum.Hazmat);
                foreach (DataColumn column in table.Columns)
                {
                    if (this.dsBase.HazmatDataSet.Tables[0].Columns.Contains(column.ColumnName))
                    {
                        table.Rows[0][column.ColumnName] = item[column.ColumnName];
                    }
                }

                ManageItemHelper.SaveItem(table, ManageItemEnum.Hazmat);
            }

            // The grid is rebound before ResetForm clears the inputs. The empty success message
            // replaces any earlier error text.
            this.DataGrid1.DataSource = this.dsBase.HazmatDataSet.Tables[0].DefaultView;
            this.DataGrid1.DataBind();
            ResetForm();
            this.ShowFeedBack(string.Empty, false);
        }

        /// <summary>
        /// If the value is not in the list, the current selection is left untouched.
        /// </summary>
        void SetListSelection(DropDownList list, string value)
        {
            var item = list.Items.FindByValue(value);
            if (item != null)
            {
                list.ClearSelection();
                item.Selected = true;
            }
        }

        /// <summary>
        /// The row key is the selected lookup ID when a real entry is chosen, and otherwise the
        /// untrimmed shipping name and technical name joined together. Example: "Paint" and "Latex"
        /// give the key "PaintLatex". Matching is case-insensitive, and a key with no match gets a
        /// new row.
        /// </summary>
        HazmatDataSet.HazmatTableRow GetNewOrExistingHazmatItem(dsBaseClass dsBase, out bool isNew)
        {
            if (this.ddlItemLookupID.SelectedIndex > 0)
            {
                var row = dsBase.HazmatDataSet.HazmatTable.FirstOrDefault(x => string.Compare(x.GHItemLookupID, this.ddlItemLookupID.SelectedValue, true) == 0);
                if (row != null)
                {
                    isNew = false;
                    return row;
                }
                else
                {
                    isNew = true;
                    return MakeNew(dsBase, this.ddlItemLookupID.SelectedValue);
                }
            }

            var existingItem = dsBase.HazmatDataSet.HazmatTable.FirstOrDefault(x => string.Compare(x.GHItemLookupID, this.GHProperShippingName.Text + this.GHTechnicalName.Text, true) == 0);
            if (existingItem != null)
            {
                isNew = false;
                return existingItem;
            }
            else
            {
                isNew = true;
                return MakeNew(dsBase, this.GHProperShippingName.Text + this.GHTechnicalName.Text);
            }
        }

        /// <summary>
        /// The row is added to the table before its fields are filled, so btnAdd_Click fills a row
        /// that is already in HazmatTable.
        /// </summary>
        HazmatDataSet.HazmatTableRow MakeNew(dsBaseClass dsBase, string id)
        {
            var item = dsBase.HazmatDataSet.HazmatTable.NewHazmatTableRow();
            item.GHItemLookupID = id;
            dsBase.HazmatDataSet.HazmatTable.AddHazmatTableRow(item);
            return item;
        }

        /// <summary>
        /// Looks the global record up by its lookup ID and copies its values into the form,
        /// selecting the unit of measure only if that value is in the list.
        /// </summary>
        private void LoadHazmatForm(String sGHItemLookupID)
        {
            this.globalHazmat = this.glh.SetGlobalHazmatProperties(this.CurrentSiteName, sGHItemLookupID);

            this.GHProperShippingName.Text = this.globalHazmat.GHProperShippingName;
            this.GHTechnicalName.Text = this.globalHazmat.GHTechnicalName;
            this.GHClassDivisionNumber.Text = this.globalHazmat.GHClassDivisionNumber;
            this.GHSubRiskClass.Text = this.globalHazmat.GHSubriskClass;
            this.GHUNIDNumber.Text = this.globalHazmat.GHUNIDNumber;
            this.GHQuantity.Text = this.globalHazmat.GHQuantity.ToString();
            this.GHPackingGroup.Text = this.globalHazmat.GHPackingGroup;
            this.GHPackingType.Text = this.globalHazmat.GHPackingType;
            this.GHPackagingType.Text = this.globalHazmat.GHPackagingType;
            this.GHLabelsRequired.Text = this.globalHazmat.GHLabelsRequired;
            this.GHEmergencyPhone.Text = this.globalHazmat.GHEmergencyPhone;
            this.GHEmergencyPhoneContact.Text = this.globalHazmat.GHEmergencyPhoneContact;
            this.SetListSelection(this.ddlUnitOfMeasure, this.globalHazmat.GHUnitOfMeasure);
        }

        /// <summary>
        /// When the row's ID is not among the dropdown values, nothing stays selected, so
        /// SelectedIndex reads 0 and btnAdd_Click builds the key from the names instead. Example:
        /// ID "PaintLatex" with unchanged names matches the same row again.
        /// </summary>
        private void LoadHazmatForm(HazmatDataSet.HazmatTableRow item)
        {
            this.ddlItemLookupID.ClearSelection();
            var listItem = this.ddlItemLookupID.Items.FindByValue(item.GHItemLookupID);
            if (listItem != null)
                listItem.Selected = true;

            this.GHProperShippingName.Text = item.GHProperShippingName;
            this.GHTechnicalName.Text = item.GHTechnicalName;
            this.GHClassDivisionNumber.Text = item.GHClassDivisionNumber;
            this.GHSubRiskClass.Text = item.GHSubriskClass;
            this.GHUNIDNumber.Text = item.GHUNIDNumber;
            this.GHQuantity.Text = item.GHQuantity.ToString();
            this.GHPackingGroup.Text = item.GHPackingGroup;
            this.GHPackingType.Text = item.GHPackingType;
            this.GHPackagingType.Text = item.GHPackagingType;
            this.GHLabelsRequired.Text = item.GHLabelsRequired;
            this.GHEmergencyPhone.Text = item.GHEmergencyPhone;
            this.GHEmergencyPhoneContact.Text = item.GHEmergencyPhoneContact;
            this.SetListSelection(ddlUnitOfMeasure, item.GHUnitOfMeasure);
        }

        /// <summary>
        /// Wires the grid's command event before base initialization continues.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.DataGrid1.ItemCommand += new DataGridCommandEventHandler(this.DataGrid1_ItemCommand);
        }

        protected void ddlItemLookupID_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Picking the placeholder disables saving but leaves the current form values in
                // place.
                this.SaveItem.Enabled = this.ddlItemLookupID.SelectedIndex > 0;
                if (this.ddlItemLookupID.SelectedIndex > 0)
                {
                    LoadHazmatForm(ddlItemLookupID.SelectedItem.Text);

                }
            }
            catch (Exception ex)
            {
                var transEx = ex as TransactionException ?? new TransactionException(ex);
                new TransactionExceptionLogger().Log(transEx);
                ShowFeedBack("Unable to load item", true);
            }
        }

        /// <summary>
        /// Grid cells are read by position: cell 0 holds the lookup ID, cell 1 the shipping name
        /// and cell 2 the technical name.
        /// </summary>
        private void DataGrid1_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                // The cell text is trimmed and compared case-insensitively, so an ID differing
                // only in case still matches.
                HazmatDataSet.HazmatTableRow item = this.dsBase.HazmatDataSet.HazmatTable.FirstOrDefault(x => string.Compare(x.GHItemLookupID, e.Item.Cells[0].Text.Trim(), true) == 0);
                if (item != null)
                {
                    LoadHazmatForm(item);
                }
            }
            else if (e.CommandName == "Delete")
            {
                try
                {
                    // The package record is removed by the name cells before the session row, and
                    // those names are used as rendered, without trimming.
                    PackageHazmatHelper.DeleteIfExists(this.dsBase.SiteName, this.dsBase.OrderNumber, this.dsBase.ShipmentNumber, this.dsBase.CurrentPackage, e.Item.Cells[1].Text, e.Item.Cells[2].Text);

                    HazmatDataSet.HazmatTableRow item = this.dsBase.HazmatDataSet.HazmatTable.FirstOrDefault(x => string.Compare(x.GHItemLookupID, e.Item.Cells[0].Text.Trim(), true) == 0);
                    if (item != null)
                    {
                        // Delete followed by AcceptChanges removes the row from the table
                        // outright, so the rebind below no longer shows it.
                        item.Delete();
                        this.dsBase.HazmatDataSet.HazmatTable.AcceptChanges();
                    }

                    this.DataGrid1.DataSource = this.dsBase.HazmatDataSet.Tables[0].DefaultView;
                    this.DataGrid1.DataBind();
                }
                catch (Exception ex)
                {
                    var transEx = ex as TransactionException ?? new TransactionException(ex);
                    new TransactionExceptionLogger().Log(transEx);
                    ShowFeedBack("Unable to delete item", true);
                }
            }
        }

        protected void btnReset_Click(object sender, EventArgs e)
        {
            // Returns the dropdown to the placeholder before the general reset, which also clears
            // its selection.
            this.ddlItemLookupID.SelectedIndex = 0;
            this.ResetForm();
        }

        /// <summary>
        /// Only direct children of the page's form are cleared. The SaveItem checkbox is unchecked,
        /// but its enabled state is left as it is.
        /// </summary>
        private void ResetForm()
        {
            foreach (System.Web.UI.Control ctrl in this.Page.Form.Controls)
            {
                if (ctrl is TextBox)
                {
                    (ctrl as TextBox).Text = String.Empty;
                }

                if (ctrl is DropDownList)
                {
                    (ctrl as DropDownList).ClearSelection();
                }

                if (ctrl is CheckBox)
                {
                    (ctrl as CheckBox).Checked = false;
                }

            }
        }

        /// <summary>
        /// Has no body, so the call on first load changes no lists.
        /// </summary>
        private void FillLists()
        {
        }

        /// <summary>
        /// Never sets args.IsValid, so the validator wired to it keeps its default result and never
        /// fails.
        /// </summary>
        protected void HazmatError_ServerValidate(object source, ServerValidateEventArgs args)
        {
        }

    }
}
