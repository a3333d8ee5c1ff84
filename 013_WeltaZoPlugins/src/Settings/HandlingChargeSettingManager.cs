/*
 * Handling charge settings exist in two forms: rows in rstHandlingChargeSettings, one per site,
 * carrier and service, and a JSON copy of the whole list stored through the cached
 * application-object base. Save applies deletions and upserts to the table, then stores the
 * remaining list as the application object. Reads go through Find, which prefers the base's cached
 * JSON copy and reads the table only when the base yields null. GetHandlingChargeSetting then
 * matches an exact service or falls back to the "ALL" service for that site and carrier.
 */
using System;
using System.Data.OleDb;
using System.Linq;
using System.Web;
using System.Web.Caching;

namespace WeltaZo.Plugins.Settings {
    public sealed class HandlingChargeSettingManager : CachedApplicationObjectManager {

        /// <summary>
        /// Separate cache entry for the list read from the table, distinct from the per-type entry
        /// the base class keeps; this class never replaces or removes it.
        /// </summary>
        private static readonly Cache theCache = HttpRuntime.Cache;
        private static readonly string CacheKey = "HandlingCharge.Settings.Plugins.WeltaZo";
        private static readonly object objLock = new object();

        public HandlingChargeSettingManager() {
        }

        /// <summary>
        /// Top level public entry to get the handling charge settings. It simply calls
        /// the private method.
        /// </summary>
        /// <returns></returns>
        public HandlingChargeSettingsList GetHandlingChargeSettings() {
            return LoadHandlingChargeSettingList();
        }

        public override T Find<T>() {
            T f = base.Find<T>();
            // The cached base returns null only for a T not marked serializable that Save has not
            // cached; otherwise it gives the stored JSON copy or an empty new T().
            if (f != null) {
                return f;
            }

            HandlingChargeSettingsList hcsec = LoadSettingsFromNamedTable();

            // T needs a constructor taking one argument compatible with the loaded list, or
            // CreateInstance throws MissingMethodException.
            return (T)Activator.CreateInstance(typeof(T), new object[] { hcsec });
        }

        /// <summary>
        /// Main method called here and from other classes to load the carrier/service/site settings.
        /// The settings are cached for quick retrieval.
        /// </summary>
        /// <returns></returns>
        private HandlingChargeSettingsList LoadHandlingChargeSettingList() {
            return Find<HandlingChargeSettingsList>();
        }

        private void Save(HandlingChargeSetting setting) {
            // Update-or-insert inside one transaction; the serializable hint keeps the locks taken
            // by the update until commit, and the insert runs only when the update matched no row.
            const string updateSQL = @"
begin tran
update rstHandlingChargeSettings with (serializable) SET
	Level = ?,
	Type = ?,
	Amount = ?
WHERE
	SiteName = ? AND
	CarrierAbbreviation = ? AND
	Service = ?
if @@rowcount = 0 BEGIN
	INSERT INTO rstHandlingChargeSettings(SiteName,CarrierAbbreviation,Service,Level,Type,Amount)
	VALUES (?,?,?,?,?,?)
	END
COMMIT TRAN
";
            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo)) {
                connection.Open();
                using (OleDbCommand command = new OleDbCommand(updateSQL, connection)) {
                    // Parameters bind by position: six for the update (new values, then the key),
                    // then six for the insert in its column order.
                    command.Parameters.AddWithValue("@UpdateLevel", setting.Level);
                    command.Parameters.AddWithValue("@UpdateType", setting.Type);
                    command.Parameters.AddWithValue("@UpdateAmount", setting.Amount);
                    command.Parameters.AddWithValue("@UpdateSiteName", setting.Site);
                    command.Parameters.AddWithValue("@UpdateCarrierAbbreviation", setting.Carrier);
                    command.Parameters.AddWithValue("@UpdateService", setting.Service);

                    command.Parameters.AddWithValue("@InsertSiteName", setting.Site);
                    command.Parameters.AddWithValue("@InsertCarrierAbbreviation", setting.Carrier);
                    command.Parameters.AddWithValue("@InsertService", setting.Service);
                    command.Parameters.AddWithValue("@InsertLevel", setting.Level);
                    command.Parameters.AddWithValue("@InsertType", setting.Type);
                    command.Parameters.AddWithValue("@InsertAmount", setting.Amount);

                    command.ExecuteNonQuery();
                }
            }
        }
        
        /// <summary>
        /// Removes the row with the same site, carrier and service; when none exists the statement
        /// affects no rows.
        /// </summary>
        private void Delete(HandlingChargeSetting setting) {
            const string deleteSQL = @"
DELETE FROM rstHandlingChargeSettings 
WHERE SiteName = ? AND
	CarrierAbbreviation = ? AND
	Service = ?
";
            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo)) {
                connection.Open();
                using (OleDbCommand command = new OleDbCommand(deleteSQL, connection)) {
                    command.Parameters.AddWithValue("@SiteName", setting.Site);
                    command.Parameters.AddWithValue("@CarrierAbbreviation", setting.Carrier);
                    command.Parameters.AddWithValue("@Service", setting.Service);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// The type parameter is named HandlingChargeSetting and hides the class of that name; any
        /// argument that is not a HandlingChargeSettingsList is ignored.
        /// </summary>
        public override void Save<HandlingChargeSetting>(HandlingChargeSetting t) {
            HandlingChargeSettingsList hcsl = t as HandlingChargeSettingsList;
            if (hcsl == null) {
                return;
            }

            // Deletions run first, and deleted items are left out of the list stored afterwards.
            foreach (Settings.HandlingChargeSetting item in hcsl.Where(x => x.ChangeOperation == HandlingChargeSettingChangeOperation.Delete)) {
                Delete(item);
            }

            // Items marked Save are upserted one at a time, each on its own connection; items with
            // any other ChangeOperation are neither upserted nor deleted but still stay in the
            // stored list.
            foreach (Settings.HandlingChargeSetting item in hcsl.Where(x => x.ChangeOperation == HandlingChargeSettingChangeOperation.Save)) {
                Save(item);
            }

            // Store it as an application object, for fast caching
            base.Save(new HandlingChargeSettingsList(hcsl.Where(x => x.ChangeOperation != HandlingChargeSettingChangeOperation.Delete)));
        }

        /// <summary>
        /// Searches the cached list of handling charge settings for a match based on the
        /// site, carrier, and service name.
        /// </summary>
        /// <param name="siteName">Name of the site settings are being retreived for</param>
        /// <param name="carrier">Carrier abbreviation to find settings for</param>
        /// <param name="service">Service name to find settings for</param>
        /// <returns>Matching HandlingChargeSetting or null if there is no matching setting</returns>
        public HandlingChargeSetting GetHandlingChargeSetting(string siteName, string carrier, string service) {
            HandlingChargeSettingsList probs = GetHandlingChargeSettings();

            if (probs != null) {
                // All three keys compare case-insensitively, and the first exact match wins.
                HandlingChargeSetting setting = probs.FirstOrDefault(x => x.Site.Equals(siteName, StringComparison.InvariantCultureIgnoreCase) && x.Carrier.Equals(carrier, StringComparison.InvariantCultureIgnoreCase) && x.Service.Equals(service, StringComparison.InvariantCultureIgnoreCase));
                if (setting == null) { // try a default
                    // Example: site "Main", carrier "UPS", service "Ground" with no exact row
                    // picks the row for Main, UPS and "ALL", or null if that row is missing too.
                    setting = probs.FirstOrDefault(x => x.Site.Equals(siteName, StringComparison.InvariantCultureIgnoreCase) && x.Carrier.Equals(carrier, StringComparison.InvariantCultureIgnoreCase) && x.Service.Equals("ALL", StringComparison.InvariantCultureIgnoreCase));
                    return setting;
                } else {
                    return setting;
                }
            }

            return null;
        }

        /// <summary>
        /// Loads the handling charge settings from the rstHandlingChargeSettings table
        /// and caches them.
        /// </summary>
        /// <returns></returns>
        private HandlingChargeSettingsList LoadSettingsFromNamedTable() {
            // The static lock makes concurrent first reads query the table once; after that the
            // cached list is returned to every caller.
            lock (objLock) {
                object maybeCache = theCache[CacheKey.ToString()];
                if (maybeCache == null) {
                    maybeCache = DoLoadSettingsFromNamedTable();
                    theCache.Insert(CacheKey, maybeCache, null, System.Web.Caching.Cache.NoAbsoluteExpiration, System.Web.Caching.Cache.NoSlidingExpiration, CacheItemPriority.Normal, null);
                }
                return (HandlingChargeSettingsList)maybeCache;
            }
        }

        private HandlingChargeSettingsList DoLoadSettingsFromNamedTable() {
            HandlingChargeSettingsList hcsec = new HandlingChargeSettingsList();

            string sql = 
                @"select * FROM rstHandlingChargeSettings";
            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo)) {
                connection.Open();
                using (OleDbCommand command = new OleDbCommand(sql, connection)) {
                    using (OleDbDataReader reader = command.ExecuteReader()) {
                        while (reader.Read()) {
                                // Every column is read with ToString, so NULL values become empty
                                // strings and Amount stays text.
                                hcsec.Add(new Settings.HandlingChargeSetting() {
                                    Site = reader["SiteName"].ToString(),
                                    Carrier = reader["CarrierAbbreviation"].ToString(),
                                    Service = reader["Service"].ToString(),
                                    Level = reader["Level"].ToString(),
                                    Type = reader["Type"].ToString(),
                                    Amount = reader["Amount"].ToString()
                                });
                        }
                    }
                }
            }

            return hcsec;
        }
    }
}
