using System;
using WeltaZo.Web.Core.Engine;
using System.IO;

namespace WeltaZo.Web.Components
{
    /// <summary>
    /// Represents DS Web Info
    /// </summary>
    public class WeltaZoInfo
    {
        /// <summary> 
        /// Indicates all plugins disabled
        /// </summary>
        public readonly bool PluginsDisabled;

        /// <summary> 
        /// Indicates PDSN shipping enabled
        /// </summary>
        public readonly bool PdsnShippingEnabled;

        /// <summary> 
        /// Indicates the address batch shipping enabled
        /// </summary>
        public readonly bool BatchAddressShipping;

        /// <summary>
        /// Product version.
        /// </summary>
        public enum ProductVersion
        {
            Enterprise, Express
        };

        /// <summary> 
        /// Product version.
        /// </summary>
        public readonly ProductVersion Version;


        /// <summary>
        /// Creates an instance of the WeltaZo Information class.
        /// </summary>
        public WeltaZoInfo()
        {
            // Determine which version of weltazo is running
            if (ServiceLoader.IsExpress)
            {
                // Version keeps its default, the first enum member (Enterprise), unless
                // ServiceLoader reports Express.
                Version = ProductVersion.Express;
            }

            // Only the exact string "True" counts as enabled, as far as ApplicationSettingEquals
            // compares against Boolean.TrueString.
            PluginsDisabled = SettingsHelper.ApplicationSettingEquals("DisablePlugins", Boolean.TrueString);

            // An extension counts as enabled when its assembly file is present in the private bin
            // search path. RelativeSearchPath can be null when no private path is set, and
            // Path.Combine then throws.
            PdsnShippingEnabled = File.Exists(Path.Combine(AppDomain.CurrentDomain.RelativeSearchPath, "WeltaZo.Extensions.Pdsn.dll"));
            
            BatchAddressShipping = File.Exists(Path.Combine(AppDomain.CurrentDomain.RelativeSearchPath, "WeltaZo.Extensions.BatchShipping.dll"));

        }

        private bool IsLocalService(string location)
        {
            return (!IsRemoteService(location));
        }

        private bool IsRemoteService(string location)
        {
            return
                Uri.TryCreate(location, UriKind.Absolute, out Uri result)
                && result.IsAbsoluteUri
                && !result.IsFile;
        }
    }


}
