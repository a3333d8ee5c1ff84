/*
 * Edits the one shipment export row kept in the session's dsBase object for the DALSALOR export
 * form. On the first load, Page_Load fills the drop-down lists and then either copies an existing
 * row into the controls through SetData or applies stored site defaults; the ship-to country is
 * selected after that. The export button copies every control back into the first row of
 * ShipmentExportDataSet, adds the row only if it is new, can save the form values as defaults,
 * writes dsBase back to the session and moves on to PackageCommoditiesList.aspx. Errors in these
 * steps are shown through the frm_ErrorMsg validator instead of being thrown.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;

namespace WeltaZo.Web.International
{
   public class ShipmentExportsDALSALOR : SidePanelBasePage
   {
	  /// <summary>
	  /// Working reference to the dsBase object read from Session["dsBase"] on each request; only
	  /// the export handler stores it back into the session.
	  /// </summary>
	  private dsBaseClass dsBase;
	  private Shipping shipping = new Shipping();

	  /// <summary>
	  /// Tells the export handler whether the row it fills is new and must be added to the table.
	  /// Each request gets a new page instance, so the handler sets this again before using it.
	  /// </summary>
	  private bool AddRowToTable = true;

	  #region Controls

	  /// <summary>
	  /// ASP.NET binds these protected fields to the markup controls with the same IDs, so a
	  /// renamed field must match its control ID.
	  /// </summary>
	  protected HtmlForm Form1;
	  protected Label lbl_ExporterEIN;
	  protected RequiredFieldValidator Requiredfieldvalidator1;
	  protected DropDownList ddl_CIType;
	  protected RegularExpressionValidator Regularexpressionvalidator3;
	  protected RegularExpressionValidator Regularexpressionvalidator2;
	  protected CheckBox chx_PowerOfAttorney;
	  protected CheckBox chx_RoutedTransIndicator;
	  protected TextBox tbx_AESTransNumber;
	  protected DropDownList ddl_AESFilingStatus;
	  protected DropDownList ddl_COType;
	  protected TextBox tbx_COCode;
	  protected TextBox tbx_CIAdditionalComments;
	  protected TextBox tbx_CIDestControlStatement;
	  protected TextBox tbx_CIDeclarationStatement;
	  protected TextBox tbx_CIDiscountRebate;
	  protected TextBox tbx_CIOtherCharge;
	  protected TextBox tbx_CIInsuranceCharge;
	  protected TextBox tbx_CIFreightCharge;
	  protected DropDownList ddl_DocumentType;
	  protected CheckBox chx_DocumentsOnlyFlag;
	  protected DropDownList ddl_CountryOfUltimateDestination;
	  protected DropDownList ddl_CurrencyType;
	  protected DropDownList ddl_TermsOfShipment;
	  protected TextBox tbx_ReasonForExport;
	  protected DropDownList ddl_CommodityOriginCountry;
	  protected TextBox tbx_DescriptionOfGoods;
	  protected CheckBox chx_PartiesRelated;
	  protected DropDownList ddl_ExporterIDType;
	  protected TextBox tbx_ExporterEIN;
	  protected Label lbl_COCode;
	  protected Label lbl_PowerOfAttorney;
	  protected Label lbl_ExportInformationCode;
	  protected Label lbl_RoutedTransIndicator;
	  protected Label lbl_AESTransNumber;
	  protected Label lbl_AESFilingStatus;
	  protected Label lbl_COType;
	  protected Label lbl_CIAdditionalComments;
	  protected Label lbl_CIDestControlStatement;
	  protected Label lbl_CIDeclarationStatement;
	  protected Label lbl_CINumber;
	  protected Label lbl_CIDiscountRebate;
	  protected Label lbl_CIOtherCharge;
	  protected Label lbl_CIInsuranceCharge;
	  protected Label lbl_CIFreightCharge;
	  protected Label lbl_DocumentType;
	  protected Label lbl_DocumentsOnlyFlag;
	  protected Label lbl_CommodityOriginCountry;
	  protected Label lbl_CountryOfUltimateDestination;
	  protected Label lbl_CurrencyType;
	  protected Label lbl_ReasonForExport;
	  protected Label lbl_TermsOfShipment;
	  protected Label lbl_DescriptionOfGoods;
	  protected Label lbl_PartiesRelated;
	  protected Label lbl_ExporterIDType;
	  protected RequiredFieldValidator RequiredFieldValidator3;
	  protected RequiredFieldValidator RequiredFieldValidator4;
	  protected RequiredFieldValidator RequiredFieldValidator6;
	  protected RequiredFieldValidator RequiredFieldValidator7;
	  protected RequiredFieldValidator RequiredFieldValidator8;
	  protected RequiredFieldValidator RequiredFieldValidator9;
	  protected RequiredFieldValidator RequiredFieldValidator10;
	  protected RequiredFieldValidator RequiredFieldValidator11;
	  protected RequiredFieldValidator RequiredFieldValidator13;
	  protected RequiredFieldValidator RequiredFieldValidator14;
	  protected RequiredFieldValidator RequiredFieldValidator18;
	  protected RequiredFieldValidator RequiredFieldValidator15;
	  protected RequiredFieldValidator RequiredFieldValidator16;
	  protected CustomValidator frm_ErrorMsg;
	  protected DropDownList ddl_ExportInformationCode;
	  protected ListBox lbx_ExportInformationCode;
	  protected RegularExpressionValidator RegularExpressionValidator1;
	  protected RangeValidator RangeValidator1;
	  protected Label Label1;
	  protected Label lbl_CIType;
	  protected RegularExpressionValidator RegularExpressionValidator4;
	  protected RequiredFieldValidator RequiredFieldValidator17;
	  protected Label lbl_USSSateofOriginCode;
	  protected DropDownList ddl_USSSateofOriginCode;
	  protected Label lbl_UltimateConsigneeType;
	  protected DropDownList ddl_UltimateConsigneeType;
	  protected Label lbl_AcSmtPowerOfAttorneyCategoryCd;
	  protected DropDownList ddl_AcSmtPowerOfAttorneyCategoryCd;
	  protected Label lbl_ForeignDomesticIndicator;
	  protected DropDownList ddl_ForeignDomesticIndicator;
	  protected Label lbl_AESExemptionLegend;
	  protected TextBox tbx_AESExemptionLegend;
	  protected Label lbl_AESLicenseType;
	  protected DropDownList ddl_AESLicenseType;
	  protected Label lbl_AESLicenseLineValue;
	  protected TextBox tbx_AESLicenseLineValue;
	  protected RegularExpressionValidator Regularexpressionvalidator5;
	  protected Label Label4;
	  protected Panel CertificationPanel;
	  protected Label Label2;
	  protected Label Label3;
	  protected DropDownList DDTCUSMLCategoryCode;
	  protected Label Label5;
	  protected DropDownList DDTCEligiblePartyCertificationInd;
	  protected Label Label6;
	  protected TextBox DDTCRRegistrationNum;
	  protected Label Label7;
	  protected TextBox DDTCQuantity;
	  protected Label Label8;
	  protected DropDownList DDTCUnitofMeasureCode;
	  protected Label Label9;
	  protected DropDownList DDTCSignificantMilitaryEquipmentSMEInd;
	  protected CheckBox SaveAsDefaultForSite;
	  protected CheckBox SaveAsDefaultForAllSites;
	  protected Button btnCancel;
	  protected Button btn_ShipmentExport;
	  protected TextBox tbx_CINumber;

	  #endregion

	  protected void Page_Load(object sender, System.EventArgs e)
	  {
		 try
		 {
			// A missing session entry is replaced with an empty dsBaseClass for display only; this
			// method never writes it back to the session.
			dsBase = (dsBaseClass)Session["dsBase"];

			if (dsBase == null)
			{
			   dsBase = new dsBaseClass();
			}

			// The lists are filled and the values loaded only on the first request. On postbacks,
			// view state keeps the user's entries, and reloading here would overwrite them before
			// the click handlers read them.
			if (!this.Page.IsPostBack)
			{
			   FormHelper.SetToolTips(Form1.Controls);

			   WeltaZo.Web.ManageItems.ManageItemHelper.FillCountryList(ddl_CountryOfUltimateDestination);
			   WeltaZo.Web.ManageItems.ManageItemHelper.FillCountryList(ddl_CommodityOriginCountry);

			   WeltaZo.Web.ManageItems.ManageItemHelper.FillList("DALSALOR", "International", "ExportInformationCode", ddl_ExportInformationCode);
			   WeltaZo.Web.ManageItems.ManageItemHelper.FillList("DALSALOR", "International", "AESFilingStatus", ddl_AESFilingStatus);
			   // This must run after FillList, because it removes entries from the items that
			   // FillList has just added.
			   FixAESFilingStatusList(ddl_AESFilingStatus);
			   WeltaZo.Web.ManageItems.ManageItemHelper.FillList("DALSALOR", "International", "CIType", ddl_CIType);
			   WeltaZo.Web.ManageItems.ManageItemHelper.FillList("DALSALOR", "International", "COType", ddl_COType);
			   WeltaZo.Web.ManageItems.ManageItemHelper.FillList("DALSALOR", "International", "CurrencyType", ddl_CurrencyType);
			   WeltaZo.Web.ManageItems.ManageItemHelper.FillList("DALSALOR", "International", "DocumentType", ddl_DocumentType);
			   WeltaZo.Web.ManageItems.ManageItemHelper.FillList("DALSALOR", "International", "ExporterIDType", ddl_ExporterIDType);
			   WeltaZo.Web.ManageItems.ManageItemHelper.FillList("DALSALOR", "International", "TermsOfShipment", ddl_TermsOfShipment);
			   WeltaZo.Web.ManageItems.ManageItemHelper.FillList("DALSALOR", "International", "USStateOriginCode", ddl_USSSateofOriginCode);
			   WeltaZo.Web.ManageItems.ManageItemHelper.FillList("DALSALOR", "International", "UltimateConsigneeType", ddl_UltimateConsigneeType);
			   WeltaZo.Web.ManageItems.ManageItemHelper.FillList("DALSALOR", "International", "AcSmtPowerOfAttorneyCategoryCd", ddl_AcSmtPowerOfAttorneyCategoryCd);
			   WeltaZo.Web.ManageItems.ManageItemHelper.FillList("DALSALOR", "International", "ForeignDomesticIndicator", ddl_ForeignDomesticIndicator);
			   WeltaZo.Web.ManageItems.ManageItemHelper.FillList("DALSALOR", "International", "LicenseType", ddl_AESLicenseType);
			   WeltaZo.Web.ManageItems.ManageItemHelper.FillList("DALSALOR", "International", "DDTCUSMLCategoryCode", DDTCUSMLCategoryCode); 
			   WeltaZo.Web.ManageItems.ManageItemHelper.FillList("DALSALOR", "International", "DDTCUnitofMeasureCode", DDTCUnitofMeasureCode); 

			   // Each list gets its own array from YNDataSource, so the two lists never share
			   // ListItem objects.
			   DDTCEligiblePartyCertificationInd.DataSource = YNDataSource();
			   DDTCEligiblePartyCertificationInd.DataTextField = "Text";
			   DDTCEligiblePartyCertificationInd.DataValueField = "Value";
			   DDTCEligiblePartyCertificationInd.DataBind();
			   DDTCSignificantMilitaryEquipmentSMEInd.DataSource = YNDataSource();
			   DDTCSignificantMilitaryEquipmentSMEInd.DataTextField = "Text";
			   DDTCSignificantMilitaryEquipmentSMEInd.DataValueField = "Value";
			   DDTCSignificantMilitaryEquipmentSMEInd.DataBind();
			   
			   // If a row was saved earlier (for example, the user came back to this page), its
			   // values take priority over the stored site defaults.
			   if (AppHelper.HasRows(dsBase.ShipmentExportDataSet))
			   {
				  AddRowToTable = false;
				  SetData(dsBase.ShipmentExportDataSet.Tables[0].Rows[0]);
			   }
			   else
			   {
				  SetDefaultValues();
			   }

			   // This runs after SetData and SetDefaultValues, so the destination country chosen
			   // by those steps is replaced by dsBase.ShipToCountry.
			   FormHelper.SetListSelection(ddl_CountryOfUltimateDestination, dsBase.ShipToCountry);

			   // The lists are sorted after the selection is set, so the selected item stays
			   // selected while the items are reordered.
			   WeltaZo.Web.ManageItems.ManageItemHelper.SortListItems(ddl_CountryOfUltimateDestination);
			   WeltaZo.Web.ManageItems.ManageItemHelper.SortListItemsCurrency(ddl_CurrencyType);
			   WeltaZo.Web.ManageItems.ManageItemHelper.SortListItems(ddl_CommodityOriginCountry);

			   // Both save-default boxes start unchecked on every fresh load, so defaults are
			   // saved only when the user ticks a box during this visit.
			   SaveAsDefaultForSite.Checked = false;
			   SaveAsDefaultForAllSites.Checked = false;
			}
		 }
		 catch (Exception ex)
		 {
			// Marking the custom validator invalid shows the exception message in the page's
			// validation output instead of an error page.
			frm_ErrorMsg.ErrorMessage = ex.Message;
			frm_ErrorMsg.Enabled = true;
			frm_ErrorMsg.IsValid = false;
		 }
	  }

	  protected override void OnInit(EventArgs e)
	  {
		 //
		 // CODEGEN: This call is required by the ASP.NET Web Form Designer.
		 //
		 InitializeComponent();
		 base.OnInit(e);
	  }

	  /// <summary>
	  /// Required method for Designer support - do not modify
	  /// the contents of this method with the code editor.
	  /// </summary>
	  private void InitializeComponent()
	  {
	  }

	  #region Methods

	  /// <summary>
	  /// Drops the items with the values "P" and "Y" from the filled list, if they are present. A
	  /// missing list, or a missing value, is simply skipped.
	  /// </summary>
	  private void FixAESFilingStatusList(DropDownList aes)
	  {
		 if (aes == null || aes.Items == null)
		 {
			return;
		 }

		 ListItem removeme = aes.Items.FindByValue("P");
		 if (removeme != null)
		 {
			aes.Items.Remove(removeme);
		 }

		 removeme = aes.Items.FindByValue("Y");
		 if (removeme != null)
		 {
			aes.Items.Remove(removeme);
		 }
	  }

	  /// <summary>
	  /// A new array is built on each call. "Not Applicable" maps to an empty value, which the
	  /// export handler then stores in the row as an empty string.
	  /// </summary>
	  private ListItem[] YNDataSource()
	  {
		 ListItem[] retval = {
			 new ListItem("Not Applicable", string.Empty),
			 new ListItem("Yes", "Y"),
			 new ListItem("No", "N")
		 };

		 return retval ;
	  }

	  /// <summary>
	  /// Pushes stored DALSALOR shipment defaults for the current site into the form controls. This is
	  /// used only when no export row exists yet.
	  /// </summary>
	  private void SetDefaultValues()
	  {
		 FormHelper.SetControlDefaults(
			Form1.Controls,
			Plugins.Settings.ObjectType.Shipment,
			CurrentSiteName,
			"DALSALOR");
	  }

	  #endregion

	  #region Events

	  /// <summary>
	  /// This only rebuilds the explanatory list box; the chosen code is read from the drop-down
	  /// when the form is submitted.
	  /// </summary>
	  protected void ddl_ExportInformationCode_SelectedIndexChanged(object sender, EventArgs e)
	  {
		 setExportInformation();
	  }

	  /// <summary>
	  /// Looks up the long text for the selected export information code and shows it as one list
	  /// box line per "|" segment.
	  /// </summary>
	  private void setExportInformation()
	  {
		 // The list box is cleared first, so a code with no long text leaves it empty instead of
		 // showing the lines of the previous code.
		 lbx_ExportInformationCode.Items.Clear();

		 string xic = WeltaZo.Web.ManageItems.ManageItemHelper.GetListLongText("DALSALOR", "International", "ExportInformationCode", ddl_ExportInformationCode.Text);
		 if (string.IsNullOrEmpty(xic))
		 {
			return;
		 }

		 // Empty segments are dropped; for example, "A|B||C" gives the three lines A, B and C.
		 string[] itemlines = xic.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);

		 lbx_ExportInformationCode.DataSource = itemlines;
		 lbx_ExportInformationCode.DataBind();
	  }

	  /// <summary>
	  /// Handles the Click event of the btn_ShipmentExport control.
	  /// </summary>
	  /// <param name="sender">The source of the event.</param>
	  /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
	  protected void btn_ShipmentExport_Click(object sender, EventArgs e)
	  {
		 DataRow dr = null;
		 try
		 {
			dsBase = (dsBaseClass)Session["dsBase"];

			// A dataset with no tables is replaced with a new ShipmentExportDataSet before table 0
			// is used.
			if (dsBase.ShipmentExportDataSet.Tables.Count <= 0)
			{
			   dsBase.ShipmentExportDataSet = new ShipmentExportDataSet();
			}

			// The page keeps a single export row. It reuses the first row if one exists; otherwise
			// it creates a detached new row and flags it to be added after filling.
			if (dsBase.ShipmentExportDataSet.Tables[0].Rows.Count <= 0)
			{
			   if (dr == null)
			   {
				  dr = dsBase.ShipmentExportDataSet.Tables[0].NewRow();
				  AddRowToTable = true;
			   }
			}
			else
			{
			   dr = dsBase.ShipmentExportDataSet.Tables[0].Rows[0];
			   AddRowToTable = false;
			}
			dr["ExporterEIN"] = tbx_ExporterEIN.Text;
			dr["ExporterIDType"] = ddl_ExporterIDType.SelectedValue.ToString();
			dr["PartiesRelated"] = chx_PartiesRelated.Checked;
			dr["DescriptionOfGoods"] = tbx_DescriptionOfGoods.Text;
			dr["TermsOfShipment"] = ddl_TermsOfShipment.SelectedValue.ToString();
			dr["ReasonForExport"] = tbx_ReasonForExport.Text;
			// SelectedItem.Value is read directly, so this line needs a selected currency item.
			dr["CurrencyType"] = ddl_CurrencyType.SelectedItem.Value;
			dr["CountryOfUltimateDestination"] = FormHelper.GetSelectedTextOrEmpty(ddl_CountryOfUltimateDestination, 1);
			dr["CommodityOriginCountry"] = FormHelper.GetSelectedTextOrEmpty(ddl_CommodityOriginCountry, 1);
			dr["DocumentsOnlyFlag"] = chx_DocumentsOnlyFlag.Checked;
			// The document type is written only for documents-only shipments. Otherwise a reused
			// row keeps its old DocumentType and a new row keeps the column's default.
			if (chx_DocumentsOnlyFlag.Checked)
			   dr["DocumentType"] = ddl_DocumentType.SelectedValue.ToString();
			// Convert.ToDecimal throws on empty or non-numeric text. The catch below then shows
			// the message, and the page neither saves nor redirects.
			dr["CIFreightCharge"] = Convert.ToDecimal(tbx_CIFreightCharge.Text);
			dr["CIInsuranceCharge"] = Convert.ToDecimal(tbx_CIInsuranceCharge.Text);
			dr["CIOtherCharge"] = Convert.ToDecimal(tbx_CIOtherCharge.Text);
			// The discount is always stored as a positive number; for example, an entry of -5.00
			// is stored as 5.00.
			dr["CIDiscountRebate"] = Math.Abs(Convert.ToDecimal(tbx_CIDiscountRebate.Text));
			dr["CINumber"] = tbx_CINumber.Text;
			
			dr["CIDeclarationStatement"] = tbx_CIDeclarationStatement.Text;
			dr["CIType"] = ddl_CIType.SelectedValue.ToString();
			dr["CIDestControlStatement"] = tbx_CIDestControlStatement.Text;
			dr["CIAdditionalComments"] = tbx_CIAdditionalComments.Text;
			dr["COType"] = ddl_COType.SelectedValue.ToString();
			dr["COCode"] = tbx_COCode.Text;
			dr["AESFilingStatus"] = ddl_AESFilingStatus.SelectedValue.ToString();
			dr["AESTransNumber"] = tbx_AESTransNumber.Text;
			dr["USStateofOriginCode"] = ddl_USSSateofOriginCode.SelectedValue.ToString();
			dr["UltimateConsigneeType"] = ddl_UltimateConsigneeType.SelectedValue.ToString();
			dr["AcSmtPowerOfAttorneyCategoryCd"] = ddl_AcSmtPowerOfAttorneyCategoryCd.SelectedValue.ToString();
			dr["ForeignDomesticOriginInd"] = ddl_ForeignDomesticIndicator.SelectedValue.ToString();
			dr["AESExemptionLegend"] = tbx_AESExemptionLegend.Text;
			dr["LicenseType"] = ddl_AESLicenseType.SelectedValue.ToString();
			// The license line value is written only when text was entered, so a blank box does
			// not overwrite a value already in the row.
			if (!string.IsNullOrEmpty(tbx_AESLicenseLineValue.Text))
			{
			   dr["LicenseLineValue"] = tbx_AESLicenseLineValue.Text;
			}
			dr["RoutedTransIndicator"] = chx_RoutedTransIndicator.Checked;
			dr["ExportInformationCode"] = ddl_ExportInformationCode.SelectedValue.ToString();
			dr["PowerOfAttorney"] = chx_PowerOfAttorney.Checked;

			// These columns are not on this form, so they are set to fixed empty or false values
			// each time the form is submitted.
			dr["SenderEIN"] = "";
			dr["SenderIDType"] =  "";
			dr["RecipientEIN"] = "";

			dr["CurrencyRate"] = "";
			dr["FTSRExcemptionNumber"] = "";
			dr["XTNSuffixNumber"] = "";
			dr["NaftaFlag"] = false;
			dr["CIFlag"] = false;
			dr["CIMiscCharge"] = "";

			dr["DDTCUSMLCategoryCode"] = DDTCUSMLCategoryCode.SelectedValue;
			dr["DDTCEligiblePartyCertificationInd"] = DDTCEligiblePartyCertificationInd.SelectedValue;
			dr["DDTCRRegistrationNum"] = DDTCRRegistrationNum.Text;
			// The quantity is rounded up to a whole number; for example, 2.1 becomes 3 and 4 stays
			// 4.
			dr["DDTCQuantity"] = (int)Math.Ceiling(StringsAndNumbers.GetDecimalOrZero(DDTCQuantity.Text));
			dr["DDTCUnitofMeasureCode"] = DDTCUnitofMeasureCode.SelectedValue;
			dr["DDTCSignificantMilitaryEquipmentSMEInd"] = DDTCSignificantMilitaryEquipmentSMEInd.SelectedValue; 

			// The new row is added only after all columns are filled. If a conversion fails
			// earlier, no partial new row enters the table, but a reused existing row keeps the
			// columns already assigned.
			if (AddRowToTable)
			{
			   dsBase.ShipmentExportDataSet.Tables[0].Rows.Add(dr);
			}

			// Defaults are saved only after the row is built, so a failed conversion saves no
			// defaults.
			Save();

			// dsBase is written back so the next page sees the updated export row.
			Session["dsBase"] = dsBase;

			Response.Redirect("PackageCommoditiesList.aspx");
		 }
		 catch (Exception ex)
		 {
			frm_ErrorMsg.ErrorMessage = ex.Message;
			frm_ErrorMsg.Enabled = true;
			frm_ErrorMsg.IsValid = false;
		 }
	  }

	  /// <summary>
	  /// Saves the current form values as DALSALOR shipment defaults. The all-sites box takes
	  /// priority, so at most one of the two saves runs; with both boxes ticked, only the all-sites
	  /// save happens.
	  /// </summary>
	  private void Save()
	  {
		 if (SaveAsDefaultForAllSites.Checked)
		 {
			FormHelper.SaveControlValues(Form1.Controls, Plugins.Settings.ObjectType.Shipment, AppHelper.SiteNames(), "DALSALOR");
		 }

		 if (!SaveAsDefaultForAllSites.Checked && SaveAsDefaultForSite.Checked)
		 {
			string[] siteName = { CurrentSiteName };

			FormHelper.SaveControlValues(Form1.Controls, Plugins.Settings.ObjectType.Shipment, siteName, "DALSALOR");
		 }
	  }

	  /// <summary>
	  /// Copies one stored export row into the controls, reversing the column mapping used by the
	  /// export handler. It is called only after the lists are filled, so the stored values can be
	  /// selected.
	  /// </summary>
	  private void SetData(DataRow dr)
	  {
		 try
		 {
			tbx_ExporterEIN.Text = dr["ExporterEIN"].ToString();
			FormHelper.SetListSelection(ddl_ExporterIDType, dr["ExporterIDType"].ToString());
			// Convert.ToBoolean throws on a DBNull value. The catch then stops filling the
			// remaining controls and shows the message.
			chx_PartiesRelated.Checked = Convert.ToBoolean(dr["PartiesRelated"]);
			tbx_DescriptionOfGoods.Text = dr["DescriptionOfGoods"].ToString();
			FormHelper.SetListSelection(ddl_TermsOfShipment, dr["TermsOfShipment"].ToString());
			tbx_ReasonForExport.Text = dr["ReasonForExport"].ToString();
			FormHelper.SetListSelection(ddl_CurrencyType,dr["CurrencyType"].ToString());
			FormHelper.SetListSelection(ddl_CountryOfUltimateDestination, dr["CountryOfUltimateDestination"].ToString());
			FormHelper.SetListSelection(ddl_CommodityOriginCountry, dr["CommodityOriginCountry"].ToString());
			chx_DocumentsOnlyFlag.Checked = Convert.ToBoolean(dr["DocumentsOnlyFlag"]);
			FormHelper.SetListSelection(ddl_DocumentType, dr["DocumentType"].ToString());
			tbx_CIFreightCharge.Text = dr["CIFreightCharge"].ToString();
			tbx_CIInsuranceCharge.Text = dr["CIInsuranceCharge"].ToString();
			tbx_CIOtherCharge.Text = dr["CIOtherCharge"].ToString();
			tbx_CIDiscountRebate.Text = dr["CIDiscountRebate"].ToString();
			tbx_CINumber.Text = dr["CINumber"].ToString();
			tbx_CIDeclarationStatement.Text = dr["CIDeclarationStatement"].ToString();
			FormHelper.SetListSelection(ddl_CIType,dr["CIType"].ToString());
			tbx_CIDestControlStatement.Text = dr["CIDestControlStatement"].ToString();
			tbx_CIAdditionalComments.Text = dr["CIAdditionalComments"].ToString();
			FormHelper.SetListSelection(ddl_COType,dr["COType"].ToString());
			tbx_COCode.Text = dr["COCode"].ToString();
			FormHelper.SetListSelection(ddl_AESFilingStatus,dr["AESFilingStatus"].ToString());
			tbx_AESTransNumber.Text = dr["AESTransNumber"].ToString();
			chx_RoutedTransIndicator.Checked = Convert.ToBoolean(dr["RoutedTransIndicator"]);
			FormHelper.SetListSelection(ddl_ExportInformationCode,dr["ExportInformationCode"].ToString());
			// This runs right after the export code is selected, so the explanatory list box
			// matches the loaded code.
			setExportInformation();
			chx_PowerOfAttorney.Checked = Convert.ToBoolean(dr["PowerOfAttorney"]);
			FormHelper.SetListSelection(ddl_USSSateofOriginCode,dr["USStateofOriginCode"].ToString());
			FormHelper.SetListSelection(ddl_UltimateConsigneeType,dr["UltimateConsigneeType"].ToString());
			FormHelper.SetListSelection(ddl_AcSmtPowerOfAttorneyCategoryCd,dr["AcSmtPowerOfAttorneyCategoryCd"].ToString());
			FormHelper.SetListSelection(ddl_ForeignDomesticIndicator ,dr["ForeignDomesticOriginInd"].ToString());
			tbx_AESExemptionLegend.Text = dr["AESExemptionLegend"].ToString();
			FormHelper.SetListSelection(ddl_AESLicenseType,dr["LicenseType"].ToString());
			// LicenseLineValue may be DBNull when no value was ever entered; ToString then gives
			// an empty box.
			tbx_AESLicenseLineValue.Text = dr["LicenseLineValue"].ToString();

			FormHelper.SetListSelection(DDTCUSMLCategoryCode, dr["DDTCUSMLCategoryCode"].ToString());
			FormHelper.SetListSelection(DDTCEligiblePartyCertificationInd, dr["DDTCEligiblePartyCertificationInd"].ToString());
			DDTCRRegistrationNum.Text = dr["DDTCRRegistrationNum"].ToString();
			DDTCQuantity.Text = dr["DDTCQuantity"].ToString();
			FormHelper.SetListSelection(DDTCUnitofMeasureCode, dr["DDTCUnitofMeasureCode"].ToString());
			FormHelper.SetListSelection(DDTCSignificantMilitaryEquipmentSMEInd, dr["DDTCSignificantMilitaryEquipmentSMEInd"].ToString());
		 }
		 catch (Exception ex)
		 {
			frm_ErrorMsg.ErrorMessage = ex.Message;
			frm_ErrorMsg.Enabled = true;
			frm_ErrorMsg.IsValid = false;
		 }
	  }
	  
	  /// <summary>
	  /// Makes RequiredFieldValidator6 active only while the documents-only box is ticked, which
	  /// matches the export handler writing DocumentType only in that case.
	  /// </summary>
	  protected void chx_DocumentsOnlyFlag_CheckedChanged(object sender, EventArgs e)
	  {
		 if (chx_DocumentsOnlyFlag.Checked)
		 {
			RequiredFieldValidator6.Enabled = true;
		 }
		 else
		 {
			RequiredFieldValidator6.Enabled = false;
		 }
	  }

	  /// <summary>
	  /// Leaves the page without writing the row, saving defaults or updating the session.
	  /// </summary>
	  protected void btnCancel_Click(object sender, EventArgs e)
	  {
		 Response.Redirect("PackageCommoditiesList.aspx");
	  }
	  #endregion
   }
}
