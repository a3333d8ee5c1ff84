/*
 * Lists close data gateway transmits filtered by carrier, date range and transmit status, and lets
 * the user resend one row. Pressing a row's resend button stores a job in session under a fresh
 * GUID and redirects back here with that GUID in r. On that GET the page restores the search dates
 * from the job and registers a startup script calling doSend. CloseProcessor reads the same r key,
 * transmits the job and removes it from session.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.Integration.DataObjects.HumanResource;
using WeltaZo.Integration.DataObjects.Organization;
using WeltaZo.ManagementConsole.Components;
using WeltaZo.ManagementConsole.DatabaseHelpers;


namespace WeltaZo.ManagementConsole.Support
{
    /// <summary>
    /// Close Summary
    /// </summary>
    /// <remarks>
    /// Displays summary of close data gateway transmits.  Allows user to manually re-transmit Close Data Gateway data based
    /// on user selected criteria.
    /// </remarks>
    public partial class CloseSummary : BasePage
    {
        public CloseSummary() : base(String.Empty)
        {
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                InitForm();

                // Only runs on a first GET, so a postback does not trigger another send even with
                // r in the query string.
                if (!string.IsNullOrEmpty(Request["r"]) &&
                    (Session[Request["r"]] as TransmitClosedAccountJob) != null)
                {
                    var cmd = Session[Request["r"]] as TransmitClosedAccountJob;
                    beginDateTextBox.Text = cmd.SearchBeginDate;
                    endDateTextBox.Text = cmd.SearchEndDate;
                    ClientScript.RegisterClientScriptBlock(typeof(Page), "DoSendCmd", "$(document).ready(doSend());", true);
                }
            }
        }

        protected void InitForm()
        {
            // The leading * entry precedes the carriers returned by the rate helper, matching the
            // * value used for Any status below.
            var carriers = new List<string>{"*"};
            carriers.AddRange(PackageRateHelper.GetPackageCorpRateImportCarriers());
            SiteCarriersList.DataSource = carriers.ToArray();
            SiteCarriersList.DataBind();
            // The default range runs from yesterday to today, written as MM/dd/yyyy text.
            beginDateTextBox.Text = DateTime.Today.AddDays(-1).ToString("MM/dd/yyyy");
            endDateTextBox.Text   = DateTime.Today.ToString("MM/dd/yyyy");
            TransmitStatusList.Items.AddRange( new ListItem[]
                {
                    new ListItem("Not Sent", "0"),
                    new ListItem("Sent", "1"),
                    new ListItem("Any", "*")
                });
        }

        /// <summary>
        /// Event triggered by button.  Executes the query to view close data gateway summary
        /// The query uses the user input from the filtering control boxes to filter the 
        /// summary and psql data to be displayed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void searchButton_Click(object sender, EventArgs e)
        {
            // Rebinding makes the grid select its rows again.
            closeSummaryGridView.DataBind();
        }

        protected void odsOperator_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
        }

        protected void closeSummaryGridView_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Ignores commands without an argument and any command other than SendToCarrier.
            if (e.CommandArgument == null || e.CommandArgument.ToString().Length == 0) return;

            if (e.CommandName != "SendToCarrier") return;

            // The argument is a row index into DataKeys, whose first four values are read as site,
            // carrier, account and close number.
            int index = Convert.ToInt32(e.CommandArgument);
            string siteName = closeSummaryGridView.DataKeys[index].Values[0].ToString();
            string carrier = closeSummaryGridView.DataKeys[index].Values[1].ToString();
            string account = closeSummaryGridView.DataKeys[index].Values[2].ToString();
            string closeNumber = closeSummaryGridView.DataKeys[index].Values[3].ToString();

            // The search dates travel with the job so the redirected GET can refill the filter
            // boxes.
            var job = new TransmitClosedAccountJob
            {
                SearchBeginDate = beginDateTextBox.Text,
                SearchEndDate = endDateTextBox.Text,
                SiteName = siteName,
                CarrierAbbreviation = carrier,
                AccountNumber = account,
                CloseNumber = closeNumber,
                Status = ClosingAccountJobStatus.Pending
            };

            // A new GUID per click keeps several pending jobs in one session apart.
            string r = Guid.NewGuid().ToString();
            Session[r] = job;
            // Redirecting turns the resend into a fresh GET, which Page_Load recognises by the r
            // parameter.
            Response.Redirect("~/Support/CloseSummary.aspx?r=" + r);
        }

        protected void closeSummaryGridView_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var drv = (DataRowView)e.Row.DataItem;
                var sb = e.Row.FindControl("SendToCarrier") as Button;
                if (sb != null)
                {
                    // A row already marked Sent gets its resend button disabled; the tooltip is
                    // still set.
                    if(drv["TransmitStatus"].ToString() == "Sent")
                    {
                        sb.Enabled = false;
                    }

                    string carrier = drv["CarrierAbbreviation"].ToString();
                    string closeDay = drv["CloseDay"].ToString();
                    string closeTime = drv["CloseTime"].ToString().ToUpper();
                    // For carrier ABC this reads Resend close data for ABC on the close day at the
                    // upper-cased close time.
                    sb.ToolTip = @"Resend close data for " + carrier + @" on " + closeDay + @" at " + closeTime;
                }
            }
        }
    }
}
