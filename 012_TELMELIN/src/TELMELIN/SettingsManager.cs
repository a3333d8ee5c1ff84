/*
 * Stores application settings as Name/Subject/Value records in a LiteDB file next to the
 * executable, reached through one lazily created shared instance. Creating that instance adds a
 * unique index on Name and Subject and inserts each built-in default that is not yet stored, so
 * saved values are kept. Every read and write opens the database file for that call only and
 * closes it again. Callers such as NetGainServer read values by subject and name, and get an empty
 * string when none is stored.
 */
using System;
using System.IO;
using LiteDB;

namespace TELMELIN
{
    internal sealed class SettingsManager
    {
        #region private constructor
        /// <summary>
        /// Private, so Instance is the only way in, and construction seeds the database before any
        /// lookup runs.
        /// </summary>
        private SettingsManager()
        {
            this.Initialize();
        }
        #endregion

        #region private static variables

        private static SettingsManager instance = null;
        private static readonly object instanceLock = new object();
        /// <summary>
        /// Seeded as text into the ClientManagerPort and RelayRemotePort records.
        /// </summary>
        private static int DEFAULT_CLIMGR_PORT = 50261;
        private static int DEFAULT_HOSTCONNECTOR_PORT = 31489;

        #endregion

        #region public static variables

        public static SettingsManager Instance
        {
            get
            {
                // The lock keeps two threads from both seeing null and running Initialize twice.
                // The first access pays for opening and seeding the database.
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new SettingsManager();
                    }
                }
                return instance;
            }
        }

        #endregion
 
        #region instance methods

        public string GetPropertyValue(string subject, string name)
        {
            var property = this.GetProperty(subject, name);
            // A missing record yields an empty string rather than null, which callers that
            // TryParse the result handle as a failed parse.
            return property != null ? property.Value : string.Empty;
        }

        private Property GetProperty(string subject, string name)
        {
            using (var db = new LiteDatabase(DbName))
            {
                var collection = db.GetCollection<Property>("Properties");
                // Matches on both Name and Subject, and the unique index allows at most one match.
                var result = collection.FindOne(Query.And(Query.EQ("Name", name), Query.EQ("Subject", subject)));
                return result;
            }
        }

        public void SetProperty(string subject, string name, string value)
        {
            // The lookup and the write use separate database openings. When a record exists, only
            // its Value changes, and its existing Id identifies the document that Update replaces.
            var property = this.GetProperty(subject, name);
            if(property != null)
            {
                property.Value = value;
            }

            using (var db = new LiteDatabase(DbName))
            {
                var collection = db.GetCollection<Property>("Properties");
                collection.Update(property);
            }
        }

        private void Initialize()
        {
            using (var db = new LiteDatabase(DbName))
            {
                var collection = db.GetCollection<Property>("Properties");
                // The unique index over the Name and Subject pair rejects a second record with the
                // same pair.
                collection.EnsureIndex(x => new { x.Name, x.Subject }, true);

                foreach(var property in new Property[] 
                {
                    new Property
                    { 
                        Name = "LabelOutputMode", 
                        Value = "LabelPrinter", 
                        Subject = "Peripheral" 
                    },
                    new Property
                    {
                        Name = "SimulateWeight",
                        Value = "false",
                        Subject = "Peripheral"
                    },
                    new Property
                    {
                        Name = "SimulateDimensions",
                        Value = "false",
                        Subject = "Peripheral"
                    },
                    new Property
                    { 
                        Name = "RelayRemoteHost", 
                        Value = "localhost", 
                        Subject = "DsHostConnector"
                    },
                    new Property 
                    { 
                        Name = "RelayRemotePort", 
                        Value = DEFAULT_HOSTCONNECTOR_PORT.ToString(), 
                        Subject = "DsHostConnector" 
                    },
                    new Property 
                    { 
                        Name = "ClientManagerPort", 
                        Value = DEFAULT_CLIMGR_PORT.ToString(), 
                        Subject = "ClientManagerPort" 
                    }
                })
                {
                    // A default is inserted only when no record with its Name and Subject exists,
                    // so a restart never overwrites a changed value. A new entry added to this
                    // list is seeded on the next start.
                    var exisitingProp = collection.FindOne(Query.And(Query.EQ("Name", property.Name), Query.EQ("Subject", property.Subject)));
                    if (exisitingProp == null)
                    {
                        collection.Insert(property);
                    }
                }
            }
        }
        
        #endregion

        #region Private Methods

        private string DbName
        {
            get
            {
                // The file is named after the app domain: for example, TELMELIN.exe gives
                // TELMELIN.db in the base directory.
                var fName = Path.ChangeExtension(AppDomain.CurrentDomain.FriendlyName, "db");
                // BaseDirectory is the application folder, so the file sits beside the executable
                // whatever the current working directory is.
                var result = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fName);

                return result;
            }
        }

        #endregion
    }
}
