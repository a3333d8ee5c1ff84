/*
 * Edits one commodity line of a DHL international package. On the first request it fills the
 * lookup drop-downs, then either loads an existing row from the session-held data set (named by
 * the query string) or applies saved form defaults, and finally falls back to the session's order
 * number. Picking a stored item from ItemList copies that item's fields into the form. Submitting
 * checks quantity and value, writes every field into an existing or new row of the data set,
 * optionally saves the form as defaults for this site or all sites, and returns to
 * PackageCommoditiesList.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Settings;
using WeltaZo.Web.Core;
using WeltaZo.Web.Components;
using WeltaZo.Web.ManageItems;

namespace WeltaZo.Web.International
{
    /// <summary>
    /// Side-panel page whose state lives in the Session "dsBase" object, re-read on every request;
    /// it keeps no data of its own between requests.
    /// </summary>
    public class PackageCommoditiesDHL : SidePanelBasePage
    {
        protected RequiredFieldValidator RequiredFieldValidator11;
        protected RequiredFieldValidator RequiredFieldValidator12;
        protected RequiredFieldValidator RequiredFieldValidator13;
        protected RequiredFieldValidator RequiredFieldValidator14;
        protected RequiredFieldValidator RequiredFieldValidator15;
        protected RequiredFieldValidator RequiredFieldValidator16;
        protected RequiredFieldValidator RequiredFieldValidator17;
        protected RequiredFieldValidator RequiredFieldValidator18;
        protected RequiredFieldValidator RequiredFieldValidator19;
        protected RequiredFieldValidator RequiredFieldValidator20;

        /// <summary>
        /// Reference to the session data set for the current request; set in Page_Load and then
        /// read by FindAndSetData and the submit handler.
        /// </summary>
        private dsBaseClass dsBase;

        protected HtmlForm Form1;
        protected CustomValidator frm_ErrorMsg;
        protected DropDownList ItemList;
        protected TextBox tbx_OrderNumber;
        protected RequiredFieldValidator rfvOrderNumber;
        protected TextBox tbx_PartNumber;
        protected RequiredFieldValidator rfvPartNumber;
        protected TextBox tbx_InvoiceLineNumber;
        protected RequiredFieldValidator RequiredValidator2;
        protected TextBox tbx_CommodityDescription;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected TextBox tbx_CommodityQuantity;
        protected RequiredFieldValidator RequiredFieldValidator4;
        protected DropDownList ddl_CommodityUnitOfMeasure;
        protected RequiredFieldValidator RequiredFieldValidator5;
        protected TextBox tbx_CommodityWeight;
        protected RequiredFieldValidator RequiredFieldValidator6;
        protected TextBox tbx_CommodityValue;
        protected RequiredFieldValidator RequiredFieldValidator7;
        protected DropDownList ddl_CommodityCurrencyType;
        protected RequiredFieldValidator RequiredFieldValidator21;
        protected DropDownList ddl_CountryOfManufacture;
        protected RequiredFieldValidator RequiredFieldValidator8;
        protected TextBox tbx_HarmonizedCode;
        protected TextBox tbx_MarksAndNumbers;
        protected TextBox tbx_ECCN;
        protected TextBox tbx_LicenseExportNumber;
        protected TextBox tbx_LicenseExpirationDate;
        protected CompareValidator CompareValidator1;
        protected DropDownList ddl_LicenseExceptionSymbol;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected DropDownList ddl_NaftaCOOPreferenceCriterion;
        protected DropDownList ddl_NaftaCOOCommodityProducer;
        protected DropDownList ddl_NaftaCOONetCost;
        protected CheckBox chx_SEDRequired;
        protected TextBox tbx_SEDLineAmount;
        protected RequiredFieldValidator rfvSEDLineAmount;
        protected TextBox tbx_ScheduleBCode;
        protected TextBox tbx_ScheduleB1Quantity;
        protected RequiredFieldValidator rfvScheduleBQty1;
        protected DropDownList ddl_ScheduleB1UOM;
        protected CustomValidator cvScheduleB1UOM;
        protected TextBox tbx_ScheduleB2Quantity;
        protected RequiredFieldValidator rfvScheduleBQty2;
        protected DropDownList ddl_ScheduleB2UOM;
        protected CustomValidator cvScheduleB2UOM;
        protected CheckBox SaveAsDefaultForSite;
        protected CheckBox SaveAsDefaultForAllSites;
        protected Button btnCancel;
        protected Button btn_PackageCommodity;

        private Shipping shipping = new Shipping();
        string mExistRowKey = string.Empty;


        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Page_Load must run before the click handlers use dsBase; when the session holds
            // nothing, a new empty dsBaseClass is used for this request.
            dsBase = (dsBaseClass)Session["dsBase"];
            if (dsBase == null)
                dsBase = new dsBaseClass();
            // Lists and values are set only on the first request; on postbacks the controls carry
            // what the user posted.
            if (this.IsPostBack == false)
            {
                FormHelper.SetToolTips(Form1.Controls);

                //Combo FillList
                ManageItemHelper.FillList("DHL", "International", "CurrencyType", this.ddl_CommodityCurrencyType);
                ManageItemHelper.FillList("DHL", "International", "UOM", this.ddl_CommodityUnitOfMeasure);
                ManageItemHelper.FillList("DHL", "International", "LicenseExceptionSymbol", this.ddl_LicenseExceptionSymbol);
                ManageItemHelper.FillList("DHL", "International", "NAFTAPrefCriterion", this.ddl_NaftaCOOPreferenceCriterion);
                ManageItemHelper.FillList("DHL", "International", "ProducerOfGoodsCode", this.ddl_NaftaCOOCommodityProducer);
                ManageItemHelper.FillList("DHL", "International", "NAFTANetCost", this.ddl_NaftaCOONetCost);
                ManageItemHelper.FillCountryList(this.ddl_CountryOfManufacture);
                // Fills the stored-item picker with the commodity items of the current site;
                // ItemList_SelectedIndexChanged ignores index 0.
                ManageItemHelper.FillList(this.CurrentSiteName, ItemList, ManageItemEnum.Commodity);
                // Sorting runs after the fill, because it orders the items already in the list.
                ManageItemHelper.SortListItemsCurrency(this.ddl_CommodityCurrencyType);
                
                //Schedule B Combo FillList
                ManageItemHelper.FillList("GEN", "International", "BUOM", this.ddl_ScheduleB1UOM);
                // Both Schedule B unit lists come from the same "BUOM" list; a selected value of
                // "-1" is stored as an empty unit on submit.
                ManageItemHelper.FillList("GEN", "International", "BUOM", this.ddl_ScheduleB2UOM);   
                
                // A PartNumber in the query string means edit mode; OrderNumber, PackageNumber and
                // InvoiceLineNumber are read from the query string with it.
                if (Request.Params["PartNumber"] != null)
                {
                    // The lookup is skipped when the first table is empty; in that case the form
                    // stays blank and no defaults are applied either.
                    if (dsBase.PackageCommoditiesDataSet.Tables[0].Rows.Count > 0)
                    {
                        FindAndSetData(dsBase.PackageCommoditiesDataSet, Request.Params["OrderNumber"].ToString(), Request.Params["PartNumber"].ToString(), Request.Params["PackageNumber"], Request.Params["InvoiceLineNumber"]);
                    }
                }
                else
                {
                    SetDefaultValues();
                }

                // When neither the loaded row nor the defaults gave an order number, the session's
                // current order number is used, so a new line is tied to the order being shipped.
                if (this.tbx_OrderNumber.Text.Length == 0)
                {
                    tbx_OrderNumber.Text = this.dsBase.OrderNumber;
                }
                    
                // Both save-as-default boxes start cleared on every first load, so defaults are
                // written only when the user ticks one on this visit.
                this.SaveAsDefaultForSite.Checked = false;
                this.SaveAsDefaultForAllSites.Checked = false;
            }
           
        }

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, the order the designer pattern expects.
            base.OnInit(e);
        }

        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Finds the row by its full key of order number, package number, invoice line number and
        /// part number. The package number text is converted with InputHelper.MakeInt32OrOne before
        /// the lookup. When no row matches, the controls are left as they are.
        /// </summary>
        private void FindAndSetData(PackageCommoditiesDataSet commodities, string OrderNumber, string PartNumber, string PackageNumber, string InvoiceLineNumber)
        {
            PackageCommoditiesDataSet.PackageCommoditiesTableRow mRow;
            mRow = commodities.PackageCommoditiesTable.FindByOrderNumberPackageNumberInvoiceLineNumberPartNumber(OrderNumber, InputHelper.MakeInt32OrOne(PackageNumber), InvoiceLineNumber, PartNumber);
            if (mRow != null)
            {
                this.SetData(mRow);
            }
        }

        /// <summary>
        /// Applies the stored PackageCommodity defaults for the current site under the "DHL" key;
        /// Save writes values under the same object type and key.
        /// </summary>
        private void SetDefaultValues()
        {
            FormHelper.SetControlDefaults(Form1.Controls, ObjectType.PackageCommodity, this.CurrentSiteName, "DHL");
        }

        /// <summary>
        /// Validates, copies the form into the data set row, saves any requested defaults and
        /// redirects. A non-numeric quantity, value or weight makes Convert throw; the catch shows
        /// the message through frm_ErrorMsg and the page stays open.
        /// </summary>
        protected void btn_PackageCommodity_Click(object sender, System.EventArgs e)
        {
        
            try
            {
                // A quantity of 0 or less (for example "0") marks RequiredFieldValidator4 invalid
                // and returns before any row is touched, with no redirect.
                if (Convert.ToInt32(this.tbx_CommodityQuantity.Text) <= 0)
                {
                    this.RequiredFieldValidator4.IsValid = false;
                    return;
                }
                // The same check for the declared value, using decimal so "0.00" is also rejected.
                if (Convert.ToDecimal(this.tbx_CommodityValue.Text) <= 0)
                {
                    this.RequiredFieldValidator7.IsValid = false;
                    return;
                }
               

                string OrderNumber = tbx_OrderNumber.Text;
                string PartNumber = tbx_PartNumber.Text;
                // A blank invoice line is keyed as "0", so a line saved without one is found again
                // under "0".
                string invoiceNumber = this.tbx_InvoiceLineNumber.Text.Length == 0 ? "0" : this.tbx_InvoiceLineNumber.Text;
                // The package comes from dsBase.CurrentPackage, not from the form; the helper
                // returns the row matching all four key parts, or a new one.
                PackageCommoditiesDataSet.PackageCommoditiesTableRow pkCommodityTbl = FormHelper.GetExistingOrNewPackageCommoditiesTableRow(dsBase, OrderNumber, PartNumber, dsBase.CurrentPackage, invoiceNumber);
                    
                pkCommodityTbl.CommodityDescription = this.tbx_CommodityDescription.Text;
                pkCommodityTbl.CommodityQuantity = Convert.ToInt32(this.tbx_CommodityQuantity.Text);
                pkCommodityTbl.CommodityUnitOfMeasure = ddl_CommodityUnitOfMeasure.SelectedValue.ToString();
                pkCommodityTbl.CommodityWeight = Convert.ToDecimal(this.tbx_CommodityWeight.Text);
                pkCommodityTbl.CommodityValue = Convert.ToDecimal(this.tbx_CommodityValue.Text);
                pkCommodityTbl.CommodityCurrencyType = ddl_CommodityCurrencyType.SelectedItem.Value;
                // The country is taken from the drop-down's selected text through
                // GetSelectedTextOrEmpty, not from its value.
                pkCommodityTbl.CountryOfManufacture = FormHelper.GetSelectedTextOrEmpty(ddl_CountryOfManufacture, 1);
                pkCommodityTbl.HarmonizedCode = this.tbx_HarmonizedCode.Text;
                pkCommodityTbl.MarksAndNumbers = this.tbx_MarksAndNumbers.Text;
                pkCommodityTbl.LicenseExceptionSymbol = ddl_LicenseExceptionSymbol.SelectedValue.ToString();
                pkCommodityTbl.LicenseExportNumber = this.tbx_LicenseExportNumber.Text;

                // An empty date box leaves the row's existing expiration date unchanged, so
                // clearing the box does not clear a date saved earlier.
                if (tbx_LicenseExpirationDate.Text != "")
                {
                    pkCommodityTbl.LicenseExpirationDate = this.tbx_LicenseExpirationDate.Text;
                }
                pkCommodityTbl.ECCN = this.tbx_ECCN.Text;
                pkCommodityTbl.SEDRequired = this.chx_SEDRequired.Checked;
                // A blank or non-numeric SED amount is stored as 0 through GetNumericOrZero.
                pkCommodityTbl.SEDLineAmount = Convert.ToDecimal(FormHelper.GetNumericOrZero(this.tbx_SEDLineAmount.Text));

                //Schedule B
                pkCommodityTbl.ScheduleBCode = this.tbx_ScheduleBCode.Text;
                pkCommodityTbl.ScheduleB1UOM = ddl_ScheduleB1UOM.SelectedValue.ToString() == "-1" ? "" : ddl_ScheduleB1UOM.SelectedValue.ToString();
                // Convert.ToInt16 throws OverflowException above 32767; the catch below shows that
                // message.
                pkCommodityTbl.ScheduleB1Quantity = Convert.ToInt16(FormHelper.GetNumericOrZero(this.tbx_ScheduleB1Quantity.Text));
                pkCommodityTbl.ScheduleB2UOM = ddl_ScheduleB2UOM.SelectedValue.ToString() == "-1" ? "" : ddl_ScheduleB2UOM.SelectedValue.ToString();
                pkCommodityTbl.ScheduleB2Quantity = Convert.ToInt16(FormHelper.GetNumericOrZero(this.tbx_ScheduleB2Quantity.Text));
                
                // All three agreement flags are always stored as false from this page.
                pkCommodityTbl.EECAgreement = false;
                pkCommodityTbl.EFTAAgreement = false;
                pkCommodityTbl.NAFTAAgreement = false;
                pkCommodityTbl.NAFTAPrefCriterion = this.ddl_NaftaCOOPreferenceCriterion.SelectedValue.ToString();
                pkCommodityTbl.NAFTANetCost = this.ddl_NaftaCOONetCost.SelectedValue.ToString();
                pkCommodityTbl.ProducerOfGoodsCode = this.ddl_NaftaCOOCommodityProducer.SelectedValue.ToString();
                pkCommodityTbl.Added = true;

                // AcceptChanges commits the edits in the session data set, leaving its rows in the
                // Unchanged state.
                dsBase.PackageCommoditiesDataSet.AcceptChanges();

                // Save runs inside the try, so a failure while saving defaults is shown on the
                // page instead of redirecting.
                Save();
            }
            catch (Exception exc)
            {
                this.frm_ErrorMsg.ErrorMessage = exc.Message;
                this.frm_ErrorMsg.Enabled = true;
                this.frm_ErrorMsg.IsValid = false;
                return;
            }
            // Reached only on success. It sits outside the try, so the ThreadAbortException that
            // Response.Redirect(url) raises to end the request is not caught and shown as an
            // error.
            Response.Redirect("PackageCommoditiesList.aspx");
        }

        /// <summary>
        /// Writes the current control values as PackageCommodity defaults. The order number is
        /// blanked while the values are saved and put back afterwards, so the defaults never carry
        /// the order number.
        /// </summary>
        private void Save()
        {
            string orderNumber = this.tbx_OrderNumber.Text;
            this.tbx_OrderNumber.Text = string.Empty;

            // "All sites" takes precedence: with both boxes ticked only the all-sites save runs,
            // and it covers every name from AppHelper.SiteNames().
            if (this.SaveAsDefaultForAllSites.Checked == true)
            {
                FormHelper.SaveControlValues(Form1.Controls, ObjectType.PackageCommodity, AppHelper.SiteNames(), "DHL");
            }

            if (this.SaveAsDefaultForAllSites.Checked == false && this.SaveAsDefaultForSite.Checked == true)
            {
                string[] sites = new string[] { this.CurrentSiteName };
                FormHelper.SaveControlValues(Form1.Controls, ObjectType.PackageCommodity, sites, "DHL");
            }

            this.tbx_OrderNumber.Text = orderNumber;

        }

        /// <summary>
        /// Copies a data set row into the controls for editing; it is the reverse of the submit
        /// handler's field assignments. Any failure, such as a missing column, is rethrown as a
        /// plain Exception carrying only the original message, and Page_Load does not catch it.
        /// </summary>
        private void SetData(DataRow dtRow)
        {
            try
            {
                this.tbx_OrderNumber.Text = dtRow["OrderNumber"].ToString();
                this.tbx_PartNumber.Text = dtRow["PartNumber"].ToString();
                this.tbx_InvoiceLineNumber.Text = dtRow["InvoiceLineNumber"].ToString();
                this.tbx_CommodityDescription.Text = dtRow["CommodityDescription"].ToString();
                this.tbx_CommodityQuantity.Text = dtRow["CommodityQuantity"].ToString();
                FormHelper.SetListSelection(this.ddl_CommodityUnitOfMeasure, dtRow["CommodityUnitOfMeasure"].ToString());
                this.tbx_CommodityWeight.Text = dtRow["CommodityWeight"].ToString();
                this.tbx_CommodityValue.Text = dtRow["CommodityValue"].ToString();
                FormHelper.SetListSelection(this.ddl_CommodityCurrencyType, dtRow["CommodityCurrencyType"].ToString());
                // The row stores the country as text that GetCountryNameForList turns into the
                // name used by the list.
                FormHelper.SetListSelection(this.ddl_CountryOfManufacture, FormHelper.GetCountryNameForList(dtRow["CountryOfManufacture"].ToString()));
                this.tbx_HarmonizedCode.Text = dtRow["HarmonizedCode"].ToString();
                this.tbx_MarksAndNumbers.Text = dtRow["MarksAndNumbers"].ToString();
                FormHelper.SetListSelection(this.ddl_LicenseExceptionSymbol, dtRow["LicenseExceptionSymbol"].ToString());
                this.tbx_LicenseExportNumber.Text = dtRow["LicenseExportNumber"].ToString();
                this.tbx_LicenseExpirationDate.Text = GetDateString(dtRow["LicenseExpirationDate"]);
                this.tbx_ECCN.Text = dtRow["ECCN"].ToString();
                FormHelper.SetListSelection(this.ddl_NaftaCOOPreferenceCriterion, dtRow["NAFTAPrefCriterion"].ToString());

                //DHL NET Cost code from database to TYPE converion
                string NetCost = dtRow["NAFTANetCost"].ToString();

                // Maps the stored net-cost code to the list value: "1" or "01" gives "NC", "2" or
                // "02" gives "NO", "TS" stays "TS", and anything else, including an empty value,
                // gives "TV".
                if(NetCost == "1" || NetCost == "01")
                    NetCost = "NC";                
                else if (NetCost == "2" || NetCost == "02")
                    NetCost = "NO";
                else if (NetCost == "TS")
                    NetCost = "TS";
                else 
                    NetCost = "TV";
                
                FormHelper.SetListSelection(this.ddl_NaftaCOONetCost, NetCost);
                FormHelper.SetListSelection(this.ddl_NaftaCOOCommodityProducer, dtRow["ProducerOfGoodsCode"].ToString());
                // Convert.ToBoolean throws InvalidCastException on DBNull, so the row needs a
                // SEDRequired value.
                this.chx_SEDRequired.Checked = Convert.ToBoolean(dtRow["SEDRequired"]);
                this.tbx_SEDLineAmount.Text = dtRow["SEDLineAmount"].ToString();
                this.tbx_ScheduleBCode.Text = dtRow["ScheduleBCode"].ToString();

                FormHelper.SetListSelection(this.ddl_ScheduleB1UOM, dtRow["ScheduleB1UOM"].ToString());
                this.tbx_ScheduleB1Quantity.Text = dtRow["ScheduleB1Quantity"].ToString();
                FormHelper.SetListSelection(this.ddl_ScheduleB2UOM, dtRow["ScheduleB2UOM"].ToString());
                this.tbx_ScheduleB2Quantity.Text = dtRow["ScheduleB2Quantity"].ToString();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }

        protected void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Leaves without saving; the session data set is not modified.
            Response.Redirect("PackageCommoditiesList.aspx");
        }

        protected void ItemList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Index 0 is skipped, so selecting the first entry leaves whatever the form already
            // holds.
            if (ItemList.SelectedIndex > 0)
            {
                SetItemData();
            }
        }

        /// <summary>
        /// Loads the chosen stored item by its integer id (int.Parse of the selected value) and
        /// copies the first returned row into the form, overwriting the fields shown. Key fields
        /// other than part number, such as order and invoice line, are left as they are. Nothing
        /// happens when the lookup returns null or no rows.
        /// </summary>
        private void SetItemData()
        {
            DataTable itemDt = ManageItemHelper.GetItem(int.Parse(ItemList.SelectedValue), ManageItemEnum.Commodity);
            if (itemDt != null && itemDt.Rows.Count > 0)
            {
                tbx_PartNumber.Text = itemDt.Rows[0]["GCPartNumber"].ToString();
                tbx_CommodityDescription.Text = itemDt.Rows[0]["GCCommodityDesc"].ToString();
                tbx_CommodityQuantity.Text = itemDt.Rows[0]["GCCommodityQuantity"].ToString();
                FormHelper.SetListSelection(ddl_CommodityUnitOfMeasure, itemDt.Rows[0]["GCCommodityUOM"].ToString());
                FormHelper.SetListSelection(this.ddl_CommodityCurrencyType, itemDt.Rows[0]["GCCommodityCurrencyType"].ToString());
                tbx_CommodityWeight.Text = itemDt.Rows[0]["GCCommodityWeight"].ToString();
                tbx_CommodityValue.Text = itemDt.Rows[0]["GCCommodityValue"].ToString();
                // Unlike SetData, the stored country id string is passed to SetListSelection
                // unchanged.
                FormHelper.SetListSelection(this.ddl_CountryOfManufacture,itemDt.Rows[0]["GCMfrCountry_ID"].ToString());
                tbx_ECCN.Text = itemDt.Rows[0]["GCECCN"].ToString();
                tbx_LicenseExportNumber.Text = itemDt.Rows[0]["GCLicenseExportNumber"].ToString();
                tbx_LicenseExpirationDate.Text = GetDateString(itemDt.Rows[0]["GCLicenseExpirationDate"]);
                FormHelper.SetListSelection(this.ddl_LicenseExceptionSymbol, itemDt.Rows[0]["GCLicenseExceptionSymbol"].ToString());
                tbx_HarmonizedCode.Text = itemDt.Rows[0]["GCHarmonizedCode"].ToString();
                tbx_MarksAndNumbers.Text = itemDt.Rows[0]["GCMarksAndNumbers"].ToString();

                FormHelper.SetListSelection(this.ddl_NaftaCOOPreferenceCriterion, itemDt.Rows[0]["GCNAFTAPrefCriterion"].ToString());
                    
                //DHL default value for XML purpose is '01' and '02'.
                string NETCost = itemDt.Rows[0]["GCNAFTANetCost"].ToString();

                // Same net-cost mapping as in SetData: "01" gives "NC", "02" gives "NO", "TS" is
                // kept, and any other value gives "TV".
                if (NETCost == "1" || NETCost == "01")
                    NETCost = "NC";
                else if (NETCost == "2" || NETCost == "02")
                    NETCost = "NO";
                else if (NETCost == "TS")
                    NETCost = "TS";
                else
                    NETCost = "TV";

                FormHelper.SetListSelection(this.ddl_NaftaCOONetCost, NETCost);
                FormHelper.SetListSelection(this.ddl_NaftaCOOCommodityProducer, itemDt.Rows[0]["GCProducerOfGoods"].ToString());
                // The flag is parsed from text: "True" or "False" in any case works, but an empty
                // string makes Convert.ToBoolean throw FormatException, and nothing here catches
                // it.
                this.chx_SEDRequired.Checked =Convert.ToBoolean( itemDt.Rows[0]["GCSEDRequired"].ToString());
                this.tbx_SEDLineAmount.Text = itemDt.Rows[0]["GCSEDLineAmount"].ToString();
                this.tbx_ScheduleBCode.Text = itemDt.Rows[0]["GCScheduleBCode"].ToString();
                this.tbx_ScheduleB1Quantity.Text = itemDt.Rows[0]["GCScheduleB1Quantity"].ToString();
                this.tbx_ScheduleB2Quantity.Text = itemDt.Rows[0]["GCScheduleB2Quantity"].ToString();
                FormHelper.SetListSelection(this.ddl_ScheduleB1UOM, itemDt.Rows[0]["GCScheduleB1UOM"].ToString());
                FormHelper.SetListSelection(this.ddl_ScheduleB2UOM, itemDt.Rows[0]["GCScheduleB2UOM"].ToString());
            }
        }

        /// <summary>
        /// Turns a stored date into display text. Null, DBNull (whose text is empty) and empty
        /// strings give an empty string. Any other value is parsed with DateTime.Parse under the
        /// current culture and returned as that culture's short date.
        /// </summary>
        private static string GetDateString(Object value)
        {
            if (value==null || value.ToString().Length== 0)
            {
                return string.Empty;
            }
            try
            {
                System.DateTime myDateTime = System.DateTime.Parse(value.ToString());
                return myDateTime.ToShortDateString();
            }
            catch
            {
                // Text that does not parse as a date shows as an empty box instead of failing the
                // page.
                return string.Empty;
            }
        }

       
    }
}
