/*
 * Edit page for the current site's commodity items. On first load it fills the item picker and
 * every lookup list, selects an item named in the query string and copies that item's stored
 * columns into the form. Picking another item reloads the form; the "-1" entry stands for a new
 * item, and only then is the lookup text box editable. Save checks the lookup text, copies every
 * control into a new row of the table from ManageItemHelper.GetItemTable, passes it to SaveItem,
 * then redirects back with the lookup text and s=1. Delete passes the selected lookup text to
 * DeleteItem and redirects to a blank form.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using WeltaZo.Web.Components;
using System.Drawing;
using System.Web.Security.AntiXss;
using System.Web;
using System.Web.WebPages;

namespace WeltaZo.Web.ManageItems
{
    [ViewableForm("Export Commodity Items", "ManageItems/ManageCommodityItems", true)]
    public partial class ManageCommodity : BasePage
    {
        /// <summary>
        /// Lists and form values are only filled on the first request; on postbacks the controls
        /// keep their posted state, and only the confirm script is registered again.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            string siteName = Session["SiteName"] as string;
            
            if (!Page.IsPostBack)
            {
                ManageItemHelper.FillList(CurrentSiteName, this.ddlItemLookupID, ManageItemEnum.Commodity);
                if (Request.QueryString["itemLookupid"] != null)
                {
                    // The picker is matched by display text, not value, because btnSave_Click
                    // redirects with the lookup text rather than the numeric id. If no entry
                    // matches, the selection stays cleared.
                    SetListSelectionText(this.ddlItemLookupID, Server.HtmlDecode(Request.QueryString["itemLookupid"]));
                    // s=1 is only added by the redirect at the end of btnSave_Click, so the saved
                    // message appears once, right after a save.
                    if (Request.QueryString["s"] != null && Request.QueryString["s"] == "1")
                    {
                        SetMessage(string.Format("Saved item {0}",ddlItemLookupID.SelectedItem.Text), false);
                    }
                }
                // The lookup text can only be typed for a new item ("-1"). For an existing item it
                // is loaded by SetData and must match what DeleteItem and the query string use.
                GCItemLookup.Enabled = ddlItemLookupID.SelectedValue == "-1";

                ManageItemHelper.FillCountryList(ddl_CountryOfManufacture);
                ManageItemHelper.FillList("DALSALOR", "International", "UOM", ddl_CommodityUnitOfMeasure);
                ManageItemHelper.FillList("DALSALOR", "International", "CurrencyType", ddl_CommodityCurrencyType);
                // The currency list is sorted before the USD default is chosen. SetData may
                // replace that default with the stored currency of an existing item.
                ManageItemHelper.SortListItemsCurrency(ddl_CommodityCurrencyType);
                SetListSelectionValue(ddl_CommodityCurrencyType, "USD");
                ManageItemHelper.FillList("DALSALOR", "International", "LicenseExceptionSymbol", ddl_LicenseExceptionSymbol);
                ManageItemHelper.FillList("DALSALOR", "International", "COType", ddl_CommodityCOType);
                ManageItemHelper.FillList("DALSALOR", "International", "BUOM", ddl_ScheduleB1UOM);
                ManageItemHelper.FillList("DALSALOR", "International", "BUOM", ddl_ScheduleB2UOM);
                ManageItemHelper.FillList("DALSALOR", "International", "NAFTAPrefCriterion", ddl_NAFTAPreferenceCriterion);
                ManageItemHelper.FillList("DALSALOR", "International", "ProducerOfGoodsCode", ddl_NAFTAProducerOfGoods);
                ManageItemHelper.FillList("DALSALOR", "International", "NAFTANetCost", ddl_NAFTANetCost);
                // Runs after every list is filled, because SetData can only select stored values
                // in lists that already hold their entries.
                SetData(ddlItemLookupID.SelectedValue);
            }
            // Called on every request, postbacks included, so the page always carries the script
            // block that calls InitDeleteConfirm on document ready.
            this.SetConfirmState();
        }

        private void SetConfirmState()
        {
            // The key "deleteConfirm" together with typeof(Page) registers the block once per
            // request, even if this method is called again.
            ClientScript.RegisterClientScriptBlock(typeof(Page), "deleteConfirm",
                                                   "$(document).ready(function() { InitDeleteConfirm();});", true);
        }


        protected override void OnInit(EventArgs e)
        {
            // The empty InitializeComponent runs before base.OnInit, so anything added to it would
            // be in place before the base class raises Init.
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
        }
        protected void btnDelete_Click(object sender, System.EventArgs e)
        {
            if (Session["SiteName"] == null)
            {
                return;
            }

            // Index 0 is never deleted. With the default index of 0, a page with no real item
            // chosen only redirects.
            if (ddlItemLookupID.SelectedIndex > 0)
            {
                // Deletion is keyed by the visible lookup text, not by the numeric value of the
                // entry.
                ManageItemHelper.DeleteItem(CurrentSiteName, ddlItemLookupID.SelectedItem.Text, ManageItemEnum.Commodity);
            }
            Response.Redirect("ManageCommodityItems.aspx?mode=new");
        }
        protected void btnSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The order of checks matters: an empty lookup is rejected first, then a
                // duplicate. Both leave the form as posted and show a red message.
                if(GCItemLookup.Text.Length == 0)
                {
                    SetMessage("Item Lookup is required", true);
                    return;
                }

                // The uniqueness check only applies to new items, since an existing item keeps the
                // lookup text loaded with it.
                if(ddlItemLookupID.SelectedValue == "-1")
                {
                    if(ManageItemHelper.ListItemTextExists(ddlItemLookupID, GCItemLookup.Text))
                    {
                        SetMessage(
                            string.Format("Item Lookup {0} already exists. Lookup must be unique.",GCItemLookup.Text), 
                            true);
                        return;
                    }
                }


                // The row is built in a fresh table from GetItemTable. Columns that are not set
                // here, such as a blank date, keep the table's default value.
                DataTable table = ManageItemHelper.GetItemTable(ManageItemEnum.Commodity);
                DataRow row = table.NewRow();

                // Only an existing item's row carries GlobalCommodityID; a new item's row leaves
                // it unset.
                if(ddlItemLookupID.SelectedValue != "-1")
                    row["GlobalCommodityID"] = int.Parse(ddlItemLookupID.SelectedValue);
                
                row["SiteName"] = CurrentSiteName;
                row["GCItemLookupID"] = GCItemLookup.Text;
                row["GCPartNumber"] = GCPartNumber.Text;
                row["GCInvoiceLineNumber"] = 1;
                row["GCCommodityDesc"] = GCDesc.Text;
                row["GCCommodityQuantity"] = GetIntValue(GCQuantity, false);
                // A required list must have an index of at least 1, so leaving the first entry
                // selected throws an ArgumentException. The handler at the end of this method
                // turns it into a message.
                row["GCCommodityUOM"] = GetSelectedValue(ddl_CommodityUnitOfMeasure, 1, true);
                // The decimal is narrowed to float for the weight column. Blank or unparsable text
                // gives 0.
                row["GCCommodityWeight"] = Convert.ToSingle(GetDecimalValue(GCWeight, false));
                row["GCCommodityValue"] = GetDecimalValue(GCValue, false);
                row["GCCommodityRemarks"] = GCRemarks.Text;
                // The currency is read straight from the selected item, with no first-entry check,
                // so the first entry is saved like any other.
                row["GCCommodityCurrencyType"] = ddl_CommodityCurrencyType.SelectedItem.Value;
                row["GCCommodityCONumber"] = GCCONumber.Text;
                row["GCCommodityCOType"] = GetSelectedValue(ddl_CommodityCOType);
                row["GCMfrCountry_ID"] = GetSelectedValue(ddl_CountryOfManufacture, 1, true);
                row["GCHarmonizedCode"] = GCHarmonizedCode.Text;
                row["GCMarksAndNumbers"] = GCMarksAndNumbers.Text;
                row["GCEECAgreement"] = GCEECAgreement.Checked;
                row["GCEFTAAgreement"] = GCEFTAAgreement.Checked;
                row["GCNAFTAAgreement"] = GCNAFTAAgreement.Checked;
                row["GCLicenseExceptionSymbol"] = GetSelectedValue(ddl_LicenseExceptionSymbol);
                row["GCLicenseExportNumber"] = GCLicenseExportNumber.Text;

                // Date columns are only set when their box has text, so a blank box never reaches
                // GetDateValue. Text that does not parse throws an ArgumentException naming the
                // box.
                if (this.GCLicenseExpirationDate.Text.Length > 0)
                {
                    row["GCLicenseExpirationDate"] = GetDateValue(this.GCLicenseExpirationDate);
                }
                row["GCECCN"] = GCECCN.Text;
                row["GCSEDRequired"] = GCSEDRequired.Checked;
                row["GCSEDLineAmount"] = GetDecimalValue(GCSEDLineAmount, false);
                row["GCScheduleBCode"] = GCScheduleBCode.Text;
                row["GCScheduleB1UOM"] = GetSelectedValue(ddl_ScheduleB1UOM);
                row["GCScheduleB1Quantity"] = GetIntValue(GCScheduleB1Quantity, false);
                row["GCScheduleB2UOM"] = GetSelectedValue(ddl_ScheduleB2UOM);
                row["GCScheduleB2Quantity"] = GetIntValue(GCScheduleB2Quantity, false);
                row["GCNAFTAPrefCriterion"] = GetSelectedValue(ddl_NAFTAPreferenceCriterion);
                row["GCNAFTAProducer"] = GetSelectedValue(ddl_NAFTAProducer);
                row["GCNAFTANetCost"] = GetSelectedValue(ddl_NAFTANetCost);
                row["GCProducerOfGoods"] = GetSelectedValue(this.ddl_NAFTAProducerOfGoods);
                if (tbx_NAFTANetCostRVCBeginDate.Text.Length > 0)
                {
                    row["GCNetCostRVCBegDate"] = GetDateValue(this.tbx_NAFTANetCostRVCBeginDate);
                }
                if (tbx_NAFTANetCostRVCEndDate.Text.Length > 0)
                {
                    row["GCNetCostRVCEndDate"] = GetDateValue(this.tbx_NAFTANetCostRVCEndDate);
                }
                table.Rows.Add(row);
                ManageItemHelper.SaveItem(table, ManageItemEnum.Commodity);
                // The lookup text is URL-encoded so characters such as & or spaces survive the
                // query string, and Page_Load can then find the item by its text.
                string pageUrl = "~/ManageItems/ManageCommodityItems.aspx?mode=edit&itemLookupid=" + HttpUtility.UrlEncode(GCItemLookup.Text) + "&s=1";
                // unvalidated redirect security
                if (new HttpRequestWrapper(this.Request).IsUrlLocalToHost(pageUrl))
                    Response.Redirect(pageUrl);
            }
            catch (ArgumentException ex)
            {
                // ArgumentException carries the messages built by the parsing and list helpers of
                // this class, so it is shown without a prefix.
                SetMessage(ex.Message, true);
            }
            catch (Exception ex)
            {
                // Any other failure, for example from the helper calls, is shown with a generic
                // prefix instead of reaching the error page.
                SetMessage(String.Format("An unexpected error occurred: {0}", ex.Message), true);
            }
        }
        private void SetMessage(string message, bool isError)
        {
            // Messages can hold user text such as the lookup, and a Label writes its Text out as
            // markup, so the message is HTML-encoded first.
            PageFeedBack.Text = AntiXssEncoder.HtmlEncode(message, false);
            if (isError)
            {
                PageFeedBack.ForeColor = Color.Red;
            }
            else
            {
                PageFeedBack.ForeColor = Color.Blue;
            }
        }

        protected void ddlItemLookupID_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Reloads the whole form from the new selection. Selecting "-1" clears the form
            // instead of reading a row.
            SetData(this.ddlItemLookupID.SelectedValue);
            GCItemLookup.Enabled = ddlItemLookupID.SelectedValue == "-1";
        }

        /// <summary>
        /// Takes the picker value: "-1" means a new item, and any other value must be an int id. A
        /// missing item leaves the form unchanged and shows an error.
        /// </summary>
        private void SetData(string id)
        {
            if (id == "-1")
            {
                ResetForm();
                //Set up new Commodity default
                SetListSelectionValue(ddl_CommodityCurrencyType, "USD");
                return;
            }

            DataTable table = ManageItemHelper.GetItem(int.Parse(id), ManageItemEnum.Commodity);
            if (table == null || table.Rows.Count == 0)
            {
                SetMessage(string.Format("Unable to find item id: {0}",id), true);
                return;
            }

            // Only the first returned row is read. ToString on DBNull gives an empty string, so
            // null text columns show as blank boxes.
            this.GCItemLookup.Text = table.Rows[0]["GCItemLookupID"].ToString();
            btnDelete.ToolTip = "Delete item " + GCItemLookup.Text;
            this.GCPartNumber.Text = table.Rows[0]["GCPartNumber"].ToString();
            this.GCDesc.Text = table.Rows[0]["GCCommodityDesc"].ToString();
            this.GCQuantity.Text = table.Rows[0]["GCCommodityQuantity"].ToString();
            SetListSelectionValue(ddl_CommodityUnitOfMeasure,table.Rows[0]["GCCommodityUOM"].ToString());
            this.GCWeight.Text = table.Rows[0]["GCCommodityWeight"].ToString();
            this.GCValue.Text = table.Rows[0]["GCCommodityValue"].ToString();
            this.GCRemarks.Text = table.Rows[0]["GCCommodityRemarks"].ToString();
            SetListSelectionValue(ddl_CommodityCurrencyType,table.Rows[0]["GCCommodityCurrencyType"].ToString());
            this.GCCONumber.Text = table.Rows[0]["GCCommodityCONumber"].ToString();
            SetListSelectionValue(ddl_CommodityCOType,table.Rows[0]["GCCommodityCOType"].ToString());
            SetListSelectionValue(ddl_CountryOfManufacture,table.Rows[0]["GCMfrCountry_ID"].ToString());
            this.GCHarmonizedCode.Text = table.Rows[0]["GCHarmonizedCode"].ToString();
            this.GCMarksAndNumbers.Text = table.Rows[0]["GCMarksAndNumbers"].ToString();
            // Each checkbox column is tested against DBNull first because Convert.ToBoolean throws
            // on DBNull. A null flag shows as unchecked.
            this.GCEECAgreement.Checked = table.Rows[0]["GCEECAgreement"] != DBNull.Value && Convert.ToBoolean(table.Rows[0]["GCEECAgreement"]);
            this.GCEFTAAgreement.Checked = table.Rows[0]["GCEFTAAgreement"] != DBNull.Value && Convert.ToBoolean(table.Rows[0]["GCEFTAAgreement"]);
            this.GCNAFTAAgreement.Checked = table.Rows[0]["GCNAFTAAgreement"] != DBNull.Value && Convert.ToBoolean(table.Rows[0]["GCNAFTAAgreement"]);
            SetListSelectionValue(ddl_LicenseExceptionSymbol,table.Rows[0]["GCLicenseExceptionSymbol"].ToString());
            this.GCLicenseExportNumber.Text = table.Rows[0]["GCLicenseExportNumber"].ToString();
            // Dates go through GetDateString, so a stored date and time shows only its short date
            // part, and null shows as blank.
            this.GCLicenseExpirationDate.Text = GetDateString(table.Rows[0]["GCLicenseExpirationDate"]);
            this.GCECCN.Text = table.Rows[0]["GCECCN"].ToString();
            this.GCSEDRequired.Checked = table.Rows[0]["GCSEDRequired"] != DBNull.Value && Convert.ToBoolean(table.Rows[0]["GCSEDRequired"]);
            this.GCSEDLineAmount.Text = table.Rows[0]["GCSEDLineAmount"].ToString();
            this.GCScheduleBCode.Text = table.Rows[0]["GCScheduleBCode"].ToString();
            SetListSelectionValue(ddl_ScheduleB1UOM,table.Rows[0]["GCScheduleB1UOM"].ToString());
            this.GCScheduleB1Quantity.Text = table.Rows[0]["GCScheduleB1Quantity"].ToString();
            SetListSelectionValue(ddl_ScheduleB2UOM,table.Rows[0]["GCScheduleB2UOM"].ToString());
            this.GCScheduleB2Quantity.Text = table.Rows[0]["GCScheduleB2Quantity"].ToString();
            SetListSelectionValue(ddl_NAFTAPreferenceCriterion,table.Rows[0]["GCNAFTAPrefCriterion"].ToString());
            SetListSelectionValue(ddl_NAFTAProducer,table.Rows[0]["GCNAFTAProducer"].ToString());
            SetListSelectionValue(ddl_NAFTANetCost,table.Rows[0]["GCNAFTANetCost"].ToString());
            SetListSelectionValue(ddl_NAFTAProducerOfGoods,table.Rows[0]["GCProducerOfGoods"].ToString());
            tbx_NAFTANetCostRVCBeginDate.Text = GetDateString(table.Rows[0]["GCNetCostRVCBegDate"]);
            tbx_NAFTANetCostRVCEndDate.Text = GetDateString(table.Rows[0]["GCNetCostRVCEndDate"]);
        }

        /// <summary>
        /// Not required: blank or invalid text gives 0, so "12.5" or "solmeren" becomes 0. Required: the
        /// same input throws an ArgumentException naming the control.
        /// </summary>
        private int GetIntValue(TextBox ctl, bool required)
        {
            try
            {
                return int.Parse(ctl.Text);
            }
            catch (Exception)
            {
                if(!required)
                    return 0;
                throw new ArgumentException(string.Format("Numberic value is required ({0})", ctl.ID));
            }
        }

        /// <summary>
        /// decimal.Parse uses the current culture. Under en-US, "1,234.50" gives 1234.50, while
        /// "abc" gives 0 when not required and an ArgumentException when required.
        /// </summary>
        private decimal GetDecimalValue(TextBox ctl, bool required)
        {
            try
            {
                return decimal.Parse(ctl.Text);
            }
            catch (Exception)
            {
                if (!required)
                    return decimal.Zero;
                throw new ArgumentException(string.Format("Numberic value is required ({0})", ctl.ID));
            }
        }

        /// <summary>
        /// Only a FormatException becomes an ArgumentException naming the box; other exceptions
        /// pass through unchanged.
        /// </summary>
        private DateTime GetDateValue(TextBox ctl)
        {
            try
            {
                return DateTime.Parse(ctl.Text);
            }
            catch (FormatException)
            {
                throw new ArgumentException(string.Format("{0} is not a valid date value.", ctl.ID));
            }
        }
        private static string GetDateString(object value)
        {
            // Null, DBNull (whose text is empty) and empty strings all give an empty string, and
            // the parse is not attempted.
            if(value == null || value.ToString().Length == 0)
                return string.Empty;
            try
            {
                DateTime date = DateTime.Parse(value.ToString());
                // The value goes through its string form and back to a date. Text that does not
                // parse falls to the catch and gives an empty string.
                return date.ToShortDateString();
            }
            catch
            {
                return string.Empty;
            }
        }

        private string GetSelectedValue(DropDownList list)
        {
            // Treats index 0 as "no choice": an index of 0 gives "" and an index of 3 gives that
            // entry's value. Nothing is ever thrown here.
            return GetSelectedValue(list, 1, false);
        }

        private string GetSelectedValue(DropDownList list, int startIndex, bool required)
        {
            // startIndex sets the first index that counts as a real choice. With 1 and required
            // true, an index of 0 throws a message naming the list.
            if (list.SelectedIndex >= startIndex)
                return list.SelectedValue;
            if(required)
                throw new ArgumentException(string.Format("Please select a value for {0}",list.ID));
            return string.Empty;
        }

        private void SetListSelectionText(DropDownList list, string text)
        {
            // The old selection is cleared first, because a DropDownList with two selected items
            // throws when it renders. If the text is not found, nothing stays selected.
            list.ClearSelection();
            ListItem item = list.Items.FindByText(text);
            if (item != null)
                item.Selected = true;
        }

        private void SetListSelectionValue(DropDownList list, string value)
        {
            // Same pattern as SetListSelectionText, but matched on the item value. A stored value
            // missing from the list leaves no item selected.
            list.ClearSelection();
            ListItem item = list.Items.FindByValue(value);
            if (item != null)
                item.Selected = true;
        }

        private void SetListSelectionValueBeginsWith(DropDownList list, string value, int startIndex, int length)
        {
            list.ClearSelection();
            // Matches on a slice of value: with "ABCDEF", startIndex 2 and length 3, the first
            // entry whose value starts with "CDE" is selected. A value too short for the slice
            // leaves the list cleared.
            if(value == null || value.Length < startIndex + length)
                return;
            foreach (ListItem entry in list.Items)
            {
                if(entry.Value.StartsWith(value.Substring(startIndex,length)))
                {
                    entry.Selected = true;
                    break;
                }
            }
        }

        private void ResetForm()
        {
            this.btnDelete.ToolTip = String.Empty;

            // Only direct children of Form1 are visited, so controls nested inside other
            // containers keep their contents. If the form is not found, only the tooltip is reset.
            HtmlForm form = Page.FindControl("Form1") as HtmlForm;

            if (form != null)
            {
                foreach (Control ctl in form.Controls)
                {
                    // The three type tests are separate, so a control matching more than one type
                    // is reset by each test it matches.
                    if (ctl as TextBox != null)
                    {
                        (ctl as TextBox).Text = string.Empty;
                    }
                    if (ctl as DropDownList != null)
                    {
                        (ctl as DropDownList).ClearSelection();
                    }
                    if (ctl as CheckBox != null)
                    {
                        (ctl as CheckBox).Checked = false;
                    }
                }
            }
        }
    }
}
