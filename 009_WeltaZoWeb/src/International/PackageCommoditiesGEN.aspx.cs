/*
 * Edits one commodity line of an international package and keeps it in the shared dsBaseClass
 * object held in session. On first load the page fills its lists. If the query string names a part
 * number, it copies the matching row into the form; otherwise it applies the stored control
 * defaults for the site. Choosing a saved commodity in ItemList copies that item's fields into the
 * controls. The submit handler checks quantity and value, then writes every field into an existing
 * or new row keyed by order, part, current package and invoice line. It can store the form as
 * defaults before returning to PackageCommoditiesList.aspx.
 */
namespace WeltaZo.Web.International
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    using WeltaZo.Plugins.dsBaseClass;
    using WeltaZo.Web.Components;
    using WeltaZo.Web.Core;
    using WeltaZo.Web.ManageItems;

    public class PackageCommoditiesGEN : SidePanelBasePage
    {
        #region Controls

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
        protected HtmlForm Form1;
        /// <summary>
        /// Shows exception messages caught by the submit handler and by SetData, by turning itself
        /// on and marking itself invalid.
        /// </summary>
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
        /// <summary>
        /// Besides the required check, the submit handler marks this validator invalid when the
        /// quantity parses to zero or less.
        /// </summary>
        protected RequiredFieldValidator RequiredFieldValidator4;
        protected DropDownList ddl_CommodityUnitOfMeasure;
        protected RequiredFieldValidator RequiredFieldValidator5;
        protected TextBox tbx_CommodityWeight;
        protected RequiredFieldValidator RequiredFieldValidator6;
        protected TextBox tbx_CommodityValue;
        /// <summary>
        /// Besides the required check, the submit handler marks this validator invalid when the
        /// value parses to zero or less.
        /// </summary>
        protected RequiredFieldValidator RequiredFieldValidator7;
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

        #endregion

        #region Private Fields

        /// <summary>
        /// Taken from the session key "dsBase" on every request; a fresh instance is used when the
        /// session has none, and all commodity rows are read from and written to it.
        /// </summary>
        private dsBaseClass dsBase;
        private WeltaZo.Web.Core.Shipping shipping = new WeltaZo.Web.Core.Shipping();
        private string mExistRowKey = string.Empty;

        #endregion

        #region Public Methods

        #region Protected Methods

        protected void Page_Load(object sender, EventArgs e)
        {
            // Reloaded on postbacks too, because the submit handler writes its row into this
            // object.
            this.dsBase = (dsBaseClass)this.Session["dsBase"];
            if (this.dsBase == null)
            {
                this.dsBase = new dsBaseClass();
            }

            // Lists and field values are set only on the first request, so a postback keeps what
            // the user typed.
            if (!this.IsPostBack)
            {
                FormHelper.SetToolTips(this.Form1.Controls);

                ManageItemHelper.FillList("GEN", "International", "UOM", ddl_CommodityUnitOfMeasure);
                ManageItemHelper.FillList("GEN", "International", "LicenseExceptionSymbol", ddl_LicenseExceptionSymbol);
                ManageItemHelper.FillList("GEN", "International", "NAFTAPrefCriterion", ddl_NaftaCOOPreferenceCriterion);
                ManageItemHelper.FillList("GEN", "International", "ProducerOfGoodsCode", ddl_NaftaCOOCommodityProducer);
                ManageItemHelper.FillList("GEN", "International", "NAFTANetCost", ddl_NaftaCOONetCost);
                ManageItemHelper.FillCountryList(ddl_CountryOfManufacture);
                ManageItemHelper.FillList(this.CurrentSiteName, ItemList, ManageItemEnum.Commodity);
                ManageItemHelper.FillList("GEN", "International", "BUOM", ddl_ScheduleB1UOM);
                ManageItemHelper.FillList("GEN", "International", "BUOM", ddl_ScheduleB2UOM);

                // A PartNumber parameter selects edit mode. If the table is empty or no row
                // matches, the form keeps only its filled lists, because SetDefaultValues runs
                // only in the other branch.
                if (Request.Params["PartNumber"] != null)
                {
                    // retrieve Data
                    if (this.dsBase.PackageCommoditiesDataSet.Tables[0].Rows.Count > 0)
                    {
                        this.FindAndSetData(this.dsBase.PackageCommoditiesDataSet, Request.Params["OrderNumber"].ToString(), Request.Params["PartNumber"].ToString(), Request.Params["PackageNumber"], Request.Params["InvoiceLineNumber"]);
                    }
                }
                else
                {
                    this.SetDefaultValues();
                }

                // Runs after both branches, so an edited row keeps its own order number and a new
                // entry takes dsBase.OrderNumber.
                if (tbx_OrderNumber.Text.Length == 0)
                {
                    tbx_OrderNumber.Text = this.dsBase.OrderNumber;
                }

                // Reset after defaults and row data are applied, so the form is stored as defaults
                // only when the user ticks a box on this visit.
                this.SaveAsDefaultForSite.Checked = false;
                this.SaveAsDefaultForAllSites.Checked = false;
            }
        }

        /// <summary>
        /// The InitializeComponent method provides required support for the Visual Web Form Designer.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
        }

        private void SetDefaultValues()
        {
            // The carrier picks the defaults set: with CarrierAbbrev null or "" the "GEN" set is
            // used, otherwise the carrier's own.
            string defaultsType = "GEN";
            if (this.dsBase != null && !string.IsNullOrEmpty(this.dsBase.CarrierAbbrev))
                defaultsType = this.dsBase.CarrierAbbrev;
            FormHelper.SetControlDefaults(this.Form1.Controls, WeltaZo.Plugins.Settings.ObjectType.PackageCommodity, this.CurrentSiteName, defaultsType);
        }

        protected void btn_PackageCommodity_Click(object sender, EventArgs e)
        {
            // Any exception, such as a FormatException from "abc" in quantity, weight or value,
            // lands in the catch. The message is then shown and the page stays put.
            try
            {
                // validate quantity to be > 0
                if (Convert.ToInt32(tbx_CommodityQuantity.Text) <= 0)
                {
                    // For example, a quantity of "0" or "-2" flags the validator and returns
                    // before any row is touched.
                    this.RequiredFieldValidator4.IsValid = false;
                    return;
                }

                // validate Value to be > 0
                if (Convert.ToDecimal(tbx_CommodityValue.Text) <= 0)
                {
                    // For example, a value of "0.00" flags the validator and returns before any
                    // row is touched.
                    this.RequiredFieldValidator7.IsValid = false;
                    return;
                }

                string orderNumber = tbx_OrderNumber.Text;
                string partNumber = tbx_PartNumber.Text;
                // A blank invoice line becomes "0", so the key matches rows stored with line "0".
                string invoiceLineNumber = tbx_InvoiceLineNumber.Text.Length == 0 ? "0" : tbx_InvoiceLineNumber.Text;

                // The row comes back either matched by order, part, dsBase.CurrentPackage and
                // invoice line, or new. The lines below overwrite its editable columns.
                PackageCommoditiesDataSet.PackageCommoditiesTableRow commodityRow = FormHelper.GetExistingOrNewPackageCommoditiesTableRow(this.dsBase, orderNumber, partNumber, this.dsBase.CurrentPackage, invoiceLineNumber);
                commodityRow.CommodityDescription = tbx_CommodityDescription.Text;
                commodityRow.CommodityQuantity = Convert.ToInt32(tbx_CommodityQuantity.Text);
                commodityRow.CommodityUnitOfMeasure = this.ddl_CommodityUnitOfMeasure.SelectedValue.ToString();
                commodityRow.CommodityWeight = Convert.ToDecimal(tbx_CommodityWeight.Text);
                commodityRow.CommodityValue = Convert.ToDecimal(tbx_CommodityValue.Text);
                commodityRow.CountryOfManufacture = FormHelper.GetSelectedTextOrEmpty(ddl_CountryOfManufacture, 1);
                commodityRow.HarmonizedCode = tbx_HarmonizedCode.Text;
                commodityRow.MarksAndNumbers = tbx_MarksAndNumbers.Text;
                commodityRow.LicenseExceptionSymbol = this.ddl_LicenseExceptionSymbol.SelectedValue.ToString();
                commodityRow.LicenseExportNumber = tbx_LicenseExportNumber.Text;

                // A blank date leaves an existing row's previous expiration date in place rather
                // than clearing it.
                if (tbx_LicenseExpirationDate.Text != string.Empty)
                {
                    commodityRow.LicenseExpirationDate = tbx_LicenseExpirationDate.Text;
                }

                commodityRow.ECCN = tbx_ECCN.Text;
                commodityRow.SEDRequired = chx_SEDRequired.Checked;
                // The SED amount and both Schedule B quantities go through
                // FormHelper.GetNumericOrZero before conversion.
                commodityRow.SEDLineAmount = Convert.ToDecimal(FormHelper.GetNumericOrZero(tbx_SEDLineAmount.Text));
                commodityRow.ScheduleBCode = tbx_ScheduleBCode.Text;
                // The "-1" list entry is stored as an empty unit of measure.
                commodityRow.ScheduleB1UOM = ddl_ScheduleB1UOM.SelectedValue.ToString() == "-1" ? "" : this.ddl_ScheduleB1UOM.SelectedValue.ToString();
                // Convert.ToInt16 accepts only -32768 to 32767, so a quantity such as 40000 throws
                // an OverflowException, which the catch displays.
                commodityRow.ScheduleB1Quantity = Convert.ToInt16(FormHelper.GetNumericOrZero(tbx_ScheduleB1Quantity.Text));
                commodityRow.ScheduleB2UOM = ddl_ScheduleB2UOM.SelectedValue.ToString() == "-1" ? "" : this.ddl_ScheduleB2UOM.SelectedValue.ToString();
                commodityRow.ScheduleB2Quantity = Convert.ToInt16(FormHelper.GetNumericOrZero(tbx_ScheduleB2Quantity.Text));

                // These columns are fixed on every save, whatever the form shows.
                commodityRow.EECAgreement = false;
                commodityRow.EFTAAgreement = false;
                commodityRow.NAFTAAgreement = false;
                commodityRow.CommodityCurrencyType = "USD";

                // NAFTA COO
                commodityRow.NAFTAPrefCriterion = ddl_NaftaCOOPreferenceCriterion.SelectedValue.ToString();
                commodityRow.NAFTANetCost = ddl_NaftaCOONetCost.SelectedValue.ToString();
                commodityRow.ProducerOfGoodsCode = ddl_NaftaCOOCommodityProducer.SelectedValue.ToString();

                // Set on every save, for both new and existing rows.
                commodityRow.Added = true;

                // AcceptChanges marks all pending changes in PackageCommoditiesDataSet as
                // unchanged; the edited row stays in the session-held object.
                this.dsBase.PackageCommoditiesDataSet.AcceptChanges();

                this.Save();
            }
            catch (Exception ex)
            {
                frm_ErrorMsg.ErrorMessage = ex.Message;
                frm_ErrorMsg.Enabled = true;
                frm_ErrorMsg.IsValid = false;
                return;
            }

            // Reached only when both checks pass and nothing threw. Response.Redirect(string) ends
            // the response with a ThreadAbortException, so keeping it outside the try stops the
            // catch from treating it as an error.
            Response.Redirect("PackageCommoditiesList.aspx");
        }

        private void Save()
        {
            string orderNumber = tbx_OrderNumber.Text;
            // The order number is blanked while control values are stored and restored afterwards,
            // which keeps it out of the saved defaults.
            tbx_OrderNumber.Text = string.Empty;

            // When both boxes are ticked, all-sites wins and the per-site branch is skipped.
            if (this.SaveAsDefaultForAllSites.Checked)
            {
                FormHelper.SaveControlValues(this.Form1.Controls, WeltaZo.Plugins.Settings.ObjectType.PackageCommodity, AppHelper.SiteNames(), this.dsBase.CarrierAbbrev);
            }
            else if (this.SaveAsDefaultForSite.Checked)
            {
                string[] sites = {this.CurrentSiteName};
                FormHelper.SaveControlValues(this.Form1.Controls, WeltaZo.Plugins.Settings.ObjectType.PackageCommodity, sites, this.dsBase.CarrierAbbrev);
            }

            tbx_OrderNumber.Text = orderNumber;
        }

        private void FindAndSetData(PackageCommoditiesDataSet commodities, string OrderNumber, string PartNumber, string PackageNumber, string InvoiceLineNumber)
        {
            // PackageNumber is converted with InputHelper.MakeInt32OrOne. A missing row leaves the
            // form unchanged.
            PackageCommoditiesDataSet.PackageCommoditiesTableRow commodityRow = commodities.PackageCommoditiesTable.FindByOrderNumberPackageNumberInvoiceLineNumberPartNumber(OrderNumber, InputHelper.MakeInt32OrOne(PackageNumber), InvoiceLineNumber, PartNumber);
            if (commodityRow != null)
                this.SetData(commodityRow);
        }

        private void SetData(DataRow dtRow)
        {
            // If a column is missing or fails to convert, the fields set before it keep their
            // values and the error is shown through frm_ErrorMsg.
            try
            {
                tbx_OrderNumber.Text = dtRow["OrderNumber"].ToString();
                tbx_PartNumber.Text = dtRow["PartNumber"].ToString();
                tbx_InvoiceLineNumber.Text = dtRow["InvoiceLineNumber"].ToString();
                tbx_CommodityDescription.Text = dtRow["CommodityDescription"].ToString();
                tbx_CommodityQuantity.Text = dtRow["CommodityQuantity"].ToString();
                FormHelper.SetListSelection(this.ddl_CommodityUnitOfMeasure, dtRow["CommodityUnitOfMeasure"].ToString());
                this.tbx_CommodityWeight.Text = dtRow["CommodityWeight"].ToString();
                this.tbx_CommodityValue.Text = dtRow["CommodityValue"].ToString();
                // The stored country passes through FormHelper.GetCountryNameForList before it is
                // selected in the list.
                FormHelper.SetListSelection(this.ddl_CountryOfManufacture, FormHelper.GetCountryNameForList(dtRow["CountryOfManufacture"].ToString()));
                this.tbx_HarmonizedCode.Text = dtRow["HarmonizedCode"].ToString();
                this.tbx_MarksAndNumbers.Text = dtRow["MarksAndNumbers"].ToString();
                FormHelper.SetListSelection(this.ddl_LicenseExceptionSymbol, dtRow["LicenseExceptionSymbol"].ToString());
                this.tbx_LicenseExportNumber.Text = dtRow["LicenseExportNumber"].ToString();
                tbx_LicenseExpirationDate.Text = GetDateString(dtRow["LicenseExpirationDate"]);
                this.tbx_ECCN.Text = dtRow["ECCN"].ToString();
                FormHelper.SetListSelection(this.ddl_NaftaCOOPreferenceCriterion, dtRow["NAFTAPrefCriterion"].ToString());

                // Convert.ToBoolean on a DBNull value throws an InvalidCastException, which the
                // catch below displays.
                this.chx_SEDRequired.Checked = Convert.ToBoolean(dtRow["SEDRequired"]);
                this.tbx_SEDLineAmount.Text = dtRow["SEDLineAmount"].ToString();
                this.tbx_ScheduleBCode.Text = dtRow["ScheduleBCode"].ToString();
                FormHelper.SetListSelection(this.ddl_ScheduleB1UOM, dtRow["ScheduleB1UOM"].ToString());
                this.tbx_ScheduleB1Quantity.Text = dtRow["ScheduleB1Quantity"].ToString();
                FormHelper.SetListSelection(this.ddl_ScheduleB2UOM, dtRow["ScheduleB2UOM"].ToString());
                this.tbx_ScheduleB2Quantity.Text = dtRow["ScheduleB2Quantity"].ToString();

                // NAFTA COO
                string netCost = dtRow["NAFTANetCost"].ToString();
                // The stored code is mapped to a list value. "1" or "01" gives "NC", "2" or "02"
                // gives "NO", and "TS" stays. Anything else, including "", gives "TV".
                if (netCost == "1" || netCost == "01")
                    netCost = "NC";
                else if (netCost == "2" || netCost == "02")
                    netCost = "NO";
                else if (netCost == "TS")
                    netCost = "TS";
                else
                    netCost = "TV";
                FormHelper.SetListSelection(ddl_NaftaCOONetCost, netCost);
                FormHelper.SetListSelection(ddl_NaftaCOOCommodityProducer, dtRow["ProducerOfGoodsCode"].ToString());
            }
            catch (Exception ex)
            {
                frm_ErrorMsg.ErrorMessage = ex.Message;
                frm_ErrorMsg.Enabled = true;
                frm_ErrorMsg.IsValid = false;
            }
        }

        /// <summary>
        /// Leaves dsBase untouched and discards the form.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("PackageCommoditiesList.aspx");
        }

        protected void ItemList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0, the list's first entry, is skipped, so choosing it leaves the fields as
            // they are.
            if (this.ItemList.SelectedIndex > 0)
            {
                this.SetItemData();
            }
        }

        private void SetItemData()
        {
            // The selected value must parse as an int. A null or empty result changes nothing.
            DataTable dt = ManageItemHelper.GetItem(int.Parse(ItemList.SelectedValue), ManageItemEnum.Commodity);
            if (dt != null && dt.Rows.Count > 0)
            {
                this.tbx_PartNumber.Text = dt.Rows[0]["GCPartNumber"].ToString();
                this.tbx_CommodityDescription.Text = dt.Rows[0]["GCCommodityDesc"].ToString();
                this.tbx_CommodityQuantity.Text = dt.Rows[0]["GCCommodityQuantity"].ToString();
                FormHelper.SetListSelection(this.ddl_CommodityUnitOfMeasure, dt.Rows[0]["GCCommodityUOM"].ToString());

                this.tbx_CommodityWeight.Text = dt.Rows[0]["GCCommodityWeight"].ToString();
                this.tbx_CommodityValue.Text = dt.Rows[0]["GCCommodityValue"].ToString();
                // The raw GCMfrCountry_ID value is selected directly, without the name conversion
                // SetData applies.
                FormHelper.SetListSelection(this.ddl_CountryOfManufacture, dt.Rows[0]["GCMfrCountry_ID"].ToString());

                this.tbx_ECCN.Text = dt.Rows[0]["GCECCN"].ToString();
                this.tbx_LicenseExportNumber.Text = dt.Rows[0]["GCLicenseExportNumber"].ToString();
                tbx_LicenseExpirationDate.Text = GetDateString(dt.Rows[0]["GCLicenseExpirationDate"]);
                FormHelper.SetListSelection(this.ddl_LicenseExceptionSymbol, dt.Rows[0]["GCLicenseExceptionSymbol"].ToString());
                this.tbx_HarmonizedCode.Text = dt.Rows[0]["GCHarmonizedCode"].ToString();
                this.tbx_MarksAndNumbers.Text = dt.Rows[0]["GCMarksAndNumbers"].ToString();

                FormHelper.SetListSelection(this.ddl_NaftaCOOPreferenceCriterion, dt.Rows[0]["GCNAFTAPrefCriterion"].ToString());
                // Same mapping as in SetData: "1"/"01" gives "NC", "2"/"02" gives "NO", "TS"
                // stays, and anything else gives "TV".
                string netCost = dt.Rows[0]["GCNAFTANetCost"].ToString();
                if (netCost == "1" || netCost == "01")
                    netCost = "NC";
                else if (netCost == "2" || netCost == "02")
                    netCost = "NO";
                else if (netCost == "TS")
                    netCost = "TS";
                else
                    netCost = "TV";
                FormHelper.SetListSelection(ddl_NaftaCOONetCost, netCost);
                FormHelper.SetListSelection(ddl_NaftaCOOCommodityProducer, dt.Rows[0]["GCProducerOfGoods"].ToString());

                // Convert.ToBoolean(string) accepts only "True" or "False" (case and surrounding
                // spaces ignored); other text throws a FormatException, which is not caught in
                // this method.
                this.chx_SEDRequired.Checked = Convert.ToBoolean(dt.Rows[0]["GCSEDRequired"].ToString());
                this.tbx_SEDLineAmount.Text = dt.Rows[0]["GCSEDLineAmount"].ToString();
                this.tbx_ScheduleBCode.Text = dt.Rows[0]["GCScheduleBCode"].ToString();
                this.tbx_ScheduleB1Quantity.Text = dt.Rows[0]["GCScheduleB1Quantity"].ToString();
                this.tbx_ScheduleB2Quantity.Text = dt.Rows[0]["GCScheduleB2Quantity"].ToString();
                FormHelper.SetListSelection(this.ddl_ScheduleB1UOM, dt.Rows[0]["GCScheduleB1UOM"].ToString());
                FormHelper.SetListSelection(this.ddl_ScheduleB2UOM, dt.Rows[0]["GCScheduleB2UOM"].ToString());
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Null, DBNull (whose ToString is "") and empty values give "". Text that fails
        /// DateTime.Parse also gives "". Anything else is formatted with the current culture's
        /// short date pattern.
        /// </summary>
        private static string GetDateString(object value)
        {
            if (value == null || value.ToString().Length == 0)
                return string.Empty;
            try
            {
                DateTime date = DateTime.Parse(value.ToString());
                return date.ToShortDateString();
            }
            catch
            {
                return string.Empty;
            }
        }
        #endregion

        #endregion
    }
}
