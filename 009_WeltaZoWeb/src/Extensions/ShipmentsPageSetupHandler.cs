/*
 * Answers AJAX requests from the shipments page setup screen, choosing a reply by the requestType
 * parameter and writing raw JSON or text. "init" returns the site list plus the selected site and
 * workstation, taken from a saved template when templateId is numeric. "sitechanged" returns the
 * workstations of one site, and "workstationchanged" reports when a template is already assigned
 * to a site and workstation pair. Both list builders read from DataServices and put "--ALL--"
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Web.Management;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;
using System.Web.UI;
using Newtonsoft.Json;

namespace WeltaZo.Web.Extensions
{
    public class ShipmentsPageSetupHandler : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Earlier output and headers are cleared so the body holds only the JSON or message
            // written below.
            Response.Clear();
            Response.Buffer = false;
            Response.ClearContent();
            Response.ClearHeaders();
            Response.ContentType = "application/json";

            string requestType = Request["requestType"] ?? string.Empty;
            string siteName = Request["siteName"] ?? string.Empty;
            string templateId = Request["templateId"] ?? string.Empty;

            if (requestType == "init")
            {
                string sitesObject = GetSitesJsonObject(templateId);

                // Without a numeric template id there is no template to load, so both selections
                // default to --ALL-- and that is the only workstation offered.
                if (string.IsNullOrEmpty(templateId) || templateId.Any(x => char.IsNumber(x) == false))
                {
                    Response.Write("{" + string.Format("\"site\":\"--ALL--\",\"workstation\":\"--ALL--\",\"sites\":{0},\"workstations\":[\"--ALL--\"]", sitesObject) + "}");
                    return;
                }

                ShipmentPageTemplate template = ShipmentsPageSetupHelper.Get(Convert.ToInt32(templateId));
                string workstationsObject = GetWorkstationsJsonObject(template.SiteName);
                
                // JsonConvert.ToString quotes and escapes the two names, while the two lists are
                // already serialized arrays and are inserted as they are.
                Response.Write("{" + string.Format("\"site\":{0},\"workstation\":{1},\"sites\":{2},\"workstations\":{3}", JsonConvert.ToString(template.SiteName ?? string.Empty), JsonConvert.ToString(template.WorkstationName ?? string.Empty), sitesObject, workstationsObject) + "}");
                return;
            }

            if (requestType == "sitechanged")
            {
                Response.Write(GetWorkstationsJsonObject(siteName));
                return;
            }

            if (requestType == "workstationchanged")
            {
                string workstation = Request["workstation"] ?? string.Empty;
                string templateName;
                // Nothing is written when SiteWorkstation returns false, so the client then gets
                // an empty body.
                if (ShipmentsPageSetupHelper.SiteWorkstation(templateId, siteName, workstation, out templateName))
                {
                    Response.Write("Template: " + Util.FormMessage(templateName) + " is currently assigned to this Site and Workstation combination.");
                }
                return;
            }

            // Any other requestType gets the text False.
            Response.Write(false);
        }

        private static string GetSitesJsonObject(string templateId)
        {
            // Convert.ToString turns a DBNull site name into an empty string, which stays in the
            // list.
            List<string> sites = new DataServices().ListSites().Tables[0].AsEnumerable().Select(x => Convert.ToString(x["SiteName"]) ?? string.Empty).ToList();
            sites.Insert(0, "--ALL--");
            return JsonConvert.SerializeObject(sites);
        }

        private static string GetWorkstationsJsonObject(string siteName)
        {
            List<string> workstations = new List<string>();

            var workstationsData = new DataServices().ListWorkStationsBySite(siteName);
            // A missing dataset or table yields only the --ALL-- entry; rows with blank names are
            // skipped, e.g. "WS1" and "" give ["--ALL--","WS1"].
            if (workstationsData != null && workstationsData.Tables != null && workstationsData.Tables.Count > 0)
            {
                foreach (var t in workstationsData.Tables[0].Rows)
                {
                    string workstationName = ((System.Data.DataRow)t)["WorkstationName"].ToString();
                    if(!string.IsNullOrEmpty(workstationName))
                        workstations.Add(workstationName);
                }
                
            }

            workstations.Insert(0, "--ALL--");
            return JsonConvert.SerializeObject(workstations);
        }
    }
}
