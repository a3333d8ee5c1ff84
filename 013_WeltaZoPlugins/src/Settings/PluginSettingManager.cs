/*
 * Reads plugin settings from the application object store and narrows them to the site and plugin
 * type given to the constructor. Each call to GetPluginSettings runs Find again and removes
 * entries whose PluginType or Site differs, ignoring case. The two lookups then search that
 * narrowed list by property name. With the parameterless constructor siteName is null, and no
 * non-null Site equals null, so the filtered list comes back empty.
 */
using System;
using System.Linq;

namespace WeltaZo.Plugins.Settings
{
    public sealed class PluginSettingManager : ApplicationObjectManager
    {
        string siteName;
        PluginType pluginType;
        
        public PluginSettingManager()
        {
            
        }

        public PluginSettingManager(string siteName, PluginType pluginType)
        {
            this.siteName = siteName;
            this.pluginType = pluginType;
        }
        
        public PluginSettingList GetPluginSettings()
        {
            return LoadPluginSettingList();
        }


        private PluginSettingList LoadPluginSettingList()
        {
            PluginSettingList settings = this.Find<PluginSettingList>();
            // Compares each entry's PluginType text with the text form of pluginType. RemoveAll
            // changes the list that Find returned.
            settings.RemoveAll(x => x.PluginType.Equals(this.pluginType.ToString(), StringComparison.InvariantCultureIgnoreCase) == false);
            settings.RemoveAll(x => x.Site.Equals(this.siteName, StringComparison.InvariantCultureIgnoreCase) == false);
            return settings;
        }

        public override void Save<PluginSetting>(PluginSetting t)
        {
            base.Save<PluginSetting>(t);
        }

        
        /// <summary>
        /// The list is already narrowed to this manager's site and plugin type. So the siteName and
        /// pluginName arguments find a setting only when they also match those, ignoring case;
        /// otherwise the result is null.
        /// </summary>
        public PluginSetting GetPluginSetting(string siteName, string pluginName, string propertyName)
        {
            PluginSettingList allSettings = this.GetPluginSettings();
            if (allSettings != null)
            {
                PluginSetting setting = allSettings.FirstOrDefault(x => x.Site.Equals(siteName, StringComparison.InvariantCultureIgnoreCase) &&
                                                                        x.PluginType.Equals(pluginName, StringComparison.CurrentCultureIgnoreCase) &&
                                                                        x.PropertyName.Equals(propertyName, StringComparison.CurrentCultureIgnoreCase));
                if (setting != null)
                    return setting;
            }
            return null;
        }

        /// <summary>
        /// Looks up settingName within this manager's site and plugin type. A null or empty name
        /// returns null without reading the store.
        /// </summary>
        public PluginSetting Setting(string settingName)
        {
            if (string.IsNullOrEmpty(settingName))
            {
                return null;
            }
            PluginSettingList allSettings = this.GetPluginSettings();
            if (allSettings != null)
            {
                PluginSetting setting = allSettings.FirstOrDefault(x => x.Site.Equals(this.siteName, StringComparison.InvariantCultureIgnoreCase) &&
                                                                        x.PluginType.Equals(this.pluginType.ToString(), StringComparison.CurrentCultureIgnoreCase) &&
                                                                        x.PropertyName.Equals(settingName, StringComparison.CurrentCultureIgnoreCase));
                if (setting != null)
                    return setting;
            }
            return null;
        }
    }
}
