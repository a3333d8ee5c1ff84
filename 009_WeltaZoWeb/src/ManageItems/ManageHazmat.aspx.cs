/*
 * Adds, edits and deletes hazmat item records for the current site through an ASP.NET Web Forms
 * page backed by ManageItemHelper. On first load it fills the item dropdown, optionally selects
 * the item named in the query string, and SetData copies that item's row into the controls or
 * clears them for a new entry. Saving builds one DataRow from the dropdowns, the checkboxes and
 * every non-empty TextBox whose ID matches a column name, hands the table to SaveItem, then
 * redirects back with s=1 so the next load shows a confirmation. Deleting removes by the selected
 * lookup text and redirects to a fresh page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;

using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradaTec.Data;
using WeltaZo.Web.Components;
using System.Web.Security.AntiXss;
using System.Web.WebPages;

namespace WeltaZo.Web.ManageItems
{
    [ViewableForm("Hazmat Items", "ManageItems/ManageHazmatItems", true)]
    public class ManageHazmat : BasePage
    {
        /// <summary>
        /// AddTextBoxData and ResetForm find this form by the ID "Form1" and walk only its direct
        /// child controls, so inputs placed inside nested containers are neither saved nor reset.
        /// </summary>
        protected HtmlForm Form1;
        protected dsHeaderLite DsHdrNo1;
        protected DropDownList ddlItemLookupID;
        /// <summary>
        /// Holds the lookup name; it is enabled only while the "-1" entry is selected, and its text
        /// feeds both the uniqueness check and the redirect after saving.
        /// </summary>
        protected TextBox GHItemLookupID;
        protected DropDownList ddlRegulationIndicator;
        /// <summary>
        /// Each GH-prefixed TextBox ID must equal a column name in the hazmat item table, because
        /// AddTextBoxData writes row[txt.ID]; with no such column, Columns[txt.ID] is null, and the
        /// resulting exception is caught there, so that box is skipped.
        /// </summary>
        protected TextBox GHProperShippingName;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox GHTechnicalName;
        protected TextBox GHClassDivisionNumber;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox GHSubriskClass;
        protected TextBox GHUNIDNumber;
        protected TextBox GHADRItemNumber;
        protected TextBox GHQuantity;
        protected RequiredFieldValidator QuantityValidator;
        protected DropDownList ddlUnitOfMeasure;
        /// <summary>
        /// btnSave_Click repeats this check on the server by rejecting SelectedIndex 0.
        /// </summary>
        protected CustomValidator UnitOfMeasureValidator;
        protected TextBox GHReportableQuantity;
        protected TextBox GHPackingType;
        protected TextBox GHPackingGroup;
        protected TextBox GHPackingInstructions;
        protected TextBox GHPackagingType;
        protected TextBox GHLabelsRequired;
        protected TextBox GHTransportationMode;
        protected TextBox GHHandlingInformation;
        protected TextBox GHAuthorizedContactName;
        protected TextBox GHAuthorizedContactTitle;
        protected TextBox GHPlaceOfSignature;
        protected TextBox GHEmergencyPhone;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected TextBox GHEmergencyPhoneContact;
        protected RequiredFieldValidator RequiredFieldValidator4;
        protected CheckBox GHAllPackedInOneFlag;
        protected CheckBox GHOverpackFlag;
        protected TextBox GHQValue;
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
        protected TextBox GHPhysicalForm;
        protected TextBox GHChemicalFormFormula;
        protected TextBox GHRAMaterialsIndicator;
        protected TextBox GHResponsibleParty;
        protected CheckBox GHA81Flag;
        protected TextBox GHInfectiousPhone;
        protected TextBox GHDGPackageLength;
        protected TextBox GHDGPackageWidth;
        protected TextBox GHDGPackageHeight;
        protected Button btnSave;
        protected Button btnDelete;
        protected Button DeleteCommand;
        protected Label PageFeedBack;


        /// <summary>
        /// Loading and binding run only on the first request, since control values survive
        /// postbacks in view state; the client script is registered on every request because
        /// registrations are not kept between renders.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {                
                ManageItemHelper.FillList(CurrentSiteName, ddlItemLookupID, ManageItemEnum.Hazmat);

                //Load the item if passed in 
                if (Request.QueryString["itemLookupid"] != null)
                {
                    // Matches the list entry by its displayed text rather than its value, so the
                    // query string carries the lookup name, not the numeric ID.
                    SetListSelectionText(ddlItemLookupID, Server.HtmlDecode(Request.QueryString["itemLookupid"]));

                    // s=1 is appended only by the redirect at the end of btnSave_Click.
                    if (Request.QueryString["s"] != null && Request.QueryString["s"] == "1")
                    {
                        SetMessage(string.Format("Saved item {0}", ddlItemLookupID.SelectedItem.Text));
                    }
                }

                // When nothing matched, or no item was requested, the selection stays cleared and
                // SelectedValue falls back to the first entry's value.
                SetData(ddlItemLookupID.SelectedValue);

                // Disable textbox Item Lookup when dropdownbox Lookup is on "Add/Edit Item"
                GHItemLookupID.Enabled = (ddlItemLookupID.SelectedValue == "-1");
            }

            SetConfirmState();
        }

        private void SetConfirmState()
        {
            // Registration under the fixed key "deleteConfirm" emits the block once per page even
            // if called again; once the DOM is ready it calls the client function
            // InitDeleteConfirm through jQuery.
            ClientScript.RegisterClientScriptBlock(typeof(Page), "deleteConfirm", "$(document).ready(function() { InitDeleteConfirm();});", true);
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {

        }

        /// <summary>
        /// "-1" means a new item and clears the form; any other value must parse as an int or
        /// int.Parse throws. Only row 0 of the result is used.
        /// </summary>
        private void SetData(string id)
        {
            if (id == "-1")
            {
                ResetForm();
            }
            else
            {
                DataTable dt = ManageItemHelper.GetItem(int.Parse(id), ManageItemEnum.Hazmat);
                if (dt != null && dt.Rows.Count > 0)
                {
                    // DBNull.ToString() returns an empty string, so null columns leave their text
                    // boxes blank.
                    GHItemLookupID.Text = dt.Rows[0]["GHItemLookupID"].ToString();
                    btnDelete.ToolTip = "Delete item " + GHItemLookupID.Text;
                    SetListSelectionValue(ddlRegulationIndicator, dt.Rows[0]["GHRegulationIndicator"].ToString());
                    GHProperShippingName.Text = dt.Rows[0]["GHProperShippingName"].ToString();
                    GHTechnicalName.Text = dt.Rows[0]["GHTechnicalName"].ToString();
                    GHClassDivisionNumber.Text = dt.Rows[0]["GHClassDivisionNumber"].ToString();
                    GHSubriskClass.Text = dt.Rows[0]["GHSubriskClass"].ToString();
                    GHUNIDNumber.Text = dt.Rows[0]["GHUNIDNumber"].ToString();
                    GHADRItemNumber.Text = dt.Rows[0]["GHADRItemNumber"].ToString();
                    GHQuantity.Text = dt.Rows[0]["GHQuantity"].ToString();
                    SetListSelectionValue(ddlUnitOfMeasure, dt.Rows[0]["GHUnitOfMeasure"].ToString());
                    GHReportableQuantity.Text = dt.Rows[0]["GHReportableQuantity"].ToString();
                    GHPackingType.Text = dt.Rows[0]["GHPackingType"].ToString();
                    GHPackingGroup.Text = dt.Rows[0]["GHPackingGroup"].ToString();
                    GHPackingInstructions.Text = dt.Rows[0]["GHPackingInstructions"].ToString();
                    GHPackagingType.Text = dt.Rows[0]["GHPackagingType"].ToString();
                    GHLabelsRequired.Text = dt.Rows[0]["GHLabelsRequired"].ToString();
                    GHTransportationMode.Text = dt.Rows[0]["GHTransportationMode"].ToString();
                    GHHandlingInformation.Text = dt.Rows[0]["GHHandlingInformation"].ToString();
                    GHAuthorizedContactName.Text = dt.Rows[0]["GHAuthorizedContactName"].ToString();
                    GHAuthorizedContactTitle.Text = dt.Rows[0]["GHAuthorizedContactTitle"].ToString();
                    GHEmergencyPhone.Text = dt.Rows[0]["GHEmergencyPhone"].ToString();
                    GHEmergencyPhoneContact.Text = dt.Rows[0]["GHEmergencyPhoneContact"].ToString();
                    GHPlaceOfSignature.Text = dt.Rows[0]["GHPlaceOfSignature"].ToString();
                    GHDGPackagesInShipment.Text = dt.Rows[0]["GHDGPackagesInShipment"].ToString();

                    // The DBNull test must come first because Convert.ToBoolean throws on DBNull;
                    // a null flag therefore shows as unchecked.
                    GHCargoAircraftOnlyFlag.Checked = (dt.Rows[0]["GHCargoAircraftOnlyFlag"] != DBNull.Value && Convert.ToBoolean(dt.Rows[0]["GHCargoAircraftOnlyFlag"]));
                    GHConcentrationPercent.Text = dt.Rows[0]["GHConcentrationPercent"].ToString();
                    GHAllPackedInOneFlag.Checked = (dt.Rows[0]["GHAllPackedInOneFlag"] != DBNull.Value && Convert.ToBoolean(dt.Rows[0]["GHAllPackedInOneFlag"]));
                    GHOverpackFlag.Checked = (dt.Rows[0]["GHOverpackFlag"] != DBNull.Value && Convert.ToBoolean(dt.Rows[0]["GHOverpackFlag"]));
                    GHQValue.Text = dt.Rows[0]["GHQValue"].ToString();
                    GHNumberOfOverpacks.Text = dt.Rows[0]["GHNumberOfOverpacks"].ToString();
                    GHConsignOfOverpacks.Text = dt.Rows[0]["GHConsignOfOverpacks"].ToString();
                    GHOuterContPackingType.Text = dt.Rows[0]["GHOuterContPackingType"].ToString();
                    GHDGAuthorization.Text = dt.Rows[0]["GHDGAuthorization"].ToString();
                    GHRARadionuclideName.Text = dt.Rows[0]["GHRARadionuclideName"].ToString();
                    GHRAActivity.Text = dt.Rows[0]["GHRAActivity"].ToString();
                    GHRAActivityMeasurement.Text = dt.Rows[0]["GHRAActivityMeasurement"].ToString();
                    GHTransportIndex.Text = dt.Rows[0]["GHTransportIndex"].ToString();
                    GHSurfaceReading.Text = dt.Rows[0]["GHSurfaceReading"].ToString();
                    GHDimUnits.Text = dt.Rows[0]["GHDimUnits"].ToString();
                    GHPhysicalForm.Text = dt.Rows[0]["GHPhysicalForm"].ToString();
                    GHChemicalFormFormula.Text = dt.Rows[0]["GHChemicalFormFormula"].ToString();
                    GHRAMaterialsIndicator.Text = dt.Rows[0]["GHRAMaterialsIndicator"].ToString();
                    GHResponsibleParty.Text = dt.Rows[0]["GHResponsibleParty"].ToString();
                    GHInfectiousPhone.Text = dt.Rows[0]["GHInfectiousPhone"].ToString();
                    GHA81Flag.Checked = (dt.Rows[0]["GHA81Flag"] != DBNull.Value && Convert.ToBoolean(dt.Rows[0]["GHA81Flag"]));
                    GHDGPackageLength.Text = dt.Rows[0]["GHDGPackageLength"].ToString();
                    GHDGPackageWidth.Text = dt.Rows[0]["GHDGPackageWidth"].ToString();
                    GHDGPackageHeight.Text = dt.Rows[0]["GHDGPackageHeight"].ToString();
                    // Locks the lookup name for existing items so the saved name stays that of the
                    // loaded record.
                    GHItemLookupID.Enabled = false;

                }
                else
                {
                    // The controls keep whatever values they held before, because nothing is reset
                    // on this path.
                    SetMessage(string.Format("Unable to find item id: {0}", id));
                }
            }
        }

        /// <summary>
        /// ClearSelection is required first, since a DropDownList with two selected items throws
        /// when it renders. If no item matches, none is selected and the list shows its first
        /// entry.
        /// </summary>
        private void SetListSelectionText(DropDownList list, string text)
        {
            list.ClearSelection();
            ListItem item = list.Items.FindByText(text);
            if (item != null)
            {
                item.Selected = true;
            }
        }

        /// <summary>
        /// Same as SetListSelectionText but matches on the item value; the fetched column strings
        /// must equal the option values exactly.
        /// </summary>
        private void SetListSelectionValue(DropDownList list, string value)
        {
            list.ClearSelection();
            ListItem item = list.Items.FindByValue(value);
            if (item != null)
            {
                item.Selected = true;
            }
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // With no site in session, it returns without deleting or redirecting.
            if (Session["SiteName"] == null)
            {
                return;
            }
            // Index 0 is never deleted. Deletion goes by the displayed lookup text and the site
            // name, not by the numeric ID.
            if (ddlItemLookupID.SelectedIndex > 0)
            {
                ManageItemHelper.DeleteItem(CurrentSiteName, ddlItemLookupID.SelectedItem.Text, ManageItemEnum.Hazmat);
            }
           
            //Reset page         
            Response.Redirect("ManageHazmatItems.aspx?mode=new");
        }

        /// <summary>
        /// Validates, builds one new row in the item table's schema, saves it, and redirects to the
        /// edit view of the saved lookup.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The uniqueness check applies only to new items, because the lookup box is
                // disabled for existing ones.
                if (ddlItemLookupID.SelectedValue == "-1" && ManageItemHelper.ListItemTextExists(ddlItemLookupID, GHItemLookupID.Text))
                {
                    SetMessage(string.Format("Item Lookup {0} already exists. Lookup must be unique.", GHItemLookupID.Text));
                    return;
                }

                // Index 0 of the unit list is treated as no choice.
                if(ddlUnitOfMeasure.SelectedIndex == 0)
                {
                    SetMessage("Unit of measure is required.");
                    return;
                }

                // NewRow creates a row with the table's schema but no data; columns that are not
                // set below keep their defaults.
                DataTable dt = ManageItemHelper.GetItemTable(ManageItemEnum.Hazmat);
                DataRow newRow = dt.NewRow();

                //For existing items set the id before updating
                if (ddlItemLookupID.SelectedValue != "-1")
                {
                    // GlobalHazmatID is set only when editing; for a new item the column keeps its
                    // default.
                    newRow["GlobalHazmatID"] = int.Parse(ddlItemLookupID.SelectedValue);
                }

                newRow["SiteName"] = CurrentSiteName;

                newRow["GHRegulationIndicator"] = ddlRegulationIndicator.SelectedValue;
                newRow["GHUnitOfMeasure"] = ddlUnitOfMeasure.SelectedValue;
                newRow["GHCargoAircraftOnlyFlag"] = GHCargoAircraftOnlyFlag.Checked;
                newRow["GHAllPackedInOneFlag"] = GHAllPackedInOneFlag.Checked;
                newRow["GHOverpackFlag"] = GHOverpackFlag.Checked;
                newRow["GHA81Flag"] = GHA81Flag.Checked;

                // Parse errors are caught inside AddTextBoxData, so a bad entry leaves its column
                // at the default and does not reach the ArgumentException handler below.
                AddTextBoxData(newRow);

                dt.Rows.Add(newRow);
                ManageItemHelper.SaveItem(dt, ManageItemEnum.Hazmat);

                //Redirect back to last item saved
                string targetUrl = "~/ManageItems/ManageHazmatItems.aspx?mode=edit&itemLookupid=" + GHItemLookupID.Text + "&s=1";

                // The target is app-relative ("~/..."), which IsUrlLocalToHost accepts; if the
                // check fails there is no redirect and no message, and the page simply re-renders.
                if (new HttpRequestWrapper(Request).IsUrlLocalToHost(targetUrl))
                {
                    Response.Redirect(targetUrl);
                }

            }
            catch (ArgumentException ex)
            {
                // ArgumentException messages come from the value parsers or the helper and are
                // shown as they are.
                SetMessage(ex.Message);
            }
            catch (Exception ex)
            {
                // Any other failure is shown with a generic prefix and the exception text.
                SetMessage(string.Format("An unexpected error occurred: {0}", ex.Message));
            }

        }

        /// <summary>
        /// Fills row columns from every non-empty TextBox directly under Form1, converting the text
        /// to the column's type. Empty boxes are skipped, so their columns keep their defaults.
        /// Columns of any type other than string, DateTime, int, decimal or float are not written.
        /// </summary>
        private void AddTextBoxData(DataRow row)
        {
            HtmlForm form = Page.FindControl("Form1") as HtmlForm;
            if (form != null)
            {
                foreach (Control ctl in form.Controls)
                {
                    if (ctl is TextBox)
                    {
                        // The per-box try means one failing box does not stop the remaining boxes
                        // from being copied.
                        try
                        {
                            TextBox txt = ctl as TextBox;
                            if (txt.Text.Length > 0)
                            {

                                if (row.Table.Columns[txt.ID].DataType == typeof(string))
                                {
                                    row[txt.ID] = txt.Text;
                                }
                                if (row.Table.Columns[txt.ID].DataType == typeof(DateTime))
                                {
                                    row[txt.ID] = GetDateValue(txt);
                                }
                                if (row.Table.Columns[txt.ID].DataType == typeof(int))
                                {
                                    row[txt.ID] = GetIntValue(txt);
                                }
                                if (row.Table.Columns[txt.ID].DataType == typeof(decimal))
                                {
                                    row[txt.ID] = GetDecimalValue(txt);
                                }
                                if (row.Table.Columns[txt.ID].DataType == typeof(float))
                                {
                                    // Parses through decimal and then narrows, so "12.5" becomes
                                    // 12.5m and then 12.5f.
                                    row[txt.ID] = Convert.ToSingle(GetDecimalValue(txt));
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }

                    }
                }
            }

        }

        private void SetMessage(string message)
        {
            // Encoding is needed because messages include user-entered lookup text and exception
            // messages, and Label.Text renders as raw HTML.
            PageFeedBack.Text = AntiXssEncoder.HtmlEncode(message, false);  
        }

        protected void ddlItemLookupID_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Fires on postback when the user picks another entry; SetData either loads that item
            // or clears the form for "-1".
            SetData(ddlItemLookupID.SelectedValue);
        }

        /// <summary>
        /// Get date value from text box
        /// </summary>
        private DateTime GetDateValue(TextBox ctl)
        {
            try
            {
                // DateTime.Parse uses the server's current culture, so a text like "03/04/2024" is
                // read in that culture's day and month order.
                return DateTime.Parse(ctl.Text);               
            }
            catch (System.FormatException)
            {
                // Converts the parse failure into an ArgumentException naming the control, which
                // btnSave_Click would display if the exception reached it.
                throw new ArgumentException(string.Format("{0} is not a valid date value.", ctl.ID));
            }
        }

        /// <summary>
        /// Get required integer value from text box
        /// </summary>
        private int GetIntValue(TextBox ctl)
        {
            // Both one-argument overloads pass required = true, so unparsable text throws instead
            // of becoming 0.
            return GetIntValue(ctl, true);
        }

        /// <summary>
        /// Get integer value from text box
        /// </summary>
        private int GetIntValue(TextBox ctl, bool required)
        {
            try
            {
                // Any failure counts as invalid here, including overflow such as "3000000000" and
                // decimals such as "12.5", which int.Parse rejects.
                return int.Parse(ctl.Text);
            }
            catch (Exception)
            {
                if (required)
                {
                    throw new ArgumentException(string.Format("Numberic value is required ({0})", ctl.ID));
                }
                else
                {
                    // Only a non-required parse returns 0 on bad input, so 0 and invalid text
                    // cannot be told apart.
                    return 0;
                }
            }
        }

        /// <summary>
        /// Get required decimal value from text box
        /// </summary>
        private decimal GetDecimalValue(TextBox ctl)
        {
            return GetDecimalValue(ctl, true);
        }

        /// <summary>
        /// Get decimal value from text box
        /// </summary>
        private decimal GetDecimalValue(TextBox ctl, bool required)
        {
            try
            {
                // decimal.Parse also uses the current culture, so in a culture with a comma
                // decimal separator "1.5" is not read as one and a half.
                return decimal.Parse(ctl.Text);
            }
            catch (Exception)
            {
                if (required)
                {
                    throw new ArgumentException(string.Format("Numberic value is required ({0})", ctl.ID));
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Reset the form
        /// </summary>
        private void ResetForm()
        {
            // Clears the delete tooltip set by SetData so it does not name a previously loaded
            // item.
            btnDelete.ToolTip = "";
            HtmlForm form = Page.FindControl("Form1") as HtmlForm;
            if (form != null)
            {
                foreach (Control ctl in form.Controls)
                {
                    // Labels are only re-enabled here; their text, including PageFeedBack, is left
                    // unchanged.
                    if (ctl is Label)
                    {
                        ((Label)ctl).Enabled = true;
                    }

                    // This includes GHItemLookupID, which is cleared and re-enabled so a new
                    // lookup name can be typed.
                    if (ctl is TextBox)
                    {
                        ((TextBox)ctl).Text = string.Empty;
                        ((TextBox)ctl).Enabled = true;
                    }

                    // ddlItemLookupID is a direct child as well, so its selection is cleared too
                    // and it renders its first entry.
                    if (ctl is DropDownList)
                    {
                        ((DropDownList)ctl).ClearSelection();
                    }

                    // Every checkbox on the form is unchecked, matching how SetData treats null
                    // flags.
                    if (ctl is CheckBox)
                    {
                        ((CheckBox)ctl).Checked = false;
                    }
                }
            }
        }               
    }
}
