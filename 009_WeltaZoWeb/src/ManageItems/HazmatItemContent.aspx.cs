/*
 * Runs a page for browsing and editing the hazardous-material item records of the current site. A
 * GridView fed by an ObjectDataSource lists items matching the filter box. Selecting a row clears
 * the edit form, fills it from the record named by the LookupID query-string value and shows Save,
 * Delete and Cancel. The add button instead binds the grid to a one-row in-memory table and shows
 * Add and Cancel. Save, add and delete go through HazmatItemDataSource and then rebind the grid,
 * while the two verify buttons turn the form into a shipping request sent to
 * DalsalorDangerousGoodsAgent.Validate and report the outcome as client-side notifications.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

using WeltaZo.Web.Core;
using WeltaZo.Plugins.Services.DalsalorDangerousGoods;

namespace WeltaZo.Web.ManageItems
{
    public partial class HazmatItemContent : BasePage
    {
        /// <summary>
        /// Only the first GET fills the site name and resets the form. On postbacks the controls
        /// keep their values and enabled state through ViewState, so running this again would wipe
        /// an edit in progress.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // SiteName is the one field that Clear leaves alone and that ToggleControls always
                // disables. This value therefore lasts for the whole life of the page, and
                // GetRowFromForm copies it into every saved or verified row.
                this.SiteName.Text = this.CurrentSiteName;

                Clear(false);
                InitVerify(false);
            }
        }

        /// <summary>
        /// Puts both verify buttons into one of three states: disabled with no tooltip when enable
        /// is false, disabled with a configuration tooltip when the agent reports ApiIsConfigured
        /// false, and enabled otherwise. An agent is constructed only on the enable path, so
        /// clearing the form never touches the verification service.
        /// </summary>
        protected void InitVerify(bool enable)
        {
            if (!enable)
            {
                this.VerifyDalsalorGnd.Enabled = false;
                this.VerifyDalsalorGnd.ToolTip = string.Empty;
                this.VerifyDalsalorNda.Enabled = false;
                this.VerifyDalsalorNda.ToolTip = string.Empty;
                return;
            }

            var dalsalorVerification = new DalsalorDangerousGoodsAgent();
            if (!dalsalorVerification.ApiIsConfigured)
            {
                this.VerifyDalsalorGnd.Enabled = false;
                this.VerifyDalsalorGnd.ToolTip = "DALSALOR DGV Api connection is missing or incomplete";
                this.VerifyDalsalorNda.Enabled = false;
                this.VerifyDalsalorNda.ToolTip = "DALSALOR DGV Api connection is missing or incomplete";
                return;
            }

            this.VerifyDalsalorGnd.Enabled = true;
            this.VerifyDalsalorGnd.ToolTip = "Verify for shipping with DALSALOR DGV";
            this.VerifyDalsalorNda.Enabled = true;
            this.VerifyDalsalorNda.ToolTip = "Verify for shipping with DALSALOR DGV";
        }

        /// <summary>
        /// Fills the edit form from one stored record. The key comes from the LookupID query-string
        /// value, not from the grid row, and is passed as the filter text with ":id" appended; only
        /// data[0] of the result is used. A missing key, a null result or zero TotalRecords returns
        /// without touching the form, leaving it as Clear left it.
        /// </summary>
        protected void BindSelectedToForm()
        {
            var lookupID = Request.QueryString.Get("LookupID");
            if(string.IsNullOrEmpty(lookupID))
            {
                return;
            }

            var itemResult = HazmatItemDataSource.GetDataBySiteNameFiltered(this.CurrentSiteName, lookupID + ":id", 1, 1);
            if (itemResult == null || itemResult.TotalRecords == 0)
            {
                return;
            }

            var item = itemResult.data[0];

            // Text values pass through FormatText, which HTML-encodes them and turns null into an
            // empty string. Numbers use ToString, and checkboxes take the booleans directly.
            this.hazmatItemTitle.Text = FormatText(item.GHItemLookupID);

            this.GHItemLookupID.Text = FormatText(item.GHItemLookupID);
            // Drop-down lists are selected by value through AppHelper rather than by setting Text.
            Components.AppHelper.SetListSelectionByValue(this.ddlRegulationIndicator, item.GHRegulationIndicator);
            this.GHProperShippingName.Text = item.GHProperShippingName;
            this.GHTechnicalName.Text = FormatText(item.GHTechnicalName);
            this.GHClassDivisionNumber.Text = FormatText(item.GHClassDivisionNumber);
            this.GHSubriskClass.Text = FormatText(item.GHSubriskClass);
            this.GHUNIDNumber.Text = FormatText(item.GHUNIDNumber);
            this.GHADRItemNumber.Text = FormatText(item.GHADRItemNumber);
            this.GHQuantity.Text = item.GHQuantity.ToString();
            Components.AppHelper.SetListSelectionByValue(this.ddlUnitOfMeasure, item.GHUnitOfMeasure);
            Components.AppHelper.SetListSelectionByValue(this.ddlRegulatoryQuantityCode, item.GHRegulatoryQuantityCode);
            this.GHReportableQuantity.Text = FormatText(item.GHReportableQuantity);
            this.GHPackingType.Text = FormatText(item.GHPackingType);
            this.GHPackingGroup.Text = FormatText(item.GHPackingGroup);
            this.GHPackingInstructions.Text = FormatText(item.GHPackingInstructions);
            this.GHPackagingType.Text = FormatText(item.GHPackagingType);
            this.GHLabelsRequired.Text = FormatText(item.GHLabelsRequired);
            this.GHTransportationMode.Text = FormatText(item.GHTransportationMode);
            this.GHHandlingInformation.Text = FormatText(item.GHHandlingInformation);
            this.GHAuthorizedContactName.Text = FormatText(item.GHAuthorizedContactName);
            this.GHAuthorizedContactTitle.Text = FormatText(item.GHAuthorizedContactTitle);
            this.GHEmergencyPhone.Text = FormatText(item.GHEmergencyPhone);
            this.GHEmergencyPhoneContact.Text = FormatText(item.GHEmergencyPhoneContact);
            this.GHPlaceOfSignature.Text = FormatText(item.GHPlaceOfSignature);
            this.GHCargoAircraftOnlyFlag.Checked = item.GHCargoAircraftOnlyFlag;
            this.GHConcentrationPercent.Text = item.GHConcentrationPercent.ToString();
            this.GHAllPackedInOneFlag.Checked = item.GHAllPackedInOneFlag;
            this.GHOverpackFlag.Checked = item.GHOverpackFlag;
            this.GHNumberOfOverpacks.Text = item.GHNumberOfOverpacks.ToString();
            this.GHConsignOfOverpacks.Text = FormatText(item.GHConsignOfOverpacks);
            this.GHOuterContPackingType.Text = FormatText(item.GHOuterContPackingType);
            this.GHDGAuthorization.Text = FormatText(item.GHDGAuthorization);
            this.GHRARadionuclideName.Text = FormatText(item.GHRARadionuclideName);
            this.GHRAActivity.Text = item.GHRAActivity.ToString();
            this.GHRAActivityMeasurement.Text = FormatText(item.GHRAActivityMeasurement);
            this.GHTransportIndex.Text = item.GHTransportIndex.ToString();
            this.GHSurfaceReading.Text = FormatText(item.GHSurfaceReading);
            this.GHDimUnits.Text = FormatText(item.GHDimUnits);
            this.GHPhysicalForm.Text = FormatText(item.GHPhysicalForm);
            this.GHChemicalFormFormula.Text = FormatText(item.GHChemicalFormFormula);
            this.GHRAMaterialsIndicator.Text = FormatText(item.GHRAMaterialsIndicator);
            this.GHResponsibleParty.Text = FormatText(item.GHResponsibleParty);
            this.GHInfectiousPhone.Text = FormatText(item.GHInfectiousPhone);
            this.GHA81Flag.Checked = item.GHA81Flag;
            this.GHDGPackageLength.Text = item.GHDGPackageLength.ToString();
            this.GHDGPackageWidth.Text = item.GHDGPackageWidth.ToString();
            this.GHDGPackageHeight.Text = item.GHDGPackageHeight.ToString();
            this.GHEmergencyPhoneContact.Text = FormatText(item.GHEmergencyPhoneContact);
            this.GHQValue.Text = item.GHQValue.ToString();
        }
        /// <summary>
        /// Empties every edit field except SiteName, sets all inputs to the given enabled state and
        /// hides both button groups. Hiding the edit group also goes through InitVerify(false), so
        /// the verify buttons end up disabled after any Clear.
        /// </summary>
        private void Clear(bool enabled)
        {
            hazmatItemTitle.Text = String.Empty;
            GHItemLookupID.Text = String.Empty;
            ddlRegulationIndicator.ClearSelection();
            GHProperShippingName.Text = String.Empty;
            GHTechnicalName.Text = String.Empty;
            GHClassDivisionNumber.Text = String.Empty;
            GHSubriskClass.Text = String.Empty;
            GHUNIDNumber.Text = String.Empty;
            GHADRItemNumber.Text = String.Empty;
            GHQuantity.Text = String.Empty;
            ddlUnitOfMeasure.ClearSelection();
            ddlRegulatoryQuantityCode.ClearSelection();
            GHReportableQuantity.Text = String.Empty;
            GHPackingType.Text = String.Empty;
            GHPackingGroup.Text = String.Empty;
            GHPackingInstructions.Text = String.Empty;
            GHPackagingType.Text = String.Empty;
            GHLabelsRequired.Text = String.Empty;
            GHTransportationMode.Text = String.Empty;
            GHHandlingInformation.Text = String.Empty;
            GHAuthorizedContactName.Text = String.Empty;
            GHAuthorizedContactTitle.Text = String.Empty;
            GHEmergencyPhone.Text = String.Empty;
            GHPlaceOfSignature.Text = String.Empty;
            GHCargoAircraftOnlyFlag.Checked = false;
            GHConcentrationPercent.Text = String.Empty;
            GHAllPackedInOneFlag.Checked = false;
            GHOverpackFlag.Checked = false;
            GHNumberOfOverpacks.Text = String.Empty;
            GHConsignOfOverpacks.Text = String.Empty;
            GHOuterContPackingType.Text = String.Empty;
            GHDGAuthorization.Text = String.Empty;
            GHRARadionuclideName.Text = String.Empty;
            GHRAActivity.Text = String.Empty;
            GHRAActivityMeasurement.Text = String.Empty;
            GHTransportIndex.Text = String.Empty;
            GHSurfaceReading.Text = String.Empty;
            GHDimUnits.Text = String.Empty;
            GHPhysicalForm.Text = String.Empty;
            GHChemicalFormFormula.Text = String.Empty;
            GHRAMaterialsIndicator.Text = String.Empty;
            GHResponsibleParty.Text = String.Empty;
            GHInfectiousPhone.Text = String.Empty;
            GHA81Flag.Checked = false;
            GHDGPackageLength.Text = String.Empty;
            GHDGPackageWidth.Text = String.Empty;
            GHDGPackageHeight.Text = String.Empty;
            GHEmergencyPhoneContact.Text = String.Empty;
            GHQValue.Text = String.Empty;

            // ToggleAddButtons and ToggleEditButtons share ButtonCancel, so whichever toggle runs
            // last decides Cancel's visibility; callers show their own group after Clear for that
            // reason.
            this.ToggleControls(enabled);
            this.ToggleAddButtons(false);
            this.ToggleEditButtons(false);
        }
        /// <summary>
        /// Sets Enabled on every edit input to the given flag, except SiteName, which stays
        /// disabled in every case so the site of a row cannot be typed into the form.
        /// </summary>
        protected void ToggleControls(bool enabled)
        {
            SiteName.Enabled = false;
            GHItemLookupID.Enabled = enabled;
            ddlRegulationIndicator.Enabled = enabled;
            GHProperShippingName.Enabled = enabled;
            GHTechnicalName.Enabled = enabled;
            GHClassDivisionNumber.Enabled = enabled;
            GHSubriskClass.Enabled = enabled;
            GHUNIDNumber.Enabled = enabled;
            GHADRItemNumber.Enabled = enabled;
            GHQuantity.Enabled = enabled;
            ddlUnitOfMeasure.Enabled = enabled;
            ddlRegulatoryQuantityCode.Enabled = enabled;
            GHReportableQuantity.Enabled = enabled;
            GHPackingType.Enabled = enabled;
            GHPackingGroup.Enabled = enabled;
            GHPackingInstructions.Enabled = enabled;
            GHPackagingType.Enabled = enabled;
            GHLabelsRequired.Enabled = enabled;
            GHTransportationMode.Enabled = enabled;
            GHHandlingInformation.Enabled = enabled;
            GHAuthorizedContactName.Enabled = enabled;
            GHAuthorizedContactTitle.Enabled = enabled;
            GHEmergencyPhone.Enabled = enabled;
            GHPlaceOfSignature.Enabled = enabled;
            GHCargoAircraftOnlyFlag.Enabled = enabled;
            GHConcentrationPercent.Enabled = enabled;
            GHAllPackedInOneFlag.Enabled = enabled;
            GHOverpackFlag.Enabled = enabled;
            GHNumberOfOverpacks.Enabled = enabled;
            GHConsignOfOverpacks.Enabled = enabled;
            GHOuterContPackingType.Enabled = enabled;
            GHDGAuthorization.Enabled = enabled;
            GHRARadionuclideName.Enabled = enabled;
            GHRAActivity.Enabled = enabled;
            GHRAActivityMeasurement.Enabled = enabled;
            GHTransportIndex.Enabled = enabled;
            GHSurfaceReading.Enabled = enabled;
            GHDimUnits.Enabled = enabled;
            GHPhysicalForm.Enabled = enabled;
            GHChemicalFormFormula.Enabled = enabled;
            GHRAMaterialsIndicator.Enabled = enabled;
            GHResponsibleParty.Enabled = enabled;
            GHInfectiousPhone.Enabled = enabled;
            GHA81Flag.Enabled = enabled;
            GHDGPackageLength.Enabled = enabled;
            GHDGPackageWidth.Enabled = enabled;
            GHDGPackageHeight.Enabled = enabled;
            GHEmergencyPhoneContact.Enabled = enabled;
            GHQValue.Enabled = enabled;
        }

        /// <summary>
        /// Add mode shows ButtonAddNew and ButtonCancel. It leaves Save, Delete and the verify
        /// buttons as they were, which after Clear means hidden and disabled.
        /// </summary>
        protected void ToggleAddButtons(bool visible)
        {
            this.ButtonAddNew.Visible = visible;
            this.ButtonCancel.Visible = visible;
        }
        /// <summary>
        /// Edit mode shows Cancel, Save and Delete and passes the same flag to InitVerify. The
        /// verify buttons are therefore offered only while an existing item is open and the API is
        /// configured.
        /// </summary>
        protected void ToggleEditButtons(bool visible)
        {
            this.ButtonCancel.Visible = visible;
            this.ButtonSave.Visible = visible;
            this.ButtonDelete.Visible = visible;
            this.InitVerify(visible);
        }

        /// <summary>
        /// Order matters here. Clear(true) first blanks and enables the form, BindSelectedToForm
        /// then fills it, and ToggleEditButtons(true) runs last so Cancel is shown again after
        /// Clear hid it.
        /// </summary>
        protected void OnSelectedIndexChanged(object sender, System.EventArgs e)
        {
            Clear(true);
            BindSelectedToForm();
            ToggleEditButtons(true);
        }

        protected void PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Dropping the selection and clearing the form on a page change keeps the edit pane
            // from showing an item that is no longer on the visible page.
            this.itemGrid.SelectedIndex = -1;
            this.Clear(false);
        }
        protected void itemGrid_PreRender(object sender, EventArgs e)
        {
            // BottomPagerRow is null when the grid has no pager row; when the row exists it is
            // forced visible.
            var pager = this.itemGrid.BottomPagerRow;

            if (pager != null)
            {
                pager.Visible = true;// found the pager so show it
            }
        }
        /// <summary>
        /// Resets the form and selection, then points the grid back at the ObjectDataSource, which
        /// addNewItem_Click may have replaced with an in-memory table. It rebinds so the Selecting
        /// handler picks up the current filter text, and SetPageIndex(0) afterwards starts the
        /// filtered list on its first page.
        /// </summary>
        protected void filterButton_Click(object sender, System.EventArgs e)
        {
            this.Clear(false);
            this.itemGrid.SelectedIndex = -1;
            this.itemGrid.DataSourceID = "hazmatItemDataSource";
            this.itemGrid.DataBind();
            this.itemGrid.SetPageIndex(0);

        }

        protected void ExportAll_Click(object sender, EventArgs e)
        {
            // The site name is URL-encoded so characters such as "&" or spaces cannot break the
            // query string sent to the export handler.
            Response.Redirect("~/ManageItems/HazmatItemExportHandler.ashx?sn=" + System.Web.Security.AntiXss.AntiXssEncoder.UrlEncode(this.CurrentSiteName));
        }

        protected void ExportCurrent_Click(object sender, EventArgs e)
        {
            // Same target as ExportAll_Click plus the current filter box text, also URL-encoded,
            // so the handler receives the same filter the grid uses.
            Response.Redirect("~/ManageItems/HazmatItemExportHandler.ashx?sn=" + System.Web.Security.AntiXss.AntiXssEncoder.UrlEncode(this.CurrentSiteName) + "&filter=" + System.Web.Security.AntiXss.AntiXssEncoder.UrlEncode(this.filter.Text));
        }

        /// <summary>
        /// Runs before each select of the ObjectDataSource and supplies the site name from session
        /// state and the filter box text as the select parameters. Any rebind of the grid therefore
        /// reflects whatever filter text is present at that moment.
        /// </summary>
        protected void hazmatItemDataSource_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            e.InputParameters["siteName"] = this.Session["SiteName"];
            e.InputParameters["filterText"] = this.filter.Text;
        }

        protected void itemGrid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // No row is changed here: the DataRow case does nothing and other row types fall
            // through.
            switch (e.Row.RowType)
            {
                case DataControlRowType.DataRow:
                    break;
            }
        }

        /// <summary>
        /// Shows a blank form for a new item. A one-row in-memory table with placeholder values is
        /// bound in place of the ObjectDataSource so the grid shows a selected row for the item
        /// being added. Nothing is stored until ButtonAddNew_Click.
        /// </summary>
        protected void addNewItem_Click(object sender, EventArgs e)
        {
            var dt = new WeltaZo.Plugins.dsBaseClass.HazmatDataSet.HazmatTableDataTable();
            var row = dt.NewHazmatTableRow();
            row.GHItemLookupID = "ID";
            row.GHProperShippingName = "New Hazmat Item";
            row.GHTechnicalName = "";
            row.GHUNIDNumber = "UNID";
            dt.AddHazmatTableRow(row);

            //set the table as the new DS of the Gridview
            this.itemGrid.DataSource = dt;
            // DataSourceID is cleared before DataBind because a GridView refuses to bind with both
            // DataSource and DataSourceID set.
            this.itemGrid.DataSourceID = null;
            this.itemGrid.DataBind();

            // Clear runs after binding, so the form starts empty and enabled rather than showing
            // the placeholder values of the grid row.
            Clear(true);
            // Rows[0] exists here because the bound table holds exactly one row. The cell index
            // follows the column layout in the page markup.
            this.itemGrid.Rows[0].Cells[2].Visible = false; // this hides the delete button for the new row
            this.itemGrid.SelectedIndex = 0;
            ToggleAddButtons(true);
        }

        /// <summary>
        /// Builds a row from the form, using a new table only to get the typed schema. The row is
        /// created with NewHazmatTableRow and never added, so it stays detached.
        /// </summary>
        protected WeltaZo.Plugins.dsBaseClass.HazmatDataSet.HazmatTableRow GetRowFromForm()
        {
            var rowSource = new WeltaZo.Plugins.dsBaseClass.HazmatDataSet.HazmatTableDataTable();
            return GetRowFromForm(rowSource);
        }

        /// <summary>
        /// Copies every form input into a new row of the given table without adding it, leaving
        /// that choice to the caller. Text boxes are copied raw, drop-downs by SelectedValue,
        /// checkboxes by Checked, and numeric boxes through the StringsAndNumbers helpers. The site
        /// comes from the disabled SiteName box, not from session.
        /// </summary>
        protected WeltaZo.Plugins.dsBaseClass.HazmatDataSet.HazmatTableRow GetRowFromForm(WeltaZo.Plugins.dsBaseClass.HazmatDataSet.HazmatTableDataTable rowSource)
        {
            var outputRow = rowSource.NewHazmatTableRow();

            outputRow.SiteName = this.SiteName.Text;
            outputRow.GHItemLookupID = GHItemLookupID.Text;
            outputRow.GHRegulationIndicator = ddlRegulationIndicator.SelectedValue;
            outputRow.GHProperShippingName = GHProperShippingName.Text;
            outputRow.GHTechnicalName = GHTechnicalName.Text;
            outputRow.GHClassDivisionNumber = GHClassDivisionNumber.Text;
            outputRow.GHSubriskClass = GHSubriskClass.Text;
            outputRow.GHUNIDNumber = GHUNIDNumber.Text;
            outputRow.GHADRItemNumber = GHADRItemNumber.Text;
            // Quantity, activity and QValue use GetDecimalOrZero. Concentration, overpack count,
            // transport index and package dimensions use GetNumberOrZero.
            outputRow.GHQuantity = WeltaZo.Plugins.Helpers.StringsAndNumbers.GetDecimalOrZero(GHQuantity.Text);
            outputRow.GHUnitOfMeasure = ddlUnitOfMeasure.SelectedValue;
            outputRow.GHRegulatoryQuantityCode = ddlRegulatoryQuantityCode.SelectedValue;
            outputRow.GHReportableQuantity = GHReportableQuantity.Text;
            outputRow.GHPackingType = GHPackingType.Text;
            outputRow.GHPackingGroup = GHPackingGroup.Text;
            outputRow.GHPackingInstructions = GHPackingInstructions.Text;
            outputRow.GHPackagingType = GHPackagingType.Text;
            outputRow.GHLabelsRequired = GHLabelsRequired.Text;
            outputRow.GHTransportationMode = GHTransportationMode.Text;
            outputRow.GHHandlingInformation = GHHandlingInformation.Text;
            outputRow.GHAuthorizedContactName = GHAuthorizedContactName.Text;
            outputRow.GHAuthorizedContactTitle = GHAuthorizedContactTitle.Text;
            outputRow.GHEmergencyPhone = GHEmergencyPhone.Text;
            outputRow.GHPlaceOfSignature = GHPlaceOfSignature.Text;
            outputRow.GHCargoAircraftOnlyFlag = GHCargoAircraftOnlyFlag.Checked;
            outputRow.GHConcentrationPercent = WeltaZo.Plugins.Helpers.StringsAndNumbers.GetNumberOrZero(GHConcentrationPercent.Text);
            outputRow.GHAllPackedInOneFlag = GHAllPackedInOneFlag.Checked;
            outputRow.GHOverpackFlag = GHOverpackFlag.Checked;
            outputRow.GHNumberOfOverpacks = WeltaZo.Plugins.Helpers.StringsAndNumbers.GetNumberOrZero(GHNumberOfOverpacks.Text);
            outputRow.GHConsignOfOverpacks = GHConsignOfOverpacks.Text;
            outputRow.GHOuterContPackingType = GHOuterContPackingType.Text;
            outputRow.GHDGAuthorization = GHDGAuthorization.Text;
            outputRow.GHRARadionuclideName = GHRARadionuclideName.Text;
            outputRow.GHRAActivity = WeltaZo.Plugins.Helpers.StringsAndNumbers.GetDecimalOrZero(GHRAActivity.Text);
            outputRow.GHRAActivityMeasurement = GHRAActivityMeasurement.Text;
            outputRow.GHTransportIndex = WeltaZo.Plugins.Helpers.StringsAndNumbers.GetNumberOrZero(GHTransportIndex.Text);
            outputRow.GHSurfaceReading = GHSurfaceReading.Text;
            outputRow.GHDimUnits = GHDimUnits.Text;
            outputRow.GHPhysicalForm = GHPhysicalForm.Text;
            outputRow.GHChemicalFormFormula = GHChemicalFormFormula.Text;
            outputRow.GHRAMaterialsIndicator = GHRAMaterialsIndicator.Text;
            outputRow.GHResponsibleParty = GHResponsibleParty.Text;
            outputRow.GHInfectiousPhone = GHInfectiousPhone.Text;
            outputRow.GHA81Flag = GHA81Flag.Checked;
            outputRow.GHDGPackageLength = WeltaZo.Plugins.Helpers.StringsAndNumbers.GetNumberOrZero(GHDGPackageLength.Text);
            outputRow.GHDGPackageWidth = WeltaZo.Plugins.Helpers.StringsAndNumbers.GetNumberOrZero(GHDGPackageWidth.Text);
            outputRow.GHDGPackageHeight = WeltaZo.Plugins.Helpers.StringsAndNumbers.GetNumberOrZero(GHDGPackageHeight.Text);
            outputRow.GHEmergencyPhoneContact = GHEmergencyPhoneContact.Text;
            outputRow.GHQValue = WeltaZo.Plugins.Helpers.StringsAndNumbers.GetDecimalOrZero(GHQValue.Text);

            return outputRow;
        }

        /// <summary>
        /// Writes the form to storage through AddOrSave, then returns to the list state: form
        /// cleared and disabled, no selection, and the grid rebound to the ObjectDataSource. The
        /// startup script shows a success notification once the browser's DOM is ready.
        /// </summary>
        protected void ButtonSave_Click(object sender, System.EventArgs e)
        {
            var newRow = GetRowFromForm();

            HazmatItemDataSource.AddOrSave(newRow);

            Clear(false);
            this.itemGrid.SelectedIndex = -1;
            this.itemGrid.DataSourceID = "hazmatItemDataSource";
            this.itemGrid.DataBind();

            ClientScript.RegisterStartupScript(this.GetType(), "Javascript", "$(document).ready(function(){$.dsNotification('success', 'Saved', 1);});", true);
        }

        /// <summary>
        /// Deletes by the lookup ID shown in the form together with the SiteName box value. With an
        /// empty lookup ID nothing is deleted and no notification is sent; otherwise the grid is
        /// rebound so the removed row disappears.
        /// </summary>
        protected void ButtonDeleteCommand_Click(object sender, System.EventArgs e)
        {
            var itemID = GHItemLookupID.Text;
            if (!string.IsNullOrEmpty(itemID))
            {
                var siteName = this.SiteName.Text;
                HazmatItemDataSource.DeleteByLookupID(siteName, itemID);

                Clear(false);
                this.itemGrid.SelectedIndex = -1;
                this.itemGrid.DataBind();

                ClientScript.RegisterStartupScript(this.GetType(), "Javascript", "$(document).ready(function(){$.dsNotification('success', 'Deleted', 1);});", true);
            }
        }

        /// <summary>
        /// Same save call and reset as ButtonSave_Click, reached from add mode; only the
        /// notification text differs.
        /// </summary>
        protected void ButtonAddNew_Click(object sender, System.EventArgs e)
        {
            var newRow = GetRowFromForm();

            HazmatItemDataSource.AddOrSave(newRow);

            Clear(false);
            this.itemGrid.SelectedIndex = -1;
            this.itemGrid.DataSourceID = "hazmatItemDataSource";
            this.itemGrid.DataBind();

            ClientScript.RegisterStartupScript(this.GetType(), "Javascript", "$(document).ready(function(){$.dsNotification('success', 'Added', 1);});", true);
        }

        /// <summary>
        /// Discards unsaved input and leaves add or edit mode. Rebinding to the ObjectDataSource
        /// also drops the placeholder row that addNewItem_Click may have bound.
        /// </summary>
        protected void ButtonCancel_Click(object sender, System.EventArgs e)
        {
            Clear(false);
            this.itemGrid.SelectedIndex = -1;
            this.itemGrid.DataSourceID = "hazmatItemDataSource";
            this.itemGrid.DataBind();
        }

        /// <summary>
        /// HTML-encodes a value for display, treating null as empty. The false argument asks the
        /// encoder for numeric rather than named entities.
        /// </summary>
        private string FormatText(string value)
        {
            return System.Web.Security.AntiXss.AntiXssEncoder.HtmlEncode(value ?? string.Empty, false);
        }

        /// <summary>
        /// Validates the open form as a Next Day Air shipment. The configuration check is repeated
        /// because the button's enabled state was set on an earlier request. Validate returns
        /// whether the item passed and supplies a reject reason and a dictionary of alerts, and
        /// each result becomes a notification script.
        /// </summary>
        protected void VerifyDalsalorNda_Click(object sender, System.EventArgs e)
        {
            var dalsalorVerification = new DalsalorDangerousGoodsAgent();
            if (!dalsalorVerification.ApiIsConfigured)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "Javascript", "$(document).ready(function(){$.dsNotification('error', 'DALSALOR DGV Api connection is missing or incomplete', 3);});", true);
                return;
            }

            var request = MakeDalsalorNextDayAirValidationRequest();
            string rejectReason;
            // Validate assigns alerts through an out parameter, so this initial dictionary is
            // replaced; the null check below guards a null result.
            var alerts = new System.Collections.Generic.Dictionary<string, string>();

            var verified = dalsalorVerification.Validate(request, out rejectReason, out alerts);
            if (!verified)
            {
                // Without a reason, the generic failure message is shown instead.
                if (!String.IsNullOrEmpty(rejectReason))
                {
                    // JavaScriptStringEncode escapes quotes and line breaks so a reject reason
                    // cannot end the single-quoted string literal in the generated script.
                    ClientScript.RegisterStartupScript(this.GetType(), "Javascript", "$(document).ready(function(){$.dsNotification('error', '" + System.Web.HttpUtility.JavaScriptStringEncode(rejectReason) + "', 7);});", true);
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "Javascript", "$(document).ready(function(){$.dsNotification('error', 'Transaction failed. Item not verified', 7);});", true);
                }
            }
            // Alerts are reported whether or not the item passed.
            if (alerts != null && alerts.Count() > 0)
            {
                // Each alert becomes one string, its key and value joined by a fixed separator.
                // The array is serialized to JSON and passed as an extra argument to
                // dsNotification.
                var libNoty5Data = alerts.Select(x => x.Key + ":U+0020" + x.Value).ToArray();
                var libNoty5DataJson = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(libNoty5Data);
                ClientScript.RegisterStartupScript(this.GetType(), "Javascript", "$(document).ready(function(){$.dsNotification('warning', 'DALSALOR Alerts:', 0," + libNoty5DataJson + ")});", true);
            }

            if (verified)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "Javascript", "$(document).ready(function(){$.dsNotification('success', 'Item verified', 3);});", true);
            }
        }

        /// <summary>
        /// Same flow as VerifyDalsalorNda_Click, but the request is built for the ground service.
        /// </summary>
        protected void VerifyDalsalorGnd_Click(object sender, System.EventArgs e)
        {
            var dalsalorVerification = new DalsalorDangerousGoodsAgent();
            if (!dalsalorVerification.ApiIsConfigured)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "Javascript", "$(document).ready(function(){$.dsNotification('error', 'DALSALOR DGV Api connection is missing or incomplete', 3);});", true);
                return;
            }
            var request = MakeDalsalorGroundValidationRequest();
            string rejectReason;
            var alerts = new System.Collections.Generic.Dictionary<string, string>();
            var verified = dalsalorVerification.Validate(request, out rejectReason, out alerts);
            if (!verified)
            {
                if (!String.IsNullOrEmpty(rejectReason))
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "Javascript", "$(document).ready(function(){$.dsNotification('error', '" + System.Web.HttpUtility.JavaScriptStringEncode(rejectReason) + "', 7);});", true);
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "Javascript", "$(document).ready(function(){$.dsNotification('error', 'Transaction failed. Item not verified', 7);});", true);
                }
            }
            if (alerts != null && alerts.Count() > 0)
            {
                var libNoty5Data = alerts.Select(x => x.Key + ":U+0020" + x.Value).ToArray();
                var libNoty5DataJson = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(libNoty5Data);
                ClientScript.RegisterStartupScript(this.GetType(), "Javascript", "$(document).ready(function(){$.dsNotification('warning', 'DALSALOR Alerts:', 0," + libNoty5DataJson + ")});", true);
            }

            if (verified)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "Javascript", "$(document).ready(function(){$.dsNotification('success', 'Item verified', 3);});", true);
            }
        }

        /// <summary>
        /// Builds a ground-service validation request from three parts: a base request addressed to
        /// the site, the carrier and service codes, and one hazmat row taken from the form.
        /// </summary>
        protected Plugins.dsBaseClass.dsBaseClass MakeDalsalorGroundValidationRequest()
        {
            // Passing true copies the site address into the ship-to fields, so the request ships
            // from the site and to it.
            var result = MakeNewBaseClass(true);

            result.CarrierAbbrev = "DALSALOR";
            result.ActualService = "UPSG";
            // Service type "03" goes with "UPSG"; the Next Day Air request pairs "01" with "DALSALOR1".
            result.ServiceTypeCode = "03"; // Ground Commercial

            // The row is created from the request's own HazmatTable so it carries that table's
            // schema, then added to it. AcceptChanges marks it Unchanged, so the request holds one
            // committed row.
            var verifyRow = GetRowFromForm(result.HazmatDataSet.HazmatTable);
            result.HazmatDataSet.HazmatTable.AddHazmatTableRow(verifyRow);
            result.HazmatDataSet.AcceptChanges();
            return result;
        }

        /// <summary>
        /// Identical to the ground request except for the carrier service codes.
        /// </summary>
        protected Plugins.dsBaseClass.dsBaseClass MakeDalsalorNextDayAirValidationRequest()
        {
            var result = MakeNewBaseClass(true);

            result.CarrierAbbrev = "DALSALOR";
            result.ActualService = "DALSALOR1";
            result.ServiceTypeCode = "01"; // Next Day Air

            var verifyRow = GetRowFromForm(result.HazmatDataSet.HazmatTable);
            result.HazmatDataSet.HazmatTable.AddHazmatTableRow(verifyRow);
            result.HazmatDataSet.AcceptChanges();
            return result;
        }

        /// <summary>
        /// Creates the base request from session state. A session value read with "as string"
        /// becomes empty when it is missing or not a string, so these fields never hold null.
        /// ShipmentNumber is the local time formatted down to milliseconds, so requests made at
        /// different moments get different numbers.
        /// </summary>
        protected Plugins.dsBaseClass.dsBaseClass MakeNewBaseClass(bool shipToSite)
        {
            var output = new WeltaZo.Plugins.dsBaseClass.dsBaseClass
            {
                SiteName = this.Session["SiteName"] as string ?? string.Empty,
                WorkstationName = this.Session["WorkstationName"] as string ?? string.Empty,
                PeripheralName = this.Session["PeripheralName"] as string ?? string.Empty,
                PeripheralPort = this.Session["PeripheralPort"] as string ?? string.Empty,
                UserName = this.Session["UserName"] as string ?? string.Empty,
                UserGroup = this.Session["UserGroup"] as string ?? string.Empty,
                OrderNumber = "DALSALOR DGV",
                ShipmentNumber = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                PackageNumber = 1
            };

            // The site address is optional; when session holds no SiteAddress, the site fields
            // keep their defaults.
            var siteAddress = this.Session["SiteAddress"] as SiteAddress;
            if (siteAddress is object)
            {
                output.SiteAddressLine1 = siteAddress.AddressLine1;
                output.SiteAddressLine2 = siteAddress.AddressLine2;
                output.SiteAddressLine3 = siteAddress.AddressLine3;
                output.SiteAlias = siteAddress.CompanyName;
                output.SiteCity = siteAddress.City;
                output.SiteContact = siteAddress.ContactName;
                output.SiteCountryName = siteAddress.CountryName;
                output.SiteEmailAddress = siteAddress.EmailAddress;
                output.SitePhoneNumber = siteAddress.PhoneNumber;
                output.SitePostalCode = siteAddress.PostalCode;
                output.SiteState = siteAddress.State;
            }

            // Runs after the site block so the ship-to fields copy the values just set. Without a
            // session address they copy the defaults instead.
            if (shipToSite)
            {
                output.ShipToAddress1 = output.SiteAddressLine1;
                output.ShipToAddress2 = output.SiteAddressLine2;
                output.ShipToAddress3 = output.SiteAddressLine3;
                output.ShipToCity = output.SiteCity;
                output.ShipToCompany = output.SiteAlias;
                output.ShipToContact = output.SiteContact;
                output.ShipToCountry = output.SiteCountryName;
                output.ShipToEmailAddress = output.SiteEmailAddress;
                output.ShipToPhone = output.SitePhoneNumber;
                output.ShipToZip = output.SitePostalCode;
                output.ShipToState = output.SiteState;
            }
            return output;
        }
    }
}
