using System;
using System.Data.OleDb;
using System.Linq;
using System.Web;
using System.Web.Caching;

namespace WeltaZo.Plugins.Settings {
    /// <summary>
    /// Serializable is required: the cached manager only loads or persists types that report
    /// IsSerializable.
    /// </summary>
    [Serializable]
    public class CODSetting {
        public string Site { get; set; }
        public string CODType { get; set; }
    }

    [Serializable]
    public class CODSettingsList : System.Collections.Generic.List<CODSetting> {

    }

    public sealed class CODSettingManager : CachedApplicationObjectManager {
        public CODSettingManager() { }

        /// <summary>
        /// Top level public entry to get the COD settings. It simply calls
        /// the private method.
        /// </summary>
        /// <returns></returns>
        public CODSettingsList GetCODSettings() {
            return LoadCODSettingList();
        }

        /// <summary>
        /// Main method called here and from other classes to load the COD settings.
        /// The settings are cached for quick retrieval.
        /// </summary>
        /// <returns></returns>
        private CODSettingsList LoadCODSettingList() {
            return Find<CODSettingsList>();
        }

        public override void Save<CODSetting>(CODSetting t) {
            base.Save(t);
        }

        /// <summary>
        /// Searches the cached list of COD settings for a match based on the
        /// site and returns the matching CODType. 
        /// </summary>
        /// <param name="siteName">Name of the site settings are being retreived for.</param>
        /// <returns>Matching CODType or default CODType "Amount"</returns>
        public string GetCODType(string siteName) {
            // A null or empty site, no list, or no match for the site all fall back to "Amount".
            if (string.IsNullOrEmpty(siteName)) {
                return "Amount";
            }

            CODSettingsList codsl = GetCODSettings();

            if (codsl != null) {
                // Case-insensitive match on Site, and the first match wins. A stored entry with a
                // null Site would throw.
                CODSetting setting = codsl.FirstOrDefault(x => x.Site.Equals(siteName, StringComparison.InvariantCultureIgnoreCase));
                if (setting != null) {
                    return setting.CODType;
                }
            }

            return "Amount";
        }
    }
}
