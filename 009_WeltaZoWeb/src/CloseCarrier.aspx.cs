/*
 * Lets a user pick carrier accounts that are not yet closed for the current site and queue them
 * for closing. On the first request the carrier drop-down is filled and the grid is bound to all
 * unclosed accounts. Choosing a carrier rebinds the grid through a DataView filter. Clicking close
 * collects the checked grid rows into pending CloseAccountJob objects, stores the list in session
 * under a new GUID key, and redirects to the closing status page with that key. A notice is shown
 * on each request when the upload-file setting is not true.
 */
namespace WeltaZo.Web
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Plugins;
    using Components;
    using Core;

    [ViewableForm("Close Carrier", "CloseCarrier")]
    public class CloseCarrier : BasePage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;

        protected global::WeltaZo.Web.dsHeader DsHeader1;

        protected global::System.Web.UI.WebControls.DropDownList SiteCarriersList;

        protected global::System.Web.UI.WebControls.Label CloseInfoMsg;

        protected global::System.Web.UI.WebControls.DataGrid closeCarrierDataGrid;

        protected global::System.Web.UI.WebControls.Button CloseSelected;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // The list and grid are bound only on the first request, so postbacks keep the user's
            // selection and checked boxes.
            if (!this.Page.IsPostBack)
            {
                FeatureNotifier.Notify("closecarrier");
                this.BindSiteCarriers();
            }

            this.DisplayClosingInfo();
	    }

        protected void BindSiteCarriers()
        {
            this.FillCarrierList();
            // The "-- All --" entry sits at index 0, which the selection handler treats as no
            // carrier filter.
            this.SiteCarriersList.Items.Insert(0, "-- All --");
            this.BindCloseCarriers();
        }

        private void FillCarrierList()
        {
            this.SiteCarriersList.Items.Clear();
            var items = SiteCarrierHelper.ListSiteCarrierAbbreviations(CurrentSiteName);
            var grouping = SettingsHelper.Get("CarrierDropDownGrouping", "Weltazo/ClientSettings");
            // The client setting picks the layout. "3" keeps the helper's order and groups each
            // carrier under its value in plural form. "2" sorts by abbreviation under one
            // "Carriers" group. "1" or any other value sorts by abbreviation with no group.
            switch (grouping)
            {
                case "3":
                    foreach (var kvp in items)
                    {
                        var item = new ListItem(kvp.Key, kvp.Key);
                        // An "s" is appended only when the value does not already end in one, e.g.
                        // "Truck" becomes "Trucks" while "Rails" stays as it is.
                        item.Attributes["OptionGroup"] = kvp.Value.EndsWith("s") ? kvp.Value : kvp.Value + "s";
                        this.SiteCarriersList.Items.Add(item);
                    }
                    break;
                case "2":
                    foreach (var kvp in items.OrderBy(x => x.Key))
                    {
                        var item = new ListItem(kvp.Key, kvp.Key);
                        item.Attributes["OptionGroup"] = "Carriers";
                        this.SiteCarriersList.Items.Add(item);
                    }
                    break;
                case "1":
                default:
                    foreach (var kvp in items.OrderBy(x => x.Key))
                    {
                        this.SiteCarriersList.Items.Add(kvp.Key);
                    }
                    break;
            }
        }

        protected void SiteCarriersList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Index 0 is "-- All --" and -1 means nothing is selected; both show every carrier.
            if (this.SiteCarriersList.SelectedIndex <= 0)
            {
                this.BindCloseCarriers();
            }
            else
            {
                this.BindCloseCarriers(this.SiteCarriersList.Text);
            }
        }

        protected void BindCloseCarriers()
        {
            this.BindCloseCarriers(string.Empty);
        }

        protected void BindCloseCarriers(string carrierAbbreviation)
        {
            DataServices dataService = new DataServices();
            DataSet theSet = this.GetNotClosedData();

            string theFilter = string.Empty;
            if (!string.IsNullOrEmpty(carrierAbbreviation))
            {
                // Single quotes are doubled for DataView filter syntax, so O'Neil becomes
                // 'O''Neil'. An empty abbreviation leaves the filter empty, and every row shows.
                theFilter = string.Format("CarrierAbbreviation = '{0}'", carrierAbbreviation.Replace("'", "''"));
            }

            // Sorts the most recently shipped first, by day and then by time, and reads only the
            // first table of the dataset.
            DataView theView = new DataView(theSet.Tables[0], theFilter, "LastShippedDay DESC,LastShippedTime DESC", DataViewRowState.CurrentRows);
            this.closeCarrierDataGrid.DataSource = theView;
            this.closeCarrierDataGrid.DataBind();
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

        /// <summary>
        /// Each call runs a fresh query for the current site.
        /// </summary>
        protected DataSet GetNotClosedData()
        {
            return new DataServices().ListNotYetClosed(CurrentSiteName);
        }

        protected void CloseSelected_Click(object sender, EventArgs e)
        {
            List<Closing.CloseAccountJob> jobList = new List<Closing.CloseAccountJob>();
            // Cell positions are fixed: cell 7 holds the CloseAccount checkbox, cell 1 the carrier
            // abbreviation and cell 3 the account number. Reordering the grid's columns changes
            // what is read here.
            foreach (DataGridItem row in this.closeCarrierDataGrid.Items)
            {
                CheckBox chk = row.Cells[7].FindControl("CloseAccount") as CheckBox;
                if (chk != null && chk.Checked)
                {
                    var job = new Closing.CloseAccountJob();
                    job.SiteName = this.CurrentSiteName;
                    job.CarrierAbbreviation = row.Cells[1].Text.Trim();
                    job.AccountNumber = row.Cells[3].Text.Trim();
                    job.Status = Closing.ClosingAccountJobStatus.Pending;
                    jobList.Add(job);
                }
            }

            // A new GUID key per click keeps separate job lists in the same session apart. The
            // list is stored and the redirect happens even when no box is checked.
            string jobListKey = Guid.NewGuid().ToString();

            Session[jobListKey] = jobList;
            Response.Redirect("~/Closing/ClosingStatus.aspx?r=" + jobListKey);
        }

        /// <summary>
        /// indicates to the user the special-case because the setting to produce upload files is not enabled.
        /// </summary>
        private void DisplayClosingInfo()
        {
            // Only makes the notice visible; this code never hides it again.
            if (!SettingsHelper.ApplicationSettingEquals("CloseUpLoadFile", bool.TrueString))
            {
                this.CloseInfoMsg.Visible = true;
            }
        }

    }
}
