/*
 * Shows features in five repeaters, one per category, with four role checkboxes and a hidden
 * feature code on each row, and writes the flags back to the Features table. On the first request
 * ResetData binds each repeater from FeatureFetcher. A save posts back, and SaveAll sends every
 * row of all five repeaters through UpdateFromGrid and UpdateFeature. ReloadMenu then resets the
 * cached feature and menu data and redirects with msg=1, so the fresh GET rebinds the grids and
 * ShowMessage registers the success script.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using WeltaZo.Plugins;
using WeltaZo.Web.Components;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace WeltaZo.Web
{

    public class FeaturesControlList : BasePage
    {
        protected HtmlForm form1;
        protected Repeater standardGrid;
        protected Button btnSaveStandard;
        protected Repeater integrationGrid;
        protected Repeater hostIntegrationGrid;
        protected Button btnSaveIntegration;
        protected Repeater productivityGrid;
        protected Button btnSaveProductivity;
        protected Repeater systemGrid;
        protected Button btnSaveSystem;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request means a postback does not rebind the grids before
            // the save handler reads the posted checkboxes.
            if (!Page.IsPostBack)
            {
                ResetData();

                // msg=1 comes from the redirect in ReloadMenu after a save, so the success script
                // runs only on that follow-up request.
                if (Request.Params["msg"] == "1")
                {
                    ShowMessage();
                }
            }
        }



        private void ResetData()
        {
            List<Feature> IntegrationFeatures = FeatureFetcher.GetIntegrationFeatures();
            List<Feature> HostIntegrationFeatures = FeatureFetcher.GetHostIntegrationFeatures();
            List<Feature> ProductivityFeatures = FeatureFetcher.GetProductivityFeatures();
            List<Feature> SystemFeatures = FeatureFetcher.GetSystemFeatures();
            List<Feature> StandardFeatures = FeatureFetcher.GetStandardFeatures();

            // SaveAll later writes each repeater's rows under a fixed AppType string, so each
            // repeater has to keep holding the features of that one category.
            integrationGrid.DataSource = IntegrationFeatures;
            hostIntegrationGrid.DataSource = HostIntegrationFeatures;
            productivityGrid.DataSource = ProductivityFeatures;
            systemGrid.DataSource = SystemFeatures;
            standardGrid.DataSource = StandardFeatures;

            integrationGrid.DataBind();
            hostIntegrationGrid.DataBind();
            productivityGrid.DataBind();
            systemGrid.DataBind();
            standardGrid.DataBind();
        }

        /// <summary>
        /// Sets the four role flags of the feature row matched by feature code and app type; if no
        /// row matches, ExecuteNonQuery simply affects nothing and no error is raised.
        /// </summary>
        private void UpdateFeature(string featureCode, string appType, bool Admin, bool P, bool S, bool CSR)
        {
            // OleDb binds the ? placeholders by position and ignores parameter names, so the
            // AddWithValue calls below must stay in the same order as the placeholders.
            string command = "Update Features set Administrator = ?, [Power User] = ?, [Standard User] = ?, [CSR] = ? where FeatureCode = ? and AppType = ?";
            // Each call opens its own connection and runs one update with no shared transaction,
            // so rows written before a failure in a later row stay written.
            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand com = new OleDbCommand(command, conn))
                {
                    com.Parameters.AddWithValue("@Administrator", Admin);
                    com.Parameters.AddWithValue("@PowerUser", P);
                    com.Parameters.AddWithValue("@StandardUser", S);
                    com.Parameters.AddWithValue("@CSR", CSR);
                    com.Parameters.AddWithValue("@FeatureCode", featureCode);
                    com.Parameters.AddWithValue("@AppType", appType);
                    com.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Saves all five grids, not only one, and ends in a redirect through SaveAll.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            SaveAll();
        }

        /// <summary>
        /// Updates the features in a given grid (Integration, System, Productivity, or Standard).
        /// The items should be the actual grid (integration, systems, productivity, or standard items) for the update to succeed.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="items"></param>
        protected void UpdateFromGrid(string type, RepeaterItemCollection items)
        {
            // Each item must contain the four checkboxes and the hidden field with these IDs;
            // FindControl returns null for a missing one, and reading Checked or Value then
            // throws.
            foreach (RepeaterItem item in items)
            {
                CheckBox chkAdministrator = (CheckBox)item.FindControl("chk_Administrator");
                CheckBox chkPowerUser = (CheckBox)item.FindControl("chk_PowerUser");
                CheckBox chkStandardUser = (CheckBox)item.FindControl("chk_StandardUser");
                CheckBox chkCSR = (CheckBox)item.FindControl("chk_CSR");
                // The hidden field carries the feature code that, together with the type string,
                // picks the row to update.
                string featureCode = ((HiddenField)item.FindControl("hdn")).Value;
                UpdateFeature(featureCode, type, chkAdministrator.Checked, chkPowerUser.Checked, chkStandardUser.Checked, chkCSR.Checked);
            }
        }

        protected void SaveAll()
        {
            // Integration
            UpdateFromGrid("PELRETO Integration", this.integrationGrid.Items);
            UpdateFromGrid("PELRETO Host Integration", this.hostIntegrationGrid.Items);
            // Productivity
            UpdateFromGrid("PELRETO Productivity", this.productivityGrid.Items);
            // System
            UpdateFromGrid("PELRETO System", this.systemGrid.Items);
            // Standard
            UpdateFromGrid("PELRETO Standard", this.standardGrid.Items);

            // This must be the last step, because the redirect inside ReloadMenu ends the request.
            ReloadMenu();
        }

        protected void ShowMessage()
        {
            // Calls the client function ConnectionSuccess once the document is ready; the $
            // wrapper needs jQuery on the page.
            string cs = @"$(document).ready(function() {ConnectionSuccess();})";
            // The last argument makes ASP.NET add the script tags, and a second registration with
            // the same type and key emits the block only once.
            Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "TestConnection", cs, true);
        }

        protected void ReloadMenu()
        {
            AllFeatureReader.Reset();
            Menu.MenuDataFinder.ClearCachedData();

            // Response.Redirect ends the response, so the resets above have to run before it; the
            // msg=1 query makes the next GET show the message.
            Response.Redirect("~/FeaturesControlList.aspx?msg=1");
        }
    }
}
