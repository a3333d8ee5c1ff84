/*
 * Runs text commands and stored procedures on one SQL Server connection inside one explicit
 * transaction. BeginTransaction opens the connection and starts the transaction. Each execute call
 * builds a SqlCommand, turns StatementParameters into typed SqlParameters and runs it through the
 * protected ExecuteNonQuery, which attaches the transaction and rolls it back on failure. Commit,
 * Rollback and Dispose share the isTransactionComplete flag, so the transaction is finished at
 * most once. The command timeout comes only from app settings, with a fallback of 180 seconds.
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
    internal class DataWriter : IDisposable
    {
        #region Constants

        private const int DefaultCommandTimeout = 180;

        #endregion

        #region Fields

        private bool disposed;
        /// <summary>
        /// Starts true so that Commit and Rollback are no-ops before BeginTransaction.
        /// </summary>
        private bool isTransactionComplete = true;
        private readonly SqlConnection connection;
        private SqlTransaction transaction;

        #endregion

        #region Constructors and Destructors

        public DataWriter(string oleDbConnectionString)
        {
            this.connection = new SqlConnection(ConnectionStringConverter.ToSqlConnectionString(oleDbConnectionString));
        }

        ~DataWriter()
        {
            this.Dispose(false);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Uses ReadCommitted when no isolation level is given.
        /// </summary>
        public void BeginTransaction()
        {
            this.BeginTransaction(IsolationLevel.ReadCommitted);
        }

        /// <summary>
        /// Must run before any execute call, because it creates the transaction those calls join.
        /// Only a failed Open is wrapped in ConnectionFailedDataAccessException.
        /// </summary>
        public void BeginTransaction(IsolationLevel isolation)
        {
            try
            {
                this.connection.Open();
            }
            catch (Exception ex)
            {
                throw new ConnectionFailedDataAccessException(ex);
            }
            this.transaction = this.connection.BeginTransaction(isolation);
            this.isTransactionComplete = false;
        }

        public int ExecuteNonQuery(string query)
        {
            // A null parameter set makes CreateParameters return an empty array, so the command
            // runs with no parameters.
            return this.ExecuteNonQuery(query, (StatementParameters)null);
        }

        /// <summary>
        /// Returns the affected-row count. Building the command and its parameters happens outside
        /// any try, so errors there propagate unwrapped and do not roll back.
        /// </summary>
        public int ExecuteNonQuery(string query, StatementParameters parameters)
        {
            SqlCommand command = this.connection.CreateCommand();
            command.CommandText = query;
            command.CommandType = CommandType.Text;
            command.CommandTimeout = CommandTimeout;
            foreach (SqlParameter parameter in this.CreateParameters(parameters))
            {
                command.Parameters.Add(parameter);
            }
            return this.ExecuteNonQuery(command);
        }

        /// <summary>
        /// For a procedure that sets NOCOUNT ON, ExecuteNonQuery returns -1 instead of a row count.
        /// </summary>
        public int ExecuteNonQueryProcedure(string procedure, StatementParameters parameters)
        {
            SqlCommand command = this.connection.CreateCommand();
            command.CommandText = procedure;
            command.CommandType = CommandType.StoredProcedure;
            command.CommandTimeout = CommandTimeout;
            foreach (SqlParameter parameter in this.CreateParameters(parameters))
            {
                command.Parameters.Add(parameter);
            }
            return this.ExecuteNonQuery(command);
        }

        /// <summary>
        /// A failed Commit throws unwrapped and leaves the flag false, so Dispose will still
        /// attempt a rollback.
        /// </summary>
        public void Commit()
        {
            if (!this.isTransactionComplete)
            {
                this.transaction.Commit();
                this.isTransactionComplete = true;
            }
        }

        /// <summary>
        /// Swallows rollback errors and still marks the transaction complete, so repeated calls are
        /// harmless.
        /// </summary>
        public void Rollback()
        {
            if (!this.isTransactionComplete)
            {
                try
                {
                    this.transaction.Rollback();
                }
                catch
                {
                }
                this.isTransactionComplete = true;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Any failure rolls back the whole transaction, discarding statements that ran earlier in
        /// it, then rethrows as TransactionFailedDataAccessException.
        /// </summary>
        protected int ExecuteNonQuery(SqlCommand cmd)
        {
            try
            {
                cmd.Connection = this.connection;
                cmd.Transaction = this.transaction;
                cmd.CommandTimeout = CommandTimeout;
                return cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                this.Rollback();
                throw new TransactionFailedDataAccessException(ex);
            }
        }

        /// <summary>
        /// Each pair becomes a parameter named by its key, typed by CreateSqlDbType and carrying
        /// the original value. Null or empty parameters give an empty array.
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
        /// Matches exact runtime types only. A boxed int maps to Int, but a long, double, Guid,
        /// DBNull.Value or null all fall through to VarChar.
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

        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                // Only an explicit Dispose on an open connection rolls back unfinished work, then
                // closes and disposes the connection.
                if (disposing && this.connection != null && this.connection.State == ConnectionState.Open)
                {
                    using (this.connection)
                    {
                        if (!this.isTransactionComplete)
                        {
                            try
                            {
                                this.transaction.Rollback();
                            }
                            catch
                            {
                            }
                        }
                        this.connection.Close();
                    }
                }
            }
            this.disposed = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Static and re-read on every command. A parseable "DataWriterCommandTimeout" setting
        /// wins; otherwise the value is 180 seconds.
        /// </summary>
        private static int CommandTimeout
        {
            get
            {
                string setting = ConfigurationManager.AppSettings["DataWriterCommandTimeout"];
                int value;
                if (!string.IsNullOrEmpty(setting) && int.TryParse(setting, out value))
                {
                    return value;
                }
                return DefaultCommandTimeout;
            }
        }

        #endregion
    }
}
