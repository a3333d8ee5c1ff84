/*
 * Stores one object per CLR type as JSON in the ApplicationObject table, keyed by the type's full
 * name from typeof(T).ToString(). Find runs a parameterized select and deserializes the first row
 * through JsonHelper, or returns a fresh new T() when no row exists. Save replaces the stored row
 * by sending a delete and an insert together in one command, each call on its own connection.
 */
using System;
using System.Data.OleDb;

namespace WeltaZo.Plugins.Settings {
    public abstract class ApplicationObjectManager {
        public virtual T Find<T>() where T : new() {
            const string selectSql = "select Json from ApplicationObject where Type = ?";
            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo)) {
                connection.Open();
                using (OleDbCommand command = new OleDbCommand(selectSql, connection)) {
                    command.Parameters.AddWithValue("@Type", typeof(T).ToString());
                    using (OleDbDataReader reader = command.ExecuteReader()) {
                        if (reader.Read()) {
                            return JsonHelper.Deserialize<T>(reader.GetString(0));
                        }
                    }
                }
            }
            return new T();
        }

        public virtual void Save<T>(T t) where T : new() {
            const string sql = @"
                            delete from ApplicationObject where Type = ?;
                            insert into ApplicationObject (Type,Json) values (?, ?);
                            ";
            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo)) {
                connection.Open();
                using (OleDbCommand command = new OleDbCommand(sql, connection)) {
                    // OleDb binds the ? marks by position, so these three values must stay in the
                    // order delete type, insert type, JSON; the parameter names are not used for
                    // matching.
                    command.Parameters.AddWithValue("@DelType", typeof(T).ToString());
                    command.Parameters.AddWithValue("@InsType", typeof(T).ToString());
                    command.Parameters.AddWithValue("@JsonType", JsonHelper.Serialize(t));
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
