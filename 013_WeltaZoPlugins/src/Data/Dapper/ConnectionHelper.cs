using System;
using System.Data;
using System.Data.SqlClient;

namespace WeltaZo.Plugins.Data.Dapper
{
    /// <summary>
    /// Connection Helper Class
    /// </summary>
    /// <remarks>
    /// This is used when you do not want to maintain a connection manually
    /// and instead use the Current property to ge the current connection.
    /// 
    /// Dispose is only called at the end of the use of this class therefore
    /// it should have the same lifetime as a query if you use it that way.
    /// </remarks>
    public class ConnectionHelper : IDisposable
    {
        /// <summary>
        /// Owned by this instance and disposed with it. Callers should not dispose what Current
        /// returns.
        /// </summary>
        readonly SqlConnection actual;
        bool disposed = false;

        /// <summary> Used to create a new connection manager instance </summary>
        public ConnectionHelper(string connectionString)
        {
            actual = new SqlConnection(connectionString);
        }

        /// <summary>
        /// Returns the current connection and opens it if it is closed.
        /// </summary>
        public IDbConnection Current
        {
            get
            {
                // Opens lazily on first access. Any state other than Open triggers Open, so a
                // connection closed elsewhere is reopened.
                if (actual.State != ConnectionState.Open)
                    actual.Open();

                return actual;
            }
        }

        /// <summary>
        /// Releases the resources used by this connection
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Nothing remains for the finalizer to release once Dispose(true) has run.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Implements the Dispose(bool) pattern
        /// </summary>
        /// <param name="disposing">
        /// whether we are disposing or are being collected
        /// </param>
        /// <remarks>
        /// If this is being disposed the underlying connection will be fully disposed.
        /// 
        /// If this is destructing it will only dispose unmanaged resources (none) and is
        /// a no-op by default since we don't need to worry about disposing the underlying 
        /// connection since we assume it is being disposed by the GC in addition to us.
        /// </remarks>
        public void Dispose(bool disposing)
        {
            // Repeat calls do nothing. When called with false from the finalizer, only the flag is
            // set, because the managed connection must not be touched during finalization.
            if (!disposed)
            {
                // The empty using block disposes actual on exit.
                if (disposing)
                    using (actual)
                    {
                        // just pulling the usings into method so we dont have to restructure the whole class
                    }
            }
            disposed = true;
        }

        /// <summary>
        /// Destrutor to call Dispose if we've made it for
        /// some reason skipped disposal.
        /// </summary>
        ~ConnectionHelper()
        {
            // Passes false so the finalizer never touches the connection.
            Dispose(false);
        }
    }
}
