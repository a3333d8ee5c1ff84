/*
 * Runs text commands and stored procedures as non-queries over one SqlConnection, built from an
 * OLE DB style string that ConnectionStringHelper converts. BeginTransaction opens the connection
 * and starts the transaction that each Execute call enlists. Execute never opens the connection
 * itself, so BeginTransaction must come first. A failed command rolls back and is rethrown
 * wrapped. Commit, Rollback and Dispose all consult the complete flag, so only the first of them
 * acts on a given transaction.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using WeltaZo.Integration.Exceptions;

namespace WeltaZo.Integration.Database
{
    [Obsolete("This class should no longer be used. Referencing application should use SqlClient directly or a new package", false)]
    public class SqlServerDataWriter : IDisposable
    {
        private const int DefaultCommandTimeout = 180;
        private bool disposed;
        private readonly SqlConnection con;
        private SqlTransaction t;
        /// <summary>
        /// Starts true so that Commit, Rollback and Dispose do nothing until BeginTransaction has
        /// created t.
        /// </summary>
        private bool complete = true;

        public SqlServerDataWriter(string oleDbConnectionString)
        {
            con = new SqlConnection(ConnectionStringHelper.ToSqlConnectionString(oleDbConnectionString));
        }

        public void BeginTransaction()
        {
            BeginTransaction(IsolationLevel.ReadCommitted);
        }

        public void BeginTransaction(IsolationLevel isolation)
        {
            try
            {
                con.Open();
            }
            catch (Exception e)
            {
                throw new ConnectionFailedDataAccessException(e);
            }
            // The transaction is created only after the open succeeds; if Open fails, t and
            // complete are left unchanged.
            t = con.BeginTransaction(isolation);
            complete = false;
        }

        public int Execute(string query)
        {
            return Execute(query, null);
        }

        public int Execute(string query, QueryParameters parameters)
        {
            SqlCommand cmd = con.CreateCommand();
            cmd.CommandText = query;
            cmd.CommandType = CommandType.Text;
            // CommandTimeout rereads app settings on each access; Execute(SqlCommand) assigns it
            // again, so commands passed in by subclasses get it too.
            cmd.CommandTimeout = CommandTimeout;

            foreach (SqlParameter param in CreateParameters(parameters))
                cmd.Parameters.Add(param);

            return Execute(cmd);
        }

        public int ExecuteProc(string procedure, QueryParameters parameters)
        {
            SqlCommand cmd = con.CreateCommand();
            cmd.CommandText = procedure;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = CommandTimeout;

            foreach (SqlParameter param in CreateParameters(parameters))
                cmd.Parameters.Add(param);

            return Execute(cmd);
        }

        protected int Execute(SqlCommand cmd)
        {
            try
            {
                cmd.Connection = con;
                cmd.Transaction = t;
                cmd.CommandTimeout = CommandTimeout;

                // Returns the affected row count that ExecuteNonQuery reports.
                return cmd.ExecuteNonQuery();
            }
            catch (Exception exc)
            {
                // Rolling back here sets complete to true, so a later CommitTransaction by the
                // caller is a no-op rather than committing partial work.
                RollbackTransaction();
                throw new TransactionFailedDataAccessException(exc);
            }
        }

        public void CommitTransaction()
        {
            if (!complete)
            {
                // If Commit throws, complete stays false, so a following RollbackTransaction or
                // Dispose still attempts a rollback.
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
                    t.Rollback();
                }
                catch
                {
                    // ignore exceptions on rollback
                }

                // Set even when Rollback threw, so the transaction counts as finished either way.
                complete = true;
            }
        }

        protected virtual SqlParameter[] CreateParameters(QueryParameters parameters)
        {
            List<SqlParameter> l = new List<SqlParameter>();

            if (parameters != null)
            {
                if (parameters.Count > 0)
                {
                    foreach (KeyValuePair<string, object> item in parameters.Items)
                    {
                        // The SQL type is chosen from the value's runtime type by CreateSqlDbType,
                        // e.g. 12.5m gives Decimal and a long gives VarChar.
                        SqlParameter param = new SqlParameter(item.Key, this.CreateSqlDbType(item.Value));

                        param.Value = item.Value;

                        l.Add(param);
                    }
                }
            }

            return l.ToArray();
        }

        protected virtual SqlDbType CreateSqlDbType(object value)
        {
            if (value != null)
            {
                // These are exact type matches, so any type other than the four listed, including
                // other numeric types, falls through to VarChar, as does null.
                if (typeof(DateTime) == value.GetType())
                    return SqlDbType.DateTime;
                if (typeof(int) == value.GetType())
                    return SqlDbType.Int;
                if (typeof(decimal) == value.GetType())
                    return SqlDbType.Decimal;
                if (typeof(bool) == value.GetType())
                    return SqlDbType.Bit;
            }

            return SqlDbType.VarChar;
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (con != null)
                    {
                        if (con.State == ConnectionState.Open)
                        {
                            // The using block disposes the connection after Close. A connection
                            // that is not open is neither closed nor disposed here.
                            using (con)
                            {
                                // An uncommitted transaction is rolled back before closing, and
                                // errors from that rollback are dropped.
                                if (!complete)
                                {
                                    try
                                    {
                                        t.Rollback();
                                    }
                                    catch
                                    {
                                    }
                                }

                                con.Close();
                            }
                        }
                    }
                }
            }

            // Marked disposed on the finalizer path as well, even though nothing was released
            // there.
            disposed = true;
        }

        private static int CommandTimeout
        {
            get
            {
                string timeout = ConfigurationManager.AppSettings["DataWriterCommandTimeout"];
                int value;

                // For example, a setting of "60" yields 60, while a missing or non-numeric setting
                // yields 180.
                return !string.IsNullOrEmpty(timeout) && int.TryParse(timeout, out value) ? value : DefaultCommandTimeout;
            }
        }

        ~SqlServerDataWriter()
        {
            // Passes false so the finalizer does not touch con, a managed object that may already
            // have been finalized.
            Dispose(false);
        }
    }
}
