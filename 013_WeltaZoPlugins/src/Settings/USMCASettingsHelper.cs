/*
 * Reads and writes per-site USMCA settings in the rstSiteUSMCASettings table through SqlClient,
 * opening SqlConnection with the result of ConnectionStringHelper.ToSqlConnectionString applied to
 * Connections.WeltaZo. USMCASetting carries one row as strings, and USMCASettingsList holds the
 * rows a read returns. Every method opens its own connection and runs one statement with named
 * parameters, so no two calls share a transaction. Rows are addressed by SiteName alone:
 * GetSettingsFor, UpdateSetting and DeleteSetting act on every row with that name, and AddSetting
 * inserts without checking whether the site already has a row.
 */
namespace WeltaZo.Plugins.Settings
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Data.SqlClient;
    using WeltaZo.Plugins.Data;

    /// <summary>
    /// A named List subclass marked Serializable so the collection itself, not only its items, can
    /// be serialized; it adds no members.
    /// </summary>
    [Serializable]
    public class USMCASettingsList : List<USMCASetting>
    {
    }

    /// <summary>
    /// Every field is a string, including the blanket period bounds, which are stored and returned
    /// as text with no date parsing or range check.
    /// </summary>
    [Serializable]
    public class USMCASetting
    {
        /// <summary>
        /// SiteName is the key that GetSettingsFor, UpdateSetting and DeleteSetting filter on;
        /// UpdateSetting uses it only in the WHERE clause and never changes it.
        /// </summary>
        public string SiteName { get; set; }
        public string AuthorizedName { get; set; }
        public string AuthorizedTitle { get; set; }
        public string DescriptionOfGoods { get; set; }
        public string OriginCriterion { get; set; }
        public string CertificationIndicator { get; set; }
        public string MethodOfQualification { get; set; }
        public string Producer { get; set; }
        public string Importer { get; set; }
        public string BlanketPeriodFrom { get; set; }
        public string BlanketPeriodTo { get; set; }
    }

    public sealed class USMCASettingsHelper
    {
        /// <summary>
        /// The private constructor stops instances, so every member is called statically; the
        /// static constructor is empty.
        /// </summary>
        private USMCASettingsHelper()
        {
        }

        static USMCASettingsHelper()
        {

        }

        public static USMCASettingsList GetSettings()
        {
            // An empty table gives an empty list, never null; row order is whatever the server
            // returns, since the query has no order by.
            USMCASettingsList settings = new USMCASettingsList();

            var query = "select * from rstSiteUSMCASettings";

            using (var conn = new SqlConnection(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand(query, conn))
                {
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // ToString on a DBNull column gives an empty string, so a NULL
                            // Importer comes back as "" rather than null; columns are read by
                            // name, so the order in this initializer does not matter.
                            var setting = new USMCASetting
                            {
                                AuthorizedName = reader["AuthorizedName"].ToString(),
                                AuthorizedTitle = reader["AuthorizedTitle"].ToString(),
                                BlanketPeriodFrom = reader["BlanketPeriodFrom"].ToString(),
                                BlanketPeriodTo = reader["BlanketPeriodTo"].ToString(),
                                CertificationIndicator = reader["CertificationIndicator"].ToString(),
                                DescriptionOfGoods = reader["DescriptionOfGoods"].ToString(),
                                Importer = reader["Importer"].ToString(),
                                MethodOfQualification = reader["MethodOfQualification"].ToString(),
                                OriginCriterion = reader["OriginCriterion"].ToString(),
                                Producer = reader["Producer"].ToString(),
                                SiteName = reader["SiteName"].ToString(),
                            };
                            settings.Add(setting);
                        }
                    }
                }
            }

            return settings;
        }

        /// <summary>
        /// The result can hold several rows if the table has more than one for the site, and is an
        /// empty list when none match.
        /// </summary>
        public static USMCASettingsList GetSettingsFor(string SiteName)
        {
            USMCASettingsList settings = new USMCASettingsList();

            var query = "select * from rstSiteUSMCASettings where SiteName = @SiteName";

            using (var conn = new SqlConnection(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand(query, conn))
                {
                    // A null SiteName leaves the parameter with no value, and SqlClient then fails
                    // the command, because AddWithValue does not turn null into DBNull.
                    cmd.Parameters.AddWithValue("@SiteName", SiteName);
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var setting = new USMCASetting
                            {
                                AuthorizedName = reader["AuthorizedName"].ToString(),
                                AuthorizedTitle = reader["AuthorizedTitle"].ToString(),
                                BlanketPeriodFrom = reader["BlanketPeriodFrom"].ToString(),
                                BlanketPeriodTo = reader["BlanketPeriodTo"].ToString(),
                                CertificationIndicator = reader["CertificationIndicator"].ToString(),
                                DescriptionOfGoods = reader["DescriptionOfGoods"].ToString(),
                                Importer = reader["Importer"].ToString(),
                                MethodOfQualification = reader["MethodOfQualification"].ToString(),
                                OriginCriterion = reader["OriginCriterion"].ToString(),
                                Producer = reader["Producer"].ToString(),
                                SiteName = reader["SiteName"].ToString(),
                            };
                            settings.Add(setting);
                        }
                    }
                }
            }

            return settings;
        }

        public static void AddSetting(USMCASetting setting)
        {
            // Any uniqueness on SiteName comes from the table, not from this code, so adding a
            // site that already exists either creates a second row or fails in the database.
            var query = "insert into rstSiteUSMCASettings(SiteName,AuthorizedName,AuthorizedTitle,DescriptionOfGoods,OriginCriterion,CertificationIndicator,MethodOfQualification,Producer,Importer,BlanketPeriodFrom,BlanketPeriodTo) values (@SiteName,@AuthorizedName,@AuthorizedTitle,@DescriptionOfGoods,@OriginCriterion,@CertificationIndicator,@MethodOfQualification,@Producer,@Importer,@BlanketPeriodFrom,@BlanketPeriodTo)";

            using (var conn = new SqlConnection(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand(query, conn))
                {
                    // Each property must be non-null for the same reason as the SiteName in
                    // GetSettingsFor; the eleven names must match the VALUES list, while the order
                    // they are added in does not matter with named parameters.
                    cmd.Parameters.AddWithValue("@SiteName", setting.SiteName);
                    cmd.Parameters.AddWithValue("@AuthorizedName", setting.AuthorizedName);
                    cmd.Parameters.AddWithValue("@AuthorizedTitle", setting.AuthorizedTitle);
                    cmd.Parameters.AddWithValue("@DescriptionOfGoods", setting.DescriptionOfGoods);
                    cmd.Parameters.AddWithValue("@OriginCriterion", setting.OriginCriterion);
                    cmd.Parameters.AddWithValue("@CertificationIndicator", setting.CertificationIndicator);
                    cmd.Parameters.AddWithValue("@MethodOfQualification", setting.MethodOfQualification);
                    cmd.Parameters.AddWithValue("@Producer", setting.Producer);
                    cmd.Parameters.AddWithValue("@Importer", setting.Importer);
                    cmd.Parameters.AddWithValue("@BlanketPeriodFrom", setting.BlanketPeriodFrom);
                    cmd.Parameters.AddWithValue("@BlanketPeriodTo", setting.BlanketPeriodTo);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public static void UpdateSetting(USMCASetting setting)
        {
            // All ten other columns are overwritten from the argument, so fields left empty
            // replace stored values; a site with no row is not inserted, and the call changes
            // nothing.
            var query = "update rstSiteUSMCASettings set AuthorizedName = @AuthorizedName,AuthorizedTitle = @AuthorizedTitle,DescriptionOfGoods = @DescriptionOfGoods,OriginCriterion = @OriginCriterion,CertificationIndicator = @CertificationIndicator,MethodOfQualification = @MethodOfQualification,Producer = @Producer,Importer = @Importer,BlanketPeriodFrom = @BlanketPeriodFrom,BlanketPeriodTo = @BlanketPeriodTo where SiteName = @SiteName";

            using (var conn = new SqlConnection(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand(query, conn))
                {
                    cmd.Parameters.AddWithValue("@AuthorizedName", setting.AuthorizedName);
                    cmd.Parameters.AddWithValue("@AuthorizedTitle", setting.AuthorizedTitle);
                    cmd.Parameters.AddWithValue("@DescriptionOfGoods", setting.DescriptionOfGoods);
                    cmd.Parameters.AddWithValue("@OriginCriterion", setting.OriginCriterion);
                    cmd.Parameters.AddWithValue("@CertificationIndicator", setting.CertificationIndicator);
                    cmd.Parameters.AddWithValue("@MethodOfQualification", setting.MethodOfQualification);
                    cmd.Parameters.AddWithValue("@Producer", setting.Producer);
                    cmd.Parameters.AddWithValue("@Importer", setting.Importer);
                    cmd.Parameters.AddWithValue("@BlanketPeriodFrom", setting.BlanketPeriodFrom);
                    cmd.Parameters.AddWithValue("@BlanketPeriodTo", setting.BlanketPeriodTo);
                    // SiteName is added last, which works because SqlClient binds by name, unlike
                    // the positional ? markers of the OLE DB classes.
                    cmd.Parameters.AddWithValue("@SiteName", setting.SiteName);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public static void DeleteSetting(string SiteName)
        {
            // Every row for the site is deleted; an unknown name deletes nothing and raises no
            // error.
            var query = "delete from rstSiteUSMCASettings where SiteName = @SiteName";            

            using (var conn = new SqlConnection(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand(query, conn))
                {
                    cmd.Parameters.AddWithValue("@SiteName", SiteName);
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
