/*
 * Wraps one SqlConnection built from a data source's connection string and opens it lazily, so
 * callers such as ClosingDocumentCollection create commands on Data without opening anything
 * themselves.
 */
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Exceptions;
using System;
using System.Data;
using System.Data.SqlClient;

namespace WeltaZo.DataAccess
{
    internal class WeltaZoConnection : IDisposable
    {
        private bool disposed = false;

        private readonly SqlConnection _connection;

        public WeltaZoConnection(string connectionString)
        {
            // The given value is the OLE DB connection string of a data source, turned into the
            // SqlClient form.
            _connection = new SqlConnection(WeltaZo.Data.ConnectionStringConverter.ToSqlConnectionString(connectionString));
        }

        public IDbConnection Data
        {
            get
            {
                // Checked on every read of Data, so a connection closed since the last use is
                // opened again before the next command.
                if (_connection.State != ConnectionState.Open)
                {
                    try
                    {
                        _connection.Open();
                    }
                    catch (Exception ex)
                    {
                        // Open failures come out as ConnectionFailedDataAccessException built from
                        // the original exception.
                        throw new ConnectionFailedDataAccessException(ex);
                    }
                }
                return _connection;
            }
        }
        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }
        

        public void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // The empty using block disposes the connection, and the finalizer's false
                    // skips it because it may already be finalized.
                    using (this._connection) { }
                }
            }
            disposed = true;
        }
        ~WeltaZoConnection() { Dispose(false); }
    }
}
