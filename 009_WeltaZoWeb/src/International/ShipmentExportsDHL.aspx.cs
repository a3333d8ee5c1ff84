/*
 * Collects export and commercial-invoice details for a DHL international shipment and keeps them
 * in the dsBaseClass object held in Session["dsBase"]. On first load it fills the drop-downs, then
 * either copies the first row of dsBase.ShipmentExportDataSet into the controls through SetData or
 * applies stored defaults through SetDefaultValues, and finally applies the ship-to country and
 * sorts two lists. The export button writes the control values back into that first row, creating
 * the row when the table is empty. It then calls Save to store the values as defaults when asked,
 * puts dsBase back into the session and redirects to PackageCommoditiesList.aspx. Exceptions in
 * loading, reading or writing are caught and shown through the frm_ErrorMsg custom validator.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;
using WeltaZo.Plugins.Logistics;
using WeltaZo.Plugins.Settings;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Carrier;
using WeltaZo.Web.ManageItems;
using WeltaZo.Plugins.Common;


namespace WeltaZo.Web.International
{
	/// <summary>
	/// Add International Extra Services for a particular shipment here
	/// </summary>
	public class ShipmentExportsDHL : WeltaZo.Web.SidePanelBasePage
	{
        private WeltaZo.Web.Core.Shipping shipping = new WeltaZo.Web.Core.Shipping();
        /// <summary>
        /// Per-request reference to the session's dsBaseClass; both Page_Load and the export click
        /// re-read it from Session["dsBase"] instead of relying on this field surviving between
        /// requests.
        /// </summary>
        dsBaseClass dsBase = null;
        /// <summary>
        /// Tells the export click whether the row it filled is new and must be added to Tables[0].
        /// As an instance field it is reset with each request, so the click handler sets it again
        /// itself rather than trusting the value Page_Load chose.
        /// </summary>
        private bool AddRowToTable = true;
        #region "Controls"
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.Label lbl_ExporterEIN;
        protected System.Web.UI.WebControls.TextBox tbx_XTNSuffixNumber;
        protected System.Web.UI.WebControls.Label lbl_XTNSuffixNumber;
        protected System.Web.UI.WebControls.TextBox tbx_FTSRExcemptionNumber;
        protected System.Web.UI.WebControls.Label lbl_FTSRExemptionNumber;
        protected System.Web.UI.WebControls.CheckBox chx_CIFlag;
        protected System.Web.UI.WebControls.Label lbl_CIFlag;

        protected System.Web.UI.WebControls.RegularExpressionValidator Regularexpressionvalidator3;
        protected System.Web.UI.WebControls.RegularExpressionValidator Regularexpressionvalidator2;
        protected System.Web.UI.WebControls.DropDownList ddl_AESFilingStatus;
        protected System.Web.UI.WebControls.TextBox tbx_CIAdditionalComments;
        protected System.Web.UI.WebControls.TextBox tbx_CIDestControlStatement;
        protected System.Web.UI.WebControls.TextBox tbx_CIDeclarationStatement;
        protected System.Web.UI.WebControls.TextBox tbx_CIDiscountRebate;
        protected System.Web.UI.WebControls.TextBox tbx_CIOtherCharge;
        protected System.Web.UI.WebControls.TextBox tbx_CIInsuranceCharge;
        protected System.Web.UI.WebControls.TextBox tbx_CIFreightCharge;
        protected System.Web.UI.WebControls.CheckBox chx_DocumentsOnlyFlag;
        protected System.Web.UI.WebControls.DropDownList ddl_CountryOfUltimateDestination;
        protected System.Web.UI.WebControls.DropDownList ddl_TermsOfShipment;
        protected System.Web.UI.WebControls.DropDownList ddl_CurrencyType;
        protected System.Web.UI.WebControls.TextBox tbx_DescriptionOfGoods;
        protected System.Web.UI.WebControls.DropDownList ddl_ExporterIDType;
        protected System.Web.UI.WebControls.TextBox tbx_ExporterEIN;
        protected System.Web.UI.WebControls.Label lbl_AESFilingStatus;
        protected System.Web.UI.WebControls.Label lbl_CIAdditionalComments;
        protected System.Web.UI.WebControls.Label lbl_CIDestControlStatement;
        protected System.Web.UI.WebControls.Label lbl_CIDeclarationStatement;
        protected System.Web.UI.WebControls.Label lbl_CIDiscountRebate;
        protected System.Web.UI.WebControls.Label lbl_CIOtherCharge;
        protected System.Web.UI.WebControls.Label lbl_CIInsuranceCharge;
        protected System.Web.UI.WebControls.Label lbl_CIFreightCharge;
        protected System.Web.UI.WebControls.Label lbl_DocumentsOnlyFlag;
        protected System.Web.UI.WebControls.Label lbl_CountryOfUltimateDestination;
        protected System.Web.UI.WebControls.Label lbl_TermsOfShipment;
        protected System.Web.UI.WebControls.Label lbl_CurrencyType;
        protected System.Web.UI.WebControls.Label lbl_ReasonForExport;
        protected System.Web.UI.WebControls.Label lbl_DescriptionOfGoods;
        protected System.Web.UI.WebControls.Label lbl_ExporterIDType;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator7;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator8;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator9;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator10;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator11;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator14;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator15;
        /// <summary>
        /// Used as the page's error display: the catch blocks put the exception message in
        /// ErrorMessage and set IsValid to false so the validator reports it.
        /// </summary>
        protected System.Web.UI.WebControls.CustomValidator frm_ErrorMsg;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator4;
        protected System.Web.UI.WebControls.DropDownList ddl_ReasonForExport;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected System.Web.UI.WebControls.CheckBox chx_PartiesRelated;
        /// <summary>
        /// This and the next checkbox choose where Save stores the entered values as defaults; the
        /// all-sites box takes precedence.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox SaveAsDefaultForSite;
        protected System.Web.UI.WebControls.CheckBox SaveAsDefaultForAllSites;
        protected System.Web.UI.WebControls.Label lbl_PartiesRelated;
        protected System.Web.UI.WebControls.Button btnCancel;
        protected System.Web.UI.WebControls.Button btn_ShipmentExport;
        #endregion
        #region "Events"

        /// <summary>
        /// LOAD hte generic data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                // A missing session entry gives null from the cast, so a fresh dsBaseClass is used
                // for this load; it is not written back to the session here.
                dsBase = (dsBaseClass)Session["dsBase"];
                if (dsBase == null)
                {
                    dsBase = new dsBaseClass();
                }
                // Lists and values are set only on the first request; on postback the controls
                // keep what the user entered through view state, and reloading here would
                // overwrite it.
                if (!Page.IsPostBack)
                {
                    FormHelper.SetToolTips(Form1.Controls);


                    ManageItemHelper.FillCountryList(ddl_CountryOfUltimateDestination);

                    // Each list is filled from the item set named by carrier "DHL", group
                    // "International" and the list name, so the filling must happen before SetData
                    // or the defaults try to select values in them.
                    ManageItemHelper.FillList("DHL", "International", "AESFilingStatus", ddl_AESFilingStatus);

                    ManageItemHelper.FillList("DHL", "International", "CurrencyType", ddl_CurrencyType);

                    ManageItemHelper.FillList("DHL", "International", "ExporterIDType", ddl_ExporterIDType);

                    ManageItemHelper.FillList("DHL", "International", "ReasonForExport", ddl_ReasonForExport);

                    ManageItemHelper.FillList("DHL", "International", "TermsOfShipment", ddl_TermsOfShipment);



                    // Existing export data wins over stored defaults, so returning to this page
                    // shows what was entered before.
                    if (AppHelper.HasRows(dsBase.ShipmentExportDataSet))
                    {
                        this.AddRowToTable = false;
                        SetData(dsBase.ShipmentExportDataSet.Tables[0].Rows[0]);
                    }
                    else
                    {
                        SetDefaultValues();
                    }
                    
                    // This runs after SetData or SetDefaultValues, so any selection it makes from
                    // dsBase.ShipToCountry replaces the country chosen by the saved row or the
                    // defaults.
                    FormHelper.SetListSelection(ddl_CountryOfUltimateDestination, dsBase.ShipToCountry);
                    // Sorting comes after the lists are filled and selections are made.
                    ManageItemHelper.SortListItems(ddl_CountryOfUltimateDestination);
                    ManageItemHelper.SortListItemsCurrency(ddl_CurrencyType);
                    // The per-site default checkbox is cleared on every first load, even if the
                    // defaults applied above had checked it.
                    SaveAsDefaultForSite.Checked = false;
                }

            }
            catch
                (System.Exception error)
            {
                // Any load failure is shown through the validator instead of ending the request;
                // lists filled before the failure stay filled.
                this.frm_ErrorMsg.ErrorMessage = error.Message;
                this.frm_ErrorMsg.Enabled = true;
                this.frm_ErrorMsg.IsValid = false;  
            }

        }
        public ShipmentExportsDHL()
        {
        }
        /// <summary>
        /// InitializeComponent runs before base.OnInit, following the designer pattern, so any
        /// event wiring it adds exists before the base page initializes.
        /// </summary>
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

        /// <summary>
        /// SET default values to control
        /// </summary>
        private void SetDefaultValues()
        {
            // Set Default Values
            FormHelper.SetControlDefaults(Form1.Controls, ObjectType.DHL, CurrentSiteName, "DHL");
        }

        /// <summary>
        /// Commit the Shippment export details into the session
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btn_ShipmentExport_Click(object sender, System.EventArgs e)
        {
            // Stays null until a new row is created or the existing first row is taken below.
            DataRow drShipmentExport = null;
            try
            {
                dsBase = (dsBaseClass)Session["dsBase"];
                // A dataset with no tables is replaced by a new ShipmentExportDataSet so that
                // Tables[0] can be read below.
                if (dsBase.ShipmentExportDataSet.Tables.Count <= 0)
                {
                    dsBase.ShipmentExportDataSet = new ShipmentExportDataSet();
                }
                // Check to see if this is just updating the DataSet or if we need to add a new row
                if (dsBase.ShipmentExportDataSet.Tables[0].Rows.Count <= 0) // Add A Row
                {
                    if (drShipmentExport == null)
                    {
                        // NewRow gives a row with the table's columns but not yet part of the
                        // table; it is added only at the end, once all columns are set.
                        drShipmentExport = dsBase.ShipmentExportDataSet.Tables[0].NewRow();
                        this.AddRowToTable = true;
                    }
                }
                else // Update the dataset on the first available row
                {
                    // The first row is edited in place, so it must not be added again; only row 0
                    // is ever read or written by this page.
                    drShipmentExport = dsBase.ShipmentExportDataSet.Tables[0].Rows[0];
                    this.AddRowToTable = false;
                }

                drShipmentExport["ExporterEIN"] = tbx_ExporterEIN.Text;
                drShipmentExport["ExporterIDType"] = ddl_ExporterIDType.SelectedValue.ToString();
                drShipmentExport["PartiesRelated"] = chx_PartiesRelated.Checked;
                drShipmentExport["DescriptionOfGoods"] = tbx_DescriptionOfGoods.Text;
                drShipmentExport["ReasonForExport"] = ddl_ReasonForExport.SelectedValue.ToString();
                drShipmentExport["CurrencyType"] = ddl_CurrencyType.SelectedItem.Value;
                // Only a value of exactly three characters is kept; a two-character value such as
                // "XX" or an empty selection is stored as an empty string.
                if (ddl_TermsOfShipment.SelectedValue.ToString().Length == 3)//Terms of shipment should be of length 3
                    drShipmentExport["TermsOfShipment"] = ddl_TermsOfShipment.SelectedValue.ToString();
                else
                    drShipmentExport["TermsOfShipment"] = string.Empty;
                // The commodity origin is fixed here and has no control on the page.
                drShipmentExport["CommodityOriginCountry"] = "UNITED STATES";
                // Unlike the other lists, this column gets a text from the helper rather than the
                // selected value.
                drShipmentExport["CountryOfUltimateDestination"] = FormHelper.GetSelectedTextOrEmpty(ddl_CountryOfUltimateDestination,1);
                drShipmentExport["DocumentsOnlyFlag"] = chx_DocumentsOnlyFlag.Checked;
                // Convert.ToDecimal throws on empty or non-numeric text; the exception goes to the
                // catch below, so Save, the session write and the redirect are skipped.
                drShipmentExport["CIFreightCharge"] = Convert.ToDecimal(tbx_CIFreightCharge.Text);
                drShipmentExport["CIInsuranceCharge"] = Convert.ToDecimal(tbx_CIInsuranceCharge.Text);
                drShipmentExport["CIOtherCharge"] = Convert.ToDecimal(tbx_CIOtherCharge.Text);
                //make discount to an absolute value. for the web
                drShipmentExport["CIDiscountRebate"] = Math.Abs(Convert.ToDecimal(tbx_CIDiscountRebate.Text));
                drShipmentExport["CIDeclarationStatement"] = tbx_CIDeclarationStatement.Text;
                drShipmentExport["CIDestControlStatement"] = tbx_CIDestControlStatement.Text;
                drShipmentExport["CIAdditionalComments"] = tbx_CIAdditionalComments.Text;
                drShipmentExport["AESFilingStatus"] = ddl_AESFilingStatus.SelectedValue.ToString();
                drShipmentExport["FTSRExcemptionNumber"] = tbx_FTSRExcemptionNumber.Text;
                drShipmentExport["XTNSuffixNumber"] = tbx_XTNSuffixNumber.Text;
                drShipmentExport["CIFlag"] = chx_CIFlag.Checked;
                // CIType mirrors the checkbox, so a checked box gives CIFlag true and CIType "Y".
                drShipmentExport["CIType"] = chx_CIFlag.Checked ? "Y" : "N"; //assigning Y/N based on CIFlag value
                //Blank fields which have been commented out in blank port.
                drShipmentExport["AESTransNumber"] = "";
                drShipmentExport["SenderEIN"] = "";
                drShipmentExport["SenderIDType"] = "";
                drShipmentExport["RecipientEIN"] = "";
                drShipmentExport["CurrencyRate"] = "";
                drShipmentExport["NaftaFlag"] = false;
                drShipmentExport["CIMiscCharge"] = "";
                drShipmentExport["RoutedTransIndicator"]=false;
                drShipmentExport["PowerOfAttorney"] = false;
                //ending blanking of fields.
                if (this.AddRowToTable == true)
                {
                    // Only a row created with NewRow is added; adding the existing row 0 again
                    // would throw because it already belongs to the table.
                    dsBase.ShipmentExportDataSet.Tables[0].Rows.Add(drShipmentExport);
                }



                // Defaults are saved from the controls before the session write and the redirect,
                // since the redirect ends the page's processing.
                Save();

                // Storing dsBase back makes a new object from Page_Load or a replaced dataset
                // visible to later pages.
                Session["dsBase"] = dsBase;

                // Redirect to the Commodity List
                Response.Redirect("PackageCommoditiesList.aspx");

            }
            catch
                (System.Exception error)
            {
                // A failure leaves the user on this page with the message shown; the redirect is
                // not reached.
                this.frm_ErrorMsg.ErrorMessage = error.Message;
                frm_ErrorMsg.Enabled = true;
                frm_ErrorMsg.IsValid = false;
            }


        }

        /// <summary>
        /// To save the preferfences
        /// </summary>
        private void Save()
        {
            // Check to see if we need to save the selected that are used for defaults
            if (SaveAsDefaultForAllSites.Checked == true)
            {
                // Values are saved under ObjectType.DHL and "DHL" for every name returned by
                // AppHelper.SiteNames().
                FormHelper.SaveControlValues(Form1.Controls, ObjectType.DHL, AppHelper.SiteNames(), "DHL");
            }
            // The per-site save runs only when the all-sites box is unchecked, so checking both
            // boxes saves once, for all sites.
            if (SaveAsDefaultForAllSites.Checked == false && SaveAsDefaultForSite.Checked == true)
            {
                // The same save call is given a one-element array holding only the current site's
                // name.
                string[] sites = new string[] { CurrentSiteName };
                FormHelper.SaveControlValues(Form1.Controls, ObjectType.DHL, sites, "DHL");
            }
        }

        /// <summary>
        /// SET data to thr Control
        /// </summary>
        /// <param name="dr"></param>
        private void SetData(DataRow dr)
        {
            try
            {
                tbx_ExporterEIN.Text = dr["ExporterEIN"].ToString();
                // A stored value not found in the list leaves the list's current selection
                // unchanged. ClearSelection must come before setting Selected, because a
                // DropDownList with two selected items throws when rendered.
                if (ddl_ExporterIDType.Items.FindByValue(dr["ExporterIDType"].ToString()) != null)
                {
                    ddl_ExporterIDType.ClearSelection();
                    ddl_ExporterIDType.Items.FindByValue(dr["ExporterIDType"].ToString()).Selected = true;
                }
                // Convert.ToBoolean on a DBNull column throws; the catch then stops the copy, and
                // the controls after this point keep their earlier values.
                chx_PartiesRelated.Checked = Convert.ToBoolean(dr["PartiesRelated"]);
                tbx_DescriptionOfGoods.Text = dr["DescriptionOfGoods"].ToString();
                if (ddl_ReasonForExport.Items.FindByValue(dr["ReasonForExport"].ToString()) != null)
                {
                    ddl_ReasonForExport.ClearSelection();
                    ddl_ReasonForExport.Items.FindByValue(dr["ReasonForExport"].ToString()).Selected = true;
                }
                if (ddl_TermsOfShipment.Items.FindByValue(dr["TermsOfShipment"].ToString()) != null)
                { 
                    ddl_TermsOfShipment.ClearSelection();
                    ddl_TermsOfShipment.Items.FindByValue(dr["TermsOfShipment"].ToString()).Selected = true;
                }
                if (ddl_CurrencyType.Items.FindByValue(dr["CurrencyType"].ToString()) != null)
                {
                    ddl_CurrencyType.ClearSelection();
                    ddl_CurrencyType.Items.FindByValue(dr["CurrencyType"].ToString()).Selected = true;
                }

                // The lookup is by item value, while the export click stores a text from the
                // helper in this column.
                if (ddl_CountryOfUltimateDestination.Items.FindByValue(dr["CountryOfUltimateDestination"].ToString()) != null)
                {
                    ddl_CountryOfUltimateDestination.ClearSelection();
                    ddl_CountryOfUltimateDestination.Items.FindByValue(dr["CountryOfUltimateDestination"].ToString()).Selected = true;
                }
                chx_DocumentsOnlyFlag.Checked = Convert.ToBoolean(dr["DocumentsOnlyFlag"]);
                tbx_FTSRExcemptionNumber.Text = dr["FTSRExcemptionNumber"].ToString();
                tbx_XTNSuffixNumber.Text = dr["XTNSuffixNumber"].ToString();
                chx_CIFlag.Checked = Convert.ToBoolean(dr["CIFlag"]);
                // Decimal columns are turned back into text with ToString, and the export click
                // parses them again with Convert.ToDecimal.
                tbx_CIFreightCharge.Text = dr["CIFreightCharge"].ToString();
                tbx_CIInsuranceCharge.Text = dr["CIInsuranceCharge"].ToString();
                tbx_CIOtherCharge.Text = dr["CIOtherCharge"].ToString();
                tbx_CIDiscountRebate.Text = dr["CIDiscountRebate"].ToString();
                tbx_CIDeclarationStatement.Text = dr["CIDeclarationStatement"].ToString();
                tbx_CIDestControlStatement.Text = dr["CIDestControlStatement"].ToString();
                tbx_CIAdditionalComments.Text = dr["CIAdditionalComments"].ToString();
                if (ddl_AESFilingStatus.Items.FindByValue(dr["AESFilingStatus"].ToString()) != null)
                {
                    ddl_AESFilingStatus.ClearSelection();
                    ddl_AESFilingStatus.Items.FindByValue(dr["AESFilingStatus"].ToString()).Selected = true;
                }
               
                
            }
            catch
                (System.Exception error)
            {
                // Shown through the same validator as in Page_Load, so a partly copied row still
                // lets the page render.
                this.frm_ErrorMsg.ErrorMessage = error.Message;
                frm_ErrorMsg.Enabled = true;
                frm_ErrorMsg.IsValid = false;
            }
        }

        /// <summary>
        /// Cancel the process
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Just try and go back to the active shipping screen
            Response.Redirect("PackageCommoditiesList.aspx");
        }


        #endregion

	}
}
