/*
 * Shows test and production authorization status for the POS carrier API and lets the user start
 * authorization or pull back its results. On the first load the page reads the stored token
 * records for "POS" and fills the status table. The authorize buttons build an authorization link
 * for the button's mode (taken from its CommandArgument) and open it in a new browser window
 * through a startup script. The get-results button asks the processor for the callback outcome and
 * refreshes the table with the returned token. Every handler logs any exception and shows a
 * client-side error notification instead of failing the request.
 */
using WeltaZo.Integration.Resources.Logging;
using WeltaZo.ManagementConsole.Components;
using WeltaZo.ManagementConsole.ExternalCarrierActions.USPS;
using WeltaZo.ManagementConsole.GoLive.DSGoLiveAPI;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WeltaZo.ManagementConsole.GoLive
{
    public partial class POSAccountStatus : System.Web.UI.Page
    {
        /// <summary>
        /// A new list is created for each request; it is loaded from the database only on the first
        /// GET, so on postbacks it holds only what a handler adds.
        /// </summary>
        List<DSGoLiveAPI.APITokenDBModel> APITokenDBInfoList = new List<DSGoLiveAPI.APITokenDBModel>();
        /// <summary>
        /// Format used for both timestamp labels, with a 24-hour clock.
        /// </summary>
        string DateFormat = "MM/dd/yyyy HH:mm";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Loads and renders the status only on the initial request; on postbacks the labels
            // keep the values they were given earlier.
            if (!Page.IsPostBack)
            {
                SetReAuthButtonVisibility();
                APITokenDBInfoList = DSGoLiveProcessor.GetInfosFromDB("POS");
                UpdateTable();
            }
        }

        protected void btnAuthorize_Click(object sender, EventArgs e)
        {
            try
            {
                var btn = (Button)sender;
                string mode = btn.CommandArgument;

                // GetCOPLink may already have added reauth=true; the check below avoids appending
                // it twice.
                var link = GetCOPLink(mode);

                //set reauth value
                if (!link.Contains("reauth=true"))
                {
                    // A second source of prior authorization: the flag is added when the server
                    // reports an existing auth for this mode, even if no local auth status record
                    // exists.
                    if (DSGoLiveProcessor.HasAuthOnServer("POS", mode))
                    {
                        link = link + "&reauth=true";
                    }
                }

                if (!string.IsNullOrEmpty(link))
                {
                    // Opens the link in a new tab once the page reloads after the postback.
                    var script = "window.open('" + link + "', '_blank');";
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", script, true);
                }
            }
            catch (Exception ex)
            {
                SimpleLogging simpleLogging = new SimpleLogging();
                simpleLogging.Log(ex);
                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", @"$(document).ready(function(){$.dsNotification('error', 'Error: An error occured.');});", true);
            }
        }

        /// <summary>
        /// Unlike authorize, this always forces reauth=true without asking the server, so the
        /// provider is asked to authorize again.
        /// </summary>
        protected void btnReAuthorize_Click(object sender, EventArgs e)
        {
            try
            {
                var btn = (Button)sender;
                string mode = btn.CommandArgument;

                var link = GetCOPLink(mode);
                //set reauth value
                if (!string.IsNullOrEmpty(link))
                {
                    if (!link.Contains("reauth=true"))
                    {
                        link = link + "&reauth=true";
                    }

                    var script = "window.open('" + link + "', '_blank');";
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", script, true);
                }
            }
            catch (Exception ex)
            {
                SimpleLogging simpleLogging = new SimpleLogging();
                simpleLogging.Log(ex);
                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", @"$(document).ready(function(){$.dsNotification('error', 'Error: An error occured.');});", true);
            }
        }

        protected void btnGetResults_Click(object sender, EventArgs e)
        {
            try
            {
                var btn = (Button)sender;
                string mode = btn.CommandArgument;
                var message = string.Empty;
                DSGoLiveAPI.APITokenDBModel tokenModel = new DSGoLiveAPI.APITokenDBModel();

                //execute process
                if (DSGoLiveAPI.DSGoLiveProcessor.GetResultsFromCallback("POS", mode, out message, out tokenModel))
                {
                    //remove old entity in infolist first
                    APITokenDBInfoList.RemoveAll(x => x.Mode == mode);
                    APITokenDBInfoList.Add(tokenModel);

                    UpdateTable();
                    Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", @"$(document).ready(function(){$.dsNotification('success', 'Data fetched successfully');});", true);
                }
                else
                {
                    // The processor's failure message is placed into the notification text.
                    Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", @"$(document).ready(function(){$.dsNotification('error', 'Error: " + message + "');});", true);
                }
            }
            catch (Exception ex)
            {
                SimpleLogging simpleLogging = new SimpleLogging();
                simpleLogging.Log(ex);
                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notify", @"$(document).ready(function(){$.dsNotification('error', 'Error: An error occured.');});", true);
            }
        }

        /// <summary>
        /// Appends its parameters with '&amp;', so COPBaseUrl must already contain a query part;
        /// state comes from the current company name and the mode.
        /// </summary>
        private string GetCOPLink(string mode)
        {
            //make COP link
            var api = new UspsApiInfo(mode);
            var state = DSGoLiveAPI.DSGoLiveProcessor.GetState(ServiceHelper.GetCompany().Name, mode);
            var operationsLink = api.COPBaseUrl + "&client_id=" + api.ClientKey + "&platform=" + api.Platform + "&state=" + state + "&redirect_uri=" + api.CallBackUrl;
            if (DSGoLiveAPI.DSGoLiveProcessor.IsAuthStatusExists("POS", mode))
            {
                operationsLink = operationsLink + "&reauth=true";
            }

            return operationsLink;
        }

        private void SetReAuthButtonVisibility()
        {
            // Only a value that parses as true shows the two re-authorize buttons; a missing,
            // unparsable or false setting leaves them as the markup defines.
            var ShowReAuthBtn = System.Configuration.ConfigurationManager.AppSettings["ShowPOSReAuthButton"];
            bool showBtn = false;
            if (ShowReAuthBtn != null && bool.TryParse(ShowReAuthBtn, out showBtn))
            {
                if (showBtn)
                {
                    btnReAuthorizeTest.Visible = showBtn;
                    btnReAuthorizeProd.Visible = showBtn;
                }
            }
        }

      
        /// <summary>
        /// Fills the test row and then the production row the same way, matching the list entries
        /// by Mode "Test" and "Production".
        /// </summary>
        private void UpdateTable()
        {
            //set test mode info in table
            var testModel = APITokenDBInfoList.FirstOrDefault(x => x.Mode == "Test");
            if (testModel != null)
            {
                // DateTime.MinValue marks a step that never happened and is shown as "None".
                lblTestLastAuthRequestAt.Text = testModel.LastAuthRequestAt == DateTime.MinValue ? "None" : testModel.LastAuthRequestAt.ToString(DateFormat);
                lblTestLastDataFetchAt.Text = testModel.LastDataFetchAt == DateTime.MinValue ? "None" : testModel.LastDataFetchAt.ToString(DateFormat);
                lblTestStatus.Text = testModel.IsRefreshTokenValid ? "Authorized" : "Not Authorized";
            }
            else
            {
                lblTestLastAuthRequestAt.Text = "None";
                lblTestLastDataFetchAt.Text = "None";
                lblTestStatus.Text = "Not Authorized";
            }

            // The OK and not-OK icons follow the label text, so exactly one of them is visible for
            // each mode.
            if (lblTestStatus.Text == "Authorized")
            {
                iconTestCompleteOK.Visible = true;
                iconTestCompleteNot.Visible = false;
            }
            else
            {
                iconTestCompleteOK.Visible = false;
                iconTestCompleteNot.Visible = true;
            }

            //Set prod mode info in table
            var prodModel = APITokenDBInfoList.FirstOrDefault(x => x.Mode == "Production");
            if (prodModel != null)
            {
                lblProdLastAuthRequestAt.Text = prodModel.LastAuthRequestAt == DateTime.MinValue ? "None" : prodModel.LastAuthRequestAt.ToString(DateFormat);
                lblProdLastDataFetchAt.Text = prodModel.LastDataFetchAt == DateTime.MinValue ? "None" : prodModel.LastDataFetchAt.ToString(DateFormat);
                lblProdStatus.Text = prodModel.IsRefreshTokenValid ? "Authorized" : "Not Authorized";
            }
            else
            {
                lblProdLastAuthRequestAt.Text = "None";
                lblProdLastDataFetchAt.Text = "None";
                lblProdStatus.Text = "Not Authorized";
            }

            if (lblProdStatus.Text == "Authorized")
            {
                iconProdCompleteOK.Visible = true;
                iconProdCompleteNot.Visible = false;
            }
            else
            {
                iconProdCompleteOK.Visible = false;
                iconProdCompleteNot.Visible = true;
            }
        }
    }
}
