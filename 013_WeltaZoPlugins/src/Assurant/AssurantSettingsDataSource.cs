/*
 * A lazily created singleton that reads and writes settings in the WeltaZo database. It covers
 * connection settings through AssurantSettingManager, numeric limits and logging flags stored as
 * name/value text rows in AssurantLimits, supported countries in AssurantServiceAreas, rule rows
 * in AssurantConditions and per-package records in AssurantSummary. Most methods open a
 * ConnectionHelper for one statement and dispose it before returning, so no connection is shared
 * between calls. The cached hasData flag says whether any enabled condition exists: AddCondition
 * and UpdateCondition set it directly, while RemoveCondition and the first read of HasData
 * recount. Text values pass through ConvertToBool and ConvertToDecimal, which fall back to false
 * and zero.
 */
using WeltaZo.Plugins.Data;
using WeltaZo.Plugins.Data.Dapper;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Plugins.Settings;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;

namespace WeltaZo.Plugins.Assurant
{
    public sealed class AssurantSettingsDataSource
    {
        /// <summary>
        /// Null until first computed. Afterwards it changes only through the condition methods of
        /// this instance, so edits made elsewhere in the database are not seen until
        /// RemoveCondition recounts.
        /// </summary>
        private bool? hasData;

        private static AssurantSettingsDataSource instance = null;
        /// <summary>
        /// Guards creation of the single instance only. The other members take no lock.
        /// </summary>
        private static readonly object instanceLock = new object();


        private AssurantSettingsDataSource()
        {
        }

        public static AssurantSettingsDataSource Instance
        {
            get
            {
                // Without the lock, two threads reading Instance at the same time could each
                // construct an instance and get different objects.
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new AssurantSettingsDataSource();
                    }
                }

                return instance;
            }
        }

        public bool HasData
        {
            get
            {
                // The first read runs a query for enabled conditions. Later reads return the
                // cached value without touching the database.
                if (!hasData.HasValue)
                {
                    ReloadHasdataValue();

                }
                return hasData.Value;
            }
        }


        public AssurantConnection GetConnectionSettings()
        {
            // A new manager is created on every call, and nothing is cached here.
            var manager = new AssurantSettingManager();
            return manager.Find<AssurantConnection>();
        }

        public void UpdateSettings(AssurantConnection connectionSettings)
        {
            var manager = new AssurantSettingManager();
            manager.Save(connectionSettings);
        }


        /// <summary>
        /// Get standard limits
        /// </summary>
        /// <returns></returns>
        public Limits GetLimits()
        {
            // Nine statements run in one batch, and each yields its own result set. Their order
            // must match the nine Read calls below, because the grid reader hands back result sets
            // strictly in sequence. Swapping two lines here would swap the two rates. A missing
            // name gives an empty set, which FirstOrDefault turns into null and ConvertToDecimal
            // into 0. For example, with no 'DomesticRate' row, DomesticRate is 0.
            string query = @"
                        SELECT Value FROM AssurantLimits WHERE Name = 'MaxDeclaredValue';
                        SELECT Value FROM AssurantLimits WHERE Name = 'DomesticRate';
                        SELECT Value FROM AssurantLimits WHERE Name = 'DomesticPurchaseProtectionRate';
                        SELECT Value FROM AssurantLimits WHERE Name = 'DomesticReturnProtectionRate';
                        SELECT Value FROM AssurantLimits WHERE Name = 'DomesticPurchaseAndReturnProtectionRate';
                        SELECT Value FROM AssurantLimits WHERE Name = 'InternationalRate';
                        SELECT Value FROM AssurantLimits WHERE Name = 'InternationalPurchaseProtectionRate';
                        SELECT Value FROM AssurantLimits WHERE Name = 'InternationalReturnProtectionRate';
                        SELECT Value FROM AssurantLimits WHERE Name = 'InternationalPurchaseAndReturnProtectionRate';
                        ";

            using (var connection = new ConnectionHelper(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                using (var reader = connection.Current.QueryMultiple(query))
                {
                    // C# evaluates object-initializer assignments in the order written, and each
                    // Read consumes the next result set. The property order is therefore what maps
                    // each query to its field.
                    return new Limits()
                    {
                        MaxDeclaredValue = this.ConvertToDecimal(reader.Read<string>().FirstOrDefault()),
                        DomesticRate = this.ConvertToDecimal(reader.Read<string>().FirstOrDefault()),
                        DomesticPurchaseProtectionRate = this.ConvertToDecimal(reader.Read<string>().FirstOrDefault()),
                        DomesticReturnProtectionRate = this.ConvertToDecimal(reader.Read<string>().FirstOrDefault()),
                        DomesticPurchaseAndReturnProtectionRate = this.ConvertToDecimal(reader.Read<string>().FirstOrDefault()),
                        InternationalRate = this.ConvertToDecimal(reader.Read<string>().FirstOrDefault()),
                        InternationalPurchaseProtectionRate = this.ConvertToDecimal(reader.Read<string>().FirstOrDefault()),
                        InternationalReturnProtectionRate = this.ConvertToDecimal(reader.Read<string>().FirstOrDefault()),
                        InternationalPurchaseAndReturnProtectionRate = this.ConvertToDecimal(reader.Read<string>().FirstOrDefault()),
                    };
                }
            }
        }
        public bool ConditionLoggingIsEnabled()
        {
            // A missing row or any text outside ConvertToBool's accepted list reads as false.
            string query = "select Value from AssurantLimits WHERE Name = 'EnableConditionLogging'";

            using (var connection = new ConnectionHelper(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                return this.ConvertToBool(connection.Current.Query<string>(query).FirstOrDefault());
            }
        }

        public void EnableConditionLogging(bool enable)
        {
            // No row is inserted when the name is absent. The update then affects nothing, and
            // ConditionLoggingIsEnabled keeps returning false.
            string query = "UPDATE AssurantLimits SET Value = @Value WHERE Name = 'EnableConditionLogging'";

            using (var connection = new ConnectionHelper(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                connection.Current.Execute(query, new { Value = enable });
            }
        }

        public bool TransactionLoggingIsEnabled()
        {
            string query = "select Value from AssurantLimits WHERE Name = 'EnableTransactionLogging'";

            using (var connection = new ConnectionHelper(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                return this.ConvertToBool(connection.Current.Query<string>(query).FirstOrDefault());
            }
        }

        public void EnableTransactionLogging(bool enable)
        {
            string query = "UPDATE AssurantLimits SET Value = @Value WHERE Name = 'EnableTransactionLogging'";

            using (var connection = new ConnectionHelper(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                connection.Current.Execute(query, new { Value = enable });
            }
        }

        /// <summary>
        /// Accepts only T, TRUE, Y, YES, ON or 1, in any letter case. For example, "yes" is true,
        /// while "0", "2", "no", empty, null and DBNull are all false.
        /// </summary>
        private bool ConvertToBool(object value)
        {
            if (value != null && value != DBNull.Value)
            {
                string sValue = value.ToString();
                if (!string.IsNullOrEmpty(sValue))
                {
                    if (new string[] { "T", "TRUE", "Y", "YES", "ON", "1" }.Contains(sValue.ToString(), StringComparer.InvariantCultureIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Null, DBNull, empty and unparsable text all become 0. Parsing uses the current culture,
        /// so "12.50" is 12.50 where the decimal separator is a period. The text "abc" gives 0,
        /// because TryParse leaves the out value at zero when it fails.
        /// </summary>
        private decimal ConvertToDecimal(object value)
        {
            if (value != null && value != DBNull.Value)
            {
                string stringInput = value.ToString();
                if (string.IsNullOrEmpty(stringInput))
                {
                    return decimal.Zero;
                }

                decimal outVal = default(decimal);
                decimal.TryParse(stringInput, out outVal);
                return outVal;
            }
            return decimal.Zero;
        }

        /// <summary>
        /// Is supported country
        /// </summary>
        /// <param name="country">Country</param>
        /// <returns>Returns true if Assurant covers the country, otherwise false</returns>
        public bool IsSupportCountry(string country)
        {
            // Resolves the free-form country to its ISO alpha-2 code through CountryHelper, with
            // false as the second argument. It then checks that code against the service-area
            // table.
            var countryInfo = CountryHelper.GetCountryInfo(country, false);
            return IsSupportCountryIsoAlpha2(countryInfo.IsoAlpha2);

        }

        /// <summary>
        /// Is supported country
        /// </summary>
        /// <param name="isoAlpha2">Country ISO Alpha2</param>
        /// <returns>Returns true if Assurant covers the country, otherwise false</returns>
        private bool IsSupportCountryIsoAlpha2(string isoAlpha2)
        {
            // A country counts as supported only when a matching row has a non-empty CountryName.
            // A matching row whose CountryName is null or empty reads as unsupported.
            string query = @"SELECT TOP 1 CountryName FROM AssurantServiceAreas WHERE IsoAlpha2 = @IsoAlpha2";

            using (var connection = new ConnectionHelper(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                string found = connection.Current.Query<string>(query, new { isoAlpha2 }).FirstOrDefault();
                if (found != null && found.Length > 0)
                {
                    return true;
                }
            }

            return false;
        }

        public IEnumerable<AssurantServiceArea> GetCountries()
        {
            // Returns every service-area row with no filter, including any with an empty
            // CountryName.
            string query = @"SELECT * FROM AssurantServiceAreas";

            using (var connection = new ConnectionHelper(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                return connection.Current.Query<AssurantServiceArea>(query);
            }
        }


        public void AddCondition(AssurantCondition condition)
        {
            // AssurantConditionID is not among the columns written.
            string query = @"INSERT INTO AssurantConditions (SiteName, Carrier, Service, Condition, Operator, Value, MinimumDeclaredValue, BundleId, TransactionReference, ReportingReference, Enabled, Description, DeclaredValueType) VALUES (@SiteName, @Carrier, @Service, @Condition, @Operator, @Value, @MinimumDeclaredValue, @BundleId, @TransactionReference, @ReportingReference, @Enabled, @Description, @DeclaredValueType)";
            using (var connection = new ConnectionHelper(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                connection.Current.Execute(query, condition);
            }
            // Marks data present without a query and without looking at condition.Enabled. Only a
            // recount through ReloadHasdataValue reflects disabled rows.
            this.hasData = true;
        }

        public void UpdateCondition(AssurantCondition condition)
        {
            // Matches on AssurantConditionID. An ID with no row updates nothing and raises no
            // error.
            string query = @"UPDATE AssurantConditions SET SiteName = @SiteName, Carrier = @Carrier, Service = @Service, Condition = @Condition, Operator = @Operator, Value = @Value, MinimumDeclaredValue = @MinimumDeclaredValue, BundleId = @BundleId, TransactionReference = @TransactionReference, ReportingReference = @ReportingReference, Enabled = @Enabled, Description = @Description, DeclaredValueType = @DeclaredValueType WHERE AssurantConditionID = @AssurantConditionID";

            using (var connection = new ConnectionHelper(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                connection.Current.Execute(query, condition);
            }
            this.hasData = true;
        }

        public void RemoveCondition(int id)
        {
            using (var connection = new ConnectionHelper(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                connection.Current.Execute("DELETE FROM AssurantConditions WHERE AssurantConditionID = @ID", new { ID = id });
            }
            // A delete may remove the last enabled condition, so the flag is recounted rather than
            // set.
            ReloadHasdataValue();
        }

        public AssurantCondition GetConditionByID(int id)
        {
            string query = @"SELECT * FROM AssurantConditions WHERE AssurantConditionID = @ID";
            using (var connection = new ConnectionHelper(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                // Returns null when no row has that ID. Unlike GetConditions, disabled rows are
                // returned too.
                return connection.Current.Query<AssurantCondition>(query, new { ID = id }).FirstOrDefault();
            }
        }

        public IEnumerable<AssurantCondition> GetConditions()
        {
            // Only enabled rows are returned. ReloadHasdataValue relies on this filter for its
            // count.
            string query = @"SELECT * FROM AssurantConditions WHERE Enabled = 1";

            using (var connection = new ConnectionHelper(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                return connection.Current.Query<AssurantCondition>(query);
            }
        }
        /// <summary>
        /// Calls a stored procedure through OleDb with the raw Connections.WeltaZo string, not
        /// through ConnectionHelper. OleDb binds stored-procedure parameters by position and
        /// ignores their names. The three AddWithValue calls must therefore stay in the procedure's
        /// declared order.
        /// </summary>
        public AssurantPagedData GetFilteredConditions(string filterText, int pageBegin, int pageEnd)
        {
            string query = "pelreto_FilterAssurantConditions";

            using (var connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();

                using (OleDbCommand com = new OleDbCommand(query, connection))
                {
                    com.CommandType = CommandType.StoredProcedure;
                    com.Parameters.AddWithValue("@criteria", filterText);
                    com.Parameters.AddWithValue("@pageBegin", pageBegin);
                    com.Parameters.AddWithValue("@pageEnd", pageEnd);
                    using (OleDbDataReader reader = com.ExecuteReader())
                    {
                        AssurantPagedData fin = new AssurantPagedData();
                        var aconditions = new List<AssurantCondition>();
                        // Maps the first result set row by row, by hand. Enum.Parse throws when
                        // the Operator or DeclaredValueType text names no member, so one bad row
                        // aborts the whole page.
                        while (reader.Read())
                        {
                            var myobj = new AssurantCondition();

                            myobj.AssurantConditionID = Convert.ToInt32(reader["AssurantConditionID"]);
                            // A DBNull column turns into an empty string through ToString. Text
                            // fields therefore come back as "" rather than null.
                            myobj.BundleId = reader["BundleId"].ToString();
                            myobj.Carrier = reader["Carrier"].ToString();
                            myobj.Condition = reader["Condition"].ToString();
                            myobj.Description = reader["Description"].ToString();
                            // Enabled and MinimumDeclaredValue go through the same converters as
                            // the settings, so unreadable values become false and 0.
                            myobj.Enabled = this.ConvertToBool(reader["Enabled"]);
                            myobj.MinimumDeclaredValue = this.ConvertToDecimal(reader["MinimumDeclaredValue"]);
                            myobj.Operator = (ConditionOperators)Enum.Parse(typeof(ConditionOperators), reader["Operator"].ToString());
                            myobj.ReportingReference = reader["ReportingReference"].ToString();
                            myobj.Service = reader["Service"].ToString();
                            myobj.SiteName = reader["SiteName"].ToString();
                            myobj.TransactionReference = reader["TransactionReference"].ToString();
                            myobj.Value = reader["Value"].ToString();
                            myobj.DeclaredValueType = (DeclaredValueType)Enum.Parse(typeof(DeclaredValueType), reader["DeclaredValueType"].ToString());

                            aconditions.Add(myobj);
                        }
                        // The second result set carries the total row count in its first column.
                        // For example, a page of 10 rows may come with a total of 57.
                        reader.NextResult();
                        reader.Read();
                        fin.data = aconditions;
                        // An unboxing cast, which succeeds only if the procedure returns the count
                        // as a 32-bit integer.
                        fin.TotalRecords = (int)reader[0];

                        return fin;
                    }
                }
            }
        }

        public IEnumerable<AssurantCondition> GetConditions(string siteName, string carrierAbbreviation, string siteServiceCode)
        {
            // '--ALL--' in a column acts as a wildcard for that field. For example, site "A",
            // carrier "C1" and service "S9" match a row with SiteName '--ALL--', Carrier 'C1' and
            // Service '--ALL--'. They do not match a row whose Carrier is 'C2'.
            string query = @"SELECT * FROM AssurantConditions 
                            WHERE 
	                            (SiteName = @SiteName OR SiteName = '--ALL--') AND
	                            (Carrier = @Carrier OR Carrier = '--ALL--') AND 
	                            (Service = @Service OR Service = '--ALL--') AND
                                Enabled = 1";

            using (var connection = new ConnectionHelper(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                return connection.Current.Query<AssurantCondition>(query, new { SiteName = siteName, Carrier = carrierAbbreviation, Service = siteServiceCode });
            }
        }



        public AssurantSummary GetAssurantSummary(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
        {
            using (var connection = new ConnectionHelper(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                // COALESCE treats a null IsVoid as not voided, so voided records are skipped. When
                // several live rows match, the first is returned. When none match, the result is
                // null.
                return connection.Current.Query<AssurantSummary>("SELECT * FROM AssurantSummary WHERE SiteName = @SiteName AND OrderNumber = @OrderNumber AND ShipmentNumber = @ShipmentNumber AND PackageNumber = @PackageNumber AND COALESCE(IsVoid, 0) = 0", 
                        new {siteName, orderNumber, shipmentNumber, packageNumber}).FirstOrDefault();
            }
        }

        public void RecordAssurantSummary(AssurantSummary summary)
        {
            using (var connection = new ConnectionHelper(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                // IsVoid and VoidDateTime are not written, so new rows take the table's defaults.
                // A null IsVoid still counts as live in GetAssurantSummary.
                connection.Current.Execute("INSERT INTO AssurantSummary (SiteName, OrderNumber, ShipmentNumber, PackageNumber, TotalDeclaredValue, TransactionID, TransactionDateTime, TrackingNumber, BundleId, Reference1, Reference2, Rate) " +
                    "VALUES  (@SiteName, @OrderNumber, @ShipmentNumber, @PackageNumber, @TotalDeclaredValue, @TransactionID, @TransactionDateTime, @TrackingNumber, @BundleId, @Reference1, @Reference2, @Rate)", summary);
            }
        }

        public void VoidAssurantSummary(AssurantSummary summary)
        {
            // Stamps local time only when the caller left VoidDateTime unset, and does so on the
            // caller's object. IsVoid is written exactly as the caller set it.
            if (!summary.VoidDateTime.HasValue)
            {
                summary.VoidDateTime = DateTime.Now;
            }

            using (var connection = new ConnectionHelper(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                // TransactionID is part of the key, so only the row for that transaction is
                // changed. A mismatch updates nothing.
                connection.Current.Execute("UPDATE AssurantSummary SET IsVoid = @IsVoid, VoidDateTime = @VoidDateTime " +
                    "WHERE SiteName = @SiteName AND OrderNumber = @OrderNumber AND ShipmentNumber = @ShipmentNumber AND PackageNumber = @PackageNumber AND TransactionID = @TransactionID", summary);
            }
        }

        /// <summary>
        /// Counts enabled conditions through GetConditions. For example, a table holding only
        /// disabled rows sets hasData to false.
        /// </summary>
        private void ReloadHasdataValue()
        {
            var conlist = this.GetConditions();
            if (conlist != null && conlist.Count() > 0)
            {
                hasData = true;

            }
            else
            {
                hasData = false;
            }

        }

    }
}
