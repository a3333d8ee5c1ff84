/*
 * Edits one commodity line of an international package and keeps it in the
 * PackageCommoditiesDataSet of the dsBase object taken from the session. On the first request the
 * page fills its dropdowns. It then either loads the row named by the query string or applies the
 * stored Package defaults for the site. Choosing an entry in ItemList copies a stored commodity
 * record into the controls. The submit button checks quantity, weight and value, copies every
 * control into an existing or new row, accepts the dataset changes, and may save the control
 * values as defaults. It then returns to PackageCommoditiesList.aspx.
 */
using System;
using System.Web.UI.WebControls;
using System.Data;
using WeltaZo.Web.Core;
using WeltaZo.Plugins.Login;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Web.ManageItems;
using WeltaZo.Web.Components;
using WeltaZo.Plugins.Settings;
using WeltaZo.Plugins.MasterIFrame;
using WeltaZo.Plugins.SmallParcel;

namespace WeltaZo.Web.International
{
    /// <summary>
    /// Page class for the DALSALOR commodity form. CurrentSiteName, used for lists and defaults,
    /// comes from SidePanelBasePage.
    /// </summary>
    public class PackageCommoditiesDALSALOR : SidePanelBasePage
    {
        private Shipping shipping = new Shipping();

        String mExistRowKey = string.Empty;

        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator11;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator12;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator13;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator14;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator15;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator16;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator17;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator18;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator19;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator20;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;

        /// <summary>
        /// Reassigned at the start of every Page_Load, postbacks included, so the click and
        /// selection handlers work on the same object that the session holds.
        /// </summary>
        WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase;

        /// <summary>
        /// Its Controls collection is the set that gets tooltips, stored defaults and saved
        /// defaults, so a control outside Form1 takes part in none of these.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        /// <summary>
        /// Not tied to a field. The submit handler turns it on and marks it invalid to show the
        /// message of any exception raised while building the row.
        /// </summary>
        protected System.Web.UI.WebControls.CustomValidator frm_ErrorMsg;
        /// <summary>
        /// Lists the stored commodity records for the current site. Index 0 counts as no selection
        /// in ItemList_SelectedIndexChanged, so the first entry never loads a record.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ItemList;
        protected System.Web.UI.WebControls.TextBox tbx_OrderNumber;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvOrderNumber;
        protected System.Web.UI.WebControls.TextBox tbx_PartNumber;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvPartNumber;
        protected System.Web.UI.WebControls.TextBox tbx_InvoiceLineNumber;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredValidator2;
        protected System.Web.UI.WebControls.TextBox tbx_CommodityDescription;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected System.Web.UI.WebControls.TextBox tbx_CommodityQuantity;
        /// <summary>
        /// Besides its markup check, the submit handler forces this validator invalid when the
        /// quantity converts to zero or less.
        /// </summary>
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected System.Web.UI.WebControls.DropDownList ddl_CommodityUnitOfMeasure;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
        protected System.Web.UI.WebControls.TextBox tbx_CommodityWeight;
        /// <summary>
        /// Also forced invalid by the submit handler when the weight converts to zero or less.
        /// </summary>
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
        protected System.Web.UI.WebControls.TextBox tbx_CommodityValue;
        /// <summary>
        /// Also forced invalid by the submit handler when the value converts to zero or less.
        /// </summary>
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator7;
        protected System.Web.UI.WebControls.DropDownList ddl_CommodityCurrencyType;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator21;
        protected System.Web.UI.WebControls.TextBox tbx_CommodityRemarks;
        protected System.Web.UI.WebControls.DropDownList ddl_CountryOfManufacture;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator8;
        protected System.Web.UI.WebControls.TextBox tbx_ECCN;
        protected System.Web.UI.WebControls.TextBox tbx_LicenseExportNumber;
        protected System.Web.UI.WebControls.TextBox tbx_LicenseExpirationDate;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
        protected System.Web.UI.WebControls.DropDownList ddl_LicenseExceptionSymbol;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.TextBox tbx_HarmonizedCode;
        protected System.Web.UI.WebControls.TextBox tbx_MarksAndNumbers;
        protected System.Web.UI.WebControls.DropDownList ddl_CommodityCOType;
        protected System.Web.UI.WebControls.TextBox tbx_CommodityCONumber;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator10;
        protected System.Web.UI.WebControls.CheckBox chx_EECAgreement;
        protected System.Web.UI.WebControls.CheckBox chx_EFTAAgreement;
        protected System.Web.UI.WebControls.CheckBox chx_NAFTAAgreement;
        protected System.Web.UI.WebControls.DropDownList ddl_NaftaCOOPreferenceCriterion;
        protected System.Web.UI.WebControls.DropDownList ddl_NaftaCOOCommodityProducer;
        protected System.Web.UI.WebControls.DropDownList ddl_NaftaCOONetCost;
        protected System.Web.UI.WebControls.TextBox tbx_NaftaCOONetCostBeginDate;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator2;
        protected System.Web.UI.WebControls.TextBox tbx_NaftaCOONetCostEndDate;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator3;
        protected System.Web.UI.WebControls.CheckBox chx_SEDRequired;
        protected System.Web.UI.WebControls.TextBox tbx_SEDLineAmount;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvSEDLineAmount;
        protected System.Web.UI.WebControls.TextBox tbx_ScheduleB1Quantity;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvScheduleBQty1;
        protected System.Web.UI.WebControls.TextBox tbx_ScheduleB2Quantity;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvScheduleBQty2;
        protected System.Web.UI.WebControls.TextBox tbx_ScheduleBCode;
        protected System.Web.UI.WebControls.DropDownList ddl_ScheduleB1UOM;
        protected System.Web.UI.WebControls.CustomValidator cvScheduleB1UOM;
        protected System.Web.UI.WebControls.DropDownList ddl_ScheduleB2UOM;
        protected System.Web.UI.WebControls.CustomValidator cvScheduleB2UOM;
        /// <summary>
        /// Saves the control values as defaults for the current site only. It is ignored when
        /// SaveAsDefaultForAllSites is also checked, and it is reset to unchecked on each first
        /// load.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox SaveAsDefaultForSite;
        /// <summary>
        /// Saves the control values as defaults for every name returned by AppHelper.SiteNames().
        /// It takes precedence over SaveAsDefaultForSite.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox SaveAsDefaultForAllSites;
        protected System.Web.UI.WebControls.Button btnCancel;
        protected System.Web.UI.WebControls.Button btn_PackageCommodity;

        /// <summary>
        /// Builds the form on the first request. On postbacks it only restores dsBase, so values
        /// the user typed or picked are not overwritten.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing session entry gives null, and casting null succeeds. An entry of another
            // type would throw InvalidCastException here.
            dsBase = (WeltaZo.Plugins.dsBaseClass.dsBaseClass)Session["dsBase"];
            if (dsBase == null)
            {
                // With no session object, a fresh one is used for this request; this page does not
                // write it into the session.
                dsBase = new WeltaZo.Plugins.dsBaseClass.dsBaseClass();
            }


            if (!IsPostBack)
            {
                // Tooltips are set once, for every control under Form1.
                FormHelper.SetToolTips(this.Form1.Controls);

                // fill in drop down lists
                ManageItemHelper.FillList("DALSALOR", "International", "COType", this.ddl_CommodityCOType);
                // All of these lists are read from the same "DALSALOR" / "International" source,
                // each under its own list name.
                ManageItemHelper.FillList("DALSALOR", "International", "CurrencyType", this.ddl_CommodityCurrencyType);
                ManageItemHelper.FillList("DALSALOR", "International", "UOM", this.ddl_CommodityUnitOfMeasure);
                ManageItemHelper.FillList("DALSALOR", "International", "LicenseExceptionSymbol", this.ddl_LicenseExceptionSymbol);
                // Both Schedule B unit lists are filled from the same "BUOM" list, so they offer
                // identical choices.
                ManageItemHelper.FillList("DALSALOR", "International", "BUOM", this.ddl_ScheduleB1UOM);
                ManageItemHelper.FillList("DALSALOR", "International", "BUOM", this.ddl_ScheduleB2UOM);
                ManageItemHelper.FillList("DALSALOR", "International", "NAFTAPrefCriterion", this.ddl_NaftaCOOPreferenceCriterion);
                ManageItemHelper.FillList("DALSALOR", "International", "ProducerOfGoodsCode", this.ddl_NaftaCOOCommodityProducer);
                ManageItemHelper.FillList("DALSALOR", "International", "NAFTANetCost", this.ddl_NaftaCOONetCost);
                ManageItemHelper.FillCountryList(this.ddl_CountryOfManufacture);
                // The item picker is keyed by site, unlike the code lists above.
                ManageItemHelper.FillList(this.CurrentSiteName, this.ItemList, ManageItemEnum.Commodity);
                // The sort runs after the fill so that it orders the entries just loaded.
                ManageItemHelper.SortListItemsCurrency(this.ddl_CommodityCurrencyType);
                // A PartNumber in the query string means an existing row is being edited. Without
                // one the form starts from the stored defaults.
                if (Request.Params["PartNumber"] != null)
                {
                    // The lookup is skipped when the first table of the dataset is empty. In that
                    // case the form keeps the blank state of its controls, and no defaults are
                    // applied either.
                    if (dsBase.PackageCommoditiesDataSet.Tables[0].Rows.Count > 0)
                    {
                        // PackageNumber and InvoiceLineNumber are passed through unconverted and
                        // may be null when absent from the query string. FindAndSetData converts
                        // the package number.
                        this.FindAndSetData(dsBase.PackageCommoditiesDataSet, Request.Params["OrderNumber"].ToString(),
                            Request.Params["PartNumber"].ToString(), Request.Params["PackageNumber"], Request.Params["InvoiceLineNumber"]);
                    }
                }
                else
                {
                    // Fills the controls from the Package defaults saved for this site.
                    this.SetDefaultValues();
                }

                // The session order number is used only when neither the row load nor the defaults
                // supplied one. Save clears this box before storing defaults, so defaults normally
                // leave it empty.
                if (this.tbx_OrderNumber.Text.Length == 0)
                {
                    this.tbx_OrderNumber.Text = this.dsBase.OrderNumber;
                }

                // These run after SetDefaultValues, which sets every control under Form1, so
                // stored defaults can never leave the save-as-default boxes checked.
                SaveAsDefaultForSite.Checked = false;
                SaveAsDefaultForAllSites.Checked = false;
            }
        }



        /// <summary>
        /// InitializeComponent runs before base.OnInit so that anything it sets up is in place
        /// before the base page initialises. The method body is empty here.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {

        }

        // This needs to be a function so that we can default control settings when "Save as default for this site" and "Save as default for all sites" are clicked
        private void SetDefaultValues()
        {
            // Fills form controls from the stored Package defaults for the current site and DALSALOR.
            // Save writes those defaults through SaveControlValues.
            FormHelper.SetControlDefaults(Form1.Controls, ObjectType.Package, CurrentSiteName, "DALSALOR");
        }

        /// <summary>
        /// Quantity, weight and value are checked first, and the first bad one stops the handler
        /// without a redirect. Every conversion sits inside the try, so bad text is shown through
        /// frm_ErrorMsg instead of ending the request.
        /// </summary>
        protected void btn_PackageCommodity_Click(object sender, System.EventArgs e)
        {
            try
            {
                // For example, "0" or "-3" marks RequiredFieldValidator4 invalid and the page
                // redisplays. "2.5" or an empty box throws FormatException, which the catch
                // reports.
                if (Convert.ToInt32(this.tbx_CommodityQuantity.Text) <= 0)
                {
                    this.RequiredFieldValidator4.IsValid = false;
                    return;
                }

                // Weight may be fractional. For example, "0.5" passes and "0" fails.
                if (Convert.ToDecimal(this.tbx_CommodityWeight.Text) <= 0)
                {
                    this.RequiredFieldValidator6.IsValid = false;
                    return;
                }

                if (Convert.ToDecimal(this.tbx_CommodityValue.Text) <= 0)
                {
                    this.RequiredFieldValidator7.IsValid = false;
                    return;
                }

                String OrderNumberString = this.tbx_OrderNumber.Text;
                String SKU = this.tbx_PartNumber.Text;
                // An empty invoice line becomes "0", so rows saved without one share the key value
                // "0" for that part.
                String InvoiceLineNumber = this.tbx_InvoiceLineNumber.Text.Length == 0 ? "0" : this.tbx_InvoiceLineNumber.Text;
                // Try to get an existing row to save, otherwise, create a new one

                PackageCommoditiesDataSet.PackageCommoditiesTableRow detail = FormHelper.GetExistingOrNewPackageCommoditiesTableRow(dsBase, OrderNumberString, SKU, dsBase.CurrentPackage, InvoiceLineNumber);
                // Every field of the row is overwritten from the controls, whether the row was
                // found or newly created.
                detail.CommodityDescription = this.tbx_CommodityDescription.Text;
                detail.CommodityQuantity = Convert.ToInt32(this.tbx_CommodityQuantity.Text);
                detail.CommodityUnitOfMeasure = this.ddl_CommodityUnitOfMeasure.SelectedValue.ToString();
                detail.CommodityWeight = Convert.ToDecimal(this.tbx_CommodityWeight.Text);
                detail.CommodityValue = Convert.ToDecimal(this.tbx_CommodityValue.Text);
                // Unlike the other lists this uses SelectedItem. If the list has no items,
                // SelectedItem is null, and the resulting exception is reported through
                // frm_ErrorMsg.
                detail.CommodityCurrencyType = this.ddl_CommodityCurrencyType.SelectedItem.Value;
                detail.CommodityRemarks = this.tbx_CommodityRemarks.Text;
                // The stored value is mapped back with GetCountryNameForList when the row is
                // loaded again in SetData.
                detail.CountryOfManufacture = FormHelper.GetSelectedTextOrEmpty(ddl_CountryOfManufacture, 1);
                detail.HarmonizedCode = this.tbx_HarmonizedCode.Text;
                detail.MarksAndNumbers = this.tbx_MarksAndNumbers.Text;
                detail.CommodityCONumber = this.tbx_CommodityCONumber.Text;
                detail.CommodityCOType = this.ddl_CommodityCOType.SelectedValue.ToString();
                detail.EECAgreement = this.chx_EECAgreement.Checked;
                detail.EFTAAgreement = this.chx_EFTAAgreement.Checked;
                detail.NAFTAAgreement = this.chx_NAFTAAgreement.Checked;
                detail.LicenseExceptionSymbol = this.ddl_LicenseExceptionSymbol.SelectedValue.ToString();
                detail.LicenseExportNumber = this.tbx_LicenseExportNumber.Text;
                // An empty box leaves the row's existing date in place, so clearing the field on
                // an existing row keeps the previous date.
                if (this.tbx_LicenseExpirationDate.Text != "")
                {
                    detail.LicenseExpirationDate = this.tbx_LicenseExpirationDate.Text;
                }
                detail.ECCN = this.tbx_ECCN.Text;
                detail.SEDRequired = this.chx_SEDRequired.Checked;
                // Optional numeric boxes go through GetNumericOrZero, so an empty box does not
                // raise an error the way the required fields above do.
                detail.SEDLineAmount = Convert.ToDecimal(FormHelper.GetNumericOrZero(this.tbx_SEDLineAmount.Text));
                detail.ScheduleBCode = this.tbx_ScheduleBCode.Text;
                // "-1" in the list is stored as an empty string. Any other selected value is
                // stored as it is.
                detail.ScheduleB1UOM = this.ddl_ScheduleB1UOM.SelectedValue.ToString() == "-1" ? "" : this.ddl_ScheduleB1UOM.SelectedValue.ToString();
                // Int16 holds at most 32767, so a quantity such as 40000 throws OverflowException,
                // which the catch reports.
                detail.ScheduleB1Quantity = Convert.ToInt16(FormHelper.GetNumericOrZero(this.tbx_ScheduleB1Quantity.Text));
                detail.ScheduleB2UOM = this.ddl_ScheduleB2UOM.SelectedValue.ToString() == "-1" ? "" : this.ddl_ScheduleB2UOM.SelectedValue.ToString();
                detail.ScheduleB2Quantity = Convert.ToInt16(FormHelper.GetNumericOrZero(this.tbx_ScheduleB2Quantity.Text));
                detail.NAFTAPrefCriterion = this.ddl_NaftaCOOPreferenceCriterion.SelectedValue.ToString();
                detail.NAFTANetCost = this.ddl_NaftaCOONetCost.SelectedValue.ToString();
                detail.ProducerOfGoodsCode = this.ddl_NaftaCOOCommodityProducer.SelectedValue.ToString();
                // The NAFTA net cost dates are stored as raw text, without the empty check used
                // for the license date.
                detail.NetCostRVCBegDate = this.tbx_NaftaCOONetCostBeginDate.Text;
                detail.NetCostRVCEndDate = this.tbx_NaftaCOONetCostEndDate.Text;

                // Added is a column of the typed row, separate from the DataRow state.
                detail.Added = true;
                // AcceptChanges sets every row in the dataset to Unchanged. The edit then lives
                // only in the in-memory dataset held by dsBase.
                this.dsBase.PackageCommoditiesDataSet.AcceptChanges();

                // Runs only after the row is written. It affects stored defaults, not the row.
                this.Save();
            }
            catch (Exception ex)
            {
                // The message goes on the custom validator so it shows with the other validation
                // messages. The return skips the redirect so the user can correct the input.
                this.frm_ErrorMsg.ErrorMessage = ex.Message;
                this.frm_ErrorMsg.Enabled = true;
                this.frm_ErrorMsg.IsValid = false;
                return;
            }

            // Reached only when the row was saved. Being outside the try block, the redirect's end
            // of response does not pass through the catch.
            Response.Redirect("PackageCommoditiesList.aspx");
        }

        /// <summary>
        /// Stores the current control values as Package defaults for DALSALOR when either checkbox
        /// asks for it. The order number is blanked for the duration, so it is never stored as a
        /// default.
        /// </summary>
        private void Save()
        {
            String save = this.tbx_OrderNumber.Text; // save the value to restore it later
            this.tbx_OrderNumber.Text = string.Empty;

            // All sites takes priority. When both boxes are checked, only this branch runs.
            if (this.SaveAsDefaultForAllSites.Checked)
            {
                FormHelper.SaveControlValues(this.Form1.Controls, ObjectType.Package, AppHelper.SiteNames(), "DALSALOR");
            }
            // The site-only save is skipped when the all-sites save has already run, so no site is
            // written twice.
            if (!this.SaveAsDefaultForAllSites.Checked && this.SaveAsDefaultForSite.Checked)
            {
                string[] siteList = { this.CurrentSiteName };
                FormHelper.SaveControlValues(this.Form1.Controls, ObjectType.Package, siteList, "DALSALOR");
            }

            // Restored afterwards, so the value the user sees is unchanged.
            this.tbx_OrderNumber.Text = save;
        }

        /// <summary>
        /// Looks the row up by order, package, invoice line and part number and copies it into the
        /// controls. When nothing matches, the controls are left as they are.
        /// </summary>
        private void FindAndSetData(PackageCommoditiesDataSet commodities, String OrderNumber, String PartNumber, String PackageNumber, String InvoiceLineNumber)
        {
            // Only the package number is converted to an integer. The invoice line is matched as
            // the raw text given, which may be null when the query string lacks it.
            PackageCommoditiesDataSet.PackageCommoditiesTableRow dtRow = commodities.PackageCommoditiesTable.FindByOrderNumberPackageNumberInvoiceLineNumberPartNumber(OrderNumber, InputHelper.MakeInt32OrOne(PackageNumber), InvoiceLineNumber, PartNumber);
            if (dtRow != null)
            {
                this.SetData(dtRow);
            }
        }

        /// <summary>
        /// Copies a commodity row into the controls by column name, so a DataRow from any table
        /// with these columns works. Any failure is rethrown as a plain Exception carrying only the
        /// message.
        /// </summary>
        private void SetData(DataRow dtRow)
        {
            try
            {
                this.tbx_OrderNumber.Text = dtRow["OrderNumber"].ToString();
                this.tbx_PartNumber.Text = dtRow["PartNumber"].ToString();
                // The invoice line is shown so that the next save builds the same lookup key and
                // updates this row.
                this.tbx_InvoiceLineNumber.Text = dtRow["InvoiceLineNumber"].ToString();
                this.tbx_CommodityDescription.Text = dtRow["CommodityDescription"].ToString();
                this.tbx_CommodityQuantity.Text = dtRow["CommodityQuantity"].ToString();

                // get the commodity UOM value based on the item.
                FormHelper.SetListSelection(ddl_CommodityUnitOfMeasure, dtRow["CommodityUnitOfMeasure"].ToString());

                this.tbx_CommodityWeight.Text = dtRow["CommodityWeight"].ToString();
                this.tbx_CommodityValue.Text = dtRow["CommodityValue"].ToString();
                FormHelper.SetListSelection(ddl_CommodityCurrencyType, dtRow["CommodityCurrencyType"].ToString());
                this.tbx_CommodityRemarks.Text = dtRow["CommodityRemarks"].ToString();

                // Get the country name based on the country code
                FormHelper.SetListSelection(ddl_CountryOfManufacture, FormHelper.GetCountryNameForList(dtRow["CountryOfManufacture"].ToString()));
                this.tbx_HarmonizedCode.Text = dtRow["HarmonizedCode"].ToString();
                this.tbx_MarksAndNumbers.Text = dtRow["MarksAndNumbers"].ToString();
                this.tbx_CommodityCONumber.Text = dtRow["CommodityCONumber"].ToString();

                // get the commodity COType value based on the item.
                FormHelper.SetListSelection(ddl_CommodityCOType, dtRow["CommodityCOType"].ToString());

                // Convert.ToBoolean on a DBNull value throws InvalidCastException, which surfaces
                // through the catch below.
                this.chx_EECAgreement.Checked = Convert.ToBoolean(dtRow["EECAgreement"]);
                this.chx_EFTAAgreement.Checked = Convert.ToBoolean(dtRow["EFTAAgreement"]);
                this.chx_NAFTAAgreement.Checked = Convert.ToBoolean(dtRow["NAFTAAgreement"]);

                // get the license exception symbol value based on the item.
                FormHelper.SetListSelection(ddl_LicenseExceptionSymbol, dtRow["LicenseExceptionSymbol"].ToString());

                this.tbx_LicenseExportNumber.Text = dtRow["LicenseExportNumber"].ToString();
                // Dates are normalised by GetDateString. A null or unparseable value leaves the
                // box empty.
                this.tbx_LicenseExpirationDate.Text = GetDateString(dtRow["LicenseExpirationDate"]);
                this.tbx_ECCN.Text = dtRow["ECCN"].ToString();
                this.chx_SEDRequired.Checked = Convert.ToBoolean(dtRow["SEDRequired"]);
                this.tbx_SEDLineAmount.Text = dtRow["SEDLineAmount"].ToString();
                this.tbx_ScheduleBCode.Text = dtRow["ScheduleBCode"].ToString();

                // get the schedule b1 uom value based on the item.
                FormHelper.SetListSelection(ddl_ScheduleB1UOM, dtRow["ScheduleB1UOM"].ToString());

                this.tbx_ScheduleB1Quantity.Text = dtRow["ScheduleB1Quantity"].ToString();

                // get the schedule b2 uom value based on the item.
                FormHelper.SetListSelection(ddl_ScheduleB2UOM, dtRow["ScheduleB2UOM"].ToString());

                this.tbx_ScheduleB2Quantity.Text = dtRow["ScheduleB2Quantity"].ToString();

                // get the Nafta COO Preference Criterion value based on the item.
                FormHelper.SetListSelection(ddl_NaftaCOOPreferenceCriterion, dtRow["NAFTAPrefCriterion"].ToString());

                // get the Nafta Net Cost value based on the item.
                FormHelper.SetListSelection(ddl_NaftaCOONetCost, dtRow["NAFTANetCost"].ToString());

                // The stored producer value is normalised to one of "01" to "04", or to empty,
                // before selection. For example, "D" becomes "01".
                FormHelper.SetListSelection(ddl_NaftaCOOCommodityProducer, SelectProducerOfGoodsCode(dtRow["ProducerOfGoodsCode"].ToString()));

                this.tbx_NaftaCOONetCostBeginDate.Text = GetDateString(dtRow["NetCostRVCBegDate"]);
                this.tbx_NaftaCOONetCostEndDate.Text = GetDateString(dtRow["NetCostRVCEndDate"]);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Leaves without writing anything to the dataset or to the stored defaults.
        /// </summary>
        protected void btnCancel_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("PackageCommoditiesList.aspx");
        }

        // perform this operation when the selected item changes.
        protected void ItemList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // if index > 0 then there was a selection
            if (this.ItemList.SelectedIndex > 0)
            {
                // we need to load the item from db.
                this.SetItemData();
            }
        }

        // Set the item data.
        private void SetItemData()
        {
            // The selected value must parse as an integer. A non-numeric value throws
            // FormatException, and this method does not catch it.
            DataTable dt = ManageItemHelper.GetItem(Int32.Parse(this.ItemList.SelectedValue), ManageItemEnum.Commodity);

            // Always make sure dt is not null. Row count could be 0 if there 
            // is an InvalidCastException. If that occurs, then the application would crash if
            // you try to do dt.Rows[0] or dt.Rows[cnt].
            if (dt != null && dt.Rows.Count > 0)
            {
                // The item record's "GC" columns fill the form. Part number is replaced too, so a
                // following save keys the row on the item's part number. Order and invoice line
                // are left as they were.
                this.tbx_PartNumber.Text = dt.Rows[0]["GCPartNumber"].ToString();
                this.tbx_CommodityDescription.Text = dt.Rows[0]["GCCommodityDesc"].ToString();
                this.tbx_CommodityQuantity.Text = dt.Rows[0]["GCCommodityQuantity"].ToString();

                // get the commodity UOM value based on the item.
                FormHelper.SetListSelection(ddl_CommodityUnitOfMeasure, dt.Rows[0]["GCCommodityUOM"].ToString());

                this.tbx_CommodityWeight.Text = dt.Rows[0]["GCCommodityWeight"].ToString();
                this.tbx_CommodityValue.Text = dt.Rows[0]["GCCommodityValue"].ToString();

                // get the currency type value based on the item.
                FormHelper.SetListSelection(ddl_CommodityCurrencyType, dt.Rows[0]["GCCommodityCurrencyType"].ToString());

                this.tbx_CommodityRemarks.Text = dt.Rows[0]["GCCommodityRemarks"].ToString();

                // Here the country is selected directly from the stored ID, without the
                // GetCountryNameForList mapping that SetData applies.
                FormHelper.SetListSelection(ddl_CountryOfManufacture, dt.Rows[0]["GCMfrCountry_ID"].ToString());

                this.tbx_ECCN.Text = dt.Rows[0]["GCECCN"].ToString();

                this.tbx_LicenseExportNumber.Text = dt.Rows[0]["GCLicenseExportNumber"].ToString();
                this.tbx_LicenseExpirationDate.Text = GetDateString(dt.Rows[0]["GCLicenseExpirationDate"]);

                // get the license exception symbol value based on the item.
                FormHelper.SetListSelection(ddl_LicenseExceptionSymbol, dt.Rows[0]["GCLicenseExceptionSymbol"].ToString());

                this.tbx_HarmonizedCode.Text = dt.Rows[0]["GCHarmonizedCode"].ToString();
                this.tbx_MarksAndNumbers.Text = dt.Rows[0]["GCMarksAndNumbers"].ToString();

                // get the commodity COType value based on the item.
                FormHelper.SetListSelection(ddl_CommodityCOType, dt.Rows[0]["GCCommodityCOType"].ToString());

                this.tbx_CommodityCONumber.Text = dt.Rows[0]["GCCommodityCONumber"].ToString();
                // Convert.ToBoolean on a string accepts only "True" or "False" in any case. A
                // database null becomes "" and throws FormatException, which is not caught here.
                this.chx_EECAgreement.Checked = Convert.ToBoolean(dt.Rows[0]["GCEECAgreement"].ToString());
                this.chx_EFTAAgreement.Checked = Convert.ToBoolean(dt.Rows[0]["GCEFTAAgreement"].ToString());
                this.chx_NAFTAAgreement.Checked = Convert.ToBoolean(dt.Rows[0]["GCNAFTAAgreement"].ToString());
                this.chx_SEDRequired.Checked = Convert.ToBoolean(dt.Rows[0]["GCSEDRequired"].ToString());
                this.tbx_SEDLineAmount.Text = dt.Rows[0]["GCSEDLineAmount"].ToString();
                this.tbx_ScheduleBCode.Text = dt.Rows[0]["GCScheduleBCode"].ToString();
                this.tbx_ScheduleB1Quantity.Text = dt.Rows[0]["GCScheduleB1Quantity"].ToString();
                this.tbx_ScheduleB2Quantity.Text = dt.Rows[0]["GCScheduleB2Quantity"].ToString();

                // get the schedule b1 uom value based on the item.
                FormHelper.SetListSelection(ddl_ScheduleB1UOM, dt.Rows[0]["GCScheduleB1UOM"].ToString());

                // get the schedule b2 uom value based on the item.
                FormHelper.SetListSelection(ddl_ScheduleB2UOM, dt.Rows[0]["GCScheduleB2UOM"].ToString());

                // get the Nafta COO Preference Criterion value based on the item.
                FormHelper.SetListSelection(ddl_NaftaCOOPreferenceCriterion, dt.Rows[0]["GCNAFTAPrefCriterion"].ToString());

                // get the Nafta Net Cost value based on the item.
                FormHelper.SetListSelection(ddl_NaftaCOONetCost, dt.Rows[0]["GCNAFTANetCost"].ToString());

                // Uses the same mapping as SetData, applied to the GCProducerOfGoods column.
                FormHelper.SetListSelection(ddl_NaftaCOOCommodityProducer, SelectProducerOfGoodsCode(dt.Rows[0]["GCProducerOfGoods"].ToString()));

                this.tbx_NaftaCOONetCostBeginDate.Text = GetDateString(dt.Rows[0]["GCNetCostRVCBegDate"]);
                this.tbx_NaftaCOONetCostEndDate.Text = GetDateString(dt.Rows[0]["GCNetCostRVCEndDate"]);
            }
        }

        /// <summary>
        /// Turns either a label or a short code into a two-digit producer code. Blank input gives
        /// empty. A label starting with "YES" or "NO (1)" to "NO (3)", in any case, gives "01" to
        /// "04". An exact code is then matched.
        /// </summary>
        protected string SelectProducerOfGoodsCode(string code) 
        {
            if ( string.IsNullOrWhiteSpace(code))
            {
                return string.Empty;
            }

            // Label prefixes are tested before the codes, so text like "Yes, producer" gives "01"
            // even though it matches no case below.
            if (code.StartsWith("YES", StringComparison.OrdinalIgnoreCase))
            {
                return "01";
            }
            else if (code.StartsWith("NO (1)", StringComparison.OrdinalIgnoreCase))
            {
                return "02";
            }
            else if (code.StartsWith("NO (2)", StringComparison.OrdinalIgnoreCase))
            {
                return "03";
            }
            else if (code.StartsWith("NO (3)", StringComparison.OrdinalIgnoreCase))
            {
                return "04";
            }

            // check the actual code
            switch (code)
            {
                // The letter codes are not in alphabetical order: D gives 01, B gives 02, A gives
                // 03 and C gives 04. Matching is exact and case-sensitive, so "d" or " 1" falls to
                // the default.
                case "01":
                case "1":
                case "D":
                    return "01";
                case "02":
                case "2":
                case "B":
                    return "02";
                case "03":
                case "3":
                case "A":
                    return "03";
                case "04":
                case "4":
                case "C":
                    return "04";
                // Any value not listed gives an empty string, the same result as blank input.
                default:
                    return string.Empty;
            }
        }

        // Handles NULL or invalid date values.
        private static String GetDateString(object value)
        {
            // DBNull.Value.ToString() is an empty string, so database nulls return here as well.
            if (value == null || value.ToString().Length == 0)
            {
                return string.Empty;
            }

            try
            {
                // Parsing and formatting both use the current culture. For example, a stored
                // DateTime turned into a string and parsed back comes out as just the short date.
                var dateTime = DateTime.Parse(value.ToString());
                return dateTime.ToShortDateString();
            }
            catch
            {
                // Text that does not parse as a date shows as an empty box instead of raising an
                // error.
                return string.Empty;
            }
        }

    }
}
