/*
 * Looks up per-workstation packing options in rstPackingSettings over OLE DB and keeps each result
 * in a static dictionary for the life of the process. The first call for a workstation queries the
 * database. Later calls return the cached object until RemoveSettingsFromCache drops that entry,
 * so an entry must be removed after its row changes for the change to be seen. A workstation
 * without a row is cached too and is marked as not a packing station.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;

namespace WeltaZo.Plugins.Settings
{
    public static class PackingSettingsHelper
    {
        /// <summary>
        /// Shared by all callers and keyed by workstation name with the default case-sensitive
        /// string comparison.
        /// </summary>
        static readonly Dictionary<string, PackingSetting> settingsCache = new Dictionary<string, PackingSetting>();

        public class PackingSetting
        {
            public string WorkstationName { get; set; }
            public bool PreventShippingWithUnpackedItems { get; set; }
            public bool AllowOverpack { get; set; }
            public bool IsPackingStation { get; set; } = true;
        }

        public static PackingSetting GetSettings(string workstationName)
        {
            if (settingsCache.ContainsKey(workstationName))
                return settingsCache[workstationName];

            PackingSetting setting = new PackingSetting();

            string query = @"
                            select 
                                WorkstationName,
                                PreventShippingWithUnpackedItems,
                                AllowOverpack
                            from 
                                rstPackingSettings
                            WHERE WorkstationName = ?
                            ";
            using (var conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(query, conn))
                {

                    // OLE DB binds ? placeholders by position, so only the order of parameters
                    // matters, not this name.
                    cmd.Parameters.AddWithValue("@WorkstationName", workstationName);


                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            setting.WorkstationName = reader["WorkstationName"].ToString();
                            setting.IsPackingStation = true;
                            setting.PreventShippingWithUnpackedItems = Convert.ToBoolean(reader["PreventShippingWithUnpackedItems"]);
                            setting.AllowOverpack = Convert.ToBoolean(reader["AllowOverpack"]);
                        }
                        else
                        {
                            // When no row matches, the result is marked as not a packing station
                            // and both option flags keep their default of false.
                            setting.WorkstationName = workstationName;
                            setting.IsPackingStation = false;
                        }
                    }
                }

             // The same object is handed to every later caller, so a change one caller makes to it
             // is seen by all of them.
             settingsCache.Add(workstationName, setting);
             return setting;
            }
        }

        public static void RemoveSettingsFromCache(string workstationName)
        {
            settingsCache.Remove(workstationName);
        }
    }
}
