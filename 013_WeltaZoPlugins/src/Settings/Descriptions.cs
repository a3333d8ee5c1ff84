/*
 * Defines the ObjectType codes and loads, for one code, a dictionary of object names to
 * descriptions from the description tables joined on ObjectTypeCode.
 */
using System.Collections.Generic;
using System.Data.OleDb;

namespace WeltaZo.Plugins.Settings {
    /// <summary>
    /// Members are sent to the database by name through ToString, so renaming one changes the
    /// ObjectTypeCode it matches.
    /// </summary>
    public enum ObjectType {
        Address,
        Commodity,
        OrderInfo,
        Package,
        PackageDetailLine,
        ApplicationSetting, DHL, FDXPackageCommodity, PackageCommodities, PackageCommodity, ServiceClient, Shipment, ShipmentExport, Site, Template
    }

    public sealed class Descriptions {

        private Descriptions() {
        }

        public static Dictionary<string,string> GetDescriptions(ObjectType objectType) {
            Dictionary<string, string> d = new Dictionary<string, string>();

            const string sql =
                @"
                            select distinct
	                            ObjectName, 
	                            ObjectDescription 
                            from 
	                            rstObjectDescriptions
	                            inner join rstObjectTypes on ObjectTypeId = ObjectType_Id and ObjectTypeCode = ?
                            ";

            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo)) {
                connection.Open();
                using (OleDbCommand command = new OleDbCommand(sql, connection)) {
                    // Compared to ObjectTypeCode as text, e.g. ObjectType.Commodity sends
                    // "Commodity".
                    command.Parameters.AddWithValue("@ObjectTypeCode", objectType.ToString());

                    using (OleDbDataReader reader = command.ExecuteReader()) {
                        while (reader.Read()) {
                            // distinct only drops identical pairs; the same ObjectName with two
                            // descriptions makes Add throw ArgumentException.
                            d.Add(reader[0].ToString(), reader[1].ToString());
                        }
                    }
                }
            }

            return d;
        }
    }
}
