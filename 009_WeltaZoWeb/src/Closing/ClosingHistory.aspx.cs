/*
 * Code-behind for the close carrier history page, which lists past carrier closes for the current
 * site and lets a user resend close data or rerun the after-close plug-in for one row. Search
 * criteria built from the carrier dropdown and the date boxes are stored in Session under
 * CLOSE_FILTER, and odsOperator_Selecting reads them back as the SearchCriteria parameter when the
 * grid binds. The carrier list is rebuilt on every request. The default dates, the first search
 * and the column visibility are set only on the first load. Row commands read the row's data keys
 * by position. They either hand a pending transmit job to ClosingStatus.aspx through Session or
 * call the close plug-in directly.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WeltaZo.Web.Components;
using WeltaZo.Web.Support;
using WeltaZo.Web.Features.BranetorPOD;

namespace WeltaZo.Web.Closing
{
    [ViewableForm("Close Carrier History", "Closing/ClosingHistory")]
    public partial class ClosingHistory : BasePage
    {
        /// <summary>
        /// Session key shared by DoSearch, which writes the criteria, and odsOperator_Selecting,
        /// which reads them. Because the key is per session, every page of the same session shares
        /// one filter.
        /// </summary>
        private readonly String CLOSE_FILTER = "CloseSummarySearchCriteria";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on postbacks too, so the dropdown is filled before control events read
            // SelectedValue. LoadCarrierList keeps the previous selection by index.
            LoadCarrierList();

            if (!Page.IsPostBack)
            {
                // Dates are filled before DoSearch so that the first search covers today only.
                InitForm();
                DoSearch();
                DisplayClosingInfo();
                var sett = BranetorPODSettingsHelper.GetSettings();
                var cp = AppHelper.ClosePlugin as ClosePluginController;
                // The last grid column is hidden only when the plug-in is a ClosePluginController
                // reporting IsEmpty and the BranetorPOD settings are either disabled or have
                // resend turned off. Any other plug-in type leaves the column shown.
                if (cp != null && cp.IsEmpty)
                {
                    if (!sett.Enabled || !sett.EnableResend)
                    {
                        closeSummaryGridView.Columns[closeSummaryGridView.Columns.Count - 1].Visible = false;
                    }
                }
                FeatureNotifier.Notify("closecarrierhistory");
            }
        }

        private void DisplayClosingInfo()
        {
            // The info label is shown unless the CloseUpLoadFile setting equals
            // Boolean.TrueString.
            if (!SettingsHelper.ApplicationSettingEquals("CloseUpLoadFile", Boolean.TrueString))
            {
                CloseInfoMsg.Visible = true;
            }
        }

        protected void InitForm()
        {
            this.beginDateTextBox.Text = DateTime.Today.ToString("MM/dd/yyyy");
            this.endDateTextBox.Text = DateTime.Today.ToString("MM/dd/yyyy");
        }

        protected void LoadCarrierList()
        {
            // The index is captured before the items are cleared and reapplied after "-- All --"
            // is reinserted. It therefore points at the same carrier only while the carrier set
            // and its order stay the same between requests.
            int index = SiteCarriersList.SelectedIndex;
            string carrierGrouping = SettingsHelper.Get("CarrierDropDownGrouping", "Weltazo/ClientSettings");
            if (!string.IsNullOrEmpty(CurrentSiteName) && !string.IsNullOrEmpty(carrierGrouping) && carrierGrouping == "3")
            {
                SiteCarriersList.Items.Clear();
                foreach (KeyValuePair<string, string> s in SiteCarrierHelper.ListSiteCarrierAbbreviations(CurrentSiteName))
                {
                    ListItem item = new ListItem(s.Key, s.Key);
                    // Grouping mode "3" tags each option with a pluralized group name: "Ground"
                    // becomes "Grounds", while "Express" is kept because it already ends in s.
                    // This branch keeps the helper's order, while the other branch sorts by key.
                    item.Attributes["OptionGroup"] = (s.Value.EndsWith("s")) ? s.Value : s.Value + "s";
                    SiteCarriersList.Items.Add(item);
                }               
            }
            else
            {
                SiteCarriersList.Items.Clear();
                foreach (KeyValuePair<string, string> item in SiteCarrierHelper.ListSiteCarrierAbbreviations(CurrentSiteName).OrderBy(x => x.Key))
                {
                    SiteCarriersList.Items.Add(item.Key);
                }
            }
            // "*" is the value DoSearch sends as the carrier when all carriers are wanted.
            SiteCarriersList.Items.Insert(0, new ListItem("-- All --", "*"));
            SiteCarriersList.SelectedIndex = index;
        }

        protected void searchButton_Click(object sender, EventArgs e)
        {
            // Resetting to the first page keeps a smaller new result from leaving the grid on a
            // page past its end.
            closeSummaryGridView.PageIndex = 0;
            DoSearch();
        }

        protected void DoSearch()
        {
            // The criteria object is replaced on each search. Later rebinds read these stored
            // values rather than whatever is currently typed in the boxes.
            Session[CLOSE_FILTER] = new CloseSummarySearchCriteria
            {
                SiteName = CurrentSiteName,
                CarrierAbbreviation = SiteCarriersList.SelectedValue,
                BeginDate = GetDateTimeOrToday(beginDateTextBox.Text),
                EndDate = GetDateTimeOrToday(endDateTextBox.Text),
            };
            closeSummaryGridView.DataBind();
        }

        /// <summary>
        /// Blank or unparsable text such as "abc" falls back to today instead of failing the
        /// search. Parsing uses the current culture.
        /// </summary>
        protected DateTime GetDateTimeOrToday(String value)
        {
            DateTime d;
            if (DateTime.TryParse(value, out d))
            {
                return d;
            }
            return DateTime.Today;
        }

        protected void odsOperator_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            var siteArea = Session[CLOSE_FILTER] as CloseSummarySearchCriteria;
            // If the session no longer holds the criteria, the `as` cast passes null.
            e.InputParameters["SearchCriteria"] = siteArea;
        }

        /// <summary>
        /// Looks for the Button controls and if found, adds a title tooltip attribute describing the specific carrier/day/time to help identify the scope of the operation
        /// </summary>
        protected void closeSummaryGridView_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The cast requires the data source to yield DataRowView items.
                System.Data.DataRowView row = (System.Data.DataRowView)e.Row.DataItem;
                string carrier = row["CarrierAbbreviation"].ToString();
                string day = row["CloseDay"].ToString();
                // The time is upper-cased, so "3:15 pm" becomes "3:15 PM" in the tooltip.
                string time = row["CloseTime"].ToString().ToUpper();

                Button btnResend = e.Row.FindControl("SendToCarrier") as Button;
                if (btnResend != null)
                {
                    btnResend.ToolTip = "Resend close data for " + carrier + " on " + day + " at " + time;
                }

                Button btnRerun = e.Row.FindControl("AfterClose") as Button;
                if (btnRerun != null)
                {
                    btnRerun.ToolTip = "Rerun plug-in for " + carrier + " on " + day + " at " + time;
                }
            }
        }

        protected void closeSummaryGridView_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Commands with no argument are ignored because the argument is the row index used
            // below.
            if (e.CommandArgument == null || e.CommandArgument.ToString().Length == 0)
            {
                return;
            }
            if (e.CommandName == "SendToCarrier")
            {
                // resend to carrier
                int rowIndex = Convert.ToInt32(e.CommandArgument);
                // Data keys are read by position: site, carrier, account and close number. The
                // rerun command also reads the close date and time at positions 4 and 5, so the
                // grid's key order must match.
                string siteName = closeSummaryGridView.DataKeys[rowIndex].Values[0].ToString();
                string carrierAbbreviation = closeSummaryGridView.DataKeys[rowIndex].Values[1].ToString();
                string accountNumber = closeSummaryGridView.DataKeys[rowIndex].Values[2].ToString();
                string closeNumber = closeSummaryGridView.DataKeys[rowIndex].Values[3].ToString();

                var closedAccountJobs = new List<CloseAccountJob>();
                var transmitClosedAccountJob = new TransmitClosedAccountJob
                {
                    SiteName = siteName,
                    CarrierAbbreviation = carrierAbbreviation,
                    AccountNumber = accountNumber,
                    CloseNumber = closeNumber,
                    Status = ClosingAccountJobStatus.Pending,
                };
                closedAccountJobs.Add(transmitClosedAccountJob);

                // Save jobs to Session          
                string sessionId = Guid.NewGuid().ToString();
                // A fresh GUID key keeps simultaneous resends apart within one session.
                // ClosingStatus.aspx receives that key as the r query value.
                Session[sessionId] = closedAccountJobs;
                Response.Redirect("~/Closing/ClosingStatus.aspx?r=" + sessionId);
            }
            if (e.CommandName == "AfterClose")
            {
                //re-run after close plugin
                try
                {
                    int rowIndex = Convert.ToInt32(e.CommandArgument);
                    string siteName = closeSummaryGridView.DataKeys[rowIndex].Values[0].ToString();
                    string carrierAbbreviation = closeSummaryGridView.DataKeys[rowIndex].Values[1].ToString();
                    string accountNumber = closeSummaryGridView.DataKeys[rowIndex].Values[2].ToString();
                    string closeNumber = closeSummaryGridView.DataKeys[rowIndex].Values[3].ToString();
                    string dateString = closeSummaryGridView.DataKeys[rowIndex].Values[4].ToString();                    
                    string timeString = closeSummaryGridView.DataKeys[rowIndex].Values[5].ToString();

                    // The date and time keys are joined with a space and parsed in the current
                    // culture. A parse failure is caught and logged the same way as a plug-in
                    // failure.
                    AppHelper.ClosePlugin.After_Carrier_Close(siteName, carrierAbbreviation, accountNumber, closeNumber, DateTime.Parse(dateString + " " + timeString));
                    // Both outcomes register under the key "result", so exactly one client
                    // handler, ShowSuccess or ShowError, runs once the document is ready.
                    Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "result", "$(document).ready(function(){ShowSuccess();});", true);
                }
                catch (Exception exs)
                {
                    // Other exceptions are wrapped so that every failure is logged as a
                    // ClosePlugin error for After_Carrier_Close. TransactionExceptions are logged
                    // unchanged.
                    if (!(exs is TransactionException))
                    {
                        new TransactionExceptionLogger().Log(new TransactionException(TransactionExceptionSourceType.ClosePlugin, "After_Carrier_Close", exs));
                    }
                    else
                    {
                        new TransactionExceptionLogger().Log(exs as TransactionException);
                    }

                    Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "result", "$(document).ready(function(){ShowError();});", true);
                }
            }
        }
    }
}
