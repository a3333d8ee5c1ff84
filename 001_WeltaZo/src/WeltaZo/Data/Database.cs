using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Configuration;
using System.Linq;

using WeltaZo.Integration.Exceptions;

namespace WeltaZo.Data
{
    /// <summary>
    /// Static OLE DB helpers. Each call opens its own connection and disposes it, except
    /// ExecuteReader, whose reader owns the connection. Open failures are wrapped as
    /// ConnectionFailedDataAccessException and execution failures as
    /// TransactionFailedDataAccessException.
    /// </summary>
    internal sealed class Database
    {
        /// <summary>
        /// Provides the data access methods for the application.
        /// </summary>
        private Database()
        {
        }

        /// <summary>
        /// Populates the target DataSet with data from the source provided by the connection string.
        /// </summary>
        /// <param name="connectionString">The connection string to the source for the query.</param>
        /// <param name="target">The data set to fill with the data from the data source.</param>
        /// <param name="query">The query to execute after connecting to the data source.</param>
        public static void Fill(string connectionString, DataSet target, string query, StatementParameters parameters)
        {
            if (String.IsNullOrEmpty(connectionString))
            {
                throw new ArgumentNullException("connectionString");
            }
            if (String.IsNullOrEmpty(query))
            {
                throw new ArgumentNullException("query");
            }

            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                try
                {
                    connection.Open();
                }
                catch (Exception exception)
                {
                    throw new ConnectionFailedDataAccessException(exception);
                }

                using (OleDbDataAdapter adapter = new OleDbDataAdapter(query, connection))
                {
                    // Parameters are added in list order. OLE DB binds "?" markers by position, so
                    // that order must match the query text.
                    SetParameters(adapter.SelectCommand, parameters);
                    // The timeout is re-read from app settings on every call, so config changes
                    // apply to later calls.
                    adapter.SelectCommand.CommandTimeout = FillCommandTimeout;
                    try
                    {
                        adapter.Fill(target);
                    }
                    catch (Exception exception)
                    {
                        throw new TransactionFailedDataAccessException(exception);
                    }
                }
            }
        }

        /// <summary>
        /// Populates the target DataTable with data from the source provided by the connection string.
        /// </summary>
        /// <param name="connectionString">The connection string to the source for the query.</param>
        /// <param name="target">The data table to fill with the data from the data source.</param>
        /// <param name="query">The query to execute after connecting to the data source.</param>
        public static void Fill(string connectionString, DataTable target, string query, StatementParameters parameters)
        {
            if (String.IsNullOrEmpty(connectionString))
            {
                throw new ArgumentNullException("connectionString");
            }
            if (String.IsNullOrEmpty(query))
            {
                throw new ArgumentNullException("query");
            }

            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                try
                {
                    connection.Open();
                }
                catch (Exception exception)
                {
                    throw new ConnectionFailedDataAccessException(exception);
                }

                using (OleDbDataAdapter adapter = new OleDbDataAdapter(query, connection))
                {
                    SetParameters(adapter.SelectCommand, parameters);
                    adapter.SelectCommand.CommandTimeout = FillCommandTimeout;
                    try
                    {
                        adapter.Fill(target);
                    }
                    catch (Exception exception)
                    {
                        throw new TransactionFailedDataAccessException(exception);
                    }
                }
            }
        }

        /// <summary>
        /// Executes a non-query command against the database and return the number of rows affected.
        /// </summary>
        /// <param name="connectionString">The connection string to the source for the query.</param>
        /// <param name="query">The query to execute after connecting to the data source.</param>
        /// <returns>The number of rows affected.</returns>
        public static int ExecuteNonQuery(string connectionString, string query, StatementParameters parameters)
        {
            return ExecuteNonQuery(connectionString, query, parameters, false);
        }

        /// <summary>
        /// Executes a non-query command against the database and return the number of rows affected.
        /// </summary>
        /// <param name="connectionString">The connection string to the source for the query.</param>
        /// <param name="query">The query to execute after connecting to the data source.</param>
        /// <param name="useTransaction">Indicates whether to wrap the query in a transaction.</param>
        /// <returns>The number of rows affected.</returns>
        public static int ExecuteNonQuery(string connectionString, string query, StatementParameters parameters, bool useTransaction)
        {
            return ExecuteNonQuery(connectionString, query, parameters, useTransaction, IsolationLevel.ReadCommitted);
        }

        /// <summary>
        /// Executes a non-query command against the database and returns the number of rows affected.
        /// </summary>
        /// <param name="connectionString">The connection string to the source for the query.</param>
        /// <param name="query">The query to execute after connecting to the data source.</param>
        /// <param name="useTransaction">Indicates whether to wrap the query in a transaction.</param>
        /// <param name="isolation">The isolation level of the transaction, if requested.</param>
        /// <returns>The number of rows affected.</returns>
        public static int ExecuteNonQuery(string connectionString, string query, StatementParameters parameters, bool useTransaction, IsolationLevel isolation)
        {
            if (String.IsNullOrEmpty(connectionString))
            {
                throw new ArgumentNullException("connectionString");
            }
            if (String.IsNullOrEmpty(query))
            {
                throw new ArgumentNullException("query");
            }

            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                try
                {
                    connection.Open();
                }
                catch (Exception exception)
                {
                    throw new ConnectionFailedDataAccessException(exception);
                }

                using (OleDbCommand command = new OleDbCommand(query, connection))
                {
                    SetParameters(command, parameters);
                    command.CommandTimeout = NonQueryCommandTimeout;
                    try
                    {
                        if (useTransaction == true)
                        {
                            // The transaction has to be assigned before execution, because a
                            // command on a connection with an open transaction must be enlisted in
                            // it.
                            command.Transaction = connection.BeginTransaction(isolation);
                        }
                        int result = command.ExecuteNonQuery();
                        if (useTransaction == true)
                        {
                            command.Transaction.Commit();
                        }
                        return result;
                    }
                    catch (Exception exception)
                    {
                        if (useTransaction == true)
                        {
                            // This rollback runs on any failure after BeginTransaction. If
                            // BeginTransaction itself throws, command.Transaction is null here.
                            command.Transaction.Rollback();
                        }
                        throw new TransactionFailedDataAccessException(exception);
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as ExecuteNonQuery, except that query is the stored procedure name.
        /// </summary>
        public static int ExecuteStoredProcedure(string connectionString, string query, StatementParameters parameters, bool useTransaction, IsolationLevel isolation)
        {
            if (String.IsNullOrEmpty(connectionString))
            {
                throw new ArgumentNullException("connectionString");
            }
            if (String.IsNullOrEmpty(query))
            {
                throw new ArgumentNullException("query");
            }

            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                try
                {
                    connection.Open();
                }
                catch (Exception exception)
                {
                    throw new ConnectionFailedDataAccessException(exception);
                }

                using (OleDbCommand command = new OleDbCommand(query, connection))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    SetParameters(command, parameters);
                    command.CommandTimeout = NonQueryCommandTimeout;
                    try
                    {
                        if (useTransaction == true)
                        {
                            command.Transaction = connection.BeginTransaction(isolation);
                        }
                        int result = command.ExecuteNonQuery();
                        if (useTransaction == true)
                        {
                            command.Transaction.Commit();
                        }
                        return result;
                    }
                    catch (Exception exception)
                    {
                        if (useTransaction == true)
                        {
                            command.Transaction.Rollback();
                        }
                        throw new TransactionFailedDataAccessException(exception);
                    }
                }
            }
        }

        /// <summary>
        /// Executes a query and returns the first column of the first row from the query.
        /// </summary>
        /// <param name="connectionString">The connection string to the source for the query.</param>
        /// <param name="query">The query to execute after connecting to the data source.</param>
        /// <returns>The value found by executing the query or null.</returns>
        public static object ExecuteScalar(string connectionString, string query, StatementParameters parameters)
        {
            return ExecuteScalar(connectionString, query, parameters, IsolationLevel.ReadCommitted);
        }

        /// <summary>
        /// Executes a query and returns the first column of the first row from the query.
        /// </summary>
        /// <param name="connectionString">The connection string to the source for the query.</param>
        /// <param name="query">The query to execute after connecting to the data source.</param>
        /// <param name="isolation">The isolation level of the transaction.</param>
        /// <returns>The value found by executing the query or null.</returns>
        public static object ExecuteScalar(string connectionString, string query, StatementParameters parameters, IsolationLevel isolation)
        {
            if (String.IsNullOrEmpty(connectionString))
            {
                throw new ArgumentNullException("connectionString");
            }
            if (String.IsNullOrEmpty(query))
            {
                throw new ArgumentNullException("query");
            }

            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                try
                {
                    connection.Open();
                }
                catch (Exception exception)
                {
                    throw new ConnectionFailedDataAccessException(exception);
                }

                using (OleDbCommand command = new OleDbCommand(query, connection))
                {
                    try
                    {
                        // Scalar reads always run inside a transaction so that the requested
                        // isolation level applies to the read.
                        command.Transaction = connection.BeginTransaction(isolation);
                        SetParameters(command, parameters);
                        command.CommandTimeout = ScalarCommandTimeout;
                        object result = command.ExecuteScalar();
                        command.Transaction.Commit();
                        return result;
                    }
                    catch (Exception exception)
                    {
                        command.Transaction.Rollback();
                        throw new TransactionFailedDataAccessException(exception);
                    }
                }
            }
        }

        /// <summary>
        /// Executes a query and returns a freshly initialized data reader of the query results.
        /// </summary>
        /// <param name="connectionString">The connection string to the source for the query.</param>
        /// <param name="query">The query to execute after connecting to the data source.</param>
        /// <returns>The data reader from executing the provided query.</returns>
        public static IDataReader ExecuteReader(string connectionString, string query)
        {
            return ExecuteReader(connectionString, query, new StatementParameters());
        }

        /// <summary>
        /// Executes a query and returns a freshly initialized data reader of the query results.
        /// </summary>
        /// <param name="connectionString">The connection string to the source for the query.</param>
        /// <param name="query">The query to execute after connecting to the data source.</param>
        /// <returns>The data reader from executing the provided query.</returns>
        public static IDataReader ExecuteReader(string connectionString, string query, StatementParameters parameters)
        {
            if (String.IsNullOrEmpty(connectionString))
            {
                throw new ArgumentNullException("connectionString");
            }
            if (String.IsNullOrEmpty(query))
            {
                throw new ArgumentNullException("query");
            }

            // No using block: on success the connection must outlive this method. CloseConnection
            // ties its lifetime to the returned reader, so the caller must dispose the reader.
            OleDbConnection connection = new OleDbConnection(connectionString);
            try
            {
                connection.Open();
            }
            catch (Exception exception)
            {
                if (connection != null)
                {
                    connection.Dispose();
                }
                throw new ConnectionFailedDataAccessException(exception);
            }

            OleDbCommand command = new OleDbCommand(query, connection);
            SetParameters(command, parameters);
            command.CommandTimeout = ReaderCommandTimeout;
            try
            {
                return command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception exception)
            {
                // On failure the command and connection are disposed here, because no reader
                // exists to close them.
                if (command != null)
                {
                    command.Dispose();
                }
                if (connection != null)
                {
                    connection.Dispose();
                }
                throw new TransactionFailedDataAccessException(exception);
            }
        }

        /// <summary>
        /// Determines if the provided value is DBNull or null.
        /// </summary>
        /// <param name="value">The value to check for DBNull or null.</param>
        /// <returns>Whether the specified value is DBNull or null.</returns>
        public static bool IsNull(object value)
        {
            // Null and DBNull are treated the same.
            return ((value == null) || (value == (object)DBNull.Value));
        }

        /// <summary>
        /// Convenience method for determining whether the value is null, DBNull or an empty string.
        /// </summary>
        /// <param name="value">The object to test.</param>
        /// <returns>True if the object is DBNull, null or an empty string; otherwise false.</returns>
        public static bool IsNullOrEmpty(object value)
        {
            if (IsNull(value) == true)
            {
                return true;
            }
            // This uses ToString, so a value whose text is empty counts as empty, e.g. an empty
            // string stored as object.
            return IsNullOrEmpty(value.ToString());
        }

        /// <summary>
        /// Convenience method for determining whether the value is null or an empty string.
        /// </summary>
        /// <param name="value">The string value to check.</param>
        /// <returns>True if the string is null or an empty string; otherwise false.</returns>
        public static bool IsNullOrEmpty(string value)
        {
            if (value == null)
            {
                return true;
            }
            if (IsNull(value) == true)
            {
                return true;
            }
            return value.Length == 0;
        }

        /// <summary>
        /// Determines if the provided dataset has a value in the first table.
        /// </summary>
        /// <param name="data">The data set to check for rows.</param>
        /// <returns>Whether there are any rows in the tables.</returns>
        public static bool HasRows(DataSet data)
        {
            return HasRows(data, 0);
        }

        /// <summary>
        /// Determines if the provided dataset has a value in the specified table.
        /// </summary>
        /// <param name="data">The data set to check for rows.</param>
        /// <param name="tableIndex">The index of the table in the dataset to check.</param>
        /// <returns>Whether there are any rows in the table.</returns>
        public static bool HasRows(DataSet data, int tableIndex)
        {
            if(data == null)
            {
                return false;
            }
            // Guards tableIndex + 1 against overflow in the count check below. A negative index
            // still reaches Tables[] and throws.
            if(tableIndex == int.MaxValue)
            {
                return false;
            }
            if(data.Tables.Count < (tableIndex + 1))
            {
                return false;
            }
            return HasRows(data.Tables[tableIndex]);
        }

        public static bool HasRows(DataTable table)
        {
            if (table == null)
            {
                return false;
            }
            return table.Rows.Count > 0;
        }

        /// <summary>
        /// Validates a type name against OleDbType and returns its canonical spelling. Matching is
        /// case-sensitive, and an unknown name throws ArgumentException.
        /// </summary>
        public static string ParseOleDbType(string value)
        {
            return ((OleDbType)Enum.Parse(typeof(OleDbType), value)).ToString();
        }

        /// <summary>
        /// Sets the parameters within the command object.
        /// </summary>
        /// <param name="cmd">Command object to configure.</param>
        /// <param name="parameters">Parameters to add.</param>
        private static void SetParameters(OleDbCommand cmd, StatementParameters parameters)
        {
            if (cmd != null)
            {
                if (parameters != null)
                {
                    if (parameters.Count > 0)
                    {
                        cmd.Parameters.AddRange(parameters.ToOleDbParameters());
                    }
                }
            }
        }

        /// <summary>
        /// Gets the configured timeout for database fill operation.
        /// </summary>
        /// <value>The configured timeout for database fill operations.</value>
        public static int FillCommandTimeout
        {
            get
            {
                string value = ConfigurationManager.AppSettings["DatabaseClientFillCommandTimeout"];
                int result;
                // A missing or non-integer setting falls back to the default in seconds. A
                // configured 0 is passed through unchanged.
                if ((string.IsNullOrEmpty(value) == false) && (int.TryParse(value, out result) == true))
                {
                    return result;
                }
                return DefaultFillCommandTimeout;
            }
        }

        /// <summary>
        /// Gets the configured timeout for database nonquery operations.
        /// </summary>
        /// <value>The configured timeout for nonquery operations.</value>
        public static int NonQueryCommandTimeout
        {
            get
            {
                string value = ConfigurationManager.AppSettings["DatabaseClientNonQueryCommandTimeout"];
                int result;
                if ((string.IsNullOrEmpty(value) == false) && (int.TryParse(value, out result) == true))
                {
                    return result;
                }
                return DefaultNonQueryCommandTimeout;
            }
        }

        /// <summary>
        /// Gets the configured timeout for database scalar operations. 
        /// </summary>
        /// <value>The configured timeout.</value>
        public static int ScalarCommandTimeout
        {
            get
            {
                string value = ConfigurationManager.AppSettings["DatabaseClientScalarCommandTimeout"];
                int result;
                if ((string.IsNullOrEmpty(value) == false) && (int.TryParse(value, out result) == true))
                {
                    return result;
                }
                return DefaultScalarCommandTimeout;
            }
        }

        /// <summary>
        /// Gets the configured timeout for database reader operations.
        /// </summary>
        /// <value>The configured timeout for reader operations.</value>
        public static int ReaderCommandTimeout
        {
            get
            {
                string value = ConfigurationManager.AppSettings["DatabaseClientReaderCommandTimeout"];
                int result;
                if ((string.IsNullOrEmpty(value) == false) && (int.TryParse(value, out result) == true))
                {
                    return result;
                }
                return DefaultReaderCommandTimeout;
            }
        }

        /// <summary>
        /// Defaults in seconds: 600 = 10 min for fills, 360 = 6 min for non-queries, 180 = 3 min
        /// for scalars and readers.
        /// </summary>
        private static  readonly int DefaultFillCommandTimeout = 600;
        private static readonly int DefaultNonQueryCommandTimeout = 360;
        private static readonly int DefaultScalarCommandTimeout = 180;
        private static readonly int DefaultReaderCommandTimeout = 180;
    }
}
