/*
 * Collects export details for an international shipment, holding them as a single row of the
 * shipment-export table inside the dsBaseClass object kept in session under "dsBase". On first
 * load, Page_Load fills the dropdowns from managed lists. It then shows either the stored row or
 * the saved template defaults, and finally applies the ship-to country. The export button copies
 * every control into that row, creating it if the table is empty. It can also save the control
 * values as template defaults, then writes dsBase back to session and moves on to
 * PackageCommoditiesList.aspx; Cancel goes there without touching session data.
 */
using System;
using System.Linq;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Settings;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;
using WeltaZo.Web.ManageItems;

namespace WeltaZo.Web.International
{
    public class ShipmentExportsFDX : SidePanelBasePage
    {
        WeltaZo.Web.Core.Shipping shipping = new Shipping();

        /// <summary>
        /// Working copy of the session's dsBaseClass, re-read from session on each request because
        /// ASP.NET builds a new page instance per request.
        /// </summary>
        private dsBaseClass dsBase;
        /// <summary>
        /// True when the click handler has created a detached row that must be appended; false when
        /// it edits the existing first row. Page_Load's assignment does not carry over to the
        /// postback, so the click handler sets it again itself.
        /// </summary>
        private bool AddRowToTable = true;

        #region "Controls"
        protected HtmlForm Form1;
        protected TextBox tbx_XTNSuffixNumber;
        protected DropDownList ddl_PackagingType;
        protected Label Label2;
        protected Label lbl_ExporterIDType;
        protected DropDownList ddl_ExporterIDType;
        protected TextBox tbx_ExporterEIN;
        protected Label lbl_ExporterEIN;
        protected Label lbl_XTNSuffixNumber;
        protected TextBox tbx_FTSRExcemptionNumber;
        protected Label lbl_FTSRExcemptionNumber;
        protected Label lbl_ReasonForExport;
        protected DropDownList ddl_CIMiscCharge;
        protected Label lbl_CIMiscCharge;
        protected TextBox tbx_CurrencyRate;
        protected Label lbl_CurrencyRate;
        protected Label lbl_RecipientEIN;
        protected TextBox tbx_RecipientEIN;
        protected Label lbl_SenderEIN;
        protected RegularExpressionValidator Regularexpressionvalidator3;
        protected RegularExpressionValidator Regularexpressionvalidator2;
        protected CheckBox chx_CIFlag;
        protected CheckBox chx_NaftaFlag;
        protected DropDownList ddl_AESFilingStatus;
        protected TextBox tbx_CIAdditionalComments;
        protected TextBox tbx_CIDestControlStatement;
        protected TextBox tbx_CIDeclarationStatement;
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
        protected DropDownList ddl_SenderIDType;
        protected TextBox tbx_SenderEIN;
        protected Label lbl_CIFlag;
        protected Label lbl_NaftaFlag;
        protected Label lbl_AESFilingStatus;
        protected Label lbl_CIAdditionalComments;
        protected Label lbl_CIDestControlStatement;
        protected Label lbl_CIDeclarationStatement;
        protected Label lbl_CIOtherCharge;
        protected Label lbl_CIInsuranceCharge;
        protected Label lbl_CIFreightCharge;
        protected Label lbl_CountryOfUltimateDestination;
        protected Label lbl_CurrencyType;
        protected Label lbl_TermsOfShipment;
        protected Label lbl_DescriptionOfGoods;
        protected Label lbl_PartiesRelated;
        protected Label lbl_SenderIDType;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected RequiredFieldValidator RequiredFieldValidator4;
        protected RequiredFieldValidator RequiredFieldValidator7;
        protected RequiredFieldValidator RequiredFieldValidator8;
        protected RequiredFieldValidator RequiredFieldValidator9;
        protected RequiredFieldValidator RequiredFieldValidator11;
        protected RequiredFieldValidator RequiredFieldValidator14;
        protected RequiredFieldValidator RequiredFieldValidator18;
        protected RequiredFieldValidator RequiredFieldValidator15;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected RegularExpressionValidator RegularExpressionValidator4;
        protected RequiredFieldValidator RequiredFieldValidator17;
        protected Label Label1;
        protected Button btnCancel;
        /// <summary>
        /// Used only to show caught exception messages: setting IsValid to false makes the page
        /// report the message as a validation error.
        /// </summary>
        protected CustomValidator frm_ErrorMsg;
        protected Label lbl_DocumentsOnlyFlag;
        /// <summary>
        /// Read by Save to decide whether the control values become template defaults; Page_Load
        /// unticks both boxes on first load.
        /// </summary>
        protected CheckBox SaveAsDefaultForSite;
        protected CheckBox SaveAsDefaultForAllSites;
        protected Button btn_ShipmentExport;
        #endregion

        #region "Events"
        /// <summary>
        /// Saves the Shipment export and then opens a new list of package commodities page.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        protected void btn_ShipmentExport_Click(object sender, EventArgs e)
        {
            DataRow dr_new_ShipmentExport = null;

            try
            {
                // A direct cast: if the session holds no dsBase, the result is null and the next
                // line throws, which the catch below reports as the form error.
                this.dsBase = (dsBaseClass)this.Session["dsBase"];
                // Tables[0] is indexed below, so a dataset with no tables is replaced by a fresh
                // ShipmentExportDataSet first.
                if (dsBase.ShipmentExportDataSet.Tables.Count <= 0)
                    dsBase.ShipmentExportDataSet = new ShipmentExportDataSet();

                // The table is treated as holding one export record. When it is empty, a detached
                // new row is built and only added at the end; otherwise row 0 is edited in place,
                // so its values change even if a later line throws.
                if (dsBase.ShipmentExportDataSet.Tables[0].Rows.Count <= 0)
                {
                    if (dr_new_ShipmentExport == null)
                    {
                        dr_new_ShipmentExport = dsBase.ShipmentExportDataSet.Tables[0].NewRow();
                        this.AddRowToTable = true;
                    }
                }
                else
                {
                    dr_new_ShipmentExport = dsBase.ShipmentExportDataSet.Tables[0].Rows[0];
                    this.AddRowToTable = false;
                }

                // Column names must match those SetData reads back, or a saved value will not
                // reappear when the page is reopened.
                dr_new_ShipmentExport["SenderEIN"] = this.tbx_SenderEIN.Text;
                dr_new_ShipmentExport["SenderIDType"] = this.ddl_SenderIDType.SelectedValue.ToString();
                dr_new_ShipmentExport["ExporterEIN"] = this.tbx_ExporterEIN.Text;
                dr_new_ShipmentExport["ExporterIDType"] = this.ddl_ExporterIDType.SelectedValue.ToString();
                dr_new_ShipmentExport["RecipientEIN"] = this.tbx_RecipientEIN.Text;
                dr_new_ShipmentExport["PartiesRelated"] = this.chx_PartiesRelated.Checked;
                dr_new_ShipmentExport["DescriptionOfGoods"] = this.tbx_DescriptionOfGoods.Text;
                dr_new_ShipmentExport["TermsOfShipment"] = this.ddl_TermsOfShipment.SelectedValue.ToString();
                dr_new_ShipmentExport["ReasonForExport"] = this.tbx_ReasonForExport.Text;
                // SelectedItem is null when the list has no items, so this line throws in that
                // case, whereas SelectedValue in the neighbouring lines yields an empty string.
                dr_new_ShipmentExport["CurrencyType"] = this.ddl_CurrencyType.SelectedItem.Value;
                dr_new_ShipmentExport["CurrencyRate"] = this.tbx_CurrencyRate.Text;
                // Stores the item's text, not its value; SetData looks it up with FindByValue, so
                // reselection depends on the item's value matching its text.
                dr_new_ShipmentExport["CountryOfUltimateDestination"] = FormHelper.GetSelectedTextOrEmpty(this.ddl_CountryOfUltimateDestination);
                // Origin country and the fixed flags and discount below are not editable on this
                // form; every save writes the same constants.
                dr_new_ShipmentExport["CommodityOriginCountry"] = "UNITED STATES";
                dr_new_ShipmentExport["DocumentsOnlyFlag"] = this.chx_DocumentsOnlyFlag.Checked;
                dr_new_ShipmentExport["FTSRExcemptionNumber"] = this.tbx_FTSRExcemptionNumber.Text;
                dr_new_ShipmentExport["XTNSuffixNumber"] = this.tbx_XTNSuffixNumber.Text;
                dr_new_ShipmentExport["NaftaFlag"] = this.chx_NaftaFlag.Checked;
                dr_new_ShipmentExport["CIFlag"] = this.chx_CIFlag.Checked;
                // Convert.ToDecimal parses with the current culture, e.g. "12.50" becomes 12.50.
                // Empty or non-numeric text throws FormatException, which skips the add, the save
                // and the redirect, and shows the message instead.
                dr_new_ShipmentExport["CIFreightCharge"] = Convert.ToDecimal(this.tbx_CIFreightCharge.Text);
                dr_new_ShipmentExport["CIInsuranceCharge"] = Convert.ToDecimal(this.tbx_CIInsuranceCharge.Text);
                dr_new_ShipmentExport["CIDiscountRebate"] = 0;
                dr_new_ShipmentExport["CIOtherCharge"] = Convert.ToDecimal(this.tbx_CIOtherCharge.Text);
                dr_new_ShipmentExport["CIMiscCharge"] = this.ddl_CIMiscCharge.SelectedValue.ToString();
                dr_new_ShipmentExport["CIDeclarationStatement"] = this.tbx_CIDeclarationStatement.Text;
                dr_new_ShipmentExport["CIDestControlStatement"] = this.tbx_CIDestControlStatement.Text;
                dr_new_ShipmentExport["CIAdditionalComments"] = this.tbx_CIAdditionalComments.Text;
                dr_new_ShipmentExport["AESFilingStatus"] = this.ddl_AESFilingStatus.SelectedValue.ToString();
                dr_new_ShipmentExport["RoutedTransIndicator"] = false;
                dr_new_ShipmentExport["PowerOfAttorney"] = false;
                dr_new_ShipmentExport["PackagingType"] = this.ddl_PackagingType.SelectedValue;

                // Only a newly built row needs adding; an existing row 0 already belongs to the
                // table.
                if (this.AddRowToTable)
                    dsBase.ShipmentExportDataSet.Tables[0].Rows.Add(dr_new_ShipmentExport);
                
                // Save only records template defaults for future forms; the shipment data itself
                // persists through the session assignment on the next line.
                this.Save();

                this.Session["dsBase"] = this.dsBase;
                // Response.Redirect ends the request by aborting the thread; the catch below sees
                // that abort, but the runtime rethrows it, so the redirect still happens.
                this.Response.Redirect(@"PackageCommoditiesList.aspx");
            }
            catch (Exception ex)
            {
                this.frm_ErrorMsg.ErrorMessage = ex.Message;
                this.frm_ErrorMsg.Enabled = true;
                this.frm_ErrorMsg.IsValid = false;
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Leaves the session data as it was, so any edits on this form are discarded.
            this.Response.Redirect(@"PackageCommoditiesList.aspx");
        }
        #endregion
        #region "Page Events"
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // The as-cast yields null rather than throwing when the session entry is missing;
                // the fresh empty object is then used only for display and is not stored in
                // session here.
                this.dsBase = this.Session["dsBase"] as dsBaseClass;
                if (this.dsBase == null)
                {
                    this.dsBase = new dsBaseClass();
                }

                // Lists and values are loaded only on the first request; on postback, view state
                // keeps the items and the user's choices, and reloading would overwrite them.
                if (!this.Page.IsPostBack)
                {
                    FormHelper.SetToolTips(Form1.Controls);
                    ManageItemHelper.FillCountryList(ddl_CountryOfUltimateDestination);

                    // Each list is looked up by carrier "FDX", area "International" and list name.
                    // These calls must run before SetData or SetDefaultValues, whose selections
                    // can only find items that already exist.
                    ManageItemHelper.FillList("FDX", "International", "AESFilingStatus", ddl_AESFilingStatus);
                    ManageItemHelper.FillList("FDX", "International", "CIMiscCharge", ddl_CIMiscCharge);
                    ManageItemHelper.FillList("FDX", "International", "PackagingType", ddl_PackagingType);
                    ManageItemHelper.FillList("FDX", "International", "CurrencyType", ddl_CurrencyType);
                    ManageItemHelper.FillList("FDX", "International", "SenderIDType", ddl_SenderIDType);
                    ManageItemHelper.FillList("FDX", "International", "ExporterIDType", ddl_ExporterIDType);
                    ManageItemHelper.FillList("FDX", "International", "TermsOfShipment", ddl_TermsOfShipment);
                    
                    // An existing export row takes precedence, so previously entered data is shown
                    // again; only when none exists are the template defaults loaded.
                    if (AppHelper.HasRows(this.dsBase.ShipmentExportDataSet))
                    {
                        this.AddRowToTable = false;
                        if (this.dsBase.ShipmentExportDataSet.Tables[0].Rows.Count > 0)
                            SetData(this.dsBase.ShipmentExportDataSet.Tables[0].Rows[0]);
                        else
                            this.SetDefaultValues();
                    }
                    else
                        this.SetDefaultValues();

                    // Runs after SetData and SetDefaultValues, so any selection it makes overrides
                    // the destination chosen by those methods.
                    FormHelper.SetListSelection(ddl_CountryOfUltimateDestination, this.dsBase.ShipToCountry);
                    ManageItemHelper.SortListItems(ddl_CountryOfUltimateDestination);
                    ManageItemHelper.SortListItemsCurrency(ddl_CurrencyType);
                    // Both boxes start unticked on every first load, so defaults are only saved
                    // when the user ticks one again for this submission.
                    this.SaveAsDefaultForSite.Checked = false;
                    this.SaveAsDefaultForAllSites.Checked = false;
                }
            }
            catch (Exception ex)
            {
                this.frm_ErrorMsg.ErrorMessage = ex.Message;
                this.frm_ErrorMsg.Enabled = true;
                this.frm_ErrorMsg.IsValid = false;
            }
        }
        #endregion
        #region "Private Methods"
        private void SetDefaultValues()
        {
            // Fills the form controls with the template values stored for the current site under
            // "FDX"; Save writes to the same store.
            FormHelper.SetControlDefaults(Form1.Controls, ObjectType.Template, this.CurrentSiteName, "FDX");
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        private void Save()
        {
            // The all-sites choice takes precedence: with both boxes ticked, only this branch runs
            // and saves to every site from AppHelper.SiteNames().
            if (SaveAsDefaultForAllSites.Checked)
                FormHelper.SaveControlValues(Form1.Controls, ObjectType.Template, AppHelper.SiteNames(), "FDX");

            // Reached only when the all-sites box is unticked, so a single-site save and an
            // all-sites save never both happen.
            if (!SaveAsDefaultForAllSites.Checked && SaveAsDefaultForSite.Checked)
            {
                string[] sites = new string[] { this.CurrentSiteName };
                FormHelper.SaveControlValues(Form1.Controls, ObjectType.Template, sites, "FDX");
            }
        }

        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="dr">The DataRow to use for setting the data</param>
        private void SetData(DataRow dr)
        {
            // Fields are copied one by one, so an exception stops at the failing field; earlier
            // controls keep their new values and later ones keep whatever they had.
            try
            {
                this.tbx_SenderEIN.Text = dr["SenderEIN"].ToString();
                // Each dropdown follows this pattern: clear the old selection so only one item is
                // marked selected, then select the stored value only if it exists. An unknown
                // value leaves nothing explicitly selected, and the list shows its first item.
                this.ddl_SenderIDType.ClearSelection();
                if (this.ddl_SenderIDType.Items.FindByValue(dr["SenderIDType"].ToString()) != null)
                    this.ddl_SenderIDType.Items.FindByValue(dr["SenderIDType"].ToString()).Selected = true;

                this.tbx_ExporterEIN.Text = dr["ExporterEIN"].ToString();
                this.ddl_ExporterIDType.ClearSelection();
                if (this.ddl_ExporterIDType.Items.FindByValue(dr["ExporterIDType"].ToString()) != null)
                    this.ddl_ExporterIDType.Items.FindByValue(dr["ExporterIDType"].ToString()).Selected = true;

                this.tbx_RecipientEIN.Text = dr["RecipientEIN"].ToString();
                // Convert.ToBoolean throws on a DBNull column, which ends SetData through the
                // catch with the remaining fields unset.
                this.chx_PartiesRelated.Checked = Convert.ToBoolean(dr["PartiesRelated"]);
                this.tbx_DescriptionOfGoods.Text = dr["DescriptionOfGoods"].ToString();
                this.ddl_TermsOfShipment.ClearSelection();
                if (this.ddl_TermsOfShipment.Items.FindByValue(dr["TermsOfShipment"].ToString()) != null)
                    this.ddl_TermsOfShipment.Items.FindByValue(dr["TermsOfShipment"].ToString()).Selected = true;

                this.tbx_ReasonForExport.Text = dr["ReasonForExport"].ToString();
                this.ddl_CurrencyType.ClearSelection();
                if (this.ddl_CurrencyType.Items.FindByValue(dr["CurrencyType"].ToString()) != null)
                    this.ddl_CurrencyType.Items.FindByValue(dr["CurrencyType"].ToString()).Selected = true;

                this.tbx_CurrencyRate.Text = dr["CurrencyRate"].ToString();

                this.ddl_CountryOfUltimateDestination.ClearSelection();
                if (this.ddl_CountryOfUltimateDestination.Items.FindByValue(dr["CountryOfUltimateDestination"].ToString()) != null)
                    this.ddl_CountryOfUltimateDestination.Items.FindByValue(dr["CountryOfUltimateDestination"].ToString()).Selected = true;

                this.chx_DocumentsOnlyFlag.Checked = Convert.ToBoolean(dr["DocumentsOnlyFlag"]);

                this.tbx_FTSRExcemptionNumber.Text = dr["FTSRExcemptionNumber"].ToString();
                this.tbx_XTNSuffixNumber.Text = dr["XTNSuffixNumber"].ToString();
                this.chx_NaftaFlag.Checked = Convert.ToBoolean(dr["NaftaFlag"]);
                this.chx_CIFlag.Checked = Convert.ToBoolean(dr["CIFlag"]);
                // Decimal columns are shown with ToString in the current culture. On save, the
                // click handler parses this text back with Convert.ToDecimal, so both steps must
                // use the same culture.
                this.tbx_CIFreightCharge.Text = dr["CIFreightCharge"].ToString();
                this.tbx_CIInsuranceCharge.Text = dr["CIInsuranceCharge"].ToString();
                this.tbx_CIOtherCharge.Text = dr["CIOtherCharge"].ToString();
                this.ddl_CIMiscCharge.ClearSelection();
                if (this.ddl_CIMiscCharge.Items.FindByValue(dr["CIMiscCharge"].ToString()) != null)
                    this.ddl_CIMiscCharge.Items.FindByValue(dr["CIMiscCharge"].ToString()).Selected = true;

                this.tbx_CIDeclarationStatement.Text = dr["CIDeclarationStatement"].ToString();
                this.tbx_CIDestControlStatement.Text = dr["CIDestControlStatement"].ToString();
                this.tbx_CIAdditionalComments.Text = dr["CIAdditionalComments"].ToString();
                this.ddl_AESFilingStatus.ClearSelection();

                if (this.ddl_AESFilingStatus.Items.FindByValue(dr["AESFilingStatus"].ToString()) != null)
                    this.ddl_AESFilingStatus.Items.FindByValue(dr["AESFilingStatus"].ToString()).Selected = true;

                this.ddl_PackagingType.ClearSelection();
                if (this.ddl_PackagingType.Items.FindByValue(dr["PackagingType"].ToString()) != null)
                    this.ddl_PackagingType.Items.FindByValue(dr["PackagingType"].ToString()).Selected = true;
            }
            catch (Exception ex)
            {
                // Errors here surface through the same validator as in the event handlers, so a
                // failed load and a failed save show their messages in the same place.
                this.frm_ErrorMsg.ErrorMessage = ex.Message;
                this.frm_ErrorMsg.Enabled = true;
                this.frm_ErrorMsg.IsValid = false;
            }
        }

        #endregion

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            // InitializeComponent runs before base.OnInit raises the page's Init event.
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
        #endregion
    }
}
