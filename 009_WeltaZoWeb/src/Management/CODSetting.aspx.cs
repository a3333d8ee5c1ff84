/*
 * Lets a manager pick one total type for COD for each site, and stores the list of site and type
 * pairs through CODSettingManager. On the first request the page fills the total and site
 * drop-downs, each with a "-- Select --" entry at index 0, and shows the stored list in the grid.
 * Adding reads the stored list again, drops any entry for the chosen site, adds the new pair,
 * saves the whole list and rebinds the grid. Deleting also reloads the list, removes the row that
 * matches the grid cells, saves and rebinds, so every change works on a fresh Find result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Plugins.Settings;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;

namespace WeltaZo.Web.Management
{
    [ViewableForm("COD Settings", "Management/CODSetting", true)]
    public class CODSetting : BasePage
    {
        #region Protected Members

        protected HtmlHead Head1;

        protected HtmlForm form1;
        protected dsHeader DsHeader1;
        protected DropDownList siteList;
        protected RequiredFieldValidator siteListRequired;
        protected DropDownList codFields;
        protected RequiredFieldValidator codFieldsRequired;
        
        protected Button Add;
        protected System.Web.UI.WebControls.DataGrid managementDataGrid;
        #endregion

        #region Private Members
        /// <summary>
        /// Used only by BindSites to read the site list.
        /// </summary>
        private readonly DataServices dataServices = new DataServices();
        #endregion

        #region Page Load
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Available totals for COD
                codFields.DataSource = EnumUtils.TotalizeOptionList();
                codFields.DataBind();
                // The placeholder sits at index 0, so Add_Click treats a SelectedIndex of 0 as no
                // choice made.
                codFields.Items.Insert(0, "-- Select --");

                // Available sites
                BindSites();

                // Loaded only on the first request; the postback handlers rebind the grid
                // themselves after each change.
                var settings = new CODSettingManager().Find<CODSettingsList>();
                BindCODSettings(settings);
            }
        }

        #endregion

        #region Add COD Setting

        /// <summary>
        /// Add the COD Setting based on data from the user.
        /// </summary>
        protected void Add_Click(object sender, EventArgs e)
        {
            // Check required fields before adding.
            if (codFields.SelectedIndex == 0)
            {
                // Index 0 is the placeholder, so nothing is saved until both a total and a site
                // are chosen.
                return;
            }
            if (siteList.SelectedIndex == 0)
            {
                return;
            }

            var manager = new CODSettingManager();
            var settings = manager.Find<CODSettingsList>();
            var item = new WeltaZo.Plugins.Settings.CODSetting
                {
                    CODType = codFields.SelectedItem.Text,
                    Site = siteList.SelectedItem.Text,
                };

            // Site is the key: any earlier entry for the same site, whatever its type, is dropped,
            // so each site keeps at most one setting. Example: with (A, X) stored, adding (A, Y)
            // leaves only (A, Y).
            settings.RemoveAll(x => x.Site.Equals(item.Site));
            settings.Add(item);
            manager.Save(settings);
            BindCODSettings(settings);
        }
        #endregion

        /// <summary>
        /// Load data into the data grid control.
        /// </summary>
        /// <param name="items">
        /// The items that are to be displayed.
        /// </param>
        protected void BindCODSettings(CODSettingsList items)
        {
            managementDataGrid.DataSource = items;
            managementDataGrid.DataBind();
        }

        /// <summary>
        /// Loads the available sites into the combobox.
        /// </summary>
        protected void BindSites()
        {
            var sites = dataServices.ListSites();
            // With no data set or no table, the list stays unbound and gets no placeholder.
            if (sites != null && sites.Tables.Count > 0)
            {
                siteList.DataSource = sites.Tables[0];
                siteList.DataTextField = "SiteName";
                siteList.DataMember = "SiteName";
                siteList.DataBind();
                siteList.Items.Insert(0, "-- Select --");
            }
        }

        /// <summary>
        /// Handles Item Command events on the data grid control.
        /// </summary>
        protected void managementDataGrid_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            // Remove the item matching this one.
            if (e.CommandName == "Delete")
            {
                var manager = new CODSettingManager();
                var settings = manager.Find<CODSettingsList>();
                // The first two grid cells are read as site and type, and both must match exactly
                // for the row to be found.
                var item = settings.FirstOrDefault(x => x.Site.Equals(e.Item.Cells[0].Text) && x.CODType.Equals(e.Item.Cells[1].Text));
                if (item == null)
                {
                    // With no match the store and the grid stay as they are.
                    return;
                }
                
                settings.Remove(item);
                manager.Save(settings);
                BindCODSettings(settings);
            }
        }

        protected void managementDataGrid_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // Only data rows hold a setting, so header and footer rows are skipped.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // Cell 0 holds the site name, the same cell the delete handler reads.
                var itemName = e.Item.Cells[0].Text.Trim();

                var deleteButton = e.Item.FindControl("DeleteItem") as Button;
                if (deleteButton != null)
                {
                    deleteButton.ToolTip = "Delete setting for " + itemName;
                }
            }
        }
    }
}
