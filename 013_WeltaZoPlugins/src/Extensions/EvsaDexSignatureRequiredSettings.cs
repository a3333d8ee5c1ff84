/*
 * Keeps the EvsaDexSignatureRequiredSettings table, which maps a Value string to a
 * SignatureRequiredOption, through OLE DB. The option is stored as its enum name and parsed back
 * on read, so writes and reads depend on the same names. Insert updates the row for an existing
 * Value or adds a new one, and Find and Delete match on Value alone. Each call opens its own
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;

namespace WeltaZo.Plugins.Extensions
{
    internal sealed class EvsaDexSignatureRequiredSettingsDatasource
    {
        private EvsaDexSignatureRequiredSettingsDatasource()
        {
        }

        public static IEnumerable<SignatureRequiredSetting> GetData()
        {
            const string Sql = "SELECT * FROM EvsaDexSignatureRequiredSettings";
            using (var oleDbConnection = new OleDbConnection(Connections.WeltaZo))
            {
                oleDbConnection.Open();
                using (var dbCommand = new OleDbCommand(Sql, oleDbConnection))
                using (var reader = dbCommand.ExecuteReader())
                {
                    // The list is complete before the connection closes, so callers can enumerate
                    // it afterwards; an empty table gives an empty list.
                    var result = new List<SignatureRequiredSetting>();
                    while (reader.Read())
                    {
                        // Enum.Parse is case-sensitive here and throws ArgumentException on text
                        // it cannot parse, so one unreadable stored option makes the whole load
                        // fail.
                        result.Add(new SignatureRequiredSetting
                        {
                            SignatureOption = (SignatureRequiredOption)Enum.Parse(typeof(SignatureRequiredOption), reader["SignatureOption"].ToString()),
                            Value = reader["Value"].ToString(),
                        });
                    }
                    return result;
                }
            }
        }

        public static SignatureRequiredSetting Find(string value)
        {
            const string Sql = "Select * from EvsaDexSignatureRequiredSettings WHERE Value = ?";

            using (var cn = new OleDbConnection(Connections.WeltaZo))
            {
                cn.Open();
                using (var cmd = new OleDbCommand(Sql, cn))
                {
                    cmd.Parameters.AddWithValue("@Value", value);
                    using (var dataReader = cmd.ExecuteReader())
                    {
                        // Returns the first row with that Value, or falls through to null when
                        // none matches.
                        if (dataReader.Read())
                        {
                            return new SignatureRequiredSetting
                            {
                                SignatureOption = (SignatureRequiredOption)Enum.Parse(typeof(SignatureRequiredOption), dataReader["SignatureOption"].ToString()),
                                Value = dataReader["Value"].ToString(),
                            };
                        }
                    }
                }
            }
            return null;
        }

        public static void Insert(SignatureRequiredSetting setting)
        {
            // This updates the option when a row with the Value already exists and inserts a new
            // row otherwise. UPDLOCK with SERIALIZABLE on the existence check locks the key, even
            // when it is absent, until commit, so two concurrent calls cannot both take the insert
            // branch.
            const string Sql = @"
begin tran
if exists(select 1 from EvsaDexSignatureRequiredSettings with (updlock,serializable) where Value = ?) begin 
	update EvsaDexSignatureRequiredSettings set 
		SignatureOption = ?
	where
		Value = ?
end else begin 
	insert into EvsaDexSignatureRequiredSettings(SignatureOption,Value) values(?,?)
end 
commit tran
            ";
            using (var cn = new OleDbConnection(Connections.WeltaZo))
            {
                cn.Open();
                using (var cmd = new OleDbCommand(Sql, cn))
                {
                    // Five positional values in placeholder order: the Value for the existence
                    // check, then the option and Value for the update, then the option and Value
                    // for the insert.
                    cmd.Parameters.AddWithValue("@ExistsValue", setting.Value);
                    // The enum's name, not its number, is written; this matches what GetData and
                    // Find parse back with Enum.Parse.
                    cmd.Parameters.AddWithValue("@UpdateSignatureOption", setting.SignatureOption.ToString());
                    cmd.Parameters.AddWithValue("@UpdateValue", setting.Value);
                    cmd.Parameters.AddWithValue("@InsertSignatureOption", setting.SignatureOption.ToString());
                    cmd.Parameters.AddWithValue("@InsertValue", setting.Value);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public static void Delete(SignatureRequiredSetting setting)
        {
            const string Sql = "DELETE FROM EvsaDexSignatureRequiredSettings WHERE Value = ?";
            using (var cn = new OleDbConnection(Connections.WeltaZo))
            {
                cn.Open();
                using (var cmd = new OleDbCommand(Sql, cn))
                {
                    // Only Value locates the row; deleting a Value that has no row is not an
                    // error.
                    cmd.Parameters.AddWithValue("@Value", setting.Value);
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }

    public class SignatureRequiredSetting
    {
        #region Properties

        public SignatureRequiredOption SignatureOption { get; set; }
        public string Value { get; set; }

        #endregion

        public SignatureRequiredSetting()
        {
        }
    }
}
