/*
 * Defines an attribute that marks a property as a plugin setting with a visibility flag and a
 * plugin type. Also defines the serializable site, plugin, property and value record that
 * PluginSettingManager filters, and its list type.
 */
using System;
using System.Collections.Generic;

namespace WeltaZo.Plugins.Settings
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public class PluginSettingAttribute : Attribute
    {
        /// <summary>
        /// Leaves IsVisible false and PluginType at its default value.
        /// </summary>
        public PluginSettingAttribute()
        {
            
        }

        public PluginSettingAttribute(bool isVisible, PluginType pluginType)
        {
            this.IsVisible = isVisible;
            this.PluginType = pluginType;
        }

        /// <summary>
        /// Shorthand for a visible setting of the given plugin type.
        /// </summary>
        public PluginSettingAttribute(PluginType pluginType)
            : this(true, pluginType)
        {
            
        }

        public bool IsVisible { get; private set; }
        public PluginType PluginType { get; private set; }
       
    }

    
    [Serializable]
    public class PluginSetting
    {
        public string Site { get; set; }
        public string PluginType { get; set; }
        public string PropertyName { get; set; }
        public string PropertyValue { get; set; }
        /// <summary>
        /// Read-only property that returns PropertyValue.
        /// </summary>
        public string SettingValue 
        {
            get
            {
                if (this == null)
                {
                    throw new Exception("Setting Value is missing");
                }
                return this.PropertyValue;
            }
        }
    }

    [Serializable]
    public class PluginSettingList : List<PluginSetting>{}

    
}
