using System;
using System.Data.OleDb;
using System.Linq;
using System.Web;
using System.Web.Caching;

namespace WeltaZo.Plugins.Settings {
    /// <summary>
    /// Serializable is required for the cached manager to load or persist this type.
    /// </summary>
    [Serializable]
    public class BillOfLadingSetting {
        public string Site { get; set; }
        public string ShipperAddress { get; set; }
        public string ShippersReference { get; set; }
        public string ConsigneesReference { get; set; }
        public string HazmatContactName { get; set; }
        public string HazmatContactPhone { get; set; }
    }

    [Serializable]
    public class BillOfLadingSettingsList : System.Collections.Generic.List<BillOfLadingSetting> {

    }

    public sealed class BillOfLadingSettingManager : CachedApplicationObjectManager {
        public BillOfLadingSettingManager() { }

        /// <summary>
        /// Top level public entry to get the BillOfLading settings.
        /// </summary>
        /// <returns>All BillOfLading settings saved (if any)</returns>
        public BillOfLadingSettingsList GetBillOfLadingSettings() {
            return LoadBillOfLadingSettingsList();
        }

        /// <summary>
        /// Main method called here and from other classes to load the BOL settings.
        /// </summary>
        /// <returns></returns>
        private BillOfLadingSettingsList LoadBillOfLadingSettingsList() {
            return Find<BillOfLadingSettingsList>();
        }

        public override void Save<BillOfLadingSetting>(BillOfLadingSetting t) {
            base.Save(t);
        }

        /// <summary>
        /// Searches the list of bill of lading settings for a match based on the
        /// Site and returns its shipper's reference setting.
        /// </summary>
        /// <param name="siteName">Name of the site settings are being retreived for.</param>
        /// <returns></returns>
        public string GetBOLShippersReferenceSetting(string siteName) {
            // A null or empty site, or no matching entry, gives "OrderNumber". A matching entry
            // returns its stored value even when that value is null.
            if (string.IsNullOrEmpty(siteName)) {
                return "OrderNumber";
            }

            BillOfLadingSettingsList bolsl = GetBillOfLadingSettings();

            if (bolsl != null) {
                BillOfLadingSetting setting = bolsl.FirstOrDefault(x => x.Site.Equals(siteName, StringComparison.InvariantCultureIgnoreCase));
                if (setting != null) {
                    return setting.ShippersReference;
                }
            }

            return "OrderNumber";
        }

        /// <summary>
        /// Searches the list of bill of lading settings for a match based on the
        /// Site and returns its consignee's reference setting.
        /// </summary>
        /// <param name="siteName">Name of the site settings are being retreived for.</param>
        /// <returns></returns>
        public string GetBOLConsigneesReferenceSetting(string siteName) {
            // Same rules as the shipper's reference, with "ShipToReference" as the default.
            if (string.IsNullOrEmpty(siteName)) {
                return "ShipToReference";
            }

            BillOfLadingSettingsList bolsl = GetBillOfLadingSettings();

            if (bolsl != null) {
                BillOfLadingSetting setting = bolsl.FirstOrDefault(x => x.Site.Equals(siteName, StringComparison.InvariantCultureIgnoreCase));
                if (setting != null) {
                    return setting.ConsigneesReference;
                }
            }

            return "ShipToReference";
        }

        /// <summary>
        /// Replaces the cached JSON lookup with BOLSettingsHelper. Any T other than
        /// BillOfLadingSettingsList gets a new empty instance.
        /// </summary>
        public override T Find<T>() {
            BillOfLadingSettingsList settings = BOLSettingsHelper.GetBOLSettings();
            if ((object)settings is T) {
                return (T)(object)settings;
            }
            return new T();
        }
    }
}
