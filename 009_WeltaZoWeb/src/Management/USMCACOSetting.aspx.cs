/*
 * Edits per-site USMCA settings, with one USMCASetting per site name holding signer name and
 * title, a blanket period and six coded choices. The add form and the gridSettings rows read and
 * write settings through USMCASettingsHelper, and every change rebinds the grid from GetSettings.
 * Dropdown choices come from fixed lists in InitListValues, used both by the add form and by the
 * row being edited. Grid cells are reached by position, so RowDataBound and RowUpdating must use
 * the same column indices as the grid's columns.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WeltaZo.Plugins.Settings;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;

namespace WeltaZo.Web.Management
{
    [ViewableForm("USMCA CO Settings", "Management/USMCACOSetting", true)]
    public partial class USMCACOSetting : BasePage
    {
        /// <summary>
        /// Supplies the site list for siteList.
        /// </summary>
        private readonly DataServices dataServices = new DataServices();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists are filled and bound only on the first request. On postback, ViewState keeps
            // their items and the user's selections.
            if (!this.Page.IsPostBack)
            {
                this.InitListValues(ListOfValues.CertificationIndicator, this.CertificationIndicatorList);
                this.InitListValues(ListOfValues.DescriptionOfGoods, this.DescriptionOfGoodsList);
                this.InitListValues(ListOfValues.Importer, this.ImporterList);
                this.InitListValues(ListOfValues.MethodOfQualification, this.MethodOfQualificationList);
                this.InitListValues(ListOfValues.OriginCriterion, this.OriginCriterionList);
                this.InitListValues(ListOfValues.Producer, this.ProducerList);
                this.BindSites();
                this.BindSettings();
            }
        }

        protected void Add_Click(object sender, EventArgs e)
        {
            // Index 0 is the "-- Select --" placeholder that BindSites inserts. When no site is
            // chosen, nothing is added and no message is shown.
            if (this.siteList.SelectedIndex == 0) return;

            var setting = new USMCASetting
                {
                    AuthorizedName = this.AuthorizedName.Text,
                    AuthorizedTitle = this.AuthorizedTitle.Text,
                    BlanketPeriodFrom = this.BlanketPeriodFrom.Text,
                    BlanketPeriodTo = this.BlanketPeriodTo.Text,
                    CertificationIndicator = this.CertificationIndicatorList.SelectedValue ?? string.Empty,
                    DescriptionOfGoods = this.DescriptionOfGoodsList.SelectedValue ?? string.Empty,
                    Importer = this.ImporterList.SelectedValue ?? string.Empty,
                    MethodOfQualification = this.MethodOfQualificationList.SelectedValue ?? string.Empty,
                    OriginCriterion = this.OriginCriterionList.SelectedValue ?? string.Empty,
                    Producer = this.ProducerList.SelectedValue ?? string.Empty,
                    SiteName = siteList.SelectedValue
                };

            // A site may have only one setting. When one already exists, a message is shown beside
            // the Add button and nothing is stored. The site name is JavaScript-encoded because it
            // sits inside a quoted script string.
            if (USMCASettingsHelper.GetSettingsFor(setting.SiteName) != null)
            {
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page),
                    "error",
                    "$(document).ready(function(){$.dsFormMessage('error','Setting already exists for: " + HttpUtility.JavaScriptStringEncode(setting.SiteName) + "', $('#" + this.Add.ClientID + "'), 3, 'right');});",
                    true);
                return;
            }

            USMCASettingsHelper.AddSetting(setting);
            this.BindSettings();
        }


        protected void BindSites()
        {
            DataSet data = dataServices.ListSites();

            if (data != null && data.Tables.Count > 0)
            {
                // No value field is set, so each item's value is its text and SelectedValue yields
                // the site name used as the setting key.
                siteList.DataSource = data.Tables[0];
                siteList.DataTextField = "SiteName";
                siteList.DataMember = "SiteName";
                siteList.DataBind();
                // The placeholder is inserted after DataBind, because binding replaces the items.
                // If ListSites returns no table, the list stays empty.
                siteList.Items.Insert(0,"-- Select --");
            }
        }

        protected void BindSettings()
        {
            var settings = USMCASettingsHelper.GetSettings();
            this.gridSettings.DataSource = settings;
            this.gridSettings.DataBind();
        }

        protected void gridSettings_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Each data row's delete button names its site, read from column 0.
                var deleteButton = e.Row.FindControl("DeleteItem") as Button;
                if (deleteButton != null)
                {
                    var siteName = e.Row.Cells[0].Text;
                    deleteButton.ToolTip = "Delete setting for " + siteName;
                }
            }

            // Only the row being edited gets dropdowns. Each is refilled from InitListValues and
            // then set to the stored value shown in that row's label; for example, a stored
            // OriginCriterion of "B" selects item "B" in OriginCriterionItems.
            if (e.Row.RowType == DataControlRowType.DataRow && e.Row.RowIndex == this.gridSettings.EditIndex)
            {
                var descValue = ((Label) e.Row.Cells[4].FindControl("DescriptionOfGoodsValue")).Text;
                var descItem = (DropDownList) e.Row.Cells[4].FindControl("DescriptionOfGoodsItems");
                this.InitListValues(ListOfValues.DescriptionOfGoods, descItem);
                AppHelper.SetListSelectionByValue(descItem, descValue);

                var originCriterionValue = ((Label)e.Row.Cells[5].FindControl("OriginCriterionValue")).Text;
                var originCriterionItem = (DropDownList)e.Row.Cells[5].FindControl("OriginCriterionItems");
                this.InitListValues(ListOfValues.OriginCriterion, originCriterionItem);
                AppHelper.SetListSelectionByValue(originCriterionItem, originCriterionValue);

                var certValue = ((Label)e.Row.Cells[6].FindControl("CertificationIndicatorValue")).Text;
                var certItem = (DropDownList) e.Row.Cells[6].FindControl("CertificationIndicatorItems");
                this.InitListValues(ListOfValues.CertificationIndicator, certItem);
                AppHelper.SetListSelectionByValue(certItem, certValue);

                var methodValue = ((Label)e.Row.Cells[7].FindControl("MethodOfQualificationValue")).Text;
                var methodItem = (DropDownList)e.Row.Cells[7].FindControl("MethodOfQualificationItems");
                this.InitListValues(ListOfValues.MethodOfQualification, methodItem);
                AppHelper.SetListSelectionByValue(methodItem, methodValue);

                var producerValue = ((Label)e.Row.Cells[8].FindControl("ProducerValue")).Text;
                var producerItem = (DropDownList)e.Row.Cells[8].FindControl("ProducerItems");
                this.InitListValues(ListOfValues.Producer, producerItem);
                AppHelper.SetListSelectionByValue(producerItem, producerValue);

                var importerValue = ((Label)e.Row.Cells[9].FindControl("ImporterValue")).Text;
                var importerItem = (DropDownList)e.Row.Cells[9].FindControl("ImporterItems");
                this.InitListValues(ListOfValues.Importer, importerItem);
                AppHelper.SetListSelectionByValue(importerItem, importerValue);

                // Script keys include the row index so that each registration is distinct. After
                // the document loads, the scripts attach date pickers to the row's two
                // blanket-period text boxes.
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page),
                  "rowdate1+" + e.Row.RowIndex.ToString(),
                  "$(document).ready(function(){ AddDatePicker($('#" + ((TextBox)e.Row.Cells[10].FindControl("BlanketPeriodFromValue")).ClientID + "'), null); });",
                  true);
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page),
                  "rowdate2+" + e.Row.RowIndex.ToString(),
                  "$(document).ready(function(){ AddDatePicker($('#" + ((TextBox)e.Row.Cells[11].FindControl("BlanketPeriodToValue")).ClientID + "'), null); });",
                  true);

            }
        }

        /// <summary>
        /// Selects which fixed option list InitListValues builds.
        /// </summary>
        protected enum ListOfValues
        {
            OriginCriterion,
            CertificationIndicator,
            MethodOfQualification,
            DescriptionOfGoods,
            Producer,
            Importer
        }

        protected void InitListValues(ListOfValues content, DropDownList ctl)
        {
            if (ctl == null) return;
            // Items are cleared first, so repeated calls on the same control never stack duplicate
            // options.
            ctl.Items.Clear();

            switch (content)
            {
                case ListOfValues.OriginCriterion:
                    // "<shipment values>" carries an empty value, so choosing it stores an empty
                    // string. Items added from plain strings use their text as their value.
                    ctl.Items.Add(new ListItem("<shipment values>", ""));
                    ctl.Items.Add("A");
                    ctl.Items.Add("B");
                    ctl.Items.Add("C");
                    ctl.Items.Add("D");
                    break;
                case ListOfValues.CertificationIndicator:
                    ctl.Items.Add(new ListItem("<shipment values>", ""));
                    ctl.Items.Add("A");
                    ctl.Items.Add("B");
                    ctl.Items.Add("C");
                    ctl.Items.Add("D");
                    break;
                case ListOfValues.MethodOfQualification:
                    ctl.Items.Add(new ListItem("<shipment values>", ""));
                    ctl.Items.Add("NC");
                    ctl.Items.Add("TV");
                    ctl.Items.Add("TS");
                    ctl.Items.Add("NO");
                    break;
                case ListOfValues.DescriptionOfGoods:
                    // DescriptionOfGoods and Importer have no empty option, so one of their listed
                    // texts is always selected.
                    ctl.Items.Add("Commodity Desc");
                    ctl.Items.Add("Part Number");
                    ctl.Items.Add("Part Number + Commodity Desc");
                    break;
                case ListOfValues.Producer:
                    ctl.Items.Add(new ListItem("<shipment values>", ""));
                    ctl.Items.Add("Confidential");
                    break;
                case ListOfValues.Importer:
                    ctl.Items.Add("Importer");
                    ctl.Items.Add("Consignee unless provided");
                    ctl.Items.Add("Consignee Always");
                    ctl.Items.Add("Unknown");
                    break;
                // Any enum value without its own case gets a single blank item.
                default:
                    ctl.Items.Add("");
                    break;
            }
        }


        protected void gridSettings_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // Setting EditIndex and rebinding makes RowDataBound build edit controls for that row.
            this.gridSettings.EditIndex = e.NewEditIndex;
            BindSettings();
        }

        protected void gridSettings_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The text in column 0 is the site name and serves as the key for deletion.
            var siteName = this.gridSettings.Rows[e.RowIndex].Cells[0].Text;
            USMCASettingsHelper.DeleteSetting(siteName);
            BindSettings();
        }


        protected void gridSettings_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            // Values are read back from the same cell positions that RowDataBound filled. A null
            // SelectedValue becomes an empty string.
            GridViewRow row = this.gridSettings.Rows[e.RowIndex];

            var setting = new USMCASetting
            {
                AuthorizedName = ((TextBox)row.Cells[2].FindControl("AuthorizedNameValue")).Text,
                AuthorizedTitle = ((TextBox)row.Cells[3].FindControl("AuthorizedTitleValue")).Text,
                BlanketPeriodFrom = ((TextBox)row.Cells[10].FindControl("BlanketPeriodFromValue")).Text,
                BlanketPeriodTo = ((TextBox)row.Cells[11].FindControl("BlanketPeriodToValue")).Text,
                CertificationIndicator = ((DropDownList)row.Cells[6].FindControl("CertificationIndicatorItems")).SelectedValue ?? string.Empty,
                DescriptionOfGoods = ((DropDownList)row.Cells[4].FindControl("DescriptionOfGoodsItems")).SelectedValue ?? string.Empty,
                Importer = ((DropDownList)row.Cells[9].FindControl("ImporterItems")).SelectedValue ?? string.Empty,
                MethodOfQualification = ((DropDownList)row.Cells[7].FindControl("MethodOfQualificationItems")).SelectedValue ?? string.Empty,
                OriginCriterion = ((DropDownList)row.Cells[5].FindControl("OriginCriterionItems")).SelectedValue ?? string.Empty,
                Producer = ((DropDownList)row.Cells[8].FindControl("ProducerItems")).SelectedValue ?? string.Empty,
                SiteName = row.Cells[0].Text
            };

            USMCASettingsHelper.UpdateSetting(setting);
            // Setting EditIndex to -1 leaves edit mode before the grid is rebound with the saved
            // values.
            this.gridSettings.EditIndex = -1;
            BindSettings();
        }

        protected void gridSettings_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            // Discards edits by leaving edit mode and rebinding from the stored settings.
            this.gridSettings.EditIndex = -1;
            BindSettings(); 
        }
    }
}
