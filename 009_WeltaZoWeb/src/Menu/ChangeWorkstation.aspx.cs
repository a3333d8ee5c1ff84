/*
 * Lets the signed-in user switch the current site's workstation. On the first request the
 * drop-down is filled from the site's workstation list, and each item carries the workstation name
 * together with its client manager port. On a click, the old workstation's peripherals are
 * released and the chosen one is set up. The session then gets the new workstation name, its port
 * and the label printer details, the header is refreshed, and client script runs a web socket
 * test. If the chosen item is already the current workstation, only that client-side test runs.
 */
using System;
using System.Data;
using System.Linq;
using System.Web.UI;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;
using WeltaZo.Web.Support;

namespace WeltaZo.Web.Menu
{
    /// <summary>
    /// Code-behind page that relies on BasePage for CurrentSiteName and CurrentWorkstationName, the
    /// values it compares against and passes to the workstation helpers.
    /// </summary>
    public class ChangeWorkstation : BasePage
    {
        #region Controls Objects

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected dsHeaderLite DsHeader1;
        protected System.Web.UI.WebControls.DropDownList Workstation;
        protected System.Web.UI.WebControls.Button ChangeButton;

        #endregion

        #region Specific Controls Events

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Binding runs only on the first request, so a postback keeps the user's drop-down
                // choice in view state for ChangeButton_Click to read. Rebinding on postback would
                // reset the selection first.
                BindWorkstations();
            }
        }

        

        protected void BindWorkstations()
        {
            try
            {
                // The using block disposes the table once binding is done. A null table from
                // GetSiteWorkstations leaves the list unbound and empty.
                using (var theTable = GetSiteWorkstations(CurrentSiteName))
                {
                    if (theTable != null && theTable.Rows.Count > 0)
                    {
                        // Each item displays the workstation name and stores "name;port" as its
                        // value, for example "WS01;8085", which GetClientManagerPortFromListValue
                        // later splits.
                        Workstation.DataSource = theTable.AsEnumerable().Select(x => new
                        {
                            WorkstationName = x["WorkstationName"]
                            , ClientManagerPort = x["WorkstationName"]?.ToString() + ";" + x["ClientManagerPort"]?.ToString()
                        });

                        Workstation.DataTextField = "WorkstationName";
                        Workstation.DataValueField = "ClientManagerPort";

                        Workstation.DataBind();

                        // Preselects the workstation the session already uses, matching on the
                        // displayed text.
                        AppHelper.SetListSelectionByText(Workstation, CurrentWorkstationName);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, so the page still renders, possibly with an
                // empty list.
                LogHelper.Log(ex);
            }
        }


        private DataTable GetSiteWorkstations(string siteName)
        {
            var dsBase = new DataServices();

            var theSet = dsBase.ListWorkStationsBySite(siteName);

            // Returns the first table only when the data set has rows; otherwise null, which
            // BindWorkstations treats as nothing to bind.
            if (AppHelper.HasRows(theSet))
            {
                return theSet.Tables[0];
            }

            return null;      // Table is empty
        }

        protected void ChangeButton_Click(object sender, EventArgs e)
        {
            //Retrieve current user info
            var currentSite = CurrentSiteName;
            // Captured before any change so the catch block can restore this workstation if
            // switching fails.
            var currWorkStation = CurrentWorkstationName;

            //If there is no new selection, only the web socket is tested
            if (Workstation.SelectedIndex < 0 || Workstation.SelectedItem.Text == currWorkStation)
            {
                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "RunTestWebSocket", "TestWebSocket();", true);
                return;
            }

            try
            {
                //Clear previous workstation
                WorkstationPeripheralHelper.Clear(currentSite, currWorkStation);

                //Get the Chosen Workstation
                var theWorkStation = Workstation.SelectedItem.Text;

                //Configure for new
                WorkstationPeripheralHelper.Init(currentSite, theWorkStation);

                //Reset all session data
                Session["WorkstationName"] = theWorkStation;
                // The port comes from the "name;port" list value; for example "WS01;8085" stores
                // "8085".
                Session["ClientManagerPort"] = GetClientManagerPortFromListValue(Workstation.SelectedItem.Value);

                var lblPrinter = WorkstationPeripheralHelper.GetLabelPrinter(currentSite, theWorkStation);

                // With no label printer found, PeripheralName and PeripheralPort keep their
                // previous session values. LabelOut in the report viewer reads PeripheralPort.
                if (lblPrinter != null)
                {
                    Session["PeripheralName"] = lblPrinter.PeripheralName ?? string.Empty;
                    Session["PeripheralPort"] = lblPrinter.Port ?? string.Empty;
                }
                
                // Refreshes the header so it shows the new workstation name from the session.
                DsHeader1.RebindLoginControl(); //Update login controller

                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "RunTestWebSocket", "TestWebSocket();", true);

                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyS", "$(document).ready(function(){$.dsNotification('success', 'Workstation Changed');});", true);
            }
            catch (Exception ex)
            {
                //Restore WorkStation
                WorkstationPeripheralHelper.Init(currentSite, currWorkStation);

                LogHelper.Log(ex);

                // The previous workstation has just been re-initialised and the error logged; this
                // script is registered under the same key as the success notice.
                Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyS", "$(document).ready(function(){$.TestWebSocket();});", true);
            }
        }

        private static string GetClientManagerPortFromListValue(string value)
        {
            // Without a ';' in the value, or with an empty value, the configured default web
            // socket port is used instead.
            if (!string.IsNullOrEmpty(value) && value.IndexOf(';') >= 0)
            {
                return value.Split(';')[1];
            }

            return TelmeLinSettings.WebSocketPort.ToString();

        }

        #endregion
    }
}
