/*
 * Lets an administrator view, add and delete per-site plugin settings and switch plugins off
 * globally. On the first request it fills the plugin and site dropdowns, each with a "-- Select
 * --" entry at index 0, and binds the grid to every stored setting. Adding and deleting both
 * reload the full list through PluginSettingManager, change it in memory, save the whole list back
 * and rebind the grid from that list. The checkbox bypasses the list and writes the application
 * property DisablePlugins directly.
 */
namespace WeltaZo.Web.Management
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using WeltaZo.Web.Core;
    using WeltaZo.Plugins.Settings;
    using WeltaZo.Web.Components;

    public partial class PluginSettings : Web.Components.PluginSupportBasePage
    {
        /// <summary>
        /// Source of the site names for BindSites; created with each page instance.
        /// </summary>
        private DataServices dataServices = new DataServices();

        /// <summary>
        /// Lists and grid are bound only on the first request; postbacks skip rebinding and call
        /// the feature notifier, which runs before any click or grid handler of that request.
        /// </summary>
        protected void Page_Load(Object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Binding an enum's values shows their names, and Add_Click stores that text as
                // the PluginType.
                pluginList.DataSource = Enum.GetValues(typeof(Plugins.Settings.PluginType));
                pluginList.DataBind();
                // Inserted after DataBind so binding does not wipe it; Add_Click treats index 0 as
                // nothing chosen.
                pluginList.Items.Insert(0, "-- Select --");
                BindSites();
                var items = new PluginSettingManager().Find<PluginSettingList>();
                BindPluginSetting(items);
                SetPluginEnabeledCheckBox();
            }
            else
                FeatureNotifier.Notify("pluginsettings");
        }

        /// <summary>
        /// Upserts a setting: any stored entry with the same Site, PluginType and PropertyName,
        /// compared case-sensitively, is removed before the new one is added, so the value is
        /// replaced rather than duplicated.
        /// </summary>
        protected void Add_Click(Object sender, EventArgs e)
        {

            // Index 0 is the placeholder, so this returns silently unless a plugin, a site or ALL,
            // a name and a value are all given.
            if (pluginList.SelectedIndex == 0 || siteList.SelectedIndex == 0 || string.IsNullOrEmpty(propertyName.Text) || string.IsNullOrEmpty(propertyValue.Text))
                return;

            var manager = new PluginSettingManager();
            var pluginSettingList = manager.Find<PluginSettingList>();

            // ALL writes the setting for every site in the dropdown: with sites A and B listed
            // after the two fixed entries, two settings are stored, and the whole list is saved
            // once per site.
            if (siteList.SelectedItem.Text.Equals("ALL", StringComparison.InvariantCultureIgnoreCase))
            {
                foreach (ListItem site in siteList.Items)
                {
                    // Skips the two entries BindSites inserts, which are not site names.
                    if (!site.Text.Equals("-- Select --", StringComparison.InvariantCultureIgnoreCase) &&
                        !site.Text.Equals("ALL", StringComparison.InvariantCultureIgnoreCase))
                    {
                        var pluginSetting = new PluginSetting { Site = site.Text, PluginType = pluginList.SelectedItem.Text, PropertyName = propertyName.Text, PropertyValue = propertyValue.Text };
                        pluginSettingList.RemoveAll(x => x.Site.Equals(pluginSetting.Site) && x.PluginType.Equals(pluginSetting.PluginType) && x.PropertyName.Equals(pluginSetting.PropertyName));
                        pluginSettingList.Add(pluginSetting);
                        manager.Save(pluginSettingList);
                    }
                }
            }
            else
            {
                var pluginSetting = new PluginSetting { Site = siteList.SelectedItem.Text, PluginType = pluginList.SelectedItem.Text, PropertyName = propertyName.Text, PropertyValue = propertyValue.Text };
                pluginSettingList.RemoveAll(x => x.Site.Equals(pluginSetting.Site) && x.PluginType.Equals(pluginSetting.PluginType) && x.PropertyName.Equals(pluginSetting.PropertyName));
                pluginSettingList.Add(pluginSetting);
                manager.Save(pluginSettingList);
            }

            // Rebinds from the in-memory list just saved, without another Find.
            BindPluginSetting(pluginSettingList);
        }

        protected void BindPluginSetting(PluginSettingList items)
        {
            managementDataGrid.DataSource = items;
            managementDataGrid.DataBind();
        }

        /// <summary>
        /// Leaves the site list empty when ListSites returns null or no tables; otherwise the
        /// SiteName column of the first table supplies the texts.
        /// </summary>
        protected void BindSites()
        {
            var datasetSite = dataServices.ListSites();
            if (datasetSite != null && datasetSite.Tables.Count > 0)
            {
                siteList.DataSource = datasetSite.Tables[0];
                siteList.DataTextField = "SiteName";
                siteList.DataMember = "SiteName";
                siteList.DataBind();
                // The placeholder goes to index 0 and ALL to index 1, ahead of the bound sites,
                // which is the layout Add_Click checks against.
                siteList.Items.Insert(0, "-- Select --");
                siteList.Items.Insert(1, "ALL");
            }
        }

        /// <summary>
        /// Deletes the first stored setting whose Site, PluginType and PropertyName match grid
        /// cells 0 to 2, ignoring case; when none matches, the list is neither saved nor rebound.
        /// </summary>
        protected void managementDataGrid_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            if (e.CommandName == "Delete")
            {
                var manager = new PluginSettingManager();
                var pluginSettingList = manager.Find<PluginSettingList>();
                var selectedSetting = pluginSettingList.FirstOrDefault(x => x.Site.Equals(e.Item.Cells[0].Text, StringComparison.InvariantCultureIgnoreCase) && x.PluginType.Equals(e.Item.Cells[1].Text, StringComparison.InvariantCultureIgnoreCase) && x.PropertyName.Equals(e.Item.Cells[2].Text, StringComparison.InvariantCultureIgnoreCase));
                if (selectedSetting == null)
                    return;
                pluginSettingList.Remove(selectedSetting);
                manager.Save(pluginSettingList);
                BindPluginSetting(pluginSettingList);
            }
        }

        /// <summary>
        /// Only data rows are handled, so header and footer are skipped; rows without a DeleteItem
        /// button are left unchanged.
        /// </summary>
        protected void managementDataGrid_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                string site = e.Item.Cells[0].Text.Trim();
                string pluginTypeAbbreviation = e.Item.Cells[1].Text.Trim();
                string propertyName = e.Item.Cells[2].Text.Trim();

                var deleteItem = (e.Item.FindControl("DeleteItem") as Button);
                if (deleteItem != null)
                    deleteItem.ToolTip = "Delete setting for " + site + " " + pluginTypeAbbreviation + " " + propertyName;
            }
        }

        /// <summary>
        /// Stores the checked state as True or False under DisablePlugins, then refreshes
        /// SettingsHelper so later reads see it; a checked box therefore means plugins are
        /// disabled.
        /// </summary>
        protected void PluginCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            ApplicationProperties.Save("DisablePlugins", PluginCheckBox.Checked.ToString(), "WeltaZo/Application");
            SettingsHelper.Refresh();
        }

        /// <summary>
        /// Checked only when the stored DisablePlugins value equals True, the same string
        /// PluginCheckBox_CheckedChanged writes.
        /// </summary>
        private void SetPluginEnabeledCheckBox()
        {
            PluginCheckBox.Checked = SettingsHelper.ApplicationSettingEquals("DisablePlugins", bool.TrueString);
        }
    }
}
