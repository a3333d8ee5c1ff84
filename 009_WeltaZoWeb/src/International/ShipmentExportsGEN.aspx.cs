/*
 * Edits the export details of a shipment, which are kept in the first row of table 0 of
 * ShipmentExportDataSet inside the dsBaseClass object stored in Session under "dsBase". On the
 * first request the page fills its dropdowns, then loads that row into the controls through
 * SetData or, if there is no row, applies saved defaults through SetDefaultValues. Submitting
 * copies the control values back into the row, creating and adding the row if needed, and sets
 * several fields to fixed values. It then optionally saves the control values as defaults, writes
 * dsBase back to Session and redirects to PackageCommoditiesList.aspx. Exceptions in loading,
 * submitting and SetData are shown through the frm_ErrorMsg validator rather than thrown.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WeltaZo.Web.Components;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Settings;
using WeltaZo.Web.Core;
using WeltaZo.Web.ManageItems;

namespace WeltaZo.Web.International
{
    /// <summary>
    /// <para>
    /// This is the main form for the shipment export/commodities.
    /// </para>
    /// </summary>
    public class ShipmentExportsGEN : WeltaZo.Web.Components.SidePanelBasePage
    {
        Shipping shipping = new WeltaZo.Web.Core.Shipping();

        /// <summary>
        /// Per-request reference to the session's dsBaseClass; Page_Load and the click handler each
        /// read it from Session again.
        /// </summary>
        dsBaseClass dsBase;
        /// <summary>
        /// ASP.NET builds a new page instance for every request, so this starts as true each time;
        /// the value set in Page_Load does not reach a later postback, and the click handler works
        /// it out again.
        /// </summary>
        bool AddRowToTable=true;

        protected HtmlForm Form1;
        protected Label lbl_ExporterEIN;
        protected RegularExpressionValidator Regularexpressionvalidator3;
        protected RegularExpressionValidator Regularexpressionvalidator2;
        protected TextBox tbx_AESTransNumber;
        protected DropDownList ddl_AESFilingStatus;
        protected TextBox tbx_CIAdditionalComments;
        protected TextBox tbx_CIDestControlStatement;
        protected TextBox tbx_CIDeclarationStatement;
        protected TextBox tbx_CIDiscountRebate;
        protected TextBox tbx_CIOtherCharge;
        protected TextBox tbx_CIInsuranceCharge;
        protected TextBox tbx_CIFreightCharge;
        protected CheckBox chx_DocumentsOnlyFlag;
        protected DropDownList ddl_CountryOfUltimateDestination;
        protected DropDownList ddl_CurrencyType;
        protected DropDownList ddl_TermsOfShipment;
        protected TextBox tbx_ReasonForExport;
        protected TextBox tbx_DescriptionOfGoods;
        protected CheckBox chx_PartiesRelated;
        protected DropDownList ddl_ExporterIDType;
        protected TextBox tbx_ExporterEIN;
        protected Label lbl_AESTransNumber;
        protected Label lbl_AESFilingStatus;
        protected Label lbl_CIAdditionalComments;
        protected Label lbl_CIDestControlStatement;
        protected Label lbl_CIDeclarationStatement;
        protected Label lbl_CIDiscountRebate;
        protected Label lbl_CIOtherCharge;
        protected Label lbl_CIInsuranceCharge;
        protected Label lbl_CIFreightCharge;
        protected Label lbl_DocumentsOnlyFlag;
        protected Label lbl_CountryOfUltimateDestination;
        protected Label lbl_CurrencyType;
        protected Label lbl_ReasonForExport;
        protected Label lbl_TermsOfShipment;
        protected Label lbl_DescriptionOfGoods;
        protected Label lbl_PartiesRelated;
        protected Label lbl_ExporterIDType;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected RequiredFieldValidator RequiredFieldValidator4;
        protected RequiredFieldValidator RequiredFieldValidator7;
        protected RequiredFieldValidator RequiredFieldValidator8;
        protected RequiredFieldValidator RequiredFieldValidator9;
        protected RequiredFieldValidator RequiredFieldValidator10;
        protected RequiredFieldValidator RequiredFieldValidator11;
        protected RequiredFieldValidator RequiredFieldValidator14;
        protected RequiredFieldValidator RequiredFieldValidator18;
        protected RequiredFieldValidator RequiredFieldValidator15;
        protected CustomValidator frm_ErrorMsg;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected RangeValidator RangeValidator1;
        protected Label Label1;
        protected RegularExpressionValidator RegularExpressionValidator4;
        protected RequiredFieldValidator RequiredFieldValidator17;
        protected Button btn_ShipmentExport;
        protected Button btnCancel;
        protected CheckBox SaveAsDefaultForSite;
        protected CheckBox SaveAsDefaultForAllSites;

            /// <summary>
            /// Page load event, fills the lists and installs the saved data or the defaults for the controls
            /// </summary>
            protected void Page_Load(object sender, EventArgs e)
            {
                try
                {
                    // A missing session entry gives a new empty dsBaseClass for this request only;
                    // it is not written to Session here.
                    dsBase = (dsBaseClass)Session["dsBase"];
                    if (dsBase == null)
                    {
                        dsBase = new dsBaseClass();
                    }

                    // Only the first request fills and loads the controls; on a postback the
                    // controls keep the values the user posted, and reloading them would overwrite
                    // those edits.
                    if (!this.Page.IsPostBack)
                    {

                        FormHelper.SetToolTips(Form1.Controls);

                        ManageItemHelper.FillCountryList(ddl_CountryOfUltimateDestination);

                        // All lists are filled before SetData or SetDefaultValues runs, because
                        // both pick items that must already exist in the lists.
                        ManageItemHelper.FillList("GEN", "International", "AESFilingStatus", ddl_AESFilingStatus);

                        ManageItemHelper.FillList("GEN", "International", "CurrencyType", ddl_CurrencyType);


                        ManageItemHelper.FillList("GEN", "International", "ExporterIDType", ddl_ExporterIDType);

                        ManageItemHelper.FillList("GEN", "International", "TermsOfShipment", ddl_TermsOfShipment);

                        // Only row 0 is ever shown or edited, so a dataset with several rows still
                        // edits just its first row.
                        if (AppHelper.HasRows(dsBase.ShipmentExportDataSet))
                        {
                            AddRowToTable=false;
                            SetData(dsBase.ShipmentExportDataSet.Tables[0].Rows[0]);
                        }
                        else
                        {
                            SetDefaultValues(dsBase.CarrierAbbrev);

                        }
                        // This runs after both branches, so the ship-to country is selected after
                        // any country chosen by SetData or the defaults.
                        FormHelper.SetListSelection(ddl_CountryOfUltimateDestination, dsBase.ShipToCountry);
                        ManageItemHelper.SortListItems(ddl_CountryOfUltimateDestination);
                        ManageItemHelper.SortListItemsCurrency(ddl_CurrencyType);

                        // Both save-as-default boxes start cleared on every first load, so saving
                        // defaults needs a new choice each time the page is opened.
                        SaveAsDefaultForSite.Checked = false;
                        SaveAsDefaultForAllSites.Checked = false;
                    }

                }
                catch (Exception ex)
                {
                    // Setting the custom validator to invalid with the exception text makes the
                    // message appear in the page's validation output.
                    frm_ErrorMsg.ErrorMessage = ex.Message;
                    frm_ErrorMsg.Enabled = true;
                    frm_ErrorMsg.IsValid = false;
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

            /// <summary>
            /// Sets default values based on the default settings if the settings exist.
            /// </summary>
            void SetDefaultValues(string carrierAbbreviation)
            {
                // Defaults are looked up by ObjectType.Shipment, the current site and the carrier
                // abbreviation, the same keys that Save uses, so values saved there are the ones
                // applied here.
                FormHelper.SetControlDefaults(Form1.Controls, ObjectType.Shipment, CurrentSiteName, carrierAbbreviation);
            }

            /// <summary>
            /// Click event.
            /// Reads data from the form's controls and stores that data in the shipment export row
            /// of the dsBase, creating the row if there is none.
            /// </summary>
            protected void btn_ShipmentExport_Click(object sender, EventArgs e)
            {
                DataRow dr = null;

                try
                {
                    // Unlike Page_Load, there is no fallback here; a missing session entry makes
                    // the next line throw, and the catch below shows that as the error message.
                    dsBase = (dsBaseClass)Session["dsBase"];

                    // A dataset with no tables is replaced with a new ShipmentExportDataSet before
                    // Tables[0] is indexed.
                    if (dsBase.ShipmentExportDataSet.Tables.Count <= 0)
                    {
                        dsBase.ShipmentExportDataSet = new WeltaZo.Plugins.dsBaseClass.ShipmentExportDataSet();
                    }

                    if (dsBase.ShipmentExportDataSet.Tables[0].Rows.Count <= 0)
                    {
                        if (dr == null)
                        {
                            // NewRow gives a detached row with the table's columns; it is not in
                            // the table until Rows.Add runs below, which is why AddRowToTable is
                            // set.
                            dr = dsBase.ShipmentExportDataSet.Tables[0].NewRow();
                            AddRowToTable=true;
                        }
                    }
                    else
                    {
                        // The existing row is edited in place, so AddRowToTable must be false;
                        // adding a row that already belongs to the table throws.
                        dr = dsBase.ShipmentExportDataSet.Tables[0].Rows[0];
                        AddRowToTable=false;
                    }
                    dr["ExporterEIN"]=tbx_ExporterEIN.Text;
                    dr["ExporterIDType"]=ddl_ExporterIDType.SelectedValue.ToString();
                    dr["PartiesRelated"] = chx_PartiesRelated.Checked;
                    dr["DescriptionOfGoods"]=tbx_DescriptionOfGoods.Text;
                    dr["TermsOfShipment"]=ddl_TermsOfShipment.SelectedValue.ToString();
                    dr["ReasonForExport"]=tbx_ReasonForExport.Text;
                    dr["CurrencyType"]=this.ddl_CurrencyType.SelectedItem.Value;

                    dr["CommodityOriginCountry"]="UNITED STATES";
                    // SetData finds this field by item value, so a reload selects the country only
                    // if a list item's value equals the string stored here.
                    dr["CountryOfUltimateDestination"] = FormHelper.GetSelectedTextOrEmpty(ddl_CountryOfUltimateDestination,1);

                    dr["DocumentsOnlyFlag"]=this.chx_DocumentsOnlyFlag.Checked;
                    // DocumentType is written only when the box is checked; when unchecked, an
                    // existing row keeps its earlier DocumentType.
                    if (chx_DocumentsOnlyFlag.Checked)
                    {
                        dr["DocumentType"] = "1";
                    }

                    dr["CIType"]="D";
                    // Convert.ToDecimal uses the current culture and throws on empty or
                    // non-numeric text; the catch then shows the error and the row is left partly
                    // updated.
                    dr["CIFreightCharge"] = Convert.ToDecimal(this.tbx_CIFreightCharge.Text);
                    dr["CIInsuranceCharge"] = Convert.ToDecimal(this.tbx_CIInsuranceCharge.Text);
                    dr["CIOtherCharge"] = Convert.ToDecimal(this.tbx_CIOtherCharge.Text);
                    // A rebate entered as -5.00 is stored as 5.00, so the stored value is never
                    // negative.
                    dr["CIDiscountRebate"] = (Math.Abs(Convert.ToDecimal(this.tbx_CIDiscountRebate.Text)));
                    dr["CIDeclarationStatement"] = this.tbx_CIDeclarationStatement.Text;
                    dr["CIDestControlStatement"] = this.tbx_CIDestControlStatement.Text;
                    dr["CIAdditionalComments"] = this.tbx_CIAdditionalComments.Text;
                    dr["AESFilingStatus"] = ddl_AESFilingStatus.SelectedValue.ToString();
                    dr["AESTransNumber"] = tbx_AESTransNumber.Text;
                    // Fields that have no control on this form are reset to empty or false on
                    // every submit, replacing any earlier values in the row.
                    dr["SenderEIN"] = "";
                    dr["SenderIDType"] = "";
 
                    dr["RecipientEIN"] = "";

                    dr["CurrencyRate"] = "";
                    dr["FTSRExcemptionNumber"]="";
                    dr["XTNSuffixNumber"]="";
                    dr["NaftaFlag"]=false;
                    dr["CIFlag"]=false;
                    dr["CIMiscCharge"]="";
                    dr["RoutedTransIndicator"]=false;
                    dr["PowerOfAttorney"] = false;
                    if (AddRowToTable)
                    {
                        dsBase.ShipmentExportDataSet.Tables[0].Rows.Add(dr);
                    }
                    // Defaults are saved after the row is filled, so a failing charge conversion
                    // above skips both the save and the redirect.
                    Save(dsBase.CarrierAbbrev);

                    // Session is written before the redirect so the next page reads the updated
                    // export row.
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
            /// Evaluates save controls and saves form values as defaults for the carrier, for the
            /// current site or all sites, based on user selection
            /// </summary>
            void Save(string carrierAbbreviation)
            {
            // The all-sites choice wins: when both boxes are checked, only the all-sites save
            // runs.
            if (SaveAsDefaultForAllSites.Checked)
            {
                FormHelper.SaveControlValues(Form1.Controls, ObjectType.Shipment, AppHelper.SiteNames(), carrierAbbreviation);
            }
            if (!SaveAsDefaultForAllSites.Checked && SaveAsDefaultForSite.Checked)
            {
                // SaveControlValues takes an array of site names, so the current site is wrapped
                // in a one-element array.
                String[] currentSiteName = new string[] { CurrentSiteName };
                FormHelper.SaveControlValues(Form1.Controls, ObjectType.Shipment, currentSiteName, carrierAbbreviation);
            }
        }

        /// <summary>
        /// Utility function. Sets the form's controls' data from a datarow. 
        /// </summary>
        void SetData(DataRow dr)
        {
            try
            {
                tbx_ExporterEIN.Text = dr["ExporterEIN"].ToString();
                // When no item has the stored value, the list keeps its current selection.
                // ClearSelection is needed before marking an item, because a DropDownList with
                // more than one selected item throws when rendered.
                if (ddl_ExporterIDType.Items.FindByValue(dr["ExporterIDType"].ToString()) != null)
                {
                    ddl_ExporterIDType.ClearSelection();
                    ddl_ExporterIDType.Items.FindByValue(dr["ExporterIDType"].ToString()).Selected = true;
                }
                // Convert.ToBoolean throws on a DBNull value; the catch below then stops the copy,
                // and every later control keeps its filled or empty state.
                chx_PartiesRelated.Checked = Convert.ToBoolean(dr["PartiesRelated"]);

                tbx_DescriptionOfGoods.Text = dr["DescriptionOfGoods"].ToString();
                if (ddl_TermsOfShipment.Items.FindByValue(dr["TermsOfShipment"].ToString()) != null)
                {
                    ddl_TermsOfShipment.ClearSelection();
                    ddl_TermsOfShipment.Items.FindByValue(dr["TermsOfShipment"].ToString()).Selected = true;
                }
                tbx_ReasonForExport.Text = dr["ReasonForExport"].ToString();

                if (ddl_CurrencyType.Items.FindByValue(dr["CurrencyType"].ToString()) != null)
                {
                    ddl_CurrencyType.ClearSelection();
                    ddl_CurrencyType.Items.FindByValue(dr["CurrencyType"].ToString()).Selected = true;
                }

                if (ddl_CountryOfUltimateDestination.Items.FindByValue(dr["CountryOfUltimateDestination"].ToString())!=null)
                {
                    ddl_CountryOfUltimateDestination.ClearSelection();
                    ddl_CountryOfUltimateDestination.Items.FindByValue(dr["CountryOfUltimateDestination"].ToString()).Selected = true;
                }
                chx_DocumentsOnlyFlag.Checked = Convert.ToBoolean(dr["DocumentsOnlyFlag"]);

                // Decimals are shown with the current culture, which matches how Convert.ToDecimal
                // reads them back on submit.
                tbx_CIFreightCharge.Text = dr["CIFreightCharge"].ToString();
                tbx_CIInsuranceCharge.Text = dr["CIInsuranceCharge"].ToString();
                tbx_CIOtherCharge.Text = dr["CIOtherCharge"].ToString();
                tbx_CIDiscountRebate.Text = dr["CIDiscountRebate"].ToString();
                tbx_CIDeclarationStatement.Text = dr["CIDeclarationStatement"].ToString();
                tbx_CIDestControlStatement.Text = dr["CIDestControlStatement"].ToString();
                tbx_CIAdditionalComments.Text = dr["CIAdditionalComments"].ToString();
                if (ddl_AESFilingStatus.Items.FindByValue(dr["AESFilingStatus"].ToString())!=null)
                {
                    ddl_AESFilingStatus.ClearSelection();
                    ddl_AESFilingStatus.Items.FindByValue(dr["AESFilingStatus"].ToString()).Selected = true;
                }
                tbx_AESTransNumber.Text = dr["AESTransNumber"].ToString();

            }
            catch (Exception ex)
            {
                // The copy stops at the first failing field, so only the controls before it show
                // data from the row.
                frm_ErrorMsg.ErrorMessage = ex.Message;
                frm_ErrorMsg.Enabled = true;
                frm_ErrorMsg.IsValid = false;
            }

        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {

            // Leaves without touching dsBase or saving defaults, so edits made on this page are
            // discarded.
            Response.Redirect("PackageCommoditiesList.aspx");

        }


    }

}
