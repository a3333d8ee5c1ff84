/*
 * Edits the hazardous-material rows kept in the session's dsBase for the current package. On the
 * first request the lookup list is filled from the site's global hazmat items and the grid from
 * dsBase.HazmatDataSet. Choosing a lookup id copies that global item into the text fields. Add
 * writes the fields into a new or matching row, can also save it through ManageItemHelper, rebinds
 * the grid and stores dsBase in the session. The grid's Edit and Delete commands load or remove
 * rows, and every handler relies on Page_Load having read dsBase first, as ASP.NET raises Load
 * before postback events.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Linq;
using WeltaZo.Plugins;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;
using WeltaZo.Web.Core.Engine;
using WeltaZo.Web.ManageItems;
using WeltaZo.Web.Support;

namespace WeltaZo.Web
{
    public class HazmatSDD : BasePage
    {
        protected DropDownList ddlItemLookupID;
        protected TextBox GHProperShippingName;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox GHTechnicalName;
        protected TextBox GHClassDivisionNumber;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox GHSubriskClass;
        protected TextBox GHUNIDNumber;
        protected TextBox GHQuantity;
        protected RequiredFieldValidator QuantityValidator;
        protected DropDownList ddlUnitOfMeasure;
        protected RequiredFieldValidator ddlUnitOfMeasureValidator;
        protected TextBox GHPackingType;
        protected TextBox GHPackingGroup;
        protected TextBox GHPackagingType;
        protected RequiredFieldValidator RequiredFieldValidator6;
        protected TextBox GHLabelsRequired;
        protected TextBox GHEmergencyPhone;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected TextBox GHEmergencyPhoneContact;
        protected RequiredFieldValidator RequiredFieldValidator4;
        protected CheckBox SaveItem;
        protected Button btnAdd;
        protected Button btnReset;
        protected Label PageFeedBack;
        /// <summary>
        /// Read again from the session in every Page_Load; all the handlers below work on it.
        /// </summary>
        private dsBaseClass dsBase;
        protected HtmlForm Form1;
        protected dsHdrNoMenu DsHdrNoMenu1;
        protected LinkButton btnClose;
        /// <summary>
        /// Replaced by each call to LoadHazmatForm(string) with the global item fetched through
        /// glh.
        /// </summary>
        private dsGlobalHazmat globalHazmat = new dsGlobalHazmat();
        /// <summary>
        /// Source of the site's global hazmat list and of each global item's details.
        /// </summary>
        private dsSpecialServices glh = new dsSpecialServices();
        protected DataGrid DataGrid1;

        #region Web Form Designer generated code

        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the grid's ItemCommand handler is
        /// attached on every request before any postback event fires.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
          InitializeComponent();
          base.OnInit(e);
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
          this.DataGrid1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_ItemCommand);

        }
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // as gives null for a missing or wrongly typed session entry, and the check turns
                // that into an exception that the catch below logs.
                dsBase = this.Session["dsBase"] as dsBaseClass;
                if (null == dsBase)
                {
                    throw new ArgumentNullException("dsBase");
                }

                if (!Page.IsPostBack)
                {
                    FillLists();
                    DataSet dsSpecialHazmat = glh.GetAllGlobalHazmat(CurrentSiteName);
                    if (dsSpecialHazmat.Tables.Count > 0)
                        if (dsSpecialHazmat.Tables[0].Rows.Count > 0)
                        {
                            // The list is rebuilt only when the site has global items; index 0 is
                            // the "-- Select -- " placeholder with value -1, which later checks
                            // skip through SelectedIndex > 0.
                            ddlItemLookupID.Items.Clear();
                            ddlItemLookupID.Items.Add(new ListItem("-- Select -- ", "-1"));

                            for (int iLoop = 0; iLoop < dsSpecialHazmat.Tables[0].Rows.Count; iLoop++)
                            {
                                // Text and value are both the GHItemLookupID, so a handler may
                                // read either; LoadHazmatForm(string) is given the text.
                                ddlItemLookupID.Items.Add(new ListItem(dsSpecialHazmat.Tables[0].Rows[iLoop]["GHItemLookupID"].ToString(), dsSpecialHazmat.Tables[0].Rows[iLoop]["GHItemLookupID"].ToString()));
                            }
                        }

                    if (AppHelper.HasRows(dsBase.HazmatDataSet))//there's no sense re-rebinding to itself
                    {
                        DataGrid1.DataSource = dsBase.HazmatDataSet.Tables[0].DefaultView;
                        DataGrid1.DataBind();
                    }

                  btnClose.Attributes.Add("onclick", "javascript:window.close();");

                    // Saving to managed items stays off until a real lookup id is chosen in
                    // ddlItemLookupID_SelectedIndexChanged.
                    this.SaveItem.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                // An exception that is already a TransactionException is logged as it is, and any
                // other is wrapped first; the user sees only a generic message.
                TransactionException transactionException = ex as TransactionException;
                if (null == transactionException)
                {
                    transactionException = new TransactionException(ex);
                }
                new TransactionExceptionLogger().Log(transactionException);
                ShowFeedBack("An unexpected error occurred", true);
            }
        }

        protected void ShowFeedBack(string message, bool isError)
        {
            PageFeedBack.Text = message;
            // The CSS class alone tells an error apart from a success message.
            PageFeedBack.CssClass = isError ? "FeedBackError" : "FeedBackSuccess";
            PageFeedBack.Visible = true;
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            bool isNew;
            // isNew is true only for a row just made by MakeNew, and an existing row still holds
            // its old names at this point.
            HazmatDataSet.HazmatTableRow item = GetNewOrExistingHazmatItem(this.dsBase, out isNew);
            if (!isNew) // Delete it from the PackageHazmat table if they changed the proper name or technical name
            {
                // The case-insensitive check against the untrimmed input has to run before the
                // assignments below, because DeleteIfExists needs the old names that those
                // assignments overwrite.
                if (String.Compare(item.GHProperShippingName, GHProperShippingName.Text, true) != 0 || String.Compare(item.GHTechnicalName, GHTechnicalName.Text, true) != 0)
                {
                    PackageHazmatHelper.DeleteIfExists(this.dsBase.SiteName, dsBase.OrderNumber, this.dsBase.ShipmentNumber, this.dsBase.CurrentPackage, item.GHProperShippingName, item.GHTechnicalName);
                }
            }
            // Always set the SiteName since the Package Import can pass a null/empty site name even though the item might be a new/existing hazmat row
            item.SiteName = CurrentSiteName;
            // Every row saved here gets the fixed regulation indicator ORM-D, whatever value was
            // loaded before.
            item.GHRegulationIndicator = "ORM-D";
            item.GHProperShippingName = GHProperShippingName.Text.Trim();
            item.GHTechnicalName = GHTechnicalName.Text.Trim();
            item.GHClassDivisionNumber = GHClassDivisionNumber.Text.Trim();
            item.GHSubriskClass = GHSubriskClass.Text.Trim();
            item.GHUNIDNumber = GHUNIDNumber.Text.Trim();
            item.GHQuantity = InputHelper.MakeDecimalOrZero(GHQuantity.Text);//do not convert
            item.GHUnitOfMeasure = ddlUnitOfMeasure.SelectedItem.Value.Trim();
            item.GHPackingGroup = GHPackingGroup.Text.Trim();
            item.GHPackagingType = GHPackagingType.Text.Trim();
            item.GHEmergencyPhone = GHEmergencyPhone.Text.Trim();
            item.GHEmergencyPhoneContact = GHEmergencyPhoneContact.Text.Trim();
            item.GHPackingType = GHPackingType.Text.Trim();
            item.GHLabelsRequired = GHLabelsRequired.Text.Trim();
            // AcceptChanges commits the new or edited row, so the table keeps no pending Added or
            // Modified state.
            this.dsBase.HazmatDataSet.HazmatTable.AcceptChanges();
            dsBase.IsHazmat = true;

            if (SaveItem.Checked)
            {
                // The selected item's text is the lookup id; FindItem has to return at least one
                // row, since only Rows[0] is written.
                DataTable dtItems = ManageItemHelper.FindItem(CurrentSiteName, ddlItemLookupID.SelectedItem.Text, ManageItemEnum.Hazmat);

                // Only columns present in both tables are copied, so a GHUNIDNumber column found
                // in both gets the row's value while columns found on one side only are left
                // alone.
                foreach (DataColumn column in dtItems.Columns)
                {
                    if (dsBase.HazmatDataSet.Tables[0].Columns.Contains(column.ColumnName))
                    {
                        dtItems.Rows[0][column.ColumnName] = item[column.ColumnName];
                    }
                }
                ManageItemHelper.SaveItem(dtItems, ManageItemEnum.Hazmat);
            }

            // Rebinding shows the change, and writing dsBase back to the session keeps it for the
            // next request.
            DataGrid1.DataSource = dsBase.HazmatDataSet.Tables[0].DefaultView;
            DataGrid1.DataBind();
            Session["dsBase"] = dsBase;

            // The list goes back to the placeholder before ResetForm clears the other fields.
            if (ddlItemLookupID.Items.Count > 0)
                ddlItemLookupID.SelectedIndex = 0;

            ResetForm();

            // An empty message clears any earlier feedback text while the label stays visible.
            ShowFeedBack(String.Empty, false);
        }

        private void SetListSelection(DropDownList list, string value)
        {
            // If the value is not in the list, the list keeps its current selection.
            ListItem li = list.Items.FindByValue(value);
            if (null != li)
            {
                list.ClearSelection();
                li.Selected = true;
            }
        }

        /// <summary>
        /// With a lookup id chosen, that id is the key; otherwise the key is the proper shipping
        /// name followed by the technical name, untrimmed, so "Paint" and "resin" give
        /// "Paintresin". A case-insensitive match returns the existing row with isNew false, and no
        /// match makes a new row under that key.
        /// </summary>
        private HazmatDataSet.HazmatTableRow GetNewOrExistingHazmatItem(dsBaseClass dsBase, out bool isNew)
        {
            isNew = false;
            if (ddlItemLookupID.SelectedIndex > 0)
            {
                HazmatDataSet.HazmatTableRow row = dsBase.HazmatDataSet.HazmatTable.FirstOrDefault(x => String.Compare(x.GHItemLookupID, ddlItemLookupID.SelectedValue, true) == 0);
                if (null != row)
                {
                    return row;
                }
                isNew = true;
                return MakeNew(dsBase, ddlItemLookupID.SelectedValue);
            }
            else
            {
                HazmatDataSet.HazmatTableRow row = dsBase.HazmatDataSet.HazmatTable.FirstOrDefault(x => String.Compare(x.GHItemLookupID, GHProperShippingName.Text + GHTechnicalName.Text, true) == 0);
                if (null != row)
                {
                    return row;
                }
                isNew = true;
                return MakeNew(dsBase, GHProperShippingName.Text + GHTechnicalName.Text);
            }
        }

        /// <summary>
        /// The row joins the table at once with only its lookup id set; btnAdd_Click fills in the
        /// rest and then calls AcceptChanges.
        /// </summary>
        private HazmatDataSet.HazmatTableRow MakeNew(dsBaseClass dsBase, string id)
        {
            HazmatDataSet.HazmatTableRow item = dsBase.HazmatDataSet.HazmatTable.NewHazmatTableRow();
            item.GHItemLookupID = id;
            dsBase.HazmatDataSet.HazmatTable.AddHazmatTableRow(item);
            return item;
        }

        /// <summary>
        /// The argument is the list text, which equals the lookup id as Page_Load built it; the
        /// form is filled from the global item, not from any row of the package.
        /// </summary>
        private void LoadHazmatForm(string sGHItemLookupID)
        {
            globalHazmat = glh.SetGlobalHazmatProperties(CurrentSiteName, sGHItemLookupID);

            GHProperShippingName.Text = globalHazmat.GHProperShippingName;
            GHTechnicalName.Text = globalHazmat.GHTechnicalName;
            GHClassDivisionNumber.Text = globalHazmat.GHClassDivisionNumber;
            GHSubriskClass.Text = globalHazmat.GHSubriskClass;
            GHUNIDNumber.Text = globalHazmat.GHUNIDNumber;
            GHQuantity.Text = globalHazmat.GHQuantity.ToString();
            GHPackingGroup.Text = globalHazmat.GHPackingGroup;
            GHPackingType.Text = globalHazmat.GHPackingType;
            GHPackagingType.Text = globalHazmat.GHPackagingType;
            GHLabelsRequired.Text = globalHazmat.GHLabelsRequired;
            GHEmergencyPhone.Text = globalHazmat.GHEmergencyPhone;
            GHEmergencyPhoneContact.Text = globalHazmat.GHEmergencyPhoneContact;
            SetListSelection(this.ddlUnitOfMeasure, globalHazmat.GHUnitOfMeasure);
        }

        /// <summary>
        /// Fills the form from a row already in the package's table and selects its id in the list;
        /// an id not in the list, such as a name-based key, leaves the list with no explicit
        /// selection.
        /// </summary>
        private void LoadHazmatForm(HazmatDataSet.HazmatTableRow item)
        {
            ddlItemLookupID.ClearSelection();
            ListItem li = ddlItemLookupID.Items.FindByValue(item.GHItemLookupID);
            if (null != li)
            {
                li.Selected = true;
            }

            GHProperShippingName.Text = item.GHProperShippingName;
            GHTechnicalName.Text = item.GHTechnicalName;
            GHClassDivisionNumber.Text = item.GHClassDivisionNumber;
            GHSubriskClass.Text = item.GHSubriskClass;
            GHUNIDNumber.Text = item.GHUNIDNumber;
            GHQuantity.Text = item.GHQuantity.ToString();
            GHPackingGroup.Text = item.GHPackingGroup;
            GHPackingType.Text = item.GHPackingType;
            GHPackagingType.Text = item.GHPackagingType;
            GHLabelsRequired.Text = item.GHLabelsRequired;
            GHEmergencyPhone.Text = item.GHEmergencyPhone;
            GHEmergencyPhoneContact.Text = item.GHEmergencyPhoneContact;
            SetListSelection(this.ddlUnitOfMeasure, item.GHUnitOfMeasure);
        }

        protected void ddlItemLookupID_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Choosing the placeholder disables SaveItem but does not clear the fields loaded
                // before.
                this.SaveItem.Enabled = ddlItemLookupID.SelectedIndex > 0;
                if (ddlItemLookupID.SelectedIndex > 0)
                {
                    LoadHazmatForm(ddlItemLookupID.SelectedItem.Text);
                }

            }
            catch (Exception ex)
            {
                TransactionException transactionException = ex as TransactionException;
                if (null == transactionException)
                {
                    transactionException = new TransactionException(ex);
                }
                new TransactionExceptionLogger().Log(transactionException);
                ShowFeedBack("Unable to load item", true);
            }
        }

        /// <summary>
        /// Cell 0 of each grid row must hold the lookup id, and for Delete cells 1 and 2 must hold
        /// the proper shipping name and technical name that identify the package hazmat record.
        /// </summary>
        private void DataGrid1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                // Matching is case-insensitive on the trimmed cell text, and no match leaves the
                // form unchanged.
                HazmatDataSet.HazmatTableRow item = dsBase.HazmatDataSet.HazmatTable.FirstOrDefault(x => String.Compare(x.GHItemLookupID, e.Item.Cells[0].Text.Trim(), true) == 0);
                if (null != item)
                {
                    LoadHazmatForm(item);
                }
            }
            else if (e.CommandName == "Delete")
            {
                try
                {
                    // The package hazmat record is removed by the names in cells 1 and 2 before
                    // the session row is removed by its id.
                    PackageHazmatHelper.DeleteIfExists(this.dsBase.SiteName, dsBase.OrderNumber, this.dsBase.ShipmentNumber, this.dsBase.CurrentPackage, e.Item.Cells[1].Text, e.Item.Cells[2].Text);

                    HazmatDataSet.HazmatTableRow item = dsBase.HazmatDataSet.HazmatTable.FirstOrDefault(x => String.Compare(x.GHItemLookupID, e.Item.Cells[0].Text.Trim(), true) == 0);
                    if (null != item)
                    {
                      // Delete followed by AcceptChanges takes the row out of the table entirely,
                      // instead of leaving it marked Deleted.
                      item.Delete();
                      dsBase.HazmatDataSet.HazmatTable.AcceptChanges();
                    }

                    DataGrid1.DataSource = dsBase.HazmatDataSet.Tables[0].DefaultView;
                    DataGrid1.DataBind();
                }
                catch (Exception ex)
                {
                    TransactionException transactionException = ex as TransactionException;
                    if (null == transactionException)
                    {
                        transactionException = new TransactionException(ex);
                    }
                    new TransactionExceptionLogger().Log(transactionException);
                    ShowFeedBack("Unable to delete item", true);
                }

            }
        }

        protected void btnReset_Click(object sender, EventArgs e)
        {
            // The list goes back to the placeholder, and ResetForm then clears the remaining
            // fields.
            ddlItemLookupID.SelectedIndex = 0;
            ResetForm();
        }

        private void ResetForm()
        {
            // Only direct children of the form are visited, so inputs nested inside other
            // containers keep their values; SaveItem is unchecked but keeps its enabled state.
            foreach (System.Web.UI.Control control in this.Page.Form.Controls)
            {
                if (control is TextBox)
                {
                    ((TextBox)control).Text = String.Empty;
                }
                if (control is DropDownList)
                {
                    ((DropDownList)control).ClearSelection();
                }
                if (control is CheckBox)
                {
                    ((CheckBox)control).Checked = false;
                }
            }
        }

        private void FillLists()
        {
        }

        protected void HazmatError_ServerValidate(object source, ServerValidateEventArgs args)
        {
        }
    }
}
