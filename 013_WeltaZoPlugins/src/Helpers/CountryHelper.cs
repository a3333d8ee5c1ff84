using System;
using System.Data.OleDb;

namespace WeltaZo.Plugins.Helpers
{
    /// <summary>
    /// Looks a country up in rstCountries by its name or any of its ISO codes.
    /// </summary>
    public static class CountryHelper
    {
        /// <summary>
        /// An unknown country gives null, or an ArgumentException when throwIfNotFound is set.
        /// </summary>
        public static CountryInfo GetCountryInfo(string country, bool throwIfNotFound)
        {
            const string sql = @"
                        select CountryName, IsoAlpha2
                        from rstCountries
                        where CountryName = ? or IsoAlpha2 = ? or IsoAlpha3 = ? or IsoNumeric3 = ?";

            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();
                using (OleDbCommand command = new OleDbCommand(sql, connection))
                {
                    foreach (string name in new[] { "@CountryName", "@IsoAlpha2", "@IsoAlpha3", "@IsoNumeric3" })
                    {
                        command.Parameters.AddWithValue(name, country ?? string.Empty);
                    }
                    using (OleDbDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            return new CountryInfo
                            {
                                CountryName = reader["CountryName"].ToString(),
                                IsoAlpha2 = reader["IsoAlpha2"].ToString()
                            };
                        }
                    }
                }
            }

            if (throwIfNotFound)
            {
                throw new ArgumentException(string.Format("'{0}' is not a known country", country), "country");
            }
            return null;
        }
    }

    public class CountryInfo
    {
        public string CountryName { get; set; }
        public string IsoAlpha2 { get; set; }
    }
}
