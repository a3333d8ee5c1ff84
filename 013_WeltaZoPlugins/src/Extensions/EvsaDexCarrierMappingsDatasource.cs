namespace WeltaZo.Plugins.Extensions
{
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
    using WeltaZo.Core.EvsaDex;
#endif
    using System;
    using System.Collections.Generic;
    using System.Data.OleDb;
    using System.Linq;

    /// <summary>
    /// OLE DB access to the EvsaDexCarrierMappings table, which links a WeltaZo carrier
    /// abbreviation with an EvsaDex courier code.
    /// </summary>
    internal sealed class EvsaDexCarrierMappingsDatasource
    {
        static EvsaDexCarrierMappingsDatasource()
        {
        }

        private EvsaDexCarrierMappingsDatasource()
        {
        }

        public static IEnumerable<CarrierMapping> GetData()
        {
            const string commandText = @"SELECT * from EvsaDexCarrierMappings";

            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();

                using (OleDbCommand command = new OleDbCommand(commandText, connection))
                {
                    using (OleDbDataReader reader = command.ExecuteReader())
                    {
                        List<CarrierMapping> mappings = new List<CarrierMapping>();

                        while (reader.Read())
                        {
                            mappings.Add(new CarrierMapping
                            {
                                WeltaZoCarrierAbbrev = reader["CarrierAbbreviation"].ToString(),
                                EvsaDexCourierCode = reader["CourierCode"].ToString()
                            });
                        }

                        return mappings;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first match or null; if several carriers share the code, which row comes
        /// first is not defined because the query has no order by.
        /// </summary>
        public static CarrierMapping FindByCourierCode(string courierCode)
        {
            const string commandText = @"SELECT * from EvsaDexCarrierMappings WHERE CourierCode = ?";

            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();

                using (OleDbCommand command = new OleDbCommand(commandText, connection))
                {
                    command.Parameters.AddWithValue("@CourierCode", courierCode);
                    using (OleDbDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            return new CarrierMapping
                            {
                                WeltaZoCarrierAbbrev = reader["CarrierAbbreviation"].ToString(),
                                EvsaDexCourierCode = reader["CourierCode"].ToString()
                            };
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first row for the abbreviation or null. Update keys on the abbreviation, so
        /// it normally has one row per carrier.
        /// </summary>
        public static CarrierMapping FindByCarrierAbbreviation(string carrierAbbreviation)
        {
            const string commandText = @"SELECT * FROM EvsaDexCarrierMappings WHERE CarrierAbbreviation = ?";

            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();

                using (OleDbCommand command = new OleDbCommand(commandText, connection))
                {
                    command.Parameters.AddWithValue("@CarrierAbbreviation", carrierAbbreviation);
                    using (OleDbDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            return new CarrierMapping
                            {
                                WeltaZoCarrierAbbrev = reader["CarrierAbbreviation"].ToString(),
                                EvsaDexCourierCode = reader["CourierCode"].ToString()
                            };
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Turns away a courier code already used by another carrier, then upserts by carrier
        /// abbreviation, which can replace that carrier's old code.
        /// </summary>
        public static void Insert(CarrierMapping mapping)
        {
            // A mapping missing either value is ignored without error, so it never reaches the
            // table.
            if (mapping == null || !mapping.HasValues) return;

            const string commandCheckExistaceText = @"SELECT COUNT(1) FROM EvsaDexCarrierMappings WHERE CourierCode = ? AND CarrierAbbreviation <> ?";

            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();

                using (OleDbCommand command = new OleDbCommand(commandCheckExistaceText, connection))
                {
                    command.Parameters.AddWithValue("@CourierCode", mapping.EvsaDexCourierCode);
                    command.Parameters.AddWithValue("@CarrierAbbreviation", mapping.WeltaZoCarrierAbbrev);
                    var countResult = command.ExecuteScalar();

                    // The cast requires the provider to return COUNT as a 32-bit integer.
                    if ((int)countResult > 0)
                    {
                        // The check and the following Update use separate connections, so a
                        // concurrent insert of the same code can still get through between the
                        // two.
                        throw new Exception(string.Format("Courier Code {0} already exists for another carrier", mapping.EvsaDexCourierCode));
                    }
                }
            }

            // Update is called only after the check passes; a direct call to Update skips the
            // courier-code uniqueness check.
            Update(mapping);
        }

        public static void Update(CarrierMapping mapping)
        {
            // Update is public and does not run the check Insert does, so two carriers can end up
            // with the same courier code when it is called directly.
            if (mapping == null || !mapping.HasValues) return;

            // updlock with serializable holds a range lock on the abbreviation until commit, so
            // two concurrent upserts for the same carrier cannot both take the insert branch.
            const string commandText = @"
begin tran
if exists(select 1 from EvsaDexCarrierMappings with (updlock,serializable) where CarrierAbbreviation = ?) begin 
	update EvsaDexCarrierMappings set 
		CourierCode = ?
	where
		CarrierAbbreviation = ?
end else begin 
	insert into EvsaDexCarrierMappings (CarrierAbbreviation, CourierCode) values (?,?)
end
commit tran
";

            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();

                using (OleDbCommand command = new OleDbCommand(commandText, connection))
                {
                    // Five positional ? markers take five parameters: the abbreviation is repeated
                    // for the exists, update and insert branches, and the order must match the
                    // script.
                    command.Parameters.AddWithValue("@ExistsCarrierAbbreviation", mapping.WeltaZoCarrierAbbrev);
                    command.Parameters.AddWithValue("@UpdateCourierCode", mapping.EvsaDexCourierCode);
                    command.Parameters.AddWithValue("@UpdateCarrierAbbreviation", mapping.WeltaZoCarrierAbbrev);
                    command.Parameters.AddWithValue("@InsertCarrierAbbreviation", mapping.WeltaZoCarrierAbbrev);
                    command.Parameters.AddWithValue("@InsertCourierCode", mapping.EvsaDexCourierCode);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Keys only on the abbreviation, so the mapping's courier code is ignored; a null mapping
        /// throws NullReferenceException.
        /// </summary>
        public static void Delete(CarrierMapping mapping)
        {
            const string commandText = @"DELETE FROM EvsaDexCarrierMappings WHERE CarrierAbbreviation = ?";

            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();

                using (OleDbCommand command = new OleDbCommand(commandText, connection))
                {
                    command.Parameters.AddWithValue("@CarrierAbbreviation", mapping.WeltaZoCarrierAbbrev);
                    command.ExecuteNonQuery();
                }
            }
        }
    }

    /// <summary>
    /// Both values must be non-empty for the mapping to be stored; see HasValues.
    /// </summary>
    public class CarrierMapping
    {
        public bool HasValues
        {
            get
            {
                return !String.IsNullOrEmpty(WeltaZoCarrierAbbrev) && !String.IsNullOrEmpty(EvsaDexCourierCode);
            }
        }

        public string WeltaZoCarrierAbbrev { get; set; }

        public string EvsaDexCourierCode { get; set; }
    }
}
