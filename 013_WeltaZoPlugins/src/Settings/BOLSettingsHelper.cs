/*
 * Reads and writes per-site bill-of-lading defaults in the SQL Server table rstSiteBOLSettings,
 * and fills blank freight fields on a shipment from them. Each data method opens its own
 * connection from Connections.WeltaZo, runs one parameterized statement and disposes the
 * connection, command and reader before returning. ApplyDefaultBOLSettings gets the row for the
 * shipment's site through GetSiteBOLSettingsFor. It copies the hazmat contact details only when a
 * freight item is hazmat. It turns the stored shipper and consignee reference names into shipment
 * values through ResolveReference. A field that already holds a non-empty value is left as it is.
 */
using System.Linq;
using System.Data.SqlClient;

namespace WeltaZo.Plugins.Settings
{
    public class BOLSettingsHelper
    {
        /// <summary>
        /// Builds one BillOfLadingSetting per table row, in reader order, and returns an empty list
        /// when the table has no rows. ToString on each column gives an empty string for a database
        /// null, because DBNull.ToString returns an empty string.
        /// </summary>
        public static BillOfLadingSettingsList GetBOLSettings()
        {
            
            BillOfLadingSettingsList settings = new BillOfLadingSettingsList();
            string query = "select * from rstSiteBOLSettings";
            using (var conn = new SqlConnection(WeltaZo.Plugins.Data.ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                conn.Open();
                using (var cmd = new SqlCommand(query, conn))
                using (var dr = cmd.ExecuteReader())
                {
                    while(dr.Read()){
                        var setting = new BillOfLadingSetting();
                        setting.Site = dr["SiteName"].ToString();
                        setting.ShipperAddress = dr["ShipperAddress"].ToString();
                        setting.ShippersReference = dr["ShippersReference"].ToString();
                        setting.ConsigneesReference = dr["ConsigneesReference"].ToString();
                        setting.HazmatContactName = dr["HazmatContactName"].ToString();
                        setting.HazmatContactPhone = dr["HazmatContactPhone"].ToString();
                        settings.Add(setting);
                    }
                }
            }
            return settings;
        }

        /// <summary>
        /// Returns null when no row has this site name. If several rows match, each one replaces
        /// the object in turn and the last row read is returned. The database does the name
        /// comparison, so case sensitivity follows the column's collation.
        /// </summary>
        public static BillOfLadingSetting GetSiteBOLSettingsFor(string SiteName)
        {
            BillOfLadingSetting settings = null;
            string query = "select * from rstSiteBOLSettings where SiteName = @SiteName";
            using (var conn = new SqlConnection(WeltaZo.Plugins.Data.ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                conn.Open();
                using (var cmd = new SqlCommand(query, conn))
                {
                    cmd.Parameters.AddWithValue("@SiteName", SiteName);
                    using (var dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            settings = new BillOfLadingSetting();
                            settings.Site = dr["SiteName"].ToString();
                            settings.ShipperAddress = dr["ShipperAddress"].ToString();
                            settings.ShippersReference = dr["ShippersReference"].ToString();
                            settings.ConsigneesReference = dr["ConsigneesReference"].ToString();
                            settings.HazmatContactName = dr["HazmatContactName"].ToString();
                            settings.HazmatContactPhone = dr["HazmatContactPhone"].ToString();
                        }
                    }
                }
            }
            return settings;
        }

        /// <summary>
        /// Inserts a new row without first checking for a row with the same site, so duplicate site
        /// names are kept out only if the table forbids them.
        /// </summary>
        public static void AddSiteBOLSetting(BillOfLadingSetting setting)
        {
            string query = @"insert into rstSiteBOLSettings(SiteName,ShipperAddress, ShippersReference, ConsigneesReference, HazmatContactName, HazmatContactPhone) values(@SiteName,@ShipperAddress, @ShippersReference, @ConsigneesReference, @HazmatContactName, @HazmatContactPhone)";
            using (var conn = new SqlConnection(WeltaZo.Plugins.Data.ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                conn.Open();
                using (var cmd = new SqlCommand(query, conn))
                {
                    cmd.Parameters.AddWithValue("@SiteName", setting.Site);
                    cmd.Parameters.AddWithValue("@ShipperAddress", setting.ShipperAddress);
                    cmd.Parameters.AddWithValue("@ShippersReference", setting.ShippersReference);
                    cmd.Parameters.AddWithValue("@ConsigneesReference", setting.ConsigneesReference);
                    cmd.Parameters.AddWithValue("@HazmatContactName", setting.HazmatContactName);
                    cmd.Parameters.AddWithValue("@HazmatContactPhone", setting.HazmatContactPhone);
                    cmd.ExecuteNonQuery();
                }
            }

        }

        /// <summary>
        /// Finds the row by Site alone, so this method cannot rename a site. When no row matches,
        /// ExecuteNonQuery affects zero rows and the returned count is ignored, so no error is
        /// raised.
        /// </summary>
        public static void UpdateSiteBOLSetting(BillOfLadingSetting setting)
        {
            string query = @"update rstSiteBOLSettings set ShipperAddress= @ShipperAddress, ShippersReference = @ShippersReference, ConsigneesReference = @ConsigneesReference, HazmatContactName = @HazmatContactName, HazmatContactPhone = @HazmatContactPhone where SiteName = @SiteName";
            using (var conn = new SqlConnection(WeltaZo.Plugins.Data.ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                conn.Open();
                using (var cmd = new SqlCommand(query, conn))
                {
                    cmd.Parameters.AddWithValue("@ShipperAddress", setting.ShipperAddress);
                    cmd.Parameters.AddWithValue("@ShippersReference", setting.ShippersReference);
                    cmd.Parameters.AddWithValue("@ConsigneesReference", setting.ConsigneesReference);
                    cmd.Parameters.AddWithValue("@HazmatContactName", setting.HazmatContactName);
                    cmd.Parameters.AddWithValue("@HazmatContactPhone", setting.HazmatContactPhone);
                    cmd.Parameters.AddWithValue("@SiteName", setting.Site);
                    cmd.ExecuteNonQuery();
                }
            }

        }


        /// <summary>
        /// Removes every row with this site name. A name with no rows changes nothing.
        /// </summary>
        public static void DeleteSiteBOLSetting(string SiteName)
        {
            string query = @"delete from rstSiteBOLSettings where SiteName = @SiteName";
            using (var conn = new SqlConnection(WeltaZo.Plugins.Data.ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                conn.Open();
                using (var cmd = new SqlCommand(query, conn))
                {
                    cmd.Parameters.AddWithValue("@SiteName", SiteName);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Does nothing unless FreightDetails reports a modification, and nothing when the site has
        /// no settings row. Each target field is filled only while it is null or empty, so values
        /// the user entered survive repeated calls.
        /// </summary>
        public static void ApplyDefaultBOLSettings(WeltaZo.Plugins.dsBaseClass.dsBaseClass dsBase)
        {
            if (dsBase.FreightDetails.IsModified)
            {
                BillOfLadingSetting setting = BOLSettingsHelper.GetSiteBOLSettingsFor(dsBase.SiteName);
                if (setting != null)
                {
                    // The hazmat contact name and phone are defaulted only when at least one
                    // freight item has IsHazmat set to true.
                    if (dsBase.FreightDetails.FreightItems.Any(x => x.IsHazmat == true))
                    {
                        if (string.IsNullOrEmpty(dsBase.FreightDetails.HazmatContact))
                        {
                            dsBase.FreightDetails.HazmatContact = setting.HazmatContactName;
                        }
                        if (string.IsNullOrEmpty(dsBase.FreightDetails.HazmatPhone))
                        {
                            dsBase.FreightDetails.HazmatPhone = setting.HazmatContactPhone;
                        }
                    }
                    if (string.IsNullOrEmpty(dsBase.FreightDetails.ShipperReference))
                    {
                        // The stored ShippersReference names a shipment field rather than holding
                        // a literal value. For example, "OrderNumber" puts the shipment's order
                        // number here.
                        dsBase.FreightDetails.ShipperReference = ResolveReference(dsBase, setting.ShippersReference);
                    }
                    if (string.IsNullOrEmpty(dsBase.FreightDetails.ConsigneeReference))
                    {
                        dsBase.FreightDetails.ConsigneeReference = ResolveReference(dsBase, setting.ConsigneesReference);
                    }
                    
                }
            }
        }

        

        /// <summary>
        /// Maps a field name stored in the settings table to that field's value on dsBase. The
        /// switch matches names exactly and is case-sensitive. A null dsBase, an empty name or an
        /// unknown name gives an empty string.
        /// </summary>
        static string ResolveReference(dsBaseClass.dsBaseClass dsBase, string referenceField)
        {
            if (dsBase == null)
            {
                return string.Empty;
            }

            if (string.IsNullOrEmpty(referenceField))
            {
                return string.Empty;
            }
            switch (referenceField)
            {
                case "OrderNumber":
                    return dsBase.OrderNumber;
                case "ReferenceS1":
                    return dsBase.ReferenceS1;
                case "ReferenceS2":
                    return dsBase.ReferenceS2;
                case "ReferenceS3":
                    return dsBase.ReferenceS3;
                case "ReferenceS4":
                    return dsBase.ReferenceS4;
                case "ProductCode":
                    return dsBase.ProductCode;
                case "ReferenceP1":
                    return dsBase.ReferenceP1;
                case "ReferenceP2":
                    return dsBase.ReferenceP2;
                case "ReferenceP3":
                    return dsBase.ReferenceP3;
                case "ReferenceP4":
                    return dsBase.ReferenceP4;
                case "ReferenceP5":
                    return dsBase.ReferenceP5;
                case "ReferenceP6":
                    return dsBase.ReferenceP6;
                case "ReferenceP7":
                    return dsBase.ReferenceP7;
                case "ReferenceP8":
                    return dsBase.ReferenceP8;
                case "ShipmentNumber":
                    return dsBase.ShipmentNumber;
                case "ShipToCustomer":
                    return dsBase.ShipToCustomer;
                case "PackageNumber":
                    // CurrentPackage is an int, so it is turned into text. For example, package 3
                    // gives "3".
                    int packageNumber = dsBase.CurrentPackage;
                    return packageNumber.ToString();
                case "FromReference":
                    return dsBase.ShipToReference;
                case "Packer":
                    return dsBase.Packer;
                case "Picker":
                    return dsBase.Picker;
                case "InternalShipmentNumber":
                    return dsBase.InternalShipmentNumber;
                case "ShipToReference":
                    return dsBase.ShipToReference;
                case "Shipper":
                    return dsBase.Shipper;
                default:
                    return string.Empty;
            }
        }
    }
}
