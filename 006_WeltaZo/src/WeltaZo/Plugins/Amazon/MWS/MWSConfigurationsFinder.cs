/*
 * Builds the MWSConfigurations object and keeps one shared copy in the ASP.NET runtime cache. Find
 * returns the cached instance; when the entry is absent it calls Load under a lock and stores the
 * result with a 45-minute absolute expiry. Reset drops the entry so the next Find reloads. Load
 * combines the two keys obtained through Connections.NamedConnection, an optional app setting for
 * transaction logging, and name/value rows from the AMZ_MWS_PROPERTY table. Three small converters
 * turn the stored text into a date and time spans.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.OleDb;
using System.Linq;
using System.Web;
using WeltaZo.Plugins.Helpers;

namespace WeltaZo.Plugins.Amazon.MWS
{
    public sealed class MWSConfigurationsFinder
    {
        #region Member Veriables
        /// <summary>
        /// Name of the appSettings entry that switches the transaction log on.
        /// </summary>
        static readonly string AMZ_MWS_LOG = "LogAmzMwsMessages";
        public static string AWS_ACCESSS_KEY_NAME = "AMZ.MWS.AWSACCESSKEY";
        public static string SECRET_KEY_NAME = "AMZ.MWS.SECRETKEY";
        private static readonly System.Web.Caching.Cache theCache = HttpRuntime.Cache;
        private static string CacheKey = "WeltaZo.Amazon.MWS.MWSConfiguration";
        #endregion

        private MWSConfigurationsFinder()
        {
        }

        public static MWSConfigurations Find()
        {
            // An interned string is one shared object for the whole process, so locking on it
            // makes concurrent callers wait while one of them loads, instead of each querying the
            // database.
            lock (string.Intern(CacheKey))
            {
                object Configurations = theCache[CacheKey.ToString()];
                if (Configurations == null)
                {
                    Configurations = Load();
                    // The expiry is absolute, so the entry is dropped 45 minutes after insertion
                    // however often it is read, and stored changes take effect within that time
                    // even without Reset.
                    theCache.Insert(CacheKey.ToString(), Configurations, null, DateTime.Now.AddMinutes(45), System.Web.Caching.Cache.NoSlidingExpiration);
                }

                return Configurations as MWSConfigurations;
            }
        }

        /// <summary>
        /// Removing the entry forces the next Find to run Load again, and taking the same lock
        /// keeps the removal from interleaving with a load under way.
        /// </summary>
        public static void Reset()
        {
            lock (string.Intern(CacheKey))
            {
                theCache.Remove(CacheKey.ToString());
            }
        }

        #region Private Methods
        private static MWSConfigurations Load()
        {
            MWSConfigurations configurations = new MWSConfigurations();
            configurations.AwsAccessKey = Connections.NamedConnection(AWS_ACCESSS_KEY_NAME);
            configurations.SecretKey = Connections.NamedConnection(SECRET_KEY_NAME);

            string LogAmzMwsMessagesValue = ConfigurationManager.AppSettings[AMZ_MWS_LOG];
            // When the setting is absent, the flag keeps its default of false.
            if (LogAmzMwsMessagesValue != null)
            {
                configurations.TransactionLogEnabled = StringsAndNumbers.GetIndicator(LogAmzMwsMessagesValue);
            }
                

            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();
                // Each row holds one setting as a PropertyName/PropertyValue pair. Names that
                // match no case are ignored, and when a name appears twice the later row read
                // overwrites the earlier one.
                using (OleDbCommand command = new OleDbCommand("select * from AMZ_MWS_PROPERTY", connection))
                {
                    using (OleDbDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string property = reader["PropertyName"].ToString();
                            switch (property)
                            {
                                case "SellerId":
                                    // A NULL column turns into an empty string through ToString,
                                    // and the property getter rejects that later, on read.
                                    configurations.SellerId = reader["PropertyValue"].ToString();
                                    break;
                                case "DeveloperAccountNumber":

                                    configurations.DeveloperAccountNumber = reader["PropertyValue"].ToString();
                                    break;
                                case "CarrierAbbreviation":
                                    configurations.CarrierAbbreviation = reader["PropertyValue"].ToString();
                                    break;
                                case "AppName":
                                    configurations.AppName = reader["PropertyValue"].ToString();
                                    break;
                                case "AppVersion":
                                    configurations.AppVersion = reader["PropertyValue"].ToString();
                                    break;
                                case "ServiceURL":
                                    configurations.ServiceURL = reader["PropertyValue"].ToString();
                                    break;
                                case "AutomationServiceCode":
                                    configurations.AutomationServiceCode = reader["PropertyValue"].ToString();
                                    break;
                                case "EmailAddress":
                                    configurations.EmailAddress = reader["PropertyValue"].ToString();
                                    break;
                                case "GroupReferenceField":
                                    configurations.GroupReferenceField = reader["PropertyValue"].ToString();
                                    break;
                                case "AmazonOrderIdReferenceField":
                                    configurations.AmazonOrderIdReferenceField = reader["PropertyValue"].ToString();
                                    break;
                                case "AutomationLogDate":
                                    configurations.AutomationLogDate = ToDateTime(reader["PropertyValue"]);
                                    break;
                                case "AutomationLogTime":
                                    configurations.AutomationLogTime = TimeStringToTimeSpan(reader["PropertyValue"]);
                                    break;
                                case "AutomationLogDuration":
                                    configurations.AutomationLogDuration = MinutesToTimeSpan(reader["PropertyValue"]);
                                    break;
                            }
                        }
                    }
                }
            }

            return configurations;
        }

        /// <summary>
        /// Returns DateTime.MinValue for null, DBNull or text that DateTime.TryParse rejects, which
        /// puts the logging window in the distant past.
        /// </summary>
        private static DateTime ToDateTime(object value)
        {
            DateTime newValue = new DateTime();
            if (value != DBNull.Value && value != null && DateTime.TryParse(value.ToString(), out newValue))
            {
                return newValue;
            }

            return DateTime.MinValue;
        }

        /// <summary>
        /// Parses a time-of-day string such as "08:30" into 8 hours 30 minutes; null, DBNull or
        /// unparsable text gives a zero span.
        /// </summary>
        private static TimeSpan TimeStringToTimeSpan(object value)
        {
            TimeSpan newValue = new TimeSpan();
            if (value != DBNull.Value && value != null && TimeSpan.TryParse(value.ToString(), out newValue))
            {
                return newValue;
            }

            return new TimeSpan(0);
        }

        /// <summary>
        /// Reads a whole number of minutes. "90" becomes 1 hour 30 minutes because TimeSpan
        /// normalises the minute count, while "1.5", null or DBNull give a zero span.
        /// </summary>
        private static TimeSpan MinutesToTimeSpan(object value)
        {
            int minutes = 0;
            if (value != DBNull.Value && value != null && int.TryParse(value.ToString(), out minutes))
            {
                return new TimeSpan(0, minutes, 0);
            }

            return new TimeSpan(0);
        }
        #endregion
    }
}
