namespace WeltaZo.Plugins.Extensions
{
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
    using WeltaZo.Core.EvsaDex;
#endif
    using System;
    using System.Collections.Generic;
    using System.Data.OleDb;

    /// <summary>
    /// OLE DB access to order-number mapping rules: each rule pairs a mapping type and a pattern
    /// with a source id and a shipper id.
    /// </summary>
    internal sealed class EvsaDexOrderNumberMappingsDatasource
    {
        static EvsaDexOrderNumberMappingsDatasource()
        {
        }

        private EvsaDexOrderNumberMappingsDatasource()
        {
        }

        /// <summary>
        /// Returns the type names from the lookup table as stored, in no guaranteed order.
        /// </summary>
        public static IEnumerable<string> GetOrderNumberMappingTypes()
        {
            const string query = @"SELECT * FROM EvsaDexOrderNumberMappingTypes";

            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();

                using (OleDbCommand command = new OleDbCommand(query, connection))
                {
                    using (OleDbDataReader reader = command.ExecuteReader())
                    {
                        List<string> mappings = new List<string>();

                        while (reader.Read())
                        {
                            mappings.Add(reader["OrderNumberMappingType"].ToString());
                        }

                        return mappings;
                    }
                }
            }
        }

        public static IEnumerable<EvsaDexOrderNumberMapping> GetData()
        {
            const string query = @"SELECT * FROM EvsaDexOrderNumberMappings";

            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();

                using (OleDbCommand command = new OleDbCommand(query, connection))
                {
                    using (OleDbDataReader reader = command.ExecuteReader())
                    {
                        List<EvsaDexOrderNumberMapping> mappings = new List<EvsaDexOrderNumberMapping>();

                        while (reader.Read())
                        {
                            mappings.Add(new EvsaDexOrderNumberMapping
                            {
                                Id = Convert.ToInt32(reader["OrderNumberMappingId"]),
                                OrderNumberMappingType = reader["OrderNumberMappingType"].ToString(),
                                Pattern = reader["Pattern"].ToString(),
                                SourceId = reader["SourceId"].ToString(),
                                ShipperId = reader["ShipperId"].ToString()
                            });
                        }

                        return mappings;
                    }
                }
            }
        }

        /// <summary>
        /// Filters on a Value column while the other queries here use Pattern, so this depends on
        /// the table having both columns; returns null when nothing matches.
        /// </summary>
        public static EvsaDexOrderNumberMapping Find(string orderNumberMappingType, string pattern)
        {
            const string query = @"SELECT * FROM EvsaDexOrderNumberMappings WHERE OrderNumberMappingType = ? AND Value = ?";

            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();

                using (OleDbCommand command = new OleDbCommand(query, connection))
                {
                    command.Parameters.AddWithValue("@OrderNumberMappingType", orderNumberMappingType);
                    command.Parameters.AddWithValue("@Pattern", pattern);
                    using (OleDbDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            return new EvsaDexOrderNumberMapping
                            {
                                Id = Convert.ToInt32(reader["OrderNumberMappingId"]),
                                OrderNumberMappingType = reader["OrderNumberMappingType"].ToString(),
                                Pattern = reader["Pattern"].ToString(),
                                SourceId = reader["SourceId"].ToString(),
                                ShipperId = reader["ShipperId"].ToString()
                            };
                        }
                    }
                }
            }

            return null;
        }

        public static void Insert(EvsaDexOrderNumberMapping mapping)
        {
            // The serializable hint holds a range lock for the type and pattern until commit, so
            // when no row matches, a concurrent insert cannot slip in between the update and the
            // insert.
            const string commandText = @"
begin tran
update EvsaDexOrderNumberMappings with (serializable) set
    SourceId = ?,
	ShipperId = ?
where
	OrderNumberMappingType = ? and
	Pattern = ?
if @@rowcount = 0 begin 
	insert into EvsaDexOrderNumberMappings (OrderNumberMappingType, Pattern, SourceId, ShipperId) values (?, ?, ?, ?)
end 
commit tran
";

            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();

                using (OleDbCommand command = new OleDbCommand(commandText, connection))
                {
                    // Eight positional markers are bound in script order: the four update values
                    // first, then the four insert values, which are the same values in a different
                    // order.
                    command.Parameters.AddWithValue("@UpdateSourceId", mapping.SourceId);
                    command.Parameters.AddWithValue("@UpdateShipperId", mapping.ShipperId);
                    command.Parameters.AddWithValue("@UpdateOrderNumberMappingType", mapping.OrderNumberMappingType);
                    command.Parameters.AddWithValue("@UpdatePattern", mapping.Pattern);
                    command.Parameters.AddWithValue("@InsertOrderNumberMappingType", mapping.OrderNumberMappingType);
                    command.Parameters.AddWithValue("@InsertPattern", mapping.Pattern);
                    command.Parameters.AddWithValue("@InsertSourceId", mapping.SourceId);
                    command.Parameters.AddWithValue("@InsertShipperId", mapping.ShipperId);
                    command.ExecuteNonQuery();
                }
            }
        }

        public static void Delete(int id)
        {
            const string commandText = @"DELETE FROM EvsaDexOrderNumberMappings WHERE OrderNumberMappingId = ?";

            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();

                using (OleDbCommand command = new OleDbCommand(commandText, connection))
                {
                    command.Parameters.AddWithValue("@OrderNumberMappingId", id);
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
