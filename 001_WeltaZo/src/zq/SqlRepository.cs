using System;
using System.Data;
using System.Data.SqlClient;
using WeltaZo.Data;

namespace zq
{
    /// <summary>
    /// One SqlClient connection to a database named by its OLE DB connection string, opened on
    /// first use and closed on Dispose.
    /// </summary>
    internal class SqlRepository : IDisposable
    {
        private readonly SqlConnection connection;

        public SqlRepository(string oleDbConnectionString)
        {
            this.connection = new SqlConnection(ConnectionStringConverter.ToSqlConnectionString(oleDbConnectionString));
        }

        public SqlConnection Connection
        {
            get
            {
                if (this.connection.State != ConnectionState.Open)
                {
                    this.connection.Open();
                }
                return this.connection;
            }
        }

        public void Dispose()
        {
            this.connection.Dispose();
        }
    }
}
