/*
 * Wraps one SQL Server connection and one transaction for loading data. BeginTransaction opens the
 * connection, starts the transaction and prepares a SqlBulkCopy bound to it. Bulk writes and plain
 * commands then all run inside that transaction until Commit or Rollback. Any write failure rolls
 * the transaction back and rethrows as TransactionFailedDataAccessException. The
 * isTransactionComplete flag stops Commit, Rollback and Dispose from finishing the transaction
 * twice. Timeouts and batch size come from constructor arguments first, then app settings, then
 * the built-in defaults.
 */
using WeltaZo.Integration.Exceptions;
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using WeltaZo.Data;

namespace Bx
{
    internal class BulkDataLoader : IDisposable
    {
        #region Constants

        /// <summary>
        /// Fallbacks in seconds, used when neither a constructor value nor a parseable app setting
        /// exists. 1440 seconds is 24 minutes for bulk copy, and 840 seconds is 14 minutes for
        /// commands.
        /// </summary>
        private const int DefaultBulkCopyTimeout = 1440;
        private const int DefaultCommandTimeout = 840;

        #endregion

        #region Fields

        private bool disposed;
        /// <summary>
        /// Starts true so that Commit and Rollback do nothing before BeginTransaction has run.
        /// </summary>
        private bool isTransactionComplete = true;
        /// <summary>
        /// A null in any of these means the value is looked up in app settings and then in the
        /// defaults, through the Loader properties.
        /// </summary>
        private readonly int? commandTimeout;
        private readonly int? bulkCopyTimeout;
        private readonly int? bulkCopyBatchSize;
        private readonly SqlConnection connection;
        private SqlBulkCopy bulkCopy;
        private SqlTransaction transaction;

        #endregion

        #region Constructors and Destructors

        public BulkDataLoader(string oleDbConnectionString) : this(oleDbConnectionString, null, null, null)
        {
        }

        public BulkDataLoader(string oleDbConnectionString, int? commandTimeout, int? bcpTimeout, int? bcpBatchSize)
        {
            this.connection = new SqlConnection(ConnectionStringConverter.ToSqlConnectionString(oleDbConnectionString));
            this.commandTimeout = commandTimeout;
            this.bulkCopyTimeout = bcpTimeout;
            this.bulkCopyBatchSize = bcpBatchSize;
        }

        /// <summary>
        /// The finalizer path only marks the object disposed; only an explicit Dispose closes the
        /// connection.
        /// </summary>
        ~BulkDataLoader()
        {
            this.Dispose(false);
        }

        #endregion

        #region Public Methods

        public void BeginTransaction()
        {
            this.BeginTransaction(IsolationLevel.Serializable);
        }

        /// <summary>
        /// Must run before WriteToServer or ExecuteNonQuery, because it creates the transaction and
        /// the bulk copy they use. Only a failed Open is wrapped in
        /// ConnectionFailedDataAccessException. Open throws on a connection that is already open,
        /// so each instance supports a single call.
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
            // The bulk copy checks constraints, takes a table lock, keeps source nulls instead of
            // column defaults and fires triggers. It is enlisted in the transaction, so its rows
            // roll back with it. The timeout is resolved once, here.
            this.bulkCopy = new SqlBulkCopy(this.connection, SqlBulkCopyOptions.CheckConstraints | SqlBulkCopyOptions.TableLock | SqlBulkCopyOptions.KeepNulls | SqlBulkCopyOptions.FireTriggers, this.transaction)
            {
                BulkCopyTimeout = this.LoaderBulkCopyTimeout
            };
            // With no configured batch size, SqlBulkCopy keeps its default of 0 and sends all rows
            // as one batch.
            if (this.LoaderBatchSize.HasValue)
            {
                this.bulkCopy.BatchSize = this.LoaderBatchSize.Value;
            }
            this.isTransactionComplete = false;
        }

        /// <summary>
        /// A failure rolls back the whole transaction, including earlier writes to other tables,
        /// not just this one.
        /// </summary>
        public void WriteToServer(string destinationTable, DataTable data)
        {
            try
            {
                // The destination is set on each call, so one bulk copy instance can load several
                // tables in turn.
                this.bulkCopy.DestinationTableName = destinationTable;
                this.bulkCopy.WriteToServer(data);
            }
            catch (Exception ex)
            {
                this.Rollback();
                throw new TransactionFailedDataAccessException(ex);
            }
        }

        public void WriteToServer(string destinationTable, IDataReader reader)
        {
            try
            {
                this.bulkCopy.DestinationTableName = destinationTable;
                this.bulkCopy.WriteToServer(reader);
            }
            catch (Exception ex)
            {
                this.Rollback();
                throw new TransactionFailedDataAccessException(ex);
            }
        }

        /// <summary>
        /// The inner overload already rolls back and wraps its own errors, so such an error is
        /// wrapped a second time here. The second Rollback does nothing because the flag is already
        /// set.
        /// </summary>
        public void ExecuteNonQuery(string sql)
        {
            try
            {
                SqlCommand command = this.connection.CreateCommand();
                command.CommandText = sql;
                this.ExecuteNonQuery(command);
            }
            catch (Exception ex)
            {
                this.Rollback();
                throw new TransactionFailedDataAccessException(ex);
            }
        }

        /// <summary>
        /// Replaces the command's connection and transaction with the loader's own, so the command
        /// joins the open transaction.
        /// </summary>
        public void ExecuteNonQuery(SqlCommand cmd)
        {
            try
            {
                cmd.Connection = this.connection;
                cmd.Transaction = this.transaction;
                cmd.CommandTimeout = this.LoaderCommandTimeout;
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                this.Rollback();
                throw new TransactionFailedDataAccessException(ex);
            }
        }

        /// <summary>
        /// A failed Commit throws unwrapped and leaves the flag false, so a later Rollback or
        /// Dispose still tries to roll back.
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
        /// Rollback errors are swallowed and the flag is set anyway, so this can safely be called
        /// repeatedly from catch blocks.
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

        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                // Only an explicit Dispose on an open connection rolls back unfinished work, then
                // closes the connection and disposes it through the using block.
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
        /// Example: with no constructor value and the setting "600", the result is 600. A missing
        /// or non-numeric setting gives 1440.
        /// </summary>
        private int LoaderBulkCopyTimeout
        {
            get
            {
                if (this.bulkCopyTimeout.HasValue)
                {
                    return this.bulkCopyTimeout.Value;
                }
                string setting = ConfigurationManager.AppSettings["DataLoaderBulkCopyTimeout"];
                int value;
                if (!string.IsNullOrEmpty(setting) && int.TryParse(setting, out value))
                {
                    return value;
                }
                return DefaultBulkCopyTimeout;
            }
        }

        /// <summary>
        /// Returns null rather than a default when neither source supplies a value, so BatchSize is
        /// left untouched.
        /// </summary>
        private int? LoaderBatchSize
        {
            get
            {
                if (this.bulkCopyBatchSize.HasValue)
                {
                    return this.bulkCopyBatchSize.Value;
                }
                string setting = ConfigurationManager.AppSettings["DataLoaderBulkCopyBatchSize"];
                int value;
                if (!string.IsNullOrEmpty(setting) && int.TryParse(setting, out value))
                {
                    return value;
                }
                return null;
            }
        }

        private int LoaderCommandTimeout
        {
            get
            {
                if (this.commandTimeout.HasValue)
                {
                    return this.commandTimeout.Value;
                }
                string setting = ConfigurationManager.AppSettings["DataLoaderCommandTimeout"];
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
