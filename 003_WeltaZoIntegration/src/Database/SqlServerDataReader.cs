/*
 * Runs queries and stored procedures against SQL Server over one connection, which CreateCommand
 * opens on first use and reuses afterwards. Each public method builds a command and sets
 * CommandType and a per-kind timeout, read from app settings with a built-in fallback. It converts
 * QueryParameters to SqlParameters through CreateParameters and CreateSqlDbType, runs the command,
 * and rewraps failures as TransactionFailedDataAccessException. Readers are opened with
 * CommandBehavior.CloseConnection, so closing one closes the shared connection until the next call
 * reopens it. Static helpers test values for null, DBNull or empty, and test data sets or tables
 * for rows.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using WeltaZo.Integration.Exceptions;

namespace WeltaZo.Integration.Database
{
    [Obsolete("This class should no longer be used. Referencing application should use SqlClient directly or a new package")]
    public class SqlServerDataReader : IDisposable
    {
        /// <summary>
        /// Fallback timeouts in seconds, used when the matching DatabaseClient app setting is
        /// missing or not an integer.
        /// </summary>
        private static int DatabaseClientReaderCommandTimeout = 60;          // 1 min
        private static int DatabaseClientScalarCommandTimeout = 60;          // 1 min
        private static int DatabaseClientNonQueryCommandTimeout = 120;       // 2 min
        private static int DefaultDatabaseClientFillCommandTimeout = 300;    // 5 min
        private bool disposed;
        private readonly SqlConnection con;

        public SqlServerDataReader(string oleDbConnectionString)
        {
            // Only builds the connection; CreateCommand opens it lazily.
            con = new SqlConnection(ConnectionStringHelper.ToSqlConnectionString(oleDbConnectionString));
        }

        public object ExecuteScalarProc(string procedure, QueryParameters parameters)
        {
            // CreateCommand runs outside the try, so a failure to open the connection surfaces as
            // ConnectionFailedDataAccessException rather than
            // TransactionFailedDataAccessException.
            using (SqlCommand cmd = CreateCommand())
            {
                cmd.CommandText = procedure;
                cmd.CommandType = CommandType.StoredProcedure;
                // ExecuteScalar returns the first column of the first row, or null when there are
                // no rows.
                cmd.CommandTimeout = ScalarCommandTimeout;
                foreach (SqlParameter p in CreateParameters(parameters))
                {
                    cmd.Parameters.Add(p);
                }
                try
                {
                    return cmd.ExecuteScalar();
                }
                catch (Exception e)
                {
                    throw new TransactionFailedDataAccessException(e);
                }
            }
        }

        public object ExecuteScalar(string query, QueryParameters parameters)
        {
            using (SqlCommand cmd = CreateCommand())
            {
                cmd.CommandText = query;
                cmd.CommandType = CommandType.Text;
                cmd.CommandTimeout = ScalarCommandTimeout;
                foreach (SqlParameter p in CreateParameters(parameters))
                {
                    cmd.Parameters.Add(p);
                }
                try
                {
                    return cmd.ExecuteScalar();
                }
                catch (Exception e)
                {
                    throw new TransactionFailedDataAccessException(e);
                }
            }
        }

        /// <summary>
        /// Unlike the two-argument ExecuteScalar, this overload runs the text with ExecuteNonQuery
        /// inside a transaction at the given isolation, and returns the affected row count boxed as
        /// object.
        /// </summary>
        public object ExecuteScalar(string query, QueryParameters parameters, IsolationLevel isolation)
        {
            using (SqlCommand cmd = CreateCommand())
            {
                cmd.CommandText = query;
                cmd.CommandType = CommandType.Text;
                cmd.CommandTimeout = ScalarCommandTimeout;
                foreach (SqlParameter p in CreateParameters(parameters))
                {
                    cmd.Parameters.Add(p);
                }
                try
                {
                    // The transaction can begin here only because CreateCommand has already opened
                    // the connection.
                    cmd.Transaction = con.BeginTransaction(isolation);
                    int rowsAffected = cmd.ExecuteNonQuery();
                    // Commit happens before returning the count. On failure, the catch rolls back
                    // before rethrowing the wrapped exception.
                    cmd.Transaction.Commit();
                    return rowsAffected;
                }
                catch (Exception e)
                {
                    cmd.Transaction.Rollback();
                    throw new TransactionFailedDataAccessException(e);
                }
            }
        }

        /// <summary>
        /// Runs without an explicit transaction; the result is the row count reported by
        /// ExecuteNonQuery.
        /// </summary>
        public int ExecuteNonQuery(string query, QueryParameters parameters)
        {
            using (SqlCommand cmd = CreateCommand())
            {
                cmd.CommandText = query;
                cmd.CommandType = CommandType.Text;
                cmd.CommandTimeout = NonQueryCommandTimeout;
                foreach (SqlParameter p in CreateParameters(parameters))
                {
                    cmd.Parameters.Add(p);
                }
                try
                {
                    return cmd.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    throw new TransactionFailedDataAccessException(e);
                }
            }
        }

        public int ExecuteNonQuery(string query, QueryParameters parameters, bool useTransaction)
        {
            using (SqlCommand cmd = CreateCommand())
            {
                cmd.CommandText = query;
                cmd.CommandType = CommandType.Text;
                cmd.CommandTimeout = NonQueryCommandTimeout;
                foreach (SqlParameter p in CreateParameters(parameters))
                {
                    cmd.Parameters.Add(p);
                }
                try
                {
                    // With useTransaction, the statement runs in a ReadCommitted transaction that
                    // is committed on success and rolled back in the catch; otherwise the flow
                    // matches the two-argument overload.
                    if (useTransaction) { cmd.Transaction = con.BeginTransaction(IsolationLevel.ReadCommitted); }
                    int rowsAffected = cmd.ExecuteNonQuery();
                    if (useTransaction) { cmd.Transaction.Commit(); }
                    return rowsAffected;
                }
                catch (Exception e)
                {
                    if (useTransaction) { cmd.Transaction.Rollback(); }
                    throw new TransactionFailedDataAccessException(e);
                }
            }
        }

        /// <summary>
        /// Returns the ExecuteNonQuery row count boxed as object, using the non-query timeout.
        /// </summary>
        public object ExecuteNonQueryProc(string procedure, QueryParameters parameters)
        {
            using (SqlCommand cmd = CreateCommand())
            {
                cmd.CommandText = procedure;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = NonQueryCommandTimeout;
                foreach (SqlParameter p in CreateParameters(parameters))
                {
                    cmd.Parameters.Add(p);
                }
                try
                {
                    return cmd.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    throw new TransactionFailedDataAccessException(e);
                }
            }
        }

        public IDataReader GetReaderProc(string procedure, QueryParameters parameters)
        {
            using (SqlCommand cmd = CreateCommand())
            {
                cmd.CommandText = procedure;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = ReaderCommandTimeout;
                foreach (SqlParameter p in CreateParameters(parameters))
                {
                    cmd.Parameters.Add(p);
                }
                try
                {
                    // The returned reader keeps the shared connection open until it is closed.
                    // Because of CloseConnection, closing the reader also closes the connection,
                    // which CreateCommand reopens on the next call.
                    return cmd.ExecuteReader(CommandBehavior.CloseConnection);
                }
                catch (Exception e)
                {
                    throw new TransactionFailedDataAccessException(e);
                }
            }
        }

        public IDataReader GetReader(string query, QueryParameters parameters)
        {
            using (SqlCommand cmd = CreateCommand())
            {
                cmd.CommandText = query;
                cmd.CommandType = CommandType.Text;
                cmd.CommandTimeout = ReaderCommandTimeout;
                foreach (SqlParameter p in CreateParameters(parameters))
                {
                    cmd.Parameters.Add(p);
                }
                try
                {
                    return cmd.ExecuteReader(CommandBehavior.CloseConnection);
                }
                catch (Exception e)
                {
                    throw new TransactionFailedDataAccessException(e);
                }
            }
        }

        /// <summary>
        /// Loads the results of GetReader into one new DataTable, whose schema comes from the
        /// reader through DataTable.Load, and wraps it in a new DataSet.
        /// </summary>
        public DataSet GetDataSet(string query, QueryParameters parameters)
        {
            DataSet ds = new DataSet();
            IDataReader reader = GetReader(query, parameters);
            DataTable dt = new DataTable();
            dt.Load(reader);
            ds.Tables.Add(dt);
            return ds;
        }

        /// <summary>
        /// CommandType is not set here, so the command keeps its default of Text. CreateCommand has
        /// already opened the connection, so SqlDataAdapter finds it open and leaves it open.
        /// </summary>
        public void Fill(string query, QueryParameters parameters, DataSet target)
        {
            using (SqlCommand cmd = CreateCommand())
            {
                cmd.CommandText = query;
                cmd.CommandTimeout = FillCommandTimeout;
                foreach (SqlParameter p in CreateParameters(parameters))
                {
                    cmd.Parameters.Add(p);
                }
                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                {
                    try
                    {
                        // Fill adds rows and tables to target as needed; nothing already in target
                        // is cleared here.
                        da.Fill(target);
                    }
                    catch (Exception e)
                    {
                        throw new TransactionFailedDataAccessException(e);
                    }
                }
            }
        }

        public void Fill(string query, QueryParameters parameters, DataTable target)
        {
            using (SqlCommand cmd = CreateCommand())
            {
                cmd.CommandText = query;
                cmd.CommandTimeout = FillCommandTimeout;
                foreach (SqlParameter p in CreateParameters(parameters))
                {
                    cmd.Parameters.Add(p);
                }
                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                {
                    try
                    {
                        da.Fill(target);
                    }
                    catch (Exception e)
                    {
                        throw new TransactionFailedDataAccessException(e);
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as Fill, but procedureName is run as a stored procedure.
        /// </summary>
        public void FillProc(string procedureName, QueryParameters parameters, DataSet target)
        {
            using (SqlCommand cmd = CreateCommand())
            {
                cmd.CommandText = procedureName;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = FillCommandTimeout;
                foreach (SqlParameter p in CreateParameters(parameters))
                {
                    cmd.Parameters.Add(p);
                }
                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                {
                    try
                    {
                        da.Fill(target);
                    }
                    catch (Exception e)
                    {
                        throw new TransactionFailedDataAccessException(e);
                    }
                }
            }
        }

        public void FillProc(string procedureName, QueryParameters parameters, DataTable target)
        {
            using (SqlCommand cmd = CreateCommand())
            {
                cmd.CommandText = procedureName;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = FillCommandTimeout;
                foreach (SqlParameter p in CreateParameters(parameters))
                {
                    cmd.Parameters.Add(p);
                }
                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                {
                    try
                    {
                        da.Fill(target);
                    }
                    catch (Exception e)
                    {
                        throw new TransactionFailedDataAccessException(e);
                    }
                }
            }
        }

        /// <summary>
        /// Overridable. It opens the shared connection whenever it is not Open, including after a
        /// CloseConnection reader has closed it, and wraps open failures as
        /// ConnectionFailedDataAccessException.
        /// </summary>
        protected virtual SqlCommand CreateCommand()
        {
            if (con.State != ConnectionState.Open)
            {
                try
                {
                    con.Open();
                }
                catch (Exception e)
                {
                    throw new ConnectionFailedDataAccessException(e);
                }
            }

            return con.CreateCommand();
        }

        protected virtual SqlParameter[] CreateParameters(QueryParameters parameters)
        {
            List<SqlParameter> sqlParameters = new List<SqlParameter>();
            // Null or empty parameters yield an empty array, so the command runs with no
            // parameters.
            if (parameters != null && parameters.Count > 0)
            {
                foreach (KeyValuePair<string, object> item in parameters.Items)
                {
                    // The SQL type is inferred from the runtime value, and the key is used
                    // unchanged as the parameter name.
                    SqlParameter sqlP = new SqlParameter(item.Key, CreateSqlDbType(item.Value));
                    sqlP.Value = item.Value;
                    sqlParameters.Add(sqlP);
                }
            }
            return sqlParameters.ToArray();
        }

        protected virtual SqlDbType CreateSqlDbType(object value)
        {
            if (value != null)
            {
                // Only the exact runtime types DateTime, Int32, Decimal and Boolean get their own
                // SqlDbType. Everything else, including null, long, double and Guid, maps to
                // VarChar; for example, 5L becomes a VarChar parameter.
                if (typeof(DateTime) == value.GetType()) { return SqlDbType.DateTime; }
                if (typeof(Int32) == value.GetType()) { return SqlDbType.Int; }
                if (typeof(Decimal) == value.GetType()) { return SqlDbType.Decimal; }
                if (typeof(Boolean) == value.GetType()) { return SqlDbType.Bit; }
            }
            return SqlDbType.VarChar;
        }


        private static int FillCommandTimeout
        {
            get
            {
                // Each timeout property reads its app setting on every call and falls back to the
                // static default when the value is empty or does not parse as an int. For example,
                // "300" gives 300, while "5m" gives the default.
                var settingValue = ConfigurationManager.AppSettings["DatabaseClientFillCommandTimeout"];
                int setting;
                if (!string.IsNullOrEmpty(settingValue) && int.TryParse(settingValue, out setting)) { return setting; }

                return DefaultDatabaseClientFillCommandTimeout;
            }
        }

        private static int NonQueryCommandTimeout
        {
            get
            {
                var settingValue = ConfigurationManager.AppSettings["DatabaseClientNonQueryCommandTimeout"];
                int setting;
                if (!string.IsNullOrEmpty(settingValue) && int.TryParse(settingValue, out setting)) { return setting; }

                return DatabaseClientNonQueryCommandTimeout;
            }
        }

        private static int ScalarCommandTimeout
        {
            get
            {
                var settingValue = ConfigurationManager.AppSettings["DatabaseClientScalarCommandTimeout"];
                int setting;
                if (!string.IsNullOrEmpty(settingValue) && int.TryParse(settingValue, out setting)) { return setting; }

                return DatabaseClientScalarCommandTimeout;
            }
        }

        private static int ReaderCommandTimeout
        {
            get
            {
                var settingValue = ConfigurationManager.AppSettings["DatabaseClientReaderCommandTimeout"];
                int setting;
                if (!string.IsNullOrEmpty(settingValue) && int.TryParse(settingValue, out setting)) { return setting; }

                return DatabaseClientReaderCommandTimeout;
            }
        }

        #region DataSet Helpers
        public static bool IsNull(object value)
        {
            // DBNull.Value is how ADO.NET represents SQL NULL in rows and results, so it counts as
            // null alongside a null reference.
            if (value == null || value == DBNull.Value) { return true; }
            return false;
        }
        public static bool IsNullOrEmpty(object value)
        {
            if (IsNull(value)) { return true; }
            // Non-null values are tested by their ToString text: "" counts as empty, while 0
            // becomes "0" and does not.
            return IsNullOrEmpty(value.ToString());
        }
        public static bool IsNullOrEmpty(string value)
        {
            if (value == null) { return true; }
            if (IsNull(value)) { return true; }
            return value.Length == 0;
        }
        public static bool HasRows(DataSet data)
        {
            // Checks only the first table, at index 0.
            return HasRows(data, 0);
        }
        public static bool HasRows(DataSet data, int tableIndex)
        {
            if (null == data) { return false; }
            // Guards the tableIndex + 1 below. Int32.MaxValue + 1 wraps to Int32.MinValue, which
            // would let the Count check pass.
            if (tableIndex == Int32.MaxValue) { return false; }
            if (data.Tables.Count < (tableIndex + 1)) { return false; }
            return HasRows(data.Tables[tableIndex]);
        }
        public static bool HasRows(DataTable table)
        {
            if (null == table) { return false; }
            return table.Rows.Count > 0;
        } 
        #endregion


        #region Dispose methods
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // The connection is disposed whenever disposing is true; Close runs first only
                    // if it is open, for example when a returned reader was never closed.
                    using (con)
                    {
                        if (con != null && con.State == ConnectionState.Open)
                        {
                            con.Close();
                        }
                    }
                }
            }
            // Set even on the finalizer path, where the connection is not touched.
            disposed = true;
        }

        ~SqlServerDataReader()
        {
            Dispose(false);
        }

        #endregion
    }
}
