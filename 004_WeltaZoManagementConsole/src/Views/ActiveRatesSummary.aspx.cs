/*
 * Backs a page for browsing active package rates. Site, carrier and account dropdowns cascade: a
 * site choice reloads carriers and accounts, and a carrier choice reloads accounts. The List
 * button queries a summary into GridActiveRates and caches it in ViewState for paging. A
 * ViewDetails command builds SelectedOptions from that row's cells, loads its services and binds
 * GridRateDetails. It then stores the options so a later service change can rebind the details.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.ManagementConsole.Components;
using WeltaZo.ManagementConsole.DatabaseHelpers;
using static WeltaZo.ManagementConsole.Components.StandardFormatRateImporter;

namespace WeltaZo.ManagementConsole.Views
{
    public partial class ActiveRatesSummary : System.Web.UI.Page
    {

        /// <summary>
        /// Marked Serializable because instances are kept in ViewState between postbacks. The
        /// string properties default to empty rather than null.
        /// </summary>
        [Serializable]
        public class SelectedOptions
        {
            public string SiteName { get; set; } = string.Empty;
            public string CarrierAbbreviation { get; set; } = string.Empty;
            public string AccountNumber { get; set; } = string.Empty;
            public string CorpNeg { get; set; } = string.Empty;
            public string CommercialResidential { get; set; } = string.Empty;
            public string ServiceCode { get; set; } = string.Empty;

            public string EffectiveDate { get; set; } = string.Empty;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The lists are filled only on the first request; later postbacks keep their items and
            // selections through ViewState.
            if (!Page.IsPostBack)
            {
                LoadSites();
                LoadCarriers("All");
                LoadAccounts("All", "All");
                LoadRateTypes();
            }
        }

        protected void DdlSites_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DdlSites.SelectedValue == "All")
            {
                LoadCarriers("All");
                LoadAccounts("All", "All");
                return;
            }
            LoadCarriers(DdlSites.SelectedValue);
            LoadAccounts(DdlSites.SelectedValue, "All");

        }



        /// <summary>
        /// Accounts are listed only when a specific site and a specific carrier are both selected.
        /// Otherwise the list is reset to just All.
        /// </summary>
        protected void DdlCarriers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DdlSites.SelectedValue != "All" && DdlCarriers.SelectedValue != "All")
            {
                LoadAccounts(DdlSites.SelectedValue, DdlCarriers.SelectedValue);
                return;
            }
            LoadAccounts("All", "All");
        }



        protected void BtnList_Click(object sender, EventArgs e)
        {
            BindSummaryGrid();
        }

        private void BindSummaryGrid()
        {
            // Only the five dropdown values are passed, so EffectiveDate and ServiceCode play no
            // part in the summary query.
            DataTable activeRates = PackageRateHelper.GetActiveRatesSummary(DdlSites.SelectedValue, DdlCarriers.SelectedValue, DdlAccounts.SelectedValue, ddlCorpNeg.SelectedValue, DdlCommRes.SelectedValue);
            // The table is kept in ViewState so GridActiveRates_PageIndexChanging can rebind
            // another page without querying again.
            ViewState["ActiveRatesSummaryData"] = activeRates;
            GridActiveRates.DataSource = activeRates;
            GridActiveRates.DataBind();
        }

        protected void GridActiveRates_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            GridActiveRates.PageIndex = e.NewPageIndex;
            // If the cached table is missing, only PageIndex changes and the grid is not rebound.
            DataTable activeRates = ViewState["ActiveRatesSummaryData"] as DataTable;
            if (activeRates != null)
            {
                GridActiveRates.DataSource = activeRates;
                GridActiveRates.DataBind();
            }
        }

        protected void GridActiveRates_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName != "ViewDetails") return;
            if (String.IsNullOrEmpty(e.CommandArgument.ToString())) return;
            // CommandArgument is taken as an index into GridActiveRates.Rows, which holds only the
            // rows currently rendered.
            int rowIndex = Convert.ToInt32(e.CommandArgument);
            GridViewRow selectedRow = GridActiveRates.Rows[rowIndex];
            // Cells 1 to 6 must follow the grid's column order. Cell text is HTML-encoded, so an
            // empty SiteName or AccountNumber arrives as &nbsp; and is stripped to an empty
            // string.
            SelectedOptions selectedOptions = new SelectedOptions
            {
                CorpNeg = selectedRow.Cells[1].Text,
                CommercialResidential = selectedRow.Cells[2].Text,
                CarrierAbbreviation = selectedRow.Cells[3].Text,
                SiteName = selectedRow.Cells[4].Text.Replace("&nbsp;", ""),
                AccountNumber = selectedRow.Cells[5].Text.Replace("&nbsp;", ""),
                EffectiveDate = ConvertDateFormat(selectedRow.Cells[6].Text)
            };
            DataTable distinctServices = PackageRateHelper.GetActiveRatesServices(selectedOptions);
            // The first service becomes the default selection. This needs at least one row, since
            // Rows[0] throws on an empty table.
            selectedOptions.ServiceCode = distinctServices.Rows[0]["ServiceCode"].ToString();
            // Stored so DdlRateDetailService_SelectedIndexChanged can reuse the same row selection
            // with a new service code.
            ViewState["SelectedOptions"] = selectedOptions;
            DdlRateDetailService.DataSource = distinctServices;
            DdlRateDetailService.DataTextField = "ServiceName";
            DdlRateDetailService.DataValueField = "ServiceCode";
            DdlRateDetailService.DataBind();
            DdlRateDetailService.SelectedIndex = 0;
            BindDetailGrid(selectedOptions);
            // Runs the client function OpenRateDetails once the document is ready, so the details
            // view opens after this postback.
            Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "openratedetails", "$(document).ready(function() {OpenRateDetails();})", true);
        }

        protected void DdlRateDetailService_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Relies on an earlier ViewDetails command having stored the options. Only ServiceCode
            // changes before the detail grid is rebound.
            SelectedOptions options = (SelectedOptions)ViewState["SelectedOptions"];
            options.ServiceCode = DdlRateDetailService.SelectedValue;
            BindDetailGrid(options);
        }

        private void BindDetailGrid(SelectedOptions selectedOptions)
        {
            DataTable activeRates = PackageRateHelper.GetActiveRatesDetails(selectedOptions);
            ViewState["ActiveRatesDetailData"] = activeRates;
            GridRateDetails.DataSource = activeRates;
            GridRateDetails.DataBind();
        }



        /// <summary>
        /// Expects the full day name, a comma, the full month name, a two-digit day, a comma and a
        /// four-digit year, all in the invariant culture. The result is yyyy-MM-dd. Any text that
        /// does not match exactly, including &amp;nbsp;, yields an empty string.
        /// </summary>
        private string ConvertDateFormat(string inputdate)
        {
            string format = "dddd, MMMM dd, yyyy";
            CultureInfo provider = CultureInfo.InvariantCulture;

            try
            {
                DateTime parsedDate = DateTime.ParseExact(inputdate, format, provider);
                return parsedDate.ToString("yyyy-MM-dd");

            }
            catch
            {
                return string.Empty;
            }
        }

        protected void GridRateDetails_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            GridRateDetails.PageIndex = e.NewPageIndex;
            // Uses the same caching as the summary grid, with the table saved by BindDetailGrid.
            DataTable activeRates = ViewState["ActiveRatesDetailData"] as DataTable;
            if (activeRates != null)
            {
                GridRateDetails.DataSource = activeRates;
                GridRateDetails.DataBind();
            }
        }


        private void LoadRateTypes()
        {
            List<string> rateTypes = new List<string> { "All" };
            // The list is All followed by each RateType name, in the order Enum.GetValues returns
            // them.
            Enum.GetValues(typeof(RateType)).Cast<RateType>().Select(x => x.ToString()).ToList().ForEach(x =>
            {
                rateTypes.Add(x);
            });

            DdlCommRes.DataSource = rateTypes;
            DdlCommRes.DataBind();
        }

        private void LoadSites()
        {
            List<string> sites = new List<string> { "All" };
            sites.AddRange(ServiceHelperDB.GetSiteNames());
            DdlSites.DataSource = sites;
            DdlSites.DataBind();
        }

        /// <summary>
        /// With All, the carriers come from the corporate rate imports. For one site, they come
        /// from that site's negotiated rate imports.
        /// </summary>
        private void LoadCarriers(string siteName)
        {
            List<string> carriers = new List<string> { "All" };
            if (siteName == "All")
            {
                carriers.AddRange(PackageRateHelper.GetPackageCorpRateImportCarriers());
            }
            else
            {
                carriers.AddRange(PackageRateHelper.GetPackageNegRateImportCarriers(siteName));
            }
            DdlCarriers.DataSource = carriers;
            DdlCarriers.DataBind();
        }

        private void LoadAccounts(string siteName, string carrierAbbreviation)
        {
            List<string> accounts = new List<string> { "All" };
            if (siteName != "All" && carrierAbbreviation != "All")
            {
                // Only the first tuple element of each account entry is listed.
                accounts.AddRange(PackageRateHelper.GetPackageNegRateImportAccounts(siteName, carrierAbbreviation).Select(x => x.Item1));
            }
            DdlAccounts.DataSource = accounts;
            DdlAccounts.DataBind();
        }
    }
}
