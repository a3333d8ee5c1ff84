/*
 * Reads and writes rows of the EvsaDexMessageSettings table through OLE DB, one row per site name,
 * and maps each row to an EvsaDexMessageSetting. Every method opens its own connection from
 * Connections.WeltaZo and closes it before it returns. Callers therefore share no connection state
 * and may call the methods in any order. Update inserts or overwrites the row for a site, keyed on
 * SiteName, and Find and Delete also match on SiteName alone.
 */
using System.Collections.Generic;
using System.Data.OleDb;

namespace WeltaZo.Plugins.Extensions
{
    internal sealed class EvsaDexMessageSettingsDatasource
    {
        private EvsaDexMessageSettingsDatasource()
        {
        }

        public static IEnumerable<EvsaDexMessageSetting> GetData()
        {
            const string Sql = "SELECT * FROM EvsaDexMessageSettings";
            using (var oleDbConnection = new OleDbConnection(Connections.WeltaZo))
            {
                oleDbConnection.Open();
                using (var dbCommand = new OleDbCommand(Sql, oleDbConnection))
                using (var reader = dbCommand.ExecuteReader())
                {
                    // The list is filled completely while the reader is open, so callers can
                    // enumerate it after the connection is disposed; an empty table gives an empty
                    // list.
                    var result = new List<EvsaDexMessageSetting>();
                    while (reader.Read())
                    {
                        // ToString turns a database null into an empty string, so a null column
                        // never yields a null property here.
                        result.Add(new EvsaDexMessageSetting
                        {
                            SiteName = reader["SiteName"].ToString(),
                            SourceID = reader["SourceId"].ToString(),
                            DestinationID = reader["DestinationId"].ToString(),
                            ShipperID = reader["ShipperId"].ToString(),
                            MessageID = reader["MessageId"].ToString(),
                        });
                    }
                    return result;
                }
            }
        }

        public static EvsaDexMessageSetting Find(string siteName)
        {
            const string Sql = "SELECT * FROM EvsaDexMessageSettings WHERE SiteName = ?";
            using (var oleDbConnection = new OleDbConnection(Connections.WeltaZo))
            {
                oleDbConnection.Open();
                using (var dbCommand = new OleDbCommand(Sql, oleDbConnection))
                {
                    // OLE DB binds each ? placeholder by position, so this parameter's name is
                    // ignored and only its order matters.
                    dbCommand.Parameters.AddWithValue("@SiteName", siteName);
                    using (var reader = dbCommand.ExecuteReader())
                    {
                        // Only the first matching row is read, so any later rows with the same
                        // site name are ignored; no match falls through to return null.
                        if (reader.Read())
                        {
                            return new EvsaDexMessageSetting
                            {
                                SiteName = reader["SiteName"].ToString(),
                                SourceID = reader["SourceId"].ToString(),
                                DestinationID = reader["DestinationId"].ToString(),
                                ShipperID = reader["ShipperId"].ToString(),
                                MessageID = reader["MessageId"].ToString(),
                            };
                        }
                    }
                }
            }
            return null;
        }

        public static void Update(EvsaDexMessageSetting setting)
        {
            // One batch first updates the row for the site and inserts it only when the update
            // matched nothing. The serializable hint holds a range lock on the missing key until
            // commit, so two concurrent calls for a new site cannot both insert.
            const string Sql = @"
begin tran
	update EvsaDexMessageSettings with (serializable) set
		SourceId = ?,
		DestinationId = ?,
		ShipperId = ?,
		MessageId = ?
	where
		SiteName = ?
	if @@rowcount = 0 begin 
		insert into EvsaDexMessageSettings (SiteName, SourceId, DestinationId, ShipperId, MessageId) values(?,?,?,?,?)
	end
commit tran
";

            using (var cn = new OleDbConnection(Connections.WeltaZo))
            {
                cn.Open();
                using (var cmd = new OleDbCommand(Sql, cn))
                {
                    // These ten positional values follow placeholder order: the four SET values,
                    // the SiteName for WHERE, then the five insert values in column order.
                    // Reordering these lines would put values into the wrong columns.
                    cmd.Parameters.AddWithValue("@UpdateSourceId", setting.SourceID);
                    cmd.Parameters.AddWithValue("@UpdateDestinationId", setting.DestinationID);
                    cmd.Parameters.AddWithValue("@UpdateShipperId", setting.ShipperID);
                    cmd.Parameters.AddWithValue("@UpdateMessageId", setting.MessageID);
                    cmd.Parameters.AddWithValue("@UpdateSiteName", setting.SiteName);
                    cmd.Parameters.AddWithValue("@InsertSiteName", setting.SiteName);
                    cmd.Parameters.AddWithValue("@InsertSourceId", setting.SourceID);
                    cmd.Parameters.AddWithValue("@InsertDestinationId", setting.DestinationID);
                    cmd.Parameters.AddWithValue("@InsertShipperId", setting.ShipperID);
                    cmd.Parameters.AddWithValue("@InsertMessageId", setting.MessageID);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public static void Delete(EvsaDexMessageSetting setting)
        {
            const string Sql = "DELETE FROM EvsaDexMessageSettings WHERE SiteName = ?";
            using (var cn = new OleDbConnection(Connections.WeltaZo))
            {
                cn.Open();
                using (var cmd = new OleDbCommand(Sql, cn))
                {
                    // Only SiteName is matched and the other fields of setting are ignored; a site
                    // with no row deletes nothing and raises no error.
                    cmd.Parameters.AddWithValue("@SiteName", setting.SiteName);
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }

    public class EvsaDexMessageSetting
    {
        public string SettingId { get; set; }
        public string SiteName { get; set; }
        public string SourceID { get; set; }
        public string DestinationID { get; set; }
        public string ShipperID { get; set; }
        public string MessageID { get; set; }
    }
}
