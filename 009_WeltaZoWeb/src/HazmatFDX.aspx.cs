/*
 * Lets a user build the list of hazardous-material items for the current package, kept in the
 * session's dsBase object, and optionally write an item back to the site's saved hazmat records.
 * The first load fills the dropdowns and the saved-item picker, merges open package items into
 * dsBase when it has no hazmat rows, and binds the grid. Choosing a saved item fills the form from
 * glh, and the grid's Edit command fills it from a row already on the package. Add validates the
 * form, finds or creates the row keyed by lookup ID, writes every field back, then rebinds the
 * grid and clears the form. Page_Load reads dsBase on every request, and ASP.NET runs it before
 * postback event handlers, which is what lets the Add and grid handlers use the field.
 */
using System;
using System.Data;
using System.Linq;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;
using WeltaZo.Web.Core.Engine;
using WeltaZo.Web.ManageItems;
using WeltaZo.Web.Support;
using Control = System.Web.UI.Control;

namespace WeltaZo.Web
{
    /// <summary>
    /// Code-behind for the hazmat entry page; all item data lives in dsBase.HazmatDataSet, and this
    /// class only moves values between that table, the saved-item services and the form controls.
    /// </summary>
    public class HazmatFDX : BasePage
    {
        #region Field Declarations

        /// <summary>
        /// This class houses many of the public properties in the application.
        /// </summary>
        private dsBaseClass dsBase;

        /// <summary>
        /// Replaced on each call to LoadHazmatForm(string) by the object glh returns, so the
        /// instance created here is only a starting value.
        /// </summary>
        dsGlobalHazmat _globalHazmat = new dsGlobalHazmat();
        protected TextBox GHLabelsRequired;
        protected TextBox GHPackagingType;
        protected TextBox GHPackingGroup;
        protected TextBox GHReportableQuantity;

        /// <summary>
        /// Read-only service used for the site's saved global hazmat items: the lookup list on
        /// first load and one item's properties when the picker changes.
        /// </summary>
        readonly dsSpecialServices glh = new dsSpecialServices();

        #endregion

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // The as-cast gives null when the session key is missing or holds another type;
                // both cases become an ArgumentNullException so the catch below logs it and shows
                // the generic error.
                dsBase = Session["dsBase"] as dsBaseClass;
                if (dsBase == null)
                {
                    throw new ArgumentNullException("dsBase");
                }

                // Only direct children of Form1 are scanned, so a checkbox nested inside another
                // container does not get the Flag class; InputAttributes puts the class on the
                // input element itself.
                foreach (var ctrl in Form1.Controls)
                {
                    if (ctrl is CheckBox) 
                    {
                        ((CheckBox)ctrl).InputAttributes.Add("class", "Flag");
                    }
                }

                // Lists, the picker and the grid are filled only on the first request; postbacks
                // rely on the state the controls carried from the earlier render.
                if (!Page.IsPostBack)
                {
                    FillLists();

                    DataSet ds = glh.GetAllGlobalHazmat(CurrentSiteName);
                    // When the query returns no table or no rows the picker is left as declared;
                    // otherwise index 0 is the "-- Select --" placeholder with value "-1", which
                    // is why other handlers test SelectedIndex > 0.
                    if ((ds.Tables.Count > 0) && (ds.Tables[0].Rows.Count > 0))
                    {
                        ddlItemLookupID.Items.Clear();
                        ddlItemLookupID.Items.Add(new ListItem("-- Select -- ", "-1"));
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            // Text and value are both the lookup ID, so code that passes
                            // SelectedItem.Text and code that passes SelectedValue refer to the
                            // same item.
                            ddlItemLookupID.Items.Add(new ListItem(ds.Tables[0].Rows[i]["GHItemLookupID"].ToString(),
                                                                   ds.Tables[0].Rows[i]["GHItemLookupID"].ToString()));
                        }
                    }

                    // FEDEX-8502: Void Hazmat items on a package that was voided
                    if (!AppHelper.HasRows(dsBase.HazmatDataSet))
                    {
                        // This will throw exception if dsBase package info is not set up properly (ie Package has not been saved to database)
                        PackageHazmatHelper.MergeOpenPackageItems(dsBase);
                    }

                    // Checked again after the merge because the merge may have added rows; if the
                    // table is still empty the grid is left unbound.
                    if (AppHelper.HasRows(dsBase.HazmatDataSet))
                    {
                        DataGrid1.DataSource = dsBase.HazmatDataSet.Tables[0].DefaultView;
                        DataGrid1.DataBind();
                    }

                    // Closes the window on the client side.
                    btnClose.Attributes.Add("onclick", "javascript:window.close();");

                    // Saving back to the saved-item store stays off until a real saved item is
                    // chosen; ddlItemLookupID_SelectedIndexChanged turns it on.
                    SaveItem.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                // Non-transaction exceptions are wrapped so the logger always receives a
                // TransactionException; the user only sees a generic message.
                var tEx = ex as TransactionException ?? new TransactionException(ex);
                new TransactionExceptionLogger().Log(tEx);
                ShowFeedBack("An unexpected error occurred", true);
            }
        }

        #region Helper Methods


        /// <summary>
        /// Displays user feedback information.
        /// </summary>
        /// <param name="message">Feedback message to show.</param>
        /// <param name="isError">If true feedback is colored red else color green.</param>
        protected void ShowFeedBack(string message, bool isError)
        {
            PageFeedBack.Text = message;
            PageFeedBack.CssClass = isError ? "FeedBackError" : "FeedBackSuccess";
            PageFeedBack.Visible = true;
        }
        /// <summary>
        /// Clears the direct children of Form1 and then refills the lookup lists; SaveItem is a
        /// CheckBox too, so it is unchecked, but its Enabled state is left as it was.
        /// </summary>
        private void ResetForm()
        {
            // Looks up the same form the Form1 field refers to; if it is not found nothing is
            // cleared, but FillLists still runs.
            var form = Page.FindControl("Form1") as HtmlForm;
            if (form != null)
            {
                foreach (Control c in form.Controls)
                {
                    // The checks are separate ifs, so each control is tested against all three
                    // types; RadioButton derives from CheckBox and would also be unchecked.
                    if (c is TextBox)
                    {
                        (c as TextBox).Text = string.Empty;
                    }

                    if (c is DropDownList)
                    {
                        (c as DropDownList).ClearSelection();
                    }

                    if (c is CheckBox)
                    {
                        (c as CheckBox).Checked = false;
                    }
                }
            }

            // ddlUnitOfMeasure and ddlItemLookupID are not filled by FillLists, so they keep their
            // items and only lose their selection.
            FillLists();
        }

        /// <summary>
        /// Fills the form from a saved global item: glh builds the properties for this site and
        /// lookup ID, and every numeric value is shown with ToString, so a zero appears as "0"
        /// rather than blank as in the row overload.
        /// </summary>
        private void LoadHazmatForm(string sGHItemLookupID)
        {
            _globalHazmat = glh.SetGlobalHazmatProperties(CurrentSiteName, sGHItemLookupID);
            // SetListSelection leaves a list unchanged when the value is not among its items, so
            // an unknown stored code keeps whatever was selected before.
            SetListSelection(ddlRegulationIndicator, _globalHazmat.GHRegulationIndicator);
            GHProperShippingName.Text = _globalHazmat.GHProperShippingName;
            GHTechnicalName.Text = _globalHazmat.GHTechnicalName;
            GHClassDivisionNumber.Text = _globalHazmat.GHClassDivisionNumber;
            GHSubriskClass.Text = _globalHazmat.GHSubriskClass;
            GHUNIDNumber.Text = _globalHazmat.GHUNIDNumber;
            GHADRItemNumber.Text = _globalHazmat.GHADRItemNumber;
            GHQuantity.Text = _globalHazmat.GHQuantity.ToString();
            SetListSelection(ddlUnitOfMeasure, _globalHazmat.GHUnitOfMeasure);
            SetListSelection(ReportableQuantityList, _globalHazmat.GHReportableQuantity);
            GHPackingType.Text = _globalHazmat.GHPackingType;
            GHPackingGroup.Text = _globalHazmat.GHPackingGroup;
            GHPackingInstructions.Text = _globalHazmat.GHPackingInstructions;
            GHPackagingType.Text = _globalHazmat.GHPackagingType;
            GHLabelsRequired.Text = _globalHazmat.GHLabelsRequired;
            GHTransportationMode.Text = _globalHazmat.GHTransportationMode;
            GHHandlingInformation.Text = _globalHazmat.GHHandlingInformation;
            GHAuthorizedContactName.Text = _globalHazmat.GHAuthorizedContactName;
            GHAuthorizedContactTitle.Text = _globalHazmat.GHAuthorizedContactTitle;
            GHEmergencyPhone.Text = _globalHazmat.GHEmergencyPhone;
            GHEmergencyPhoneContact.Text = _globalHazmat.GHEmergencyPhoneContact;
            GHPlaceOfSignature.Text = _globalHazmat.GHPlaceOfSignature;
            GHDGPackagesInShipment.Text = _globalHazmat.GHDGPackagesInShipment.ToString();
            GHCargoAircraftOnlyFlag.Checked = _globalHazmat.GHCargoAircraftOnlyFlag;
            GHConcentrationPercent.Text = _globalHazmat.GHConcentrationPercent.ToString();
            GHAllPackedInOneFlag.Checked = _globalHazmat.GHAllPackedInOneFlag;
            GHOverpackFlag.Checked = _globalHazmat.GHOverpackFlag;
            GHNumberOfOverpacks.Text = _globalHazmat.GHNumberOfOverpacks.ToString();
            GHConsignOfOverpacks.Text = _globalHazmat.GHConsignOfOverpacks;
            GHOuterContPackingType.Text = _globalHazmat.GHOuterContPackingType;
            GHDGAuthorization.Text = _globalHazmat.GHDGAuthorization;
            GHRARadionuclideName.Text = _globalHazmat.GHRARadionuclideName;
            GHRAActivity.Text = _globalHazmat.GHRAActivity.ToString();
            GHRAActivityMeasurement.Text = _globalHazmat.GHRAActivityMeasurement;
            GHTransportIndex.Text = _globalHazmat.GHTransportIndex.ToString();
            GHSurfaceReading.Text = _globalHazmat.GHSurfaceReading;
            GHDimUnits.Text = _globalHazmat.GHDimUnits;
            SetListSelection(PhysicalFormList, _globalHazmat.GHPhysicalForm);
            GHChemicalFormFormula.Text = _globalHazmat.GHChemicalFormFormula;
            SetListSelection(RAMaterialsIndicatorList, _globalHazmat.GHRAMaterialsIndicator);
            GHResponsibleParty.Text = _globalHazmat.GHResponsibleParty;
            GHInfectiousPhone.Text = _globalHazmat.GHInfectiousPhone;
            GHA81Flag.Checked = _globalHazmat.GHA81Flag;
            GHDGPackageLength.Text = _globalHazmat.GHDGPackageLength.ToString();
            GHDGPackageWidth.Text = _globalHazmat.GHDGPackageWidth.ToString();
            GHDGPackageHeight.Text = _globalHazmat.GHDGPackageHeight.ToString();
        }

        /// <summary>
        /// Fills the form from a row already on the package, as the grid's Edit command requests;
        /// this sets the picker in code, which does not raise SelectedIndexChanged, so
        /// SaveItem.Enabled is not changed.
        /// </summary>
        private void LoadHazmatForm(HazmatDataSet.HazmatTableRow item)
        {
            ddlItemLookupID.ClearSelection();
            // When the row's lookup ID is not in the picker, for example an item keyed by shipping
            // name plus technical name, the picker stays cleared.
            var selectedItem = ddlItemLookupID.Items.FindByValue(item.GHItemLookupID);
            if (selectedItem != null)
            {
                selectedItem.Selected = true;
            }

            SetListSelection(ddlRegulationIndicator, item.GHRegulationIndicator);
            GHProperShippingName.Text = item.GHProperShippingName;
            GHTechnicalName.Text = item.GHTechnicalName;
            GHClassDivisionNumber.Text = item.GHClassDivisionNumber;
            GHSubriskClass.Text = item.GHSubriskClass;
            GHUNIDNumber.Text = item.GHUNIDNumber;
            GHADRItemNumber.Text = item.GHADRItemNumber;
            GHQuantity.Text = item.GHQuantity.ToString();
            SetListSelection(ddlUnitOfMeasure, item.GHUnitOfMeasure);
            SetListSelection(ReportableQuantityList, item.GHReportableQuantity);
            GHPackingType.Text = item.GHPackingType;
            GHPackingGroup.Text = item.GHPackingGroup;
            GHPackingInstructions.Text = item.GHPackingInstructions;
            GHPackagingType.Text = item.GHPackagingType;
            GHLabelsRequired.Text = item.GHLabelsRequired;
            GHTransportationMode.Text = item.GHTransportationMode;
            GHHandlingInformation.Text = item.GHHandlingInformation;
            GHAuthorizedContactName.Text = item.GHAuthorizedContactName;
            GHAuthorizedContactTitle.Text = item.GHAuthorizedContactTitle;
            GHEmergencyPhone.Text = item.GHEmergencyPhone;
            GHEmergencyPhoneContact.Text = item.GHEmergencyPhoneContact;
            GHPlaceOfSignature.Text = item.GHPlaceOfSignature;
            // Typed DataSet getters throw StrongTypingException on DBNull, so nullable numeric
            // columns are tested with their Is...Null method first and shown as an empty box.
            GHDGPackagesInShipment.Text = item.IsGHDGPackagesInShipmentNull() ? string.Empty : item.GHDGPackagesInShipment.ToString();
            GHCargoAircraftOnlyFlag.Checked = item.GHCargoAircraftOnlyFlag;
            GHConcentrationPercent.Text = item.IsGHConcentrationPercentNull() ? string.Empty : item.GHConcentrationPercent.ToString();
            GHAllPackedInOneFlag.Checked = item.GHAllPackedInOneFlag;
            // A null overpack flag is shown unchecked instead of being read.
            GHOverpackFlag.Checked = (!item.IsGHOverpackFlagNull()) && item.GHOverpackFlag;
            GHNumberOfOverpacks.Text = item.IsGHNumberOfOverpacksNull() ? string.Empty : item.GHNumberOfOverpacks.ToString();
            GHConsignOfOverpacks.Text = item.GHConsignOfOverpacks;
            GHOuterContPackingType.Text = item.GHOuterContPackingType;
            GHDGAuthorization.Text = item.GHDGAuthorization;
            GHRARadionuclideName.Text = item.GHRARadionuclideName;
            GHRAActivity.Text = item.IsGHRAActivityNull() ? string.Empty : item.GHRAActivity.ToString();
            GHRAActivityMeasurement.Text = item.GHRAActivityMeasurement;
            GHTransportIndex.Text = item.IsGHTransportIndexNull() ? string.Empty : item.GHTransportIndex.ToString();
            GHSurfaceReading.Text = item.GHSurfaceReading;
            GHDimUnits.Text = item.GHDimUnits;
            SetListSelection(PhysicalFormList, item.GHPhysicalForm);
            GHChemicalFormFormula.Text = item.GHChemicalFormFormula;
            SetListSelection(RAMaterialsIndicatorList, item.GHRAMaterialsIndicator);
            GHResponsibleParty.Text = item.GHResponsibleParty;
            GHInfectiousPhone.Text = item.GHInfectiousPhone;
            GHA81Flag.Checked = item.GHA81Flag;
            GHDGPackageLength.Text = item.IsGHDGPackageLengthNull() ? string.Empty : item.GHDGPackageLength.ToString();
            GHDGPackageWidth.Text = item.IsGHDGPackageWidthNull() ? string.Empty : item.GHDGPackageWidth.ToString();
            GHDGPackageHeight.Text = item.IsGHDGPackageHeightNull() ? string.Empty : item.GHDGPackageHeight.ToString();
        }

        /// <summary>
        /// Order matters: validate first, then find or create the row, remove stale package records
        /// if the names changed, write all fields, optionally copy to the saved item, then rebind
        /// and reset.
        /// </summary>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            string validationMessage;
            if (!ValidateForm(out validationMessage))
            {
                ShowFeedBack(validationMessage, true);
                return;
            }

            bool isNewItem;
            // When a new row is needed it is already added to the table here with only its lookup
            // ID set; the assignments below fill the rest.
            var hazmatItem = GetNewOrExistingHazmatItem(dsBase, out isNewItem);
            // Reaching here with changed names is possible either through the picker or through
            // matching concatenated keys: an existing row with names "AB" and "C" has key "ABC",
            // and typing "A" and "BC" finds the same row, yet both names differ, so the package
            // record stored under "AB"/"C" is deleted before the row is rewritten.
            if (!isNewItem)
            {
                // FEDEX-7299: 
                // If we're modifying an existing item, check to see if user is changing the 
                // Proper Shipping Name or the Technical Name to something else. If so, ensure we 
                // are not deleting the existing hazmat info for any other packages.
                if (String.Compare(hazmatItem.GHProperShippingName, GHProperShippingName.Text, true) != 0 ||
                    String.Compare(hazmatItem.GHTechnicalName, GHTechnicalName.Text, true) != 0)
                {
                    PackageHazmatHelper.DeleteIfExists(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber,
                        dsBase.CurrentPackage, hazmatItem.GHProperShippingName, hazmatItem.GHTechnicalName);
                }
            }
            // The row's lookup ID is not rewritten, so a row keeps the key it was created with
            // even when its names change.
            hazmatItem.SiteName = CurrentSiteName;
            // Dropdown values and most text boxes are trimmed; some text boxes, such as contact
            // title and place of signature, are stored exactly as typed.
            hazmatItem.GHRegulationIndicator = ddlRegulationIndicator.SelectedItem.Value.Trim();
            hazmatItem.GHProperShippingName = GHProperShippingName.Text.Trim();
            hazmatItem.GHTechnicalName = GHTechnicalName.Text.Trim();
            hazmatItem.GHClassDivisionNumber = GHClassDivisionNumber.Text.Trim();
            hazmatItem.GHSubriskClass = GHSubriskClass.Text.Trim();
            hazmatItem.GHUNIDNumber = GHUNIDNumber.Text.Trim();
            hazmatItem.GHADRItemNumber = GHADRItemNumber.Text.Trim();
            hazmatItem.GHQuantity = InputHelper.MakeDecimalOrZero(GHQuantity.Text);
            hazmatItem.GHUnitOfMeasure = ddlUnitOfMeasure.SelectedItem.Value.Trim();
            hazmatItem.GHReportableQuantity = ReportableQuantityList.SelectedItem.Value.Trim();
            hazmatItem.GHPackingType = GHPackingType.Text.Trim();
            hazmatItem.GHPackingGroup = GHPackingGroup.Text.Trim();
            hazmatItem.GHPackingInstructions = GHPackingInstructions.Text.Trim();
            hazmatItem.GHPackagingType = GHPackagingType.Text.Trim();
            hazmatItem.GHLabelsRequired = GHLabelsRequired.Text.Trim();
            hazmatItem.GHTransportationMode = GHTransportationMode.Text.Trim();
            hazmatItem.GHHandlingInformation = GHHandlingInformation.Text.Trim();
            hazmatItem.GHAuthorizedContactName = GHAuthorizedContactName.Text.Trim();
            hazmatItem.GHAuthorizedContactTitle = GHAuthorizedContactTitle.Text;
            hazmatItem.GHEmergencyPhone = GHEmergencyPhone.Text.Trim();
            hazmatItem.GHEmergencyPhoneContact = GHEmergencyPhoneContact.Text.Trim();
            hazmatItem.GHPlaceOfSignature = GHPlaceOfSignature.Text;
            // Packages, overpacks and the three dimensions have already passed ValidateForm as
            // whole numbers in their ranges by the time they are converted here.
            hazmatItem.GHDGPackagesInShipment = InputHelper.MakeInt32OrOne(GHDGPackagesInShipment.Text);
            hazmatItem.GHCargoAircraftOnlyFlag = GHCargoAircraftOnlyFlag.Checked;
            hazmatItem.GHConcentrationPercent = InputHelper.MakeInt32OrZero(GHConcentrationPercent.Text);
            hazmatItem.GHAllPackedInOneFlag = GHAllPackedInOneFlag.Checked;
            hazmatItem.GHOverpackFlag = GHOverpackFlag.Checked;
            hazmatItem.GHNumberOfOverpacks = InputHelper.MakeInt32OrZero(GHNumberOfOverpacks.Text);
            hazmatItem.GHConsignOfOverpacks = GHConsignOfOverpacks.Text;
            hazmatItem.GHOuterContPackingType = GHOuterContPackingType.Text;
            hazmatItem.GHDGAuthorization = GHDGAuthorization.Text;
            hazmatItem.GHRARadionuclideName = GHRARadionuclideName.Text;
            // Activity is written only when the parsed value is above zero, so a blank, zero or
            // unparsable entry leaves the row's current value in place; on an existing row with 5,
            // clearing the box keeps 5.
            if (InputHelper.MakeDecimalOrZero(GHRAActivity.Text) > 0)
            {
                hazmatItem.GHRAActivity = InputHelper.MakeDecimalOrZero(GHRAActivity.Text);
            }
            hazmatItem.GHRAActivityMeasurement = GHRAActivityMeasurement.Text;
            // Transport index is written only when it is a whole number from 0 upward; otherwise
            // the row keeps its current value, as with activity.
            if (IsValidNumeric(GHTransportIndex, 0, int.MaxValue))
            {
                hazmatItem.GHTransportIndex = InputHelper.MakeInt32OrZero(GHTransportIndex.Text);
            }
            hazmatItem.GHSurfaceReading = GHSurfaceReading.Text;
            hazmatItem.GHDimUnits = GHDimUnits.Text;
            hazmatItem.GHPhysicalForm = PhysicalFormList.SelectedItem.Value.Trim();
            hazmatItem.GHChemicalFormFormula = GHChemicalFormFormula.Text.Trim();
            hazmatItem.GHRAMaterialsIndicator = RAMaterialsIndicatorList.SelectedItem.Value.Trim();
            hazmatItem.GHResponsibleParty = GHResponsibleParty.Text;
            hazmatItem.GHInfectiousPhone = GHInfectiousPhone.Text;
            hazmatItem.GHA81Flag = GHA81Flag.Checked;
            hazmatItem.GHDGPackageLength = InputHelper.MakeInt32OrZero(GHDGPackageLength.Text);
            hazmatItem.GHDGPackageWidth = InputHelper.MakeInt32OrZero(GHDGPackageWidth.Text);
            hazmatItem.GHDGPackageHeight = InputHelper.MakeInt32OrZero(GHDGPackageHeight.Text);
            // END FEDEX-7299
            dsBase.HazmatDataSet.HazmatTable.AcceptChanges();

            // Set on each successful add, after AcceptChanges above has marked the table's added
            // and modified rows as unchanged.
            dsBase.IsHazmat = true;

            // SaveItem is enabled only after a real picker choice, so the picker text passed to
            // FindItem is a saved lookup ID rather than the placeholder.
            if (SaveItem.Checked)
            {
                // FEDEX-7299: Issue with incomate database row 
                // retrieved by FindItem - cells on Phase 2 tab
                // could be null, so finding then updating, instead of 
                // directly updating row retrieved
                var hazmatRow = ManageItemHelper.FindItem(CurrentSiteName,
                                                          ddlItemLookupID.SelectedItem.Text, ManageItemEnum.Hazmat);

                // hazmatRow is a DataTable from FindItem; only columns whose names also exist in
                // the package table are copied, and the copy goes into its first row, so FindItem
                // must return at least one row.
                foreach (DataColumn column in hazmatRow.Columns)
                {
                    if (dsBase.HazmatDataSet.Tables[0].Columns.Contains(column.ColumnName))
                    {
                        hazmatRow.Rows[0][column.ColumnName] = hazmatItem[column.ColumnName];
                    }
                }

                ManageItemHelper.SaveItem(hazmatRow,
                                          ManageItemEnum.Hazmat);
                // END FEDEX-7299
            }

            // The grid is rebound before ResetForm so it shows the new or changed row; passing an
            // empty message clears any earlier error text and switches the label to the success
            // style.
            DataGrid1.DataSource = dsBase.HazmatDataSet.Tables[0].DefaultView;
            DataGrid1.DataBind();
            ResetForm();
            ShowFeedBack(string.Empty, false);
        }

        /// <summary>
        /// Picks the row to edit by one of two keys: the picker value when a saved item is
        /// selected, otherwise the proper shipping name followed by the technical name, e.g.
        /// "Acetone" and "Solvent" give "AcetoneSolvent"; both lookups ignore case.
        /// </summary>
        private HazmatDataSet.HazmatTableRow GetNewOrExistingHazmatItem(dsBaseClass dsBase, out bool isNew)
        {
            isNew = false;
            if (ddlItemLookupID.SelectedIndex > 0)
            {
                // An item already on the package with the chosen lookup ID is edited rather than
                // duplicated, so each saved item appears at most once through this path.
                var existingItem = dsBase.HazmatDataSet.HazmatTable.FirstOrDefault(x =>
                    String.Compare(x.GHItemLookupID, ddlItemLookupID.SelectedValue, true) == 0);

                if (existingItem != null)
                {
                    return existingItem;
                }

                isNew = true;
                return MakeNew(dsBase, ddlItemLookupID.SelectedValue);
            }

            var hazmatItem = dsBase.HazmatDataSet.HazmatTable.FirstOrDefault(x =>
                String.Compare(x.GHItemLookupID, GHProperShippingName.Text + GHTechnicalName.Text, true) == 0);

            if (hazmatItem != null)
            {
                return hazmatItem;
            }

            isNew = true;
            return MakeNew(dsBase, GHProperShippingName.Text + GHTechnicalName.Text);
        }

        /// <summary>
        /// Creates a row with only GHItemLookupID set and adds it to the table immediately, so the
        /// returned row is already part of HazmatTable when the caller fills its fields.
        /// </summary>
        private HazmatDataSet.HazmatTableRow MakeNew(dsBaseClass dsBase, string id)
        {
            var newHazmatItem = dsBase.HazmatDataSet.HazmatTable.NewHazmatTableRow();
            newHazmatItem.GHItemLookupID = id;
            dsBase.HazmatDataSet.HazmatTable.AddHazmatTableRow(newHazmatItem);

            return newHazmatItem;
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, so only one message is shown;
        /// text checks test Length without trimming, so a box holding only spaces counts as filled.
        /// </summary>
        private bool ValidateForm(out string validateMessage)
        {
            validateMessage = string.Empty;
            if (GHUNIDNumber.Text.Length == 0)
            {
                validateMessage = "UN or ID Number is required.";
                return false;
            }
            if (GHPackingInstructions.Text.Length == 0)
            {
                validateMessage = "Packing Instructions are required.";
                return false;
            }
            // Index 0 of the unit-of-measure list is treated as the "no choice" entry.
            if (ddlUnitOfMeasure.SelectedIndex == 0)
            {
                validateMessage = "Please Choose A Unit Of Measure";
                return false;
            }
            // Zero is accepted, but an empty box is not, because IsValidNumeric returns false for
            // empty text; "100" fails the 0-99 range.
            if (!IsValidNumeric(GHDGPackagesInShipment, 0, 99))
            {
                validateMessage = "Number of Packages Containing Dangerous Goods is required (0-99)";
                return false;
            }
            if (!IsValidNumeric(GHNumberOfOverpacks, 0, 99))
            {
                validateMessage = "Number of Overpacks is required (0-99)";
                return false;
            }
            if (!IsValidNumeric(GHDGPackageLength, 0, 999))
            {
                validateMessage = "Package Dimension: Length is required (0-999)";
                return false;
            }
            if (!IsValidNumeric(GHDGPackageWidth, 0, 999))
            {
                validateMessage = "Package Dimension: Width is required (0-999)";
                return false;
            }
            if (!IsValidNumeric(GHDGPackageHeight, 0, 999))
            {
                validateMessage = "Package Dimension: Height is required (0-999)";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true only for text that converts to an Int32 inside [min, max]; "12" with 0-99
        /// passes, "1.5" throws FormatException and "99999999999" throws OverflowException, both
        /// giving false, and an empty box or null control also gives false.
        /// </summary>
        public bool IsValidNumeric(TextBox ctl, int min, int max)
        {
            if (ctl == null || ctl.Text.Length == 0)
            {
                return false;
            }
            try
            {
                // Convert.ToInt32 parses with the current culture and accepts a sign and
                // surrounding whitespace, so " 7 " counts as 7.
                int number = Convert.ToInt32(ctl.Text);
                return (number >= min) && (number <= max);
            }
            catch (FormatException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
        }

        /// <summary>
        /// Enables SaveItem only for a real item; choosing the placeholder disables it but leaves
        /// the form's current values untouched.
        /// </summary>
        protected void ddlItemLookupID_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                SaveItem.Enabled = ddlItemLookupID.SelectedIndex > 0;

                if (ddlItemLookupID.SelectedIndex > 0)
                {
                    // Passes the item text, which equals its value because Page_Load used the
                    // lookup ID for both.
                    LoadHazmatForm(ddlItemLookupID.SelectedItem.Text);
                }
            }
            catch (Exception ex)
            {
                var tEx = ex as TransactionException ?? new TransactionException(ex);
                new TransactionExceptionLogger().Log(tEx);
                ShowFeedBack("Unable to load item", true);
            }
        }

        /// <summary>
        /// Wired in InitializeComponent; it depends on the grid's cell order, with cell 0 holding
        /// the lookup ID and cells 1 and 2 the proper shipping name and technical name.
        /// </summary>
        private void DataGrid1_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                // Edit only copies the matching row into the form; the grid's edit index is not
                // changed, and saving happens later through Add.
                var item = dsBase.HazmatDataSet.HazmatTable.FirstOrDefault(x =>
                    String.Compare(x.GHItemLookupID, e.Item.Cells[0].Text.Trim(), true) == 0);

                if (item != null)
                {
                    LoadHazmatForm(item);
                }
            }
            else if (e.CommandName == "Delete")
            {
                try
                {
                    // The stored package record is removed first; if that throws, the catch runs
                    // and the in-memory row and the grid are left unchanged.
                    PackageHazmatHelper.DeleteIfExists(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber,
                        dsBase.CurrentPackage, e.Item.Cells[1].Text, e.Item.Cells[2].Text);

                    var hazmatItemRow = dsBase.HazmatDataSet.HazmatTable.FirstOrDefault(x =>
                        String.Compare(x.GHItemLookupID, e.Item.Cells[0].Text.Trim(), true) == 0);

                    if (hazmatItemRow != null)
                    {
                        // Delete marks the row as deleted and AcceptChanges then removes it from
                        // the table entirely, so it no longer appears in the rebound grid.
                        hazmatItemRow.Delete();
                        dsBase.HazmatDataSet.HazmatTable.AcceptChanges();
                    }

                    DataGrid1.DataSource = dsBase.HazmatDataSet.Tables[0].DefaultView;
                    DataGrid1.DataBind();
                }
                catch (Exception ex)
                {
                    var tEx = ex as TransactionException ?? new TransactionException(ex);
                    new TransactionExceptionLogger().Log(tEx);
                    ShowFeedBack("Unable to delete item", true);
                }
            }
        }

        protected void btnReset_Click(object sender, EventArgs e)
        {
            // Index 0 is the "-- Select --" placeholder; SaveItem.Enabled is not changed here.
            ddlItemLookupID.SelectedIndex = 0;
            ResetForm();
        }

        #endregion

        #endregion

        #region Drop Down Lists
        /// <summary>
        /// Fills the four lookup dropdowns from the FDX Hazmat lists; the unit-of-measure list gets
        /// its items from outside this method.
        /// </summary>
        private void FillLists()
        {
            // Fill drop down lists.

            ManageItemHelper.FillList("FDX", "Hazmat", "RegulationIndicator", ddlRegulationIndicator);
            ManageItemHelper.FillList("FDX", "Hazmat", "ReportableQuantity", ReportableQuantityList);
            ManageItemHelper.FillList("FDX", "Hazmat", "PhysicalForm", PhysicalFormList);
            ManageItemHelper.FillList("FDX", "Hazmat", "RAMaterialsIndicator", RAMaterialsIndicatorList);

        }

        private void SetListSelection(DropDownList list, string value)
        {
            // sets the selection of a drop down list to the specified value.
            // useage if the list has not yet bound.

            ListItem item = list.Items.FindByValue(value);

            // A value that is not in the list, including null, leaves the existing selection
            // untouched.
            if (item != null)
            {
                list.ClearSelection();
                item.Selected = true;
            }
            else { return; }

        }
        #endregion

        #region Web Form Designer generated code
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so the grid's command handler is
            // attached before the Init event is raised.
            base.OnInit(e);
        }
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DataGrid1.ItemCommand += new DataGridCommandEventHandler(DataGrid1_ItemCommand);

        }
        #endregion


        /// <summary>
        /// Protected fields whose names match the control IDs in the page markup, which ASP.NET
        /// assigns when it builds the page.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected WeltaZo.Web.dsHdrNoMenu DsHdrNoMenu1;
        protected LinkButton btnClose;
        protected DropDownList ddlItemLookupID;
        protected DropDownList ddlRegulationIndicator;
        protected TextBox GHProperShippingName;
        protected TextBox GHTechnicalName;
        protected TextBox GHClassDivisionNumber;
        protected TextBox GHSubriskClass;
        protected TextBox GHUNIDNumber;
        protected TextBox GHADRItemNumber;
        protected TextBox GHQuantity;
        protected DropDownList ddlUnitOfMeasure;
        protected DropDownList ReportableQuantityList;
        protected TextBox GHPackingType;
        protected TextBox GHPackingInstructions;
        protected TextBox GHTransportationMode;
        protected TextBox GHHandlingInformation;
        protected TextBox GHAuthorizedContactName;
        protected TextBox GHAuthorizedContactTitle;
        protected TextBox GHPlaceOfSignature;
        protected TextBox GHEmergencyPhone;
        protected TextBox GHEmergencyPhoneContact;
        protected CheckBox GHAllPackedInOneFlag;
        protected CheckBox GHOverpackFlag;
        protected CheckBox GHCargoAircraftOnlyFlag;
        protected TextBox GHDGPackagesInShipment;
        protected TextBox GHConcentrationPercent;
        protected TextBox GHNumberOfOverpacks;
        protected TextBox GHConsignOfOverpacks;
        protected TextBox GHOuterContPackingType;
        protected TextBox GHDGAuthorization;
        protected TextBox GHRARadionuclideName;
        protected TextBox GHRAActivity;
        protected TextBox GHRAActivityMeasurement;
        protected TextBox GHTransportIndex;
        protected TextBox GHSurfaceReading;
        protected TextBox GHDimUnits;
        protected DropDownList PhysicalFormList;
        protected TextBox GHChemicalFormFormula;
        protected DropDownList RAMaterialsIndicatorList;
        protected TextBox GHResponsibleParty;
        protected CheckBox GHA81Flag;
        protected TextBox GHInfectiousPhone;
        protected TextBox GHDGPackageLength;
        protected TextBox GHDGPackageWidth;
        protected TextBox GHDGPackageHeight;
        /// <summary>
        /// When checked during Add, the edited values are also copied back to the saved item chosen
        /// in the picker.
        /// </summary>
        protected CheckBox SaveItem;
        protected System.Web.UI.WebControls.Button btnAdd;
        protected System.Web.UI.WebControls.Button btnReset;
        /// <summary>
        /// Written only by ShowFeedBack, which sets its text, style and visibility together.
        /// </summary>
        protected System.Web.UI.WebControls.Label PageFeedBack;
        /// <summary>
        /// Bound to the package hazmat table's default view; the Edit and Delete commands read its
        /// first three cells.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid DataGrid1;
    }
}
