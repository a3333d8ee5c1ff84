/*
 * Reads and writes rows of the FreightOutConditions table through one shared instance, and caches
 * whether that table has any rows. The add, update and remove methods each open their own
 * connection through the Dapper connection helper. After each write they either set or recompute
 * the cached flag, so HasData follows the writes made through this instance. The plain read
 * methods map rows onto FreightOutCondition by column name. The filtered search instead calls a
 * stored procedure over OleDb, maps each column by hand and returns one page plus a total count,
 * and FilterConditionExists builds on that search to find a description already used by another
 * condition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using WeltaZo.Plugins.Data;
using System.Data.OleDb;
using WeltaZo.Plugins.Data.Dapper;

namespace WeltaZo.Plugins.FreightOut {
    /// <summary>
    /// Represents the Freight Out data source for a Freight Out action plugin, and manipulates data in the Freight Out database.
    /// </summary>
    public sealed class FreightOutDataSource {
        /// <summary>
        /// Represents the single instance of the Freight Out data source.
        /// </summary>
        private static FreightOutDataSource instance = null;

        /// <summary>
        /// Provides concurrency locking.
        /// </summary>
        private static readonly object instanceLock = new object();

        /// <summary>
        /// Represents whether the Freight Out database contains any entries.
        /// </summary>
        private bool? hasData;

        /// <summary>
        /// Constructor.
        /// </summary>
        private FreightOutDataSource() { }

        /// <summary>
        /// Provides access to the Freight Out data source in the form of a singleton pattern.
        /// </summary>
        public static FreightOutDataSource Instance {
            // The instance is created lazily under the lock, so two threads reading Instance at
            // the same moment both get the same object.
            get {
                lock (instanceLock) {
                    if (instance == null) {
                        instance = new FreightOutDataSource();
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Gets if the Freight Out database contains any entries.
        /// </summary>
        public bool HasData {
            get {
                // The flag starts null, so the first read queries the table; later reads return
                // the cached value until a write method changes it.
                if (!this.hasData.HasValue) {
                    this.ReloadHasdataValue();
                }
                return this.hasData.Value;
            }
        }

        /// <summary>
        /// Reloads the "hasData" bool.
        /// </summary>
        private void ReloadHasdataValue() {
            // Loads every row just to decide whether the table is empty; a null result is treated
            // the same as an empty one.
            IEnumerable<FreightOutCondition> conditions = this.GetConditions();
            if (conditions != null && conditions.Count() > 0) {
                this.hasData = true;
            } else {
                this.hasData = false;
            }
        }

        /// <summary>
        /// Adds an entry to the Freight Out database.
        /// </summary>
        /// <param name="condition">The entry to add.</param>
        public void AddCondition(FreightOutCondition condition) {
            // Each call opens and disposes its own connection, built from the shared WeltaZo
            // connection string after converting it to SQL form.
            using (var db = new WeltaZo.Plugins.Data.Dapper.ConnectionHelper(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo))) {
                // Dapper fills each @ parameter from the condition property of the same name;
                // FreightOutConditionID is not in the column list, so its value is left to the
                // database.
                db.Current.Execute(@"INSERT INTO FreightOutConditions (Description, ConditionType, Condition, DestinationType, Operator, ConditionValue, Carrier, BillingPrepaidPubRateAction, BillingPrepaidPubRateValue, BillingPrepaidNegRateAction, BillingPrepaidNegRateValue, BillingOtherPubRateAction, BillingOtherPubRateValue, BillingOtherNegRateAction, BillingOtherNegRateValue, Enabled, ApplyPrepaidBillingActions, ApplyOtherPartyBillingActions, BillingPrepaidPubRateMinimum, BillingPrepaidNegRateMinimum, BillingOtherPubRateMinimum, BillingOtherNegRateMinimum) VALUES (@Description, @ConditionType, @Condition, @DestinationType, @Operator, @ConditionValue, @Carrier, @BillingPrepaidPubRateAction, @BillingPrepaidPubRateValue, @BillingPrepaidNegRateAction, @BillingPrepaidNegRateValue, @BillingOtherPubRateAction, @BillingOtherPubRateValue, @BillingOtherNegRateAction, @BillingOtherNegRateValue, @Enabled, @ApplyPrepaidBillingActions, @ApplyOtherPartyBillingActions, @BillingPrepaidPubRateMinimum, @BillingPrepaidNegRateMinimum, @BillingOtherPubRateMinimum, @BillingOtherNegRateMinimum)", condition);
            }
            // A completed insert means the table holds at least one row, so the flag is set
            // without another query.
            this.hasData = true;
        }

        /// <summary>
        /// Updates an entry in the Freight Out database.
        /// </summary>
        /// <param name="condition">The entry to update.</param>
        public void UpdateCondition(FreightOutCondition condition) {
            using (var db = new WeltaZo.Plugins.Data.Dapper.ConnectionHelper(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo))) {
                // The WHERE clause matches on condition.FreightOutConditionID; the affected row
                // count that Execute returns is not checked.
                db.Current.Execute(@"UPDATE FreightOutConditions SET Description = @Description, ConditionType = @ConditionType, Condition = @Condition, DestinationType = @DestinationType, Operator = @Operator, ConditionValue = @ConditionValue, Carrier = @Carrier, BillingPrepaidPubRateAction = @BillingPrepaidPubRateAction, BillingPrepaidPubRateValue = @BillingPrepaidPubRateValue, BillingPrepaidNegRateAction = @BillingPrepaidNegRateAction, BillingPrepaidNegRateValue = @BillingPrepaidNegRateValue, BillingOtherPubRateAction = @BillingOtherPubRateAction, BillingOtherPubRateValue = @BillingOtherPubRateValue, BillingOtherNegRateAction = @BillingOtherNegRateAction, BillingOtherNegRateValue = @BillingOtherNegRateValue, Enabled = @Enabled, ApplyPrepaidBillingActions = @ApplyPrepaidBillingActions, ApplyOtherPartyBillingActions = @ApplyOtherPartyBillingActions, BillingPrepaidPubRateMinimum = @BillingPrepaidPubRateMinimum, BillingPrepaidNegRateMinimum = @BillingPrepaidNegRateMinimum, BillingOtherPubRateMinimum = @BillingOtherPubRateMinimum, BillingOtherNegRateMinimum = @BillingOtherNegRateMinimum WHERE FreightOutConditionID = @FreightOutConditionID", condition);
            }
            // Sets the flag to true without querying the table.
            this.hasData = true;
        }

        /// <summary>
        /// Removes an entry from the Freight Out database.
        /// </summary>
        /// <param name="id">The ID of the entry to remove.</param>
        public void RemoveCondition(int id) {
            using (var db = new WeltaZo.Plugins.Data.Dapper.ConnectionHelper(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo))) {
                db.Current.Execute(@"DELETE FROM FreightOutConditions WHERE FreightOutConditionID = @ID", new { ID = id });
            }
            // A delete may empty the table, so unlike add and update the flag is recomputed by
            // reading all rows.
            this.ReloadHasdataValue();
        }

        /// <summary>
        /// Gets all entries from the Freight Out database.
        /// </summary>
        /// <returns>All of the entries from the Freight Out database.</returns>
		public IEnumerable<FreightOutCondition> GetConditions() {
            using (var db = new WeltaZo.Plugins.Data.Dapper.ConnectionHelper(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo))) {
                // Every column is selected and Dapper maps each one onto the FreightOutCondition
                // property of the same name.
                return db.Current.Query<FreightOutCondition>(@"SELECT * FROM FreightOutConditions");
            }
        }

		/// <summary>
		/// Same mapping as GetConditions, restricted to rows whose Enabled column equals 1.
		/// </summary>
		public IEnumerable<FreightOutCondition> GetEnabledConditions() {
			using (var db = new WeltaZo.Plugins.Data.Dapper.ConnectionHelper(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo))) {
				return db.Current.Query<FreightOutCondition>(@"SELECT * FROM FreightOutConditions where Enabled = 1");
			}
		}

        /// <summary>
        /// Gets an entry from the Freight Out database by its ID.
        /// </summary>
        /// <param name="id">The ID of the entry to retrieve.</param>
        /// <returns>The entry with the specified ID.</returns>
        public FreightOutCondition GetConditionByID(int id) {
            using (var db = new WeltaZo.Plugins.Data.Dapper.ConnectionHelper(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo))) {
                // Returns null when no row has the given ID.
                return db.Current.Query<FreightOutCondition>(@"SELECT * FROM FreightOutConditions WHERE FreightOutConditionID = @ID", new { ID = id }).FirstOrDefault();
            }
        }

        /// <summary>
        /// Returns true when the description is matched by some condition other than the one with
        /// this id; passing the id of the condition being edited keeps it from clashing with
        /// itself.
        /// </summary>
        public bool FilterConditionExists(string description, int id) {
            // A null description becomes an empty string before ":id" is appended, and the result
            // is sent as the stored procedure's criteria; the suffix is interpreted by the
            // procedure, not here.
            string desc = (description ?? string.Empty) + ":id";
            // Requests page 1 through 1; only TotalRecords and the first row are inspected
            // afterwards.
            var result = GetFilteredConditions(desc, 1, 1);
            if (result.TotalRecords == 0)
                return false;
            // Example: editing condition 7 whose description matches only itself gives
            // TotalRecords 1 and data[0] ID 7, so no clash; if that single match had ID 9, or two
            // rows matched, the method returns true.
            if (result.TotalRecords == 1 && result.data[0].FreightOutConditionID == id)
                return false;
            return true;
        }

		/// <summary>
		/// Calls pelreto_FilterFreightOutConditions with the filter text and page bounds and
		/// expects two result sets: the condition rows, then a row whose first column is the total
		/// count.
		/// </summary>
		public FreightOutPagedData GetFilteredConditions(string filterText, int pageBegin, int pageEnd) {
            // The WeltaZo connection string is handed to OleDb as it is, unlike the Dapper-based
            // methods, which convert it first.
            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo)) {
                conn.Open();

                using (OleDbCommand cmd = new OleDbCommand("pelreto_FilterFreightOutConditions", conn)) {
                    cmd.CommandType = CommandType.StoredProcedure;

                    // OleDb binds stored procedure parameters by position, so the order of these
                    // AddWithValue calls must match the procedure's parameter order.
                    cmd.Parameters.AddWithValue("@criteria", filterText);
                    cmd.Parameters.AddWithValue("@pageBegin", pageBegin);
                    cmd.Parameters.AddWithValue("@pageEnd", pageEnd);

                    using (OleDbDataReader dataReader = cmd.ExecuteReader()) {
						FreightOutPagedData pd = new FreightOutPagedData();
						List<FreightOutCondition> conditions = new List<FreightOutCondition>();
                        // Each row is mapped column by column; string columns use ToString, so a
                        // DBNull becomes an empty string.
                        while (dataReader.Read()) {
                            FreightOutCondition condition = new FreightOutCondition();
                            condition.FreightOutConditionID = Convert.ToInt32(dataReader["FreightOutConditionID"]);
                            condition.Description = dataReader["Description"].ToString();
							// Enum columns go through ConvertToEnum and the minimum columns
							// through ConvertToNullableDecimal, so a null column gets a default
							// value instead of throwing.
							condition.ConditionType = ConvertToEnum<FreightOutConditionType>(dataReader["ConditionType"]);
                            condition.Condition = dataReader["Condition"].ToString();
                            condition.DestinationType = dataReader["DestinationType"].ToString();
							condition.Operator = ConvertToEnum<FreightOutOperator>(dataReader["Operator"]);
                            condition.ConditionValue = dataReader["ConditionValue"].ToString();
                            condition.Carrier = dataReader["Carrier"].ToString();
							condition.BillingPrepaidPubRateAction = ConvertToEnum<FreightOutAction>(dataReader["BillingPrepaidPubRateAction"]);
                            condition.BillingPrepaidPubRateValue = dataReader["BillingPrepaidPubRateValue"].ToString();
							condition.BillingPrepaidNegRateAction = ConvertToEnum<FreightOutAction>(dataReader["BillingPrepaidNegRateAction"]);
                            condition.BillingPrepaidNegRateValue = dataReader["BillingPrepaidNegRateValue"].ToString();
                            condition.BillingPrepaidPubRateMinimum = this.ConvertToNullableDecimal(dataReader["BillingPrepaidPubRateMinimum"]);
                            condition.BillingPrepaidNegRateMinimum = this.ConvertToNullableDecimal(dataReader["BillingPrepaidNegRateMinimum"]);
							condition.BillingOtherPubRateAction = ConvertToEnum<FreightOutAction>(dataReader["BillingOtherPubRateAction"]);
                            condition.BillingOtherPubRateValue = dataReader["BillingOtherPubRateValue"].ToString();
							condition.BillingOtherNegRateAction = ConvertToEnum<FreightOutAction>(dataReader["BillingOtherNegRateAction"]);
                            condition.BillingOtherNegRateValue = dataReader["BillingOtherNegRateValue"].ToString();
                            condition.BillingOtherPubRateMinimum = this.ConvertToNullableDecimal(dataReader["BillingOtherPubRateMinimum"]);
                            condition.BillingOtherNegRateMinimum = this.ConvertToNullableDecimal(dataReader["BillingOtherNegRateMinimum"]);
                            // Indicator columns are converted to bool by the shared GetIndicator
                            // helper.
                            condition.Enabled = WeltaZo.Plugins.Helpers.StringsAndNumbers.GetIndicator(dataReader["Enabled"]);
                            condition.ApplyPrepaidBillingActions = WeltaZo.Plugins.Helpers.StringsAndNumbers.GetIndicator(dataReader["ApplyPrepaidBillingActions"]);
                            condition.ApplyOtherPartyBillingActions = WeltaZo.Plugins.Helpers.StringsAndNumbers.GetIndicator(dataReader["ApplyOtherPartyBillingActions"]);
                            conditions.Add(condition);
                        }
						// Moves to the second result set and reads its first row to get the count.
						dataReader.NextResult();
						dataReader.Read();
						pd.data = conditions;
						// The cast unboxes the value, so it succeeds only when the column holds an
						// int; any other type throws InvalidCastException.
						pd.TotalRecords = (int)dataReader[0];
						return pd;
                    }
                }
            }
        }

		/// <summary>
		/// Converts a column value to enum T; null or DBNull gives the enum's zero value, otherwise
		/// the text is parsed as a member name or a number such as "2", and a name that is not a
		/// member throws.
		/// </summary>
		private T ConvertToEnum<T>(object o) {
			if (o == null || o == DBNull.Value) {
				// Activator.CreateInstance on a value type returns its default, which for an enum
				// is 0.
				return (T)Activator.CreateInstance(typeof(T));
			} else {
				return (T)Enum.Parse(typeof(T), o.ToString());
			}
		}

        /// <summary>
        /// Returns null for null, DBNull or text that does not parse as a decimal in the current
        /// culture; for example "12.50" gives 12.50 and "abc" gives null.
        /// </summary>
        private decimal? ConvertToNullableDecimal(object o) {
            if (o == null || o == DBNull.Value) {
                return null;
            } else {
                decimal d;
                if (decimal.TryParse(o.ToString(), out d)) {
                    return d;
                }
            }
            // Reached only when TryParse fails.
            return null;
        }
    }
}
