/*
 * Runs single SQL Server statements and stored procedures with no transaction kept across calls.
 * Each public call gets a command from CreateCommand, which opens the shared connection if needed.
 * It then adds typed parameters from StatementParameters, executes with a timeout for its kind and
 * wraps database errors in TransactionFailedDataAccessException. The connection stays open between
 * calls until Dispose. Readers are opened with CloseConnection, so closing one closes the
 * connection and the next call reopens it. Default timeouts are 60 seconds for readers and
 * scalars, 120 for non-queries and 300 for fills. The static helpers test results for null, DBNull
 * and emptiness.
 */
using WeltaZo.Integration.Exceptions;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using WeltaZo.Data;

namespace Bx
{
    internal class DatabaseClient : IDisposable
    {
        #region Fields

        /// <summary>
        /// Static, writable and shared by all instances. Each is used only when the matching app
        /// setting is missing or is not an integer.
        /// </summary>
        private static int defaultReaderCommandTimeout = 60;
        private static int defaultScalarCommandTimeout = 60;
        private static int defaultNonQueryCommandTimeout = 120;
        private static int defaultFillCommandTimeout = 300;

        private bool disposed;
        /// <summary>
        /// Opened lazily by CreateCommand and shared by every call on this instance.
        /// </summary>
        private readonly SqlConnection connection;

        #endregion

        #region Constructors and Destructors

        public DatabaseClient(string oleDbConnectionString)
        {
            this.connection = new SqlConnection(ConnectionStringConverter.ToSqlConnectionString(oleDbConnectionString));
        }

        ~DatabaseClient()
        {
            this.Dispose(false);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the first column of the first row, or null when the procedure returns no rows.
        /// The command is disposed on return; the connection stays open.
        /// </summary>
        public object ExecuteScalarProcedure(string procedure, StatementParameters parameters)
        {
            using (SqlCommand command = this.CreateCommand())
            {
                command.CommandText = procedure;
                command.CommandType = CommandType.StoredProcedure;
                command.CommandTimeout = ScalarCommandTimeout;
                foreach (SqlParameter parameter in this.CreateParameters(parameters))
                {
                    command.Parameters.Add(parameter);
                }
                try
                {
                    return command.ExecuteScalar();
                }
                catch (Exception ex)
                {
                    throw new TransactionFailedDataAccessException(ex);
                }
            }
        }

        /// <summary>
        /// Text-command form of the scalar call, with the same timeout and error wrapping.
        /// </summary>
        public object ExecuteScalar(string query, StatementParameters parameters)
        {
            using (SqlCommand command = this.CreateCommand())
            {
                command.CommandText = query;
                command.CommandType = CommandType.Text;
                command.CommandTimeout = ScalarCommandTimeout;
                foreach (SqlParameter parameter in this.CreateParameters(parameters))
                {
                    command.Parameters.Add(parameter);
                }
                try
                {
                    return command.ExecuteScalar();
                }
                catch (Exception ex)
                {
                    throw new TransactionFailedDataAccessException(ex);
                }
            }
        }

        /// <summary>
        /// Runs ExecuteNonQuery inside its own transaction at the given isolation level and returns
        /// the affected-row count boxed as an int. Success commits; failure rolls back before the
        /// error is wrapped.
        /// </summary>
        public object ExecuteScalar(string query, StatementParameters parameters, IsolationLevel isolation)
        {
            using (SqlCommand command = this.CreateCommand())
            {
                command.CommandText = query;
                command.CommandType = CommandType.Text;
                command.CommandTimeout = ScalarCommandTimeout;
                foreach (SqlParameter parameter in this.CreateParameters(parameters))
                {
                    command.Parameters.Add(parameter);
                }
                try
                {
                    command.Transaction = this.connection.BeginTransaction(isolation);
                    int rows = command.ExecuteNonQuery();
                    command.Transaction.Commit();
                    return rows;
                }
                catch (Exception ex)
                {
                    command.Transaction.Rollback();
                    throw new TransactionFailedDataAccessException(ex);
                }
            }
        }

        /// <summary>
        /// Runs in autocommit mode with no explicit transaction and returns the affected-row count.
        /// </summary>
        public int ExecuteNonQuery(string query, StatementParameters parameters)
        {
            using (SqlCommand command = this.CreateCommand())
            {
                command.CommandText = query;
                command.CommandType = CommandType.Text;
                command.CommandTimeout = NonQueryCommandTimeout;
                foreach (SqlParameter parameter in this.CreateParameters(parameters))
                {
                    command.Parameters.Add(parameter);
                }
                try
                {
                    return command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    throw new TransactionFailedDataAccessException(ex);
                }
            }
        }

        /// <summary>
        /// With useTransaction false, this behaves like the two-argument overload. With true, the
        /// statement runs in its own ReadCommitted transaction, committed on success and rolled
        /// back on failure.
        /// </summary>
        public int ExecuteNonQuery(string query, StatementParameters parameters, bool useTransaction)
        {
            using (SqlCommand command = this.CreateCommand())
            {
                command.CommandText = query;
                command.CommandType = CommandType.Text;
                command.CommandTimeout = NonQueryCommandTimeout;
                foreach (SqlParameter parameter in this.CreateParameters(parameters))
                {
                    command.Parameters.Add(parameter);
                }
                try
                {
                    if (useTransaction)
                    {
                        command.Transaction = this.connection.BeginTransaction(IsolationLevel.ReadCommitted);
                    }
                    int rows = command.ExecuteNonQuery();
                    if (useTransaction)
                    {
                        command.Transaction.Commit();
                    }
                    return rows;
                }
                catch (Exception ex)
                {
                    if (useTransaction)
                    {
                        command.Transaction.Rollback();
                    }
                    throw new TransactionFailedDataAccessException(ex);
                }
            }
        }

        /// <summary>
        /// Returns the row count boxed as object, or -1 when the procedure sets NOCOUNT ON.
        /// </summary>
        public object ExecuteNonQueryProcedure(string procedure, StatementParameters parameters)
        {
            using (SqlCommand command = this.CreateCommand())
            {
                command.CommandText = procedure;
                command.CommandType = CommandType.StoredProcedure;
                command.CommandTimeout = NonQueryCommandTimeout;
                foreach (SqlParameter parameter in this.CreateParameters(parameters))
                {
                    command.Parameters.Add(parameter);
                }
                try
                {
                    return command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    throw new TransactionFailedDataAccessException(ex);
                }
            }
        }

        /// <summary>
        /// The returned reader owns the connection: closing it closes the connection, and
        /// CreateCommand reopens it on the next call. Close the reader before issuing another
        /// command on this client. A SqlConnection allows only one open reader unless multiple
        /// active result sets are enabled in its connection string.
        /// </summary>
        public IDataReader ExecuteReaderProcedure(string procedure, StatementParameters parameters)
        {
            using (SqlCommand command = this.CreateCommand())
            {
                command.CommandText = procedure;
                command.CommandType = CommandType.StoredProcedure;
                command.CommandTimeout = ReaderCommandTimeout;
                foreach (SqlParameter parameter in this.CreateParameters(parameters))
                {
                    command.Parameters.Add(parameter);
                }
                try
                {
                    return command.ExecuteReader(CommandBehavior.CloseConnection);
                }
                catch (Exception ex)
                {
                    throw new TransactionFailedDataAccessException(ex);
                }
            }
        }

        public IDataReader ExecuteReader(string query, StatementParameters parameters)
        {
            using (SqlCommand command = this.CreateCommand())
            {
                command.CommandText = query;
                command.CommandType = CommandType.Text;
                command.CommandTimeout = ReaderCommandTimeout;
                foreach (SqlParameter parameter in this.CreateParameters(parameters))
                {
                    command.Parameters.Add(parameter);
                }
                try
                {
                    return command.ExecuteReader(CommandBehavior.CloseConnection);
                }
                catch (Exception ex)
                {
                    throw new TransactionFailedDataAccessException(ex);
                }
            }
        }

        /// <summary>
        /// Loads the reader into one DataTable and returns it as the only table of a new DataSet.
        /// Errors raised during the load itself are not wrapped.
        /// </summary>
        public DataSet ExecuteDataSet(string query, StatementParameters parameters)
        {
            DataSet dataSet = new DataSet();
            IDataReader reader = this.ExecuteReader(query, parameters);
            DataTable table = new DataTable();
            table.Load(reader);
            dataSet.Tables.Add(table);
            return dataSet;
        }

        /// <summary>
        /// CommandType stays Text. Fill adds a table to the target for each result set. The
        /// connection is already open, so the adapter leaves it open.
        /// </summary>
        public void Fill(string query, StatementParameters parameters, DataSet target)
        {
            using (SqlCommand command = this.CreateCommand())
            {
                command.CommandText = query;
                command.CommandTimeout = FillCommandTimeout;
                foreach (SqlParameter parameter in this.CreateParameters(parameters))
                {
                    command.Parameters.Add(parameter);
                }
                using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                {
                    try
                    {
                        adapter.Fill(target);
                    }
                    catch (Exception ex)
                    {
                        throw new TransactionFailedDataAccessException(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Same as the DataSet overload, but loads rows into the single given table.
        /// </summary>
        public void Fill(string query, StatementParameters parameters, DataTable target)
        {
            using (SqlCommand command = this.CreateCommand())
            {
                command.CommandText = query;
                command.CommandTimeout = FillCommandTimeout;
                foreach (SqlParameter parameter in this.CreateParameters(parameters))
                {
                    command.Parameters.Add(parameter);
                }
                using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                {
                    try
                    {
                        adapter.Fill(target);
                    }
                    catch (Exception ex)
                    {
                        throw new TransactionFailedDataAccessException(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Stored-procedure form of Fill, with the same fill timeout and error wrapping.
        /// </summary>
        public void FillProcedure(string procedureName, StatementParameters parameters, DataSet target)
        {
            using (SqlCommand command = this.CreateCommand())
            {
                command.CommandText = procedureName;
                command.CommandType = CommandType.StoredProcedure;
                command.CommandTimeout = FillCommandTimeout;
                foreach (SqlParameter parameter in this.CreateParameters(parameters))
                {
                    command.Parameters.Add(parameter);
                }
                using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                {
                    try
                    {
                        adapter.Fill(target);
                    }
                    catch (Exception ex)
                    {
                        throw new TransactionFailedDataAccessException(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Stored-procedure form that loads rows into the single given table.
        /// </summary>
        public void FillProcedure(string procedureName, StatementParameters parameters, DataTable target)
        {
            using (SqlCommand command = this.CreateCommand())
            {
                command.CommandText = procedureName;
                command.CommandType = CommandType.StoredProcedure;
                command.CommandTimeout = FillCommandTimeout;
                foreach (SqlParameter parameter in this.CreateParameters(parameters))
                {
                    command.Parameters.Add(parameter);
                }
                using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                {
                    try
                    {
                        adapter.Fill(target);
                    }
                    catch (Exception ex)
                    {
                        throw new TransactionFailedDataAccessException(ex);
                    }
                }
            }
        }

        /// <summary>
        /// True for both a CLR null and DBNull.Value, the two ways a database read reports a
        /// missing value.
        /// </summary>
        public static bool IsNull(object value)
        {
            return value == null || value == DBNull.Value;
        }

        /// <summary>
        /// A non-null value is converted with ToString and checked by the string overload. For
        /// example, 0 becomes "0" and returns false, while an empty string returns true.
        /// </summary>
        public static bool IsNullOrEmpty(object value)
        {
            if (IsNull(value))
            {
                return true;
            }
            return IsNullOrEmpty(value.ToString());
        }

        /// <summary>
        /// Whitespace is not treated as empty, so "  " returns false.
        /// </summary>
        public static bool IsNullOrEmpty(string value)
        {
            if (value == null)
            {
                return true;
            }
            if (IsNull(value))
            {
                return true;
            }
            return value.Length == 0;
        }

        /// <summary>
        /// Checks only the first table of the set.
        /// </summary>
        public static bool HasRows(DataSet data)
        {
            return HasRows(data, 0);
        }

        /// <summary>
        /// The int.MaxValue guard stops tableIndex + 1 from overflowing to a negative number.
        /// Example: with two tables, index 1 checks the second table, while index 2 fails 2 &lt; 3
        /// and returns false.
        /// </summary>
        public static bool HasRows(DataSet data, int tableIndex)
        {
            if (data == null)
            {
                return false;
            }
            if (tableIndex == int.MaxValue)
            {
                return false;
            }
            if (data.Tables.Count < tableIndex + 1)
            {
                return false;
            }
            return HasRows(data.Tables[tableIndex]);
        }

        /// <summary>
        /// A null table counts as having no rows.
        /// </summary>
        public static bool HasRows(DataTable table)
        {
            if (table == null)
            {
                return false;
            }
            return table.Rows.Count > 0;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Opens only when the state is not Open, so it also reopens after a reader has closed the
        /// connection. A failed Open becomes ConnectionFailedDataAccessException.
        /// </summary>
        protected virtual SqlCommand CreateCommand()
        {
            if (this.connection.State != ConnectionState.Open)
            {
                try
                {
                    this.connection.Open();
                }
                catch (Exception ex)
                {
                    throw new ConnectionFailedDataAccessException(ex);
                }
            }
            return this.connection.CreateCommand();
        }

        /// <summary>
        /// Each pair becomes a parameter named by its key, typed by CreateSqlDbType and holding the
        /// original value. A null or empty set gives an empty array.
        /// </summary>
        protected virtual SqlParameter[] CreateParameters(StatementParameters parameters)
        {
            List<SqlParameter> sqlParameters = new List<SqlParameter>();
            if (parameters != null && parameters.Count > 0)
            {
                foreach (KeyValuePair<string, object> pair in parameters.Pairs)
                {
                    SqlParameter parameter = new SqlParameter(pair.Key, this.CreateSqlDbType(pair.Value));
                    parameter.Value = pair.Value;
                    sqlParameters.Add(parameter);
                }
            }
            return sqlParameters.ToArray();
        }

        /// <summary>
        /// Uses exact runtime-type matching: DateTime, int, decimal and bool get their SQL types.
        /// Anything else, including long, double, DBNull.Value and null, is sent as VarChar.
        /// </summary>
        protected virtual SqlDbType CreateSqlDbType(object value)
        {
            if (value != null)
            {
                if (typeof(DateTime) == value.GetType())
                {
                    return SqlDbType.DateTime;
                }
                if (typeof(int) == value.GetType())
                {
                    return SqlDbType.Int;
                }
                if (typeof(decimal) == value.GetType())
                {
                    return SqlDbType.Decimal;
                }
                if (typeof(bool) == value.GetType())
                {
                    return SqlDbType.Bit;
                }
            }
            return SqlDbType.VarChar;
        }

        /// <summary>
        /// Only an explicit Dispose closes and disposes the connection; the finalizer path just
        /// sets the flag.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    using (this.connection)
                    {
                        if (this.connection != null && this.connection.State == ConnectionState.Open)
                        {
                            this.connection.Close();
                        }
                    }
                }
            }
            this.disposed = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each timeout property reads its own app setting on every call. It falls back to the
        /// static default when the setting is missing or is not an integer.
        /// </summary>
        private static int FillCommandTimeout
        {
            get
            {
                string setting = ConfigurationManager.AppSettings["DatabaseClientFillCommandTimeout"];
                int value;
                if (!string.IsNullOrEmpty(setting) && int.TryParse(setting, out value))
                {
                    return value;
                }
                return defaultFillCommandTimeout;
            }
        }

        private static int NonQueryCommandTimeout
        {
            get
            {
                string setting = ConfigurationManager.AppSettings["DatabaseClientNonQueryCommandTimeout"];
                int value;
                if (!string.IsNullOrEmpty(setting) && int.TryParse(setting, out value))
                {
                    return value;
                }
                return defaultNonQueryCommandTimeout;
            }
        }

        private static int ScalarCommandTimeout
        {
            get
            {
                string setting = ConfigurationManager.AppSettings["DatabaseClientScalarCommandTimeout"];
                int value;
                if (!string.IsNullOrEmpty(setting) && int.TryParse(setting, out value))
                {
                    return value;
                }
                return defaultScalarCommandTimeout;
            }
        }

        private static int ReaderCommandTimeout
        {
            get
            {
                string setting = ConfigurationManager.AppSettings["DatabaseClientReaderCommandTimeout"];
                int value;
                if (!string.IsNullOrEmpty(setting) && int.TryParse(setting, out value))
                {
                    return value;
                }
                return defaultReaderCommandTimeout;
            }
        }

        #endregion
    }
}
