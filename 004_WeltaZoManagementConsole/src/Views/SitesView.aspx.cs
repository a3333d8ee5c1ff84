/*
 * Lists sites in a searchable, paged grid and lets an operator switch a site between active and
 * inactive from its row. For each bound row, GetLicensedCarriers filters the site's carrier
 * abbreviations against the company's carrier list, which InitCompayCarriers loads on first use by
 * each page instance. GetLicenseCarrierDisplay then turns the filtered list into a short ranked
 * summary, while a bulleted list in the row shows all of them. The Select command calls the
 * service, flips the row's texts in place without rebinding, and reports success or failure
 * through a client notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.ManagementConsole.Components;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources.Logging;

namespace WeltaZo.ManagementConsole.Views
{
    public class SitesView : BasePage
    {
        #region Constants
        /// <summary>
        /// How many carriers the summary names before it appends a "more" count.
        /// </summary>
        const int SHOW_VALUE = 3;
        /// <summary>
        /// Rank given to any carrier not named in rankedCarriers, so it sorts after all ranked
        /// ones.
        /// </summary>
        const int UNRANKED_VALUE = 99;
        #endregion


        #region Construction
        public SitesView() : base(TabNames.Sites) { }
        #endregion


        #region Controls
        protected Label TitleLabel;
        protected DropDownList searchByDropDown;
        protected TextBox searchValueTextBox;
        protected Button searchButton;
        protected RadioButtonList SiteFilter;
        protected GridView GridView1;
        protected ObjectDataSource ObjectDataSource1;
        #endregion


        #region Properties
        /// <summary>
        /// Company carriers keyed by abbreviation, filled on first use by InitCompayCarriers.
        /// </summary>
        protected Dictionary<string, Carrier> companyCarriers;
        /// <summary>
        /// Display priority, where a lower number comes first. The "*" entry must stay last: the
        /// lookup takes the first entry matching either the code or "*", so placing it earlier
        /// would give named carriers the unranked value.
        /// </summary>
        IEnumerable<KeyValuePair<string, int>> rankedCarriers = new KeyValuePair<string, int>[] 
        {
            new KeyValuePair<string, int>("FDX", 1),
            new KeyValuePair<string, int>("DALSALOR", 2),
            new KeyValuePair<string, int>("POS", 3),
            new KeyValuePair<string, int>("DHL", 4),
            new KeyValuePair<string, int>("CAL", 5),
            new KeyValuePair<string, int>("SDD", 6),
            new KeyValuePair<string, int>("LSO", 7),
            new KeyValuePair<string, int>("FXF", 8),
            new KeyValuePair<string, int>("*", UNRANKED_VALUE),
        };
        #endregion


        #region Event Handlers

        protected void Page_Load(object sender, EventArgs e)
        {
            if( !IsPostBack)
            {

            }
        }


        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                SiteInfo site = (SiteInfo)e.Row.DataItem;
                var lblCarriers = e.Row.FindControl("LicensedCarriers") as Label;
                if (lblCarriers != null)
                {
                    // The summary and the bulleted list both use the filtered list, so unknown or
                    // generic carriers appear in neither. If none remain, the label reads N/A.
                    var carriers = GetLicensedCarriers(site.CarrierAbbreviations);
                    lblCarriers.Text = GetLicenseCarrierDisplay(carriers);

                    var bllCarriers = e.Row.FindControl("LicensedCarrierList") as BulletedList;
                    if (bllCarriers != null)
                    {
                        bllCarriers.DataSource = carriers;
                        bllCarriers.DataBind();
                    }
                }

                var lblDetailStatus = e.Row.FindControl("DetailStatus") as Label;
                if (lblDetailStatus != null)
                    lblDetailStatus.Text = site.IsActive ? "Active" : "Inactive";

                var lblSiteStatus = e.Row.FindControl("SiteStatus") as Label;
                if (lblSiteStatus != null)
                    lblSiteStatus.Text = site.IsActive ? "Active" : "Inactive";

                // Takes the first control in the seventh cell as the status button, so this
                // depends on the column order in the markup.
                var lnkButton = e.Row.Controls[6].Controls[0] as LinkButton;
                if (lnkButton != null) lnkButton.Text = site.IsActive ? "Inactivate" : "Activate";

                var link = e.Row.FindControl("EditSiteLink") as HyperLink;
                if (link != null)
                {
                    // site name to edit
                    link.NavigateUrl = string.Format("SiteDetailView.aspx?name={0}", Server.UrlEncode(site.SiteName));
                }

                // Passes the last cell, with text naming the site, for the delete confirmation.
                SetDeleteConfirmMessage(e.Row.Cells[e.Row.Cells.Count - 1], "site: " + site.SiteName);
            }
        }


        /// <summary>
        /// Ranks carriers and joins the first SHOW_VALUE. Example: DALSALOR, DHL, FDX, XYZ gives
        /// "FDX,DALSALOR,DHL ...+1 more"; unranked codes sort by name after ranked ones.
        /// </summary>
        protected string GetLicenseCarrierDisplay(IEnumerable<string> carrierAbbreviations)
        {
            if (carrierAbbreviations == null || carrierAbbreviations.Count() == 0)
            {
                return "N/A";
            }

            List<KeyValuePair<string, int>> rankedList = new List<KeyValuePair<string, int>>();
            foreach (var carrier in carrierAbbreviations)
            {
                // Example: XYZ matches no code, reaches "*" and gets 99, while DHL gets 4.
                int rank = rankedCarriers.First(x => x.Key == carrier || x.Key == "*").Value;
                rankedList.Add(new KeyValuePair<string, int>(carrier, rank));
            }
            // Carriers that share rank 99 are ordered by code, so unranked ones appear
            // alphabetically.
            var displayedCarriers = string.Join(",", rankedList.OrderBy(x => x.Value).ThenBy(x => x.Key).Select(x => x.Key).Take(SHOW_VALUE).ToArray());
            // Example: exactly three carriers produce no suffix.
            if (rankedList.Count() > SHOW_VALUE)
            {
                displayedCarriers += string.Format(" ...+{0} more", rankedList.Count() - SHOW_VALUE);
            }
            return displayedCarriers;
        }


        protected string[] GetLicensedCarriers(IEnumerable<string> carrierAbbreviations)
        {
            // A null input gives an empty array, which the display turns into N/A.
            if (carrierAbbreviations == null) return new string[0];

            InitCompayCarriers();

            List<string> cleanSortedList = new List<string>();
            foreach (var carrier in carrierAbbreviations)
            {
                // Drops codes missing from the company list, then drops generic carriers.
                if (companyCarriers.ContainsKey(carrier))
                {
                    if (!companyCarriers[carrier].IsGenericCarrier)
                    {
                        cleanSortedList.Add(carrier);
                    }
                }
            }
            // Sorted alphabetically, so the bulleted list order differs from the ranked summary.
            return cleanSortedList.OrderBy(x => x).ToArray();
        }


        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Sort, Delete and Page commands are left to the grid's own handling; only Select
            // changes status here.
            if (e.CommandName == "Sort")
                return;

            if (e.CommandName == "Delete")
                return;

            if (e.CommandName == "Page")
                return;

            if (e.CommandName == "Select")
            {
                // get the index of the row that was clicked on
                int index = Convert.ToInt32(e.CommandArgument);
                string siteName = GridView1.DataKeys[index].Value.ToString();

                Label lblMsg = GridView1.Rows[index].FindControl("SiteStatus") as Label;
                if (lblMsg != null)
                {
                    try
                    {
                        // make the call to toggle Site's status
                        ServiceHelper.ChangeSiteStatus(siteName, lblMsg.Text != "Active");

                        // change the text based on the status and swap it on next click
                        lblMsg.Text = ((lblMsg.Text == "Active") ? "Inactive" : "Active");
                        // The button and the detail label are flipped from their own current text,
                        // so they mirror the status label without a rebind.
                        var lnkButton = GridView1.Rows[index].Controls[6].Controls[0] as LinkButton;
                        if (lnkButton != null) lnkButton.Text = (lnkButton.Text == "Activate") ? "Inactivate" : "Activate";

                        var lblStatus = GridView1.Rows[index].FindControl("DetailStatus") as Label;
                        if (lblStatus != null) lblStatus.Text = (lblStatus.Text == "Active") ? "Inactive" : "Active";


                        Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('success', 'Site status changed');});", true);
                    }
                    catch (Exception ex)
                    {
                        // Any failure is logged and shown as an error. The row texts stay
                        // unchanged, because the flips come after the service call.
                        var Logger = new SimpleLogging();
                        Logger.Log(ex);
                        Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", "$(document).ready(function(){$.dsNotification('error', 'Unable to compelete transaction');});", true);
                    }
                }
            }
        }

        #endregion


        #region Event Handlers
        protected void searchButton_Click(object sender, EventArgs e)
        {
            // Rebinding re-runs the grid's data source select.
            GridView1.DataBind();
        }
        #endregion

        protected void InitCompayCarriers()
        {
            // Also reloads when the dictionary is empty, so an empty company list is fetched again
            // on every call.
            if (companyCarriers == null || companyCarriers.Count() == 0)
            {
                var carrierList = ServiceHelperDB.GetCompanyCarriersTopLevelOnly();
                // ToDictionary throws ArgumentException if two carriers share an abbreviation.
                companyCarriers = carrierList.ToDictionary(x => x.CarrierAbbreviation, x => x);
            }
        }

        protected void odsOperator_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
        }
    }
}
