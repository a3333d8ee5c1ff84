/*
 * Reads and writes per-site, per-carrier default field values for one ObjectType in
 * rstSiteCarrierDefaults. GetDefaults runs a joined select, renames certain Commodity fields
 * through GetAdjustedFieldName, and keeps the first value seen for each resulting name.
 * PutDefaults upserts each dictionary entry with one reused command, cleaning every value through
 * FormatFieldValue before it is written.
 */
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;

namespace WeltaZo.Plugins.Settings {
    public sealed class International {

        /// <summary>
        /// Longest value kept after filtering; longer cleaned values are cut to 1024 characters.
        /// </summary>
        const int MAX_FIELD_VALUE = 1024;

        public static Dictionary<string, string> GetDefaults(ObjectType objectType, string siteName, string carrierAbbreviation) {
            Dictionary<string, string> d = new Dictionary<string, string>();

            const string sql =
                @"
                            select distinct
	                            FieldName, 
	                            FieldValue 
                            from 
	                            rstSites
	                            inner join rstSiteCarrierDefaults on SiteId = Site_Id and SiteName = ?
	                            inner join rstObjectTypes on ObjectTypeId = ObjectType_Id and ObjectTypeCode = ?
	                            inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ? 
                            ";

            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo)) {
                connection.Open();
                using (OleDbCommand command = new OleDbCommand(sql, connection)) {
                    // A null site or carrier is sent as an empty string instead of DBNull.
                    command.Parameters.AddWithValue("@SiteName", siteName ?? string.Empty);
                    command.Parameters.AddWithValue("@ObjectTypeCode", objectType.ToString());
                    command.Parameters.AddWithValue("@CarrierAbbreviation", carrierAbbreviation ?? string.Empty);

                    using (OleDbDataReader reader = command.ExecuteReader()) {
                        while (reader.Read()) {
                            string adjustedFieldName = GetAdjustedFieldName(objectType, reader[0].ToString());
                            // Keeps the first value per adjusted name; distinct works on the raw
                            // pair, so a name with two values, or two raw names mapping to one
                            // adjusted name, would otherwise make Add throw.
                            if (!d.ContainsKey(adjustedFieldName)) {
                                d.Add(adjustedFieldName, reader[1].ToString());
                            }
                        }
                    }
                }
            }

            return d;
        }

        /// <summary>
        /// Case-insensitive renaming applied only to Commodity fields, e.g. "naftacoonetcost"
        /// becomes "NAFTANetCost"; any other name or object type passes through unchanged, and null
        /// becomes an empty string.
        /// </summary>
        private static string GetAdjustedFieldName(ObjectType objectType, string fieldName) {
            if (objectType == ObjectType.Commodity) {
                if (string.Compare(fieldName, "NaftaCOOCommodityProducer", true) == 0) {
                    return "ProducerOfGoodsCode";
                }
                    else if (string.Compare(fieldName, "NaftaCOONetCost", true) == 0) {
                    return "NAFTANetCost";
                }
                    else if (string.Compare(fieldName, "NaftaCOONetCostBeginDate", true) == 0) {
                    return "NetCostRVCBegDate";
                }
                    else if (string.Compare(fieldName, "NaftaCOONetCostEndDate", true) == 0) {
                    return "NetCostRVCEndDate";
                }
                    else if (string.Compare(fieldName, "NaftaCOOPreferenceCriterion", true) == 0) {
                    return "NAFTAPrefCriterion";
                }
                    else if (string.Compare(fieldName, "NaftaCOOProducer", true) == 0) {
                    return "NAFTAProducer";
                }
            }

            return fieldName ?? string.Empty;
        }

        public static void PutDefaults(ObjectType objectType, string siteName, string carrierAbbreviation, Dictionary<string, string> defaults) {
            // A missing site, carrier or dictionary makes the call a silent no-op rather than an
            // error.
            if (string.IsNullOrEmpty(siteName)) {
                return;
            }
            if (string.IsNullOrEmpty(carrierAbbreviation)) {
                return;
            }
            if (defaults == null) {
                return;
            }

            // If a default row already exists for this site, object type, carrier and field it is
            // updated; otherwise one is inserted for the site and carrier pair found through
            // rstSiteCarriers, so nothing is inserted when that pair is absent there.
            const string sql =
@"if exists(select 1 
	from 
		rstSites
		inner join rstSiteCarrierDefaults on SiteId = Site_Id and SiteName = ?
		inner join rstObjectTypes on ObjectTypeId = ObjectType_Id and ObjectTypeCode = ?
		inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ? 
	where 
		FieldName = ?)
begin 
	update rstSiteCarrierDefaults set FieldValue = ? 
	from 
		rstSites
		inner join rstSiteCarrierDefaults on SiteId = Site_Id and SiteName = ?
		inner join rstObjectTypes on ObjectTypeId = ObjectType_Id and ObjectTypeCode = ?
		inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = ? 
	where 
		FieldName = ?
end else begin 
	insert into rstSiteCarrierDefaults (Site_Id, Carrier_Id, ObjectType_Id, FieldName, FieldValue)
select
    SiteId,
    CarrierId,
    (select ObjectTypeId from rstObjectTypes where ObjectTypeCode = ?),
    ?,
    ?
from 
    rstSites 
    inner join rstSiteCarriers on SiteId = Site_Id and SiteName = ?
    inner join rstCarriers on Carrier_Id = CarrierId and CarrierAbbreviation = ?
;
end";

            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo)) {
                connection.Open();
                using (OleDbCommand command = new OleDbCommand(sql, connection)) {
                    // Keys are written exactly as given, without reversing the Commodity renaming
                    // that GetDefaults applies; entries with an empty key are skipped.
                    foreach (var def in defaults) {
                        if (!string.IsNullOrEmpty(def.Key)) {
                            // Parameters are cleared and re-added for each entry because OleDb
                            // binds the fourteen ? marks by position: four for the exists check,
                            // five for the update and five for the insert, each group in the order
                            // its marks appear.
                            command.Parameters.Clear();
                            command.Parameters.AddWithValue("@ExistsSiteName", siteName);
                            command.Parameters.AddWithValue("@ExistsObjectTypeCode", objectType.ToString());
                            command.Parameters.AddWithValue("@ExistsCarrierAbbreviation", carrierAbbreviation);
                            command.Parameters.AddWithValue("@ExistsFieldName", def.Key);

                            command.Parameters.AddWithValue("@UpdateFieldValue", FormatFieldValue(def.Value, MAX_FIELD_VALUE));
                            command.Parameters.AddWithValue("@UpdateSiteName", siteName);
                            command.Parameters.AddWithValue("@UpdateObjectTypeCode", objectType.ToString());
                            command.Parameters.AddWithValue("@UpdateCarrierAbbreviation", carrierAbbreviation);
                            command.Parameters.AddWithValue("@UpdateFieldName", def.Key);

                            command.Parameters.AddWithValue("@InsertObjectTypeCode", objectType.ToString());
                            command.Parameters.AddWithValue("@InsertFieldName", def.Key);
                            command.Parameters.AddWithValue("@InsertFieldValue", FormatFieldValue(def.Value, MAX_FIELD_VALUE));
                            command.Parameters.AddWithValue("@InsertSiteName", siteName);
                            command.Parameters.AddWithValue("@InsertCarrierAbbreviation", carrierAbbreviation);

                            // Each entry runs as its own statement with no surrounding
                            // transaction, so a failure partway through leaves earlier entries
                            // written.
                            command.ExecuteNonQuery();
                        }
                    }
                }
            }
        }

        private static string FormatFieldValue(string fieldValue, int maxLength) {
            if (string.IsNullOrEmpty(fieldValue)) {
                return string.Empty;
            }

            // Keeps only characters 32 to 127, then the first maxLength of them; e.g. "Café"
            // followed by a tab and "X" gives "CafX".
            return new string(fieldValue.Where(x => x > 31 && x < 128).Take(maxLength).ToArray());
        }
    }
}
