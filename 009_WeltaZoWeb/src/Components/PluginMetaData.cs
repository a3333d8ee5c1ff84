/*
 * Carries the stored name, creation time and version fields that PluginFinder.AddNew reads from a
 * freshly written plugin file.
 */
using System;
using System.Web;

namespace WeltaZo.Web.Components
{
    public class PluginMetaData
    {
        public string Name { get; set; }

        public DateTime Modified { get; set; }

        public string Version { get; set; }

        public string OriginalFileName { get; set; }

        public string ProductName { get; set; }
    }
}
