/*
 * Fetches a customer preference by site name and preference code, checking a cache first and the
 * database on a miss. CustomerPreferenceCache.Get asks CacheAccessor for the entry and passes
 * LoadPreference as the loader. LoadPreference unpacks the key and calls
 * CustomerPreferenceRepository.Get, which runs a filtering stored procedure and returns the row
 * whose code matches. Both classes have only static members and private constructors, so outside
 * code cannot create them.
 */
using System;
using System.Configuration;
using System.Data;
using at;
using Bx;
using WeltaZo.Integration.Resources;
using WeltaZo.Data;
using App.Shipping.Support;

namespace rN
{
    internal class CustomerPreferenceCache
    {
        static CustomerPreferenceCache()
        {
        }

        private CustomerPreferenceCache()
        {
        }

        /// <summary>
        /// The expiry is set to one hour after this call. The key carries both the site name and
        /// the code, which LoadPreference later reads back out.
        /// </summary>
        public static CustomerPreference Get(string siteName, string preferenceCode)
        {
            return CacheAccessor.GetOrLoadOrDefault<CustomerPreference>(new CustomerPreferenceCacheKey(siteName, preferenceCode), LoadPreference, DateTime.Now.AddHours(1));
        }

        /// <summary>
        /// Keys of any type other than CustomerPreferenceCacheKey produce null rather than an exception.
        /// </summary>
        private static CustomerPreference LoadPreference(CacheKey key)
        {
            CustomerPreferenceCacheKey switchFromDefaultKey = key as CustomerPreferenceCacheKey;
            if (switchFromDefaultKey != null)
            {
                return CustomerPreferenceRepository.Get(switchFromDefaultKey.SiteName, switchFromDefaultKey.PreferenceCode);
            }
            else
            {
                return null;
            }
        }
    }

    internal class CustomerPreferenceRepository
    {
        static CustomerPreferenceRepository()
        {

        }

        private CustomerPreferenceRepository()
        {
        }

        public static CustomerPreference Get(string siteName, string preferenceCode)
        {
            using (DatabaseClient database = new DatabaseClient(DataSources.WeltaZo))
            {
                StatementParameters parameter = new StatementParameters();
                // Null arguments are sent as empty strings, so every parameter has a value.
                parameter.Add("@siteName", siteName ?? String.Empty);
                // The ":id" suffix is added to the code, so a code of "SOLMEREN" is sent as "SOLMEREN:id".
                parameter.Add("@criteria", (preferenceCode ?? String.Empty) + ":id");
                parameter.Add("@pageBegin", 1);
                // The page runs from row 1 to FindMax, so at most that many rows are scanned. A
                // matching preference returned beyond that row is not found.
                parameter.Add("@pageEnd", FindMax);

                using (IDataReader reader = database.ExecuteReaderProcedure("pelreto_FilterCustomerPreference", parameter))
                {
                    while (reader.Read())
                    {
                        // Each row is checked for a case-insensitive exact code match, so "abc"
                        // matches "ABC" but not "ABCD". The site name is not checked here, and a
                        // null preferenceCode never matches any row.
                        if (String.Compare(reader["PreferenceCode"].ToString(), preferenceCode, true) == 0)
                        {
                            // The object takes its site name and code from the row, not from the
                            // arguments, so their casing follows the database. A flag is true only
                            // when the column text equals "True" ignoring case, so "true" gives
                            // true while "1" or a null column gives false.
                            return new CustomerPreference(reader["SiteName"].ToString(), reader["PreferenceCode"].ToString())
                            {
                                BillingAccount = reader["BillingAccount"].ToString(),
                                BillingType = reader["BillingType"].ToString(),
                                BillingAddress1 = reader["BillingAddress1"].ToString(),
                                BillingAddress2 = reader["BillingAddress2"].ToString(),
                                BillingCity = reader["BillingCity"].ToString(),
                                BillingCompany = reader["BillingCompany"].ToString(),
                                BillingCountryName = reader["BillingCountryName"].ToString(),
                                BillingPhone = reader["BillingPhone"].ToString(),
                                BillingState = reader["BillingState"].ToString(),
                                BillingZip = reader["BillingZip"].ToString(),
                                CarrierAbbreviationOrRateShop = reader["CarrierAbbreviationOrRateShop"].ToString(),
                                PreferenceDescription = reader["PreferenceDesc"].ToString(),
                                ShipFromAddress1 = reader["ShipFromAddress1"].ToString(),
                                ShipFromAddress2 = reader["ShipFromAddress2"].ToString(),
                                ShipFromCity = reader["ShipFromCity"].ToString(),
                                ShipFromCompany = reader["ShipFromCompany"].ToString(),
                                ShipFromContact = reader["ShipFromContact"].ToString(),
                                ShipFromCountryName = reader["ShipFromCountryName"].ToString(),
                                ShipFromPhone = reader["ShipFromPhone"].ToString(),
                                ShipFromState = reader["ShipFromState"].ToString(),
                                ShipFromZip = reader["ShipFromZip"].ToString(),
                                SiteServiceCode = reader["SiteServiceCode"].ToString(),
                                ShippingMethodSpecified = reader["ShippingMethodSpecified"].ToString().Equals(bool.TrueString, StringComparison.InvariantCultureIgnoreCase),
                                FromAddressSpecified = reader["FromAddressSpecified"].ToString().Equals(bool.TrueString, StringComparison.InvariantCultureIgnoreCase),
                                BillingOptionsSpecified = reader["BillingOptionsSpecified"].ToString().Equals(bool.TrueString, StringComparison.InvariantCultureIgnoreCase),
                                BillingAddressSpecified = reader["BillingAddressSpecified"].ToString().Equals(bool.TrueString, StringComparison.InvariantCultureIgnoreCase)
                            };
                        }
                    }

                    // This is reached when no row among those scanned matches.
                    return null;
                }
            }
        }

        /// <summary>
        /// The setting is read from AppSettings on every access. Missing, non-numeric, zero or
        /// negative values fall back to 12, so "25" gives 25 while "0" or "abc" gives 12.
        /// </summary>
        private static int FindMax
        {
            get
            {
                string value = ConfigurationManager.AppSettings["CustomerPreferenceFindMax"];

                int number;

                if (!String.IsNullOrEmpty(value) && Int32.TryParse(value, out number) && number > 0)
                {
                    return number;
                }

                return 12;
            }
        }
    }
}
