/*
 * Loads and saves the EvsaDex settings, kept in the EvsaDexSettings table, as a single
 * EvsaDexSettings object through OLE DB. GetData reads the first row or falls back to defaults.
 * Update overwrites the stored values, or inserts them when the table is empty. Each call opens
 * and closes its own connection.
 */
using System;
using System.Data.OleDb;

namespace WeltaZo.Plugins.Extensions
{
    internal sealed class EvsaDexSettingsDatasource
    {
        private EvsaDexSettingsDatasource()
        {
        }

        public static EvsaDexSettings GetData()
        {
            const string Sql = "SELECT * FROM EvsaDexSettings";
            EvsaDexSettings result = null;
            using (var oleDbConnection = new OleDbConnection(Connections.WeltaZo))
            {
                oleDbConnection.Open();
                using (var dbCommand = new OleDbCommand(Sql, oleDbConnection))
                using (var reader = dbCommand.ExecuteReader())
                {
                    // Only the first row is read. Convert.ToBoolean throws on a database null,
                    // while ToString turns a null into an empty string.
                    if (reader.Read())
                    {
                        result = new EvsaDexSettings();
                        result.SoapURL = reader["Url"].ToString();
                        result.TestMode = Convert.ToBoolean(reader["TestMode"]);
                        result.LoggingEnabled = Convert.ToBoolean(reader["LoggingEnabled"]);
                        result.TransactionCertificatePath = reader["TransactionCertificatePath"].ToString();
                    }
                }
            }

            // An empty table still gives an object, with both flags false and null strings, so
            // callers never receive null.
            return result ?? new EvsaDexSettings();
        }

        public static void Update(EvsaDexSettings settings)
        {
            // The update has no WHERE clause, so it rewrites every row, and the insert runs only
            // when the table has no rows. The serializable hint holds its lock until commit, so
            // concurrent calls on an empty table cannot both insert.
            const string Sql = @"
begin tran
update EvsaDexSettings with (serializable) set
	Url = ?,
	LoggingEnabled = ?,
	TestMode = ?,
	TransactionCertificatePath = ?
if @@rowcount = 0 begin 
	insert into EvsaDexSettings(Url, LoggingEnabled, TestMode, TransactionCertificatePath)
	values (?,?,?,?)
end 
commit tran
";
            using (var cn = new OleDbConnection(Connections.WeltaZo))
            {
                cn.Open();
                using (var cmd = new OleDbCommand(Sql, cn))
                {
                    // Positional binding: the four SET values come first, then the four insert
                    // values, each group in the column order of its own clause.
                    cmd.Parameters.AddWithValue("@UpdateUrl", settings.SoapURL);
                    cmd.Parameters.AddWithValue("@UpdateLoggingEnabled", settings.LoggingEnabled);
                    cmd.Parameters.AddWithValue("@UpdateTestMode", settings.TestMode);
                    cmd.Parameters.AddWithValue("@UpdateTransactionCertificatePath", settings.TransactionCertificatePath);
                    cmd.Parameters.AddWithValue("@InsertUrl", settings.SoapURL);
                    cmd.Parameters.AddWithValue("@InsertLoggingEnabled", settings.LoggingEnabled);
                    cmd.Parameters.AddWithValue("@InsertTestMode", settings.TestMode);
                    cmd.Parameters.AddWithValue("@InsertTransactionCertificatePath", settings.TransactionCertificatePath);
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }

    public class EvsaDexSettings
    {
        public EvsaDexSettings()
        {
            TestMode = false;
            LoggingEnabled = false;
        }

        #region Properties

        public bool TestMode { get; set; }
        public bool LoggingEnabled { get; set; }
        public string SoapURL { get; set; }
        public string TransactionCertificatePath { get; set; }

        #endregion
    }
}
