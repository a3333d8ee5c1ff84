/*
 * Loads data into SQL Server inside one explicit transaction. Tables and readers go through bulk
 * copy, and SQL text goes through plain commands. BeginTransaction must be called first: it opens
 * the connection, starts the transaction and creates the SqlBulkCopy that Load and Execute share.
 * Any failure in Load or Execute rolls the transaction back and is rethrown as
 * TransactionFailedDataAccessException, after which CommitTransaction does nothing. Timeouts and
 * batch size come from constructor arguments, then app settings, then built-in defaults, and
 * Dispose rolls back any transaction still open and closes the connection.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using WeltaZo.Integration.Exceptions;

namespace WeltaZo.Integration.Database
{
    [Obsolete("This class should no longer be used. Referencing application should use SqlClient directly or a new package")]
    public class SqlServerDataLoader : IDisposable
    {
        /// <summary>
        /// Both defaults are in seconds, the unit used by SqlBulkCopy.BulkCopyTimeout and
        /// SqlCommand.CommandTimeout.
        /// </summary>
        private const int DefaultBulkCopyTimeout = 1440; // 24 min
        private const int DefaultCommandTimeout = 840;   // 14 min
        private bool disposed;
        private readonly int? commandTimeout;
        private readonly int? bcpTimeout;
        private readonly int? bcpBatchSize;
        private readonly SqlConnection con;
        private SqlBulkCopy bulkCopy;
        private SqlTransaction t;

        /// <summary>
        /// Passing nulls makes both timeouts and the batch size fall back to app settings and then
        /// to the defaults.
        /// </summary>
        public SqlServerDataLoader(string oleDbConnectionString)
            : this(oleDbConnectionString, null, null, null)
        {
        }
        /// <summary>
        /// True while no transaction is open to finish. BeginTransaction sets it false, and a
        /// successful commit or any rollback sets it back, so a second commit or rollback does
        /// nothing.
        /// </summary>
        private bool complete = true;

        public SqlServerDataLoader(string oleDbConnectionString, int? commandTimeout, int? bcpTimeout, int? bcpBatchSize)
        {
            // The given string is converted by ConnectionStringHelper; the connection is not
            // opened until BeginTransaction.
            con = new SqlConnection(ConnectionStringHelper.ToSqlConnectionString(oleDbConnectionString));
            this.commandTimeout = commandTimeout;
            this.bcpTimeout = bcpTimeout;
            this.bcpBatchSize = bcpBatchSize;
        }

        public void BeginTransaction()
        {
            // Serializable is the isolation used when none is given.
            BeginTransaction(IsolationLevel.Serializable);
        }

        public void BeginTransaction(IsolationLevel isolation)
        {
            // open the connection
            try
            {
                // An already open connection cannot be opened again, so a second BeginTransaction
                // on the same instance fails here and surfaces as
                // ConnectionFailedDataAccessException.
                con.Open();
            }
            catch (Exception e)
            {
                throw new ConnectionFailedDataAccessException(e);
            }

            // start the Transaction
            t = con.BeginTransaction(isolation);

            // get a reference to SqlBulkCopy in scope of the above transaction
            bulkCopy = new SqlBulkCopy(
                con,
                SqlBulkCopyOptions.CheckConstraints |
                SqlBulkCopyOptions.TableLock |
                SqlBulkCopyOptions.KeepNulls |
                SqlBulkCopyOptions.FireTriggers,
                t)
            {
                BulkCopyTimeout = BulkCopyTimeout
            };
            // With no batch size from the constructor or app settings, BatchSize keeps the
            // SqlBulkCopy default, which sends all rows as one batch.
            if (BulkCopyBatchSize.HasValue) { bulkCopy.BatchSize = BulkCopyBatchSize.Value; }

            complete = false;
        }

        /// <summary>
        /// Requires BeginTransaction first. The same SqlBulkCopy is reused, so each call only
        /// retargets DestinationTableName.
        /// </summary>
        public void Load(string destinationTable, DataTable data)
        {
            try
            {
                // try do it in one fell swoop using SqlBulkCopy (fastest method)
                bulkCopy.DestinationTableName = destinationTable;
                bulkCopy.WriteToServer(data);
            }
            catch (Exception e)
            {
                // Rolling back here marks the loader complete, so a later CommitTransaction by the
                // caller does nothing.
                RollbackTransaction();
                throw new TransactionFailedDataAccessException(e);
            }
        }

        public void Load(string destinationTable, IDataReader reader)
        {
            try
            {
                // try do it in one fell swoop using SqlBulkCopy (fastest method)
                bulkCopy.DestinationTableName = destinationTable;
                bulkCopy.WriteToServer(reader);
            }
            catch (Exception e)
            {
                RollbackTransaction();
                throw new TransactionFailedDataAccessException(e);
            }
        }

        public void Execute(string sql)
        {
            try
            {
                // do the rest of the work with a regular sql command
                SqlCommand cmd = con.CreateCommand();
                cmd.CommandText = sql;
                // If Execute(cmd) fails, it has already rolled back. The rollback below then does
                // nothing, and its exception is wrapped a second time.
                Execute(cmd);
            }
            catch (Exception e)
            {
                RollbackTransaction();
                throw new TransactionFailedDataAccessException(e);
            }
        }

        public void Execute(SqlCommand cmd)
        {
            try
            {
                cmd.Connection = con;
                cmd.Transaction = t;
                // The command must carry t because SqlClient will not run a command on a
                // connection with a pending local transaction unless the command is enlisted in
                // it.
                cmd.CommandTimeout = CommandTimeout;
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                RollbackTransaction();
                throw new TransactionFailedDataAccessException(e);
            }
        }

        public void CommitTransaction()
        {
            if (!complete)
            {
                // If Commit throws, complete stays false, so Dispose still attempts a rollback.
                t.Commit();
                complete = true;
            }
        }

        public void RollbackTransaction()
        {
            if (!complete)
            {
                try
                {
                    // Rollback errors are swallowed so the caller sees the original failure; the
                    // loader is marked complete either way.
                    t.Rollback();
                }
                catch { }
                complete = true;
            }
        }

        private int BulkCopyTimeout
        {
            get
            {
                // The constructor value wins, then a parseable DataLoaderBulkCopyTimeout app
                // setting, then 1440. For example, null with setting "600" gives 600, while
                // setting "abc" gives 1440.
                if (bcpTimeout.HasValue) { return bcpTimeout.Value; }
                var settingValue = ConfigurationManager.AppSettings["DataLoaderBulkCopyTimeout"];
                int setting;
                if (!string.IsNullOrEmpty(settingValue) && int.TryParse(settingValue, out setting)) { return setting; }

                return DefaultBulkCopyTimeout;
            }
        }

        private int? BulkCopyBatchSize
        {
            get
            {
                if (bcpBatchSize.HasValue) { return bcpBatchSize.Value; }
                var settingValue = ConfigurationManager.AppSettings["DataLoaderBulkCopyBatchSize"];
                int setting;
                if (!string.IsNullOrEmpty(settingValue) && int.TryParse(settingValue, out setting)) { return setting; }

                // Null leaves SqlBulkCopy.BatchSize untouched in BeginTransaction.
                return null;
            }
        }

        private int CommandTimeout
        {
            get
            {
                if (commandTimeout.HasValue) { return commandTimeout.Value; }
                var settingValue = ConfigurationManager.AppSettings["DataLoaderCommandTimeout"];
                int setting;
                if (!string.IsNullOrEmpty(settingValue) && int.TryParse(settingValue, out setting)) { return setting; }
                return DefaultCommandTimeout;
            }
        }

        #region Dispose Methods

        public void Dispose()
        {
            Dispose(true /*disposing*/);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    if (con != null)
                    {
                        // The connection is disposed only while it is still open; one that was
                        // never opened is left as it is.
                        if (con.State == ConnectionState.Open)
                        {
                            using (con)
                            {
                                if (!complete)
                                {
                                    try
                                    {
                                        t.Rollback();
                                    }
                                    catch { }
                                }
                                con.Close();
                            }
                        }
                    }
                }
            }
            // On the finalizer path nothing but this flag is touched.
            disposed = true;
        }

        ~SqlServerDataLoader()
        {
            Dispose(false /*finalizing*/);
        }

        #endregion
    }
}
