/*
 * Lets the user add or edit one commodity line of the current package, held in the session's
 * dsBaseClass object. On the first request it fills the drop-down lists and then either loads the
 * row named by the query string or applies the saved form defaults. Picking an entry in ItemList
 * copies a stored commodity item into the form. Submitting checks quantity and value, writes the
 * form into an existing or new row, and can save the form as defaults. It then puts dsBase back in
 * session and redirects to PackageCommoditiesList.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Settings;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;
using WeltaZo.Web.ManageItems;

namespace WeltaZo.Web.International
{
    /// <summary>
    /// Summary description for PackageCommoditiesFDX.
    /// </summary>
    public class PackageCommoditiesFDX : SidePanelBasePage
    {
        #region Form controls

        protected System.Web.UI.HtmlControls.HtmlForm Form2;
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
        protected DropDownList ddl_NaftaCOOProducer;
        protected DropDownList ddl_NaftaCOOCommodityProducer;
        protected DropDownList ddl_NaftaCOONetCost;
        protected TextBox tbx_NaftaCOONetCostBeginDate;
        protected CompareValidator CompareValidator2;
        protected TextBox tbx_NaftaCOONetCostEndDate;
        protected CompareValidator CompareValidator3;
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

        #endregion Form controls

        /// <summary>
        /// Page_Load reads this from Session["dsBase"] on every request, or makes an empty one if
        /// none is stored. It is written back to the session only after a successful add or update.
        /// </summary>
        dsBaseClass dsBase;

        WeltaZo.Web.Core.Shipping shipping = new WeltaZo.Web.Core.Shipping();

        private string mExistRowKey = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
		{
            // Page_Load runs before the button and list event handlers, so dsBase is always set by
            // the time they use it.
            dsBase = (dsBaseClass)Session["dsBase"];
            if (dsBase == null)
                dsBase = new dsBaseClass();

			// Lists and values are filled only on the first request. On postbacks ViewState keeps
			// the user's entries, and refilling would overwrite them.
			if( IsPostBack == false )
			{
                FormHelper.SetToolTips(Form2.Controls);
                // Load the list boxes used by the form
                // no matter the scope, fdx lists are the same
                // but obviously not static!
                //
                ManageItemHelper.FillList("FDX", "International", "UOM", ddl_CommodityUnitOfMeasure);
                ManageItemHelper.FillList("FDX", "International", "LicenseExceptionSymbol", ddl_LicenseExceptionSymbol);
                ManageItemHelper.FillList("FDX", "International", "NAFTAPrefCriterion", ddl_NaftaCOOPreferenceCriterion);
                ManageItemHelper.FillList("FDX", "International", "NAFTAProducer", ddl_NaftaCOOProducer);
                ManageItemHelper.FillList("FDX", "International", "ProducerOfGoodsCode", ddl_NaftaCOOCommodityProducer);
                ManageItemHelper.FillList("FDX", "International", "NAFTANetCost", ddl_NaftaCOONetCost);
                ManageItemHelper.FillCountryList(ddl_CountryOfManufacture);
                // Commodity items saved for the current site. ItemList_SelectedIndexChanged
                // ignores index 0.
                ManageItemHelper.FillList(CurrentSiteName, ItemList, ManageItemEnum.Commodity);
                ManageItemHelper.FillList("GEN", "International", "BUOM", ddl_ScheduleB1UOM);
                ManageItemHelper.FillList("GEN", "International", "BUOM", ddl_ScheduleB2UOM);

                // A PartNumber in the query string means edit mode. OrderNumber is expected to
                // come with it, since it is read with ToString.
                if (Request.Params["PartNumber"] != null)
				{
					// If the table has no rows, no lookup is made and no defaults are applied, so
					// the form stays blank apart from the order number set below.
					if (dsBase.PackageCommoditiesDataSet.Tables[0].Rows.Count > 0)
					{
						FindAndSetData(dsBase.PackageCommoditiesDataSet
                            , Request.Params["OrderNumber"].ToString()
                            , Request.Params["PartNumber"].ToString()
                            , Request.Params["PackageNumber"]
                            , Request.Params["InvoiceLineNumber"]);
					}
				}
				else
				{
					SetDefaultValues();
				}
                
                // Falls back to the order held in dsBase when neither the loaded row nor the
                // defaults supplied one.
                if (tbx_OrderNumber.Text.Length == 0)
                    tbx_OrderNumber.Text = dsBase.OrderNumber;

                // Both boxes start unchecked on each fresh load, so saving defaults must be chosen
                // on every submit.
                SaveAsDefaultForSite.Checked = false;
                SaveAsDefaultForAllSites.Checked = false;
			}
		}

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
        }

		void SetDefaultValues()
		{
            // Fills the controls with the defaults stored for FDXPackageCommodity and the current
            // site. Save writes these same defaults.
            FormHelper.SetControlDefaults(Form2.Controls, ObjectType.FDXPackageCommodity, CurrentSiteName, "FDX");
		}


		#region Add commodity button
		protected void btn_PackageCommodity_Click(object sender, System.EventArgs e)
		{
			// A non-numeric quantity, value or weight makes Convert throw, and the catch shows the
			// message through frm_ErrorMsg. If that happens after the row is fetched, fields
			// already assigned keep their new values, and AcceptChanges and the redirect are
			// skipped.
			try
			{
                ///
                /// if quantity is zero set the requiredvalidator to invalid, show, and exit
                /// or the control will only show the validator once and then disapear after a moment
                /// this is because it wont fail to post back if it detects it is valid
                /// therefore IsValid is set to false
                ///
                if (Convert.ToInt32(tbx_CommodityQuantity.Text) <= 0)
                {
                    // A quantity of "0" or "-2" is rejected here by marking the validator invalid,
                    // which shows its message on the returned page.
                    RequiredFieldValidator4.IsValid = false;
                    return;
                }
                // Value must be above zero: "0.00" is rejected, "0.01" passes.
                if (Convert.ToDecimal(tbx_CommodityValue.Text) <= 0)
                {
                    RequiredFieldValidator7.IsValid = false;
                    return;
                }

				// Builds a fresh dataset when the session copy has no tables.
				if (dsBase.PackageCommoditiesDataSet.Tables.Count <= 0)
					dsBase.PackageCommoditiesDataSet = new PackageCommoditiesDataSet();

				string sOrderNumber = tbx_OrderNumber.Text;
				string sPartNumber = tbx_PartNumber.Text;
				// A blank invoice line becomes "0", so the key lookup always gets a value. The
				// package part of the key comes from dsBase.CurrentPackage, not from the query
				// string.
				string sInvoiceLineNumber = (tbx_InvoiceLineNumber.Text.Length > 0 ? tbx_InvoiceLineNumber.Text : "0");
				
				// find existing commodity by the combination of the 
				// OrderNumber, PartNumber and the InvoiceLineNumber 
				PackageCommoditiesDataSet.PackageCommoditiesTableRow row = FormHelper.GetExistingOrNewPackageCommoditiesTableRow(dsBase, sOrderNumber, sPartNumber, dsBase.CurrentPackage, sInvoiceLineNumber);

				// insert new commodity or update
				row.CommodityDescription = tbx_CommodityDescription.Text;
				row.CommodityQuantity = Convert.ToInt32(tbx_CommodityQuantity.Text);
				row.CommodityUnitOfMeasure = ddl_CommodityUnitOfMeasure.SelectedValue.ToString();
				row.CommodityWeight = Convert.ToDecimal(tbx_CommodityWeight.Text);
				row.CommodityValue = Convert.ToDecimal(tbx_CommodityValue.Text);
				// Currency is always stored as USD, whatever the form holds.
				row.CommodityCurrencyType = "USD";
                // Stores the list text picked by GetSelectedTextOrEmpty, not the value. SetData
                // maps it back through GetCountryNameForList.
                row.CountryOfManufacture = FormHelper.GetSelectedTextOrEmpty(ddl_CountryOfManufacture, 1);
				row.HarmonizedCode = tbx_HarmonizedCode.Text;
                row.LicenseExceptionSymbol = ddl_LicenseExceptionSymbol.SelectedValue.ToString();
				row.LicenseExportNumber = tbx_LicenseExportNumber.Text;   
				row.LicenseExpirationDate = tbx_LicenseExpirationDate.Text;            
				row.ECCN = tbx_ECCN.Text;
                //
                // AgreementDiscriminator, EECStatementFormat & EFTAStatementFormat and NAFTAStatement Format
                // are no longer being used - TFS #25756
                //
                row.EECAgreement = false;   // AgreementDiscriminator
                row.EFTAAgreement = false;  // EFTAStatementFormat
                row.NAFTAAgreement = false; // NAFTAStatementFormat
				row.SEDRequired = chx_SEDRequired.Checked;
				// A blank amount becomes zero through GetNumericOrZero instead of failing
				// conversion.
				row.SEDLineAmount = Convert.ToDecimal(FormHelper.GetNumericOrZero(tbx_SEDLineAmount.Text)); // Currently capturing an integer, so conversion from string to int to decimal
                
				row.ScheduleBCode = tbx_ScheduleBCode.Text;
				// The "-1" entry counts as no selection and is stored as an empty string. The same
				// applies to ScheduleB2UOM below.
				row.ScheduleB1UOM = ((ddl_ScheduleB1UOM.SelectedValue.ToString() == "-1") ? "" : ddl_ScheduleB1UOM.SelectedValue.ToString());
				// Convert.ToInt16 throws OverflowException for quantities above 32767, for example
				// 40000. The catch below reports it.
				row.ScheduleB1Quantity = Convert.ToInt16(FormHelper.GetNumericOrZero(tbx_ScheduleB1Quantity.Text)); // Currently capturing an integer, so conversion from string to int to int16
				row.ScheduleB2UOM = ((ddl_ScheduleB2UOM.SelectedValue.ToString() == "-1") ? "" : ddl_ScheduleB2UOM.SelectedValue.ToString());
				row.ScheduleB2Quantity = Convert.ToInt16(FormHelper.GetNumericOrZero(tbx_ScheduleB2Quantity.Text)); // Currently capturing an integer, so conversion from string to int to int16

                row.NAFTAPrefCriterion = ddl_NaftaCOOPreferenceCriterion.SelectedValue.ToString();
                row.NAFTAProducer = ddl_NaftaCOOProducer.SelectedValue.ToString();
                row.NAFTANetCost = ddl_NaftaCOONetCost.SelectedValue.ToString();
				row.ProducerOfGoodsCode = ddl_NaftaCOOCommodityProducer.SelectedValue.ToString();
				row.NetCostRVCBegDate = tbx_NaftaCOONetCostBeginDate.Text;     
				row.NetCostRVCEndDate = tbx_NaftaCOONetCostEndDate.Text; 

				// Set on updated rows as well as new ones.
				row.Added = true;
					
				// Commits the row changes so they are no longer pending in the dataset.
				dsBase.PackageCommoditiesDataSet.AcceptChanges();
				
				// Save defaults
				Save();
                
				// The updated dataset is stored only here. An earlier failure or early return
				// leaves the session object as it was.
				Session["dsBase"] = dsBase;

                Response.Redirect("PackageCommoditiesList.aspx");
            }
            catch (Exception x)
            {
                // Shows the exception text through the custom validator so the page stays on the
                // form with the user's input intact.
                frm_ErrorMsg.ErrorMessage = "btn_PackageCommodity_Click - " + x.Message;
                frm_ErrorMsg.Enabled = true;
                frm_ErrorMsg.IsValid = false;
            }

        }


        /// <summary>
        /// Clears the order number while saving defaults so it is never stored as a default, then
        /// puts it back. "All sites" wins: the site-only save runs only when it is unchecked.
        /// </summary>
        void Save()
        {
            string orderNumber = tbx_OrderNumber.Text;

            tbx_OrderNumber.Text = string.Empty;
            
            if (SaveAsDefaultForAllSites.Checked)
                FormHelper.SaveControlValues(Form2.Controls, ObjectType.FDXPackageCommodity, AppHelper.SiteNames(), "FDX"); 

            if ((!SaveAsDefaultForAllSites.Checked) && (SaveAsDefaultForSite.Checked))
                FormHelper.SaveControlValues(Form2.Controls, ObjectType.FDXPackageCommodity, new String[] { CurrentSiteName }, "FDX");

            tbx_OrderNumber.Text = orderNumber;
        }


		/// <summary>
		/// Copies a stored commodity row into the controls. Any column read that fails, such as
		/// Convert.ToBoolean on a DBNull SEDRequired, stops the copy, so only the fields set before
		/// that point are filled.
		/// </summary>
		private void SetData(DataRow dtRow)
		{
            try
            {
                tbx_OrderNumber.Text = dtRow["OrderNumber"].ToString();
                tbx_PartNumber.Text = dtRow["PartNumber"].ToString();
                tbx_InvoiceLineNumber.Text = dtRow["InvoiceLineNumber"].ToString();
                tbx_CommodityDescription.Text = dtRow["CommodityDescription"].ToString();
                tbx_CommodityQuantity.Text = dtRow["CommodityQuantity"].ToString();
                FormHelper.SetListSelection(ddl_CommodityUnitOfMeasure, dtRow["CommodityUnitOfMeasure"].ToString());
                tbx_CommodityWeight.Text = dtRow["CommodityWeight"].ToString();
                tbx_CommodityValue.Text = dtRow["CommodityValue"].ToString();
                FormHelper.SetListSelection(ddl_CountryOfManufacture, FormHelper.GetCountryNameForList(dtRow["CountryOfManufacture"].ToString()));
                tbx_HarmonizedCode.Text = dtRow["HarmonizedCode"].ToString();
                tbx_MarksAndNumbers.Text = dtRow["MarksAndNumbers"].ToString();
                FormHelper.SetListSelection(ddl_LicenseExceptionSymbol, dtRow["LicenseExceptionSymbol"].ToString());
                tbx_LicenseExportNumber.Text = dtRow["LicenseExportNumber"].ToString();
                // Dates go through GetDateString, so an unparsable stored date shows as blank.
                tbx_LicenseExpirationDate.Text = GetDateString(dtRow["LicenseExpirationDate"]);
                tbx_ECCN.Text = dtRow["ECCN"].ToString();
                FormHelper.SetListSelection(ddl_NaftaCOOPreferenceCriterion, dtRow["NAFTAPrefCriterion"].ToString());
                FormHelper.SetListSelection(ddl_NaftaCOOProducer, dtRow["NAFTAProducer"].ToString());
                FormHelper.SetListSelection(ddl_NaftaCOONetCost, dtRow["NAFTANetCost"].ToString());
                FormHelper.SetListSelection(ddl_NaftaCOOCommodityProducer, dtRow["ProducerOfGoodsCode"].ToString());
                tbx_NaftaCOONetCostBeginDate.Text = GetDateString(dtRow["NetCostRVCBegDate"]);
                tbx_NaftaCOONetCostEndDate.Text = GetDateString(dtRow["NetCostRVCEndDate"]);
                chx_SEDRequired.Checked = Convert.ToBoolean(dtRow["SEDRequired"]);
                tbx_SEDLineAmount.Text = dtRow["SEDLineAmount"].ToString();
                tbx_ScheduleBCode.Text = dtRow["ScheduleBCode"].ToString();
                FormHelper.SetListSelection(ddl_ScheduleB1UOM, dtRow["ScheduleB1UOM"].ToString());
                tbx_ScheduleB1Quantity.Text = dtRow["ScheduleB1Quantity"].ToString();
                FormHelper.SetListSelection(ddl_ScheduleB2UOM, dtRow["ScheduleB2UOM"].ToString());
                tbx_ScheduleB2Quantity.Text = dtRow["ScheduleB2Quantity"].ToString();
            }
            catch (Exception x)
            {
                frm_ErrorMsg.ErrorMessage = "btn_PackageCommodity_Click - " + x.Message;
                frm_ErrorMsg.Enabled = true;
                frm_ErrorMsg.IsValid = false;
            }
        }
        /// <summary>
        /// Looks up the row by order, package, invoice line and part number. The package number
        /// text is converted by InputHelper.MakeInt32OrOne. If no row matches, the form is left
        /// untouched.
        /// </summary>
        private void FindAndSetData(PackageCommoditiesDataSet commodities, string OrderNumber, string PartNumber, string PackageNumber, string InvoiceLineNumber)
        {
            PackageCommoditiesDataSet.PackageCommoditiesTableRow row = commodities.PackageCommoditiesTable.FindByOrderNumberPackageNumberInvoiceLineNumberPartNumber(OrderNumber, InputHelper.MakeInt32OrOne(PackageNumber), InvoiceLineNumber, PartNumber);
            if (row != null)
                SetData(row);
        }
        #endregion Add commodity button

        #region Form events
        protected void btnCancel_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("PackageCommoditiesList.aspx");
        }
        protected void ItemList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is never treated as an item, so choosing it leaves the form as it is.
            if (ItemList.SelectedIndex > 0)
            {
                SetItemData();
            }
        }
        private void SetItemData()
        {

            // The selected value must be an integer item id. int.Parse throws otherwise, and
            // nothing here catches it.
            DataTable dt = ManageItemHelper.GetItem(int.Parse(ItemList.SelectedValue), ManageItemEnum.Commodity);
            if (dt != null && dt.Rows.Count > 0)
            {

                // Only the first returned row is used. Invoice line and order number are left as
                // they are.
                tbx_PartNumber.Text = dt.Rows[0]["GCPartNumber"].ToString();

                tbx_CommodityDescription.Text = dt.Rows[0]["GCCommodityDesc"].ToString();
                tbx_CommodityQuantity.Text = dt.Rows[0]["GCCommodityQuantity"].ToString();
                FormHelper.SetListSelection(ddl_CommodityUnitOfMeasure, dt.Rows[0]["GCCommodityUOM"].ToString());
                tbx_CommodityWeight.Text = dt.Rows[0]["GCCommodityWeight"].ToString();
                tbx_CommodityValue.Text = dt.Rows[0]["GCCommodityValue"].ToString();
                FormHelper.SetListSelection(ddl_CountryOfManufacture, dt.Rows[0]["GCMfrCountry_ID"].ToString());
                tbx_ECCN.Text = dt.Rows[0]["GCECCN"].ToString();

                tbx_LicenseExportNumber.Text = dt.Rows[0]["GCLicenseExportNumber"].ToString();
                tbx_LicenseExpirationDate.Text = GetDateString(dt.Rows[0]["GCLicenseExpirationDate"]);
                FormHelper.SetListSelection(ddl_LicenseExceptionSymbol, dt.Rows[0]["GCLicenseExceptionSymbol"].ToString());


                tbx_HarmonizedCode.Text = dt.Rows[0]["GCHarmonizedCode"].ToString();
                tbx_MarksAndNumbers.Text = dt.Rows[0]["GCMarksAndNumbers"].ToString();

                FormHelper.SetListSelection(ddl_NaftaCOOPreferenceCriterion, dt.Rows[0]["GCNAFTAPrefCriterion"].ToString());
                FormHelper.SetListSelection(ddl_NaftaCOOProducer, dt.Rows[0]["GCNAFTAProducer"].ToString());
                // Maps the item's net cost code to a list value: "01" and "03" become "2", "02"
                // becomes "1", and any other code such as "2" passes unchanged.
                string nn = dt.Rows[0]["GCNAFTANetCost"].ToString();
                if (nn == "01" || nn == "03")
                    nn = "2";
                if (nn == "02")
                    nn = "1";

                FormHelper.SetListSelection(ddl_NaftaCOONetCost, nn);
                // Removes every "0" character, so "03" becomes "3", but "10" would also become
                // "1".
                FormHelper.SetListSelection(ddl_NaftaCOOCommodityProducer, dt.Rows[0]["GCProducerOfGoods"].ToString().Replace("0", string.Empty));
                tbx_NaftaCOONetCostBeginDate.Text = GetDateString(dt.Rows[0]["GCNetCostRVCBegDate"]);
                tbx_NaftaCOONetCostEndDate.Text = GetDateString(dt.Rows[0]["GCNetCostRVCEndDate"]);

                // The column is turned into text before conversion. "True" and "False" parse,
                // while an empty value makes Convert.ToBoolean throw FormatException, which is not
                // caught here.
                chx_SEDRequired.Checked = Convert.ToBoolean(dt.Rows[0]["GCSEDRequired"].ToString());
                tbx_SEDLineAmount.Text = dt.Rows[0]["GCSEDLineAmount"].ToString();

                tbx_ScheduleBCode.Text = dt.Rows[0]["GCScheduleBCode"].ToString();
                tbx_ScheduleB1Quantity.Text = dt.Rows[0]["GCScheduleB1Quantity"].ToString();
                tbx_ScheduleB2Quantity.Text = dt.Rows[0]["GCScheduleB2Quantity"].ToString();
                FormHelper.SetListSelection(ddl_ScheduleB1UOM, dt.Rows[0]["GCScheduleB1UOM"].ToString());
                FormHelper.SetListSelection(ddl_ScheduleB2UOM, dt.Rows[0]["GCScheduleB2UOM"].ToString());

            }

        }
        /// <summary>
        /// Returns an empty string for null, empty or unparsable input. Otherwise it parses with
        /// DateTime.Parse and formats with ToShortDateString, both using the current culture, so
        /// the text format depends on server settings.
        /// </summary>
        private static string GetDateString(object value)
        {
            if (value == null || value.ToString().Length == 0)
                return string.Empty;
            try
            {
                DateTime d = DateTime.Parse(value.ToString());
                return d.ToShortDateString();
            }
            catch
            {
                return string.Empty;
            }
        }



        #endregion Form events

	}
}
