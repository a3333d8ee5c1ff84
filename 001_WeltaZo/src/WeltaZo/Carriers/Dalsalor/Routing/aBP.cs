/*
 * Looks up DALSALOR route codes by country, postal code and ship date, and answers whether a
 * domestic destination allows a Saturday commitment. United States route codes are served first
 * from a cached, sorted table of zip ranges loaded from rstRouteDALSALOR; a miss falls back to a
 * date-filtered SQL query. The Saturday check calls a stored procedure and caches each answer
 * under a DalsalorDomesticSaturdayCommitmentKey for a configurable number of seconds. Both caches
 * can be switched off through appSettings, which are read again on every call. Postal codes are
 * normalised first: FormatZip handles general codes, and GetUkPostCodeForDalsalorRoute turns UK
 * codes into a five-character outward form.
 */
namespace WeltaZo.Carriers.Dalsalor.Routing
{
    using WeltaZo.Data;
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using Bx;
    using WeltaZo.Integration.Resources;
    using WeltaZo.Integration.Resources.Logging;
    using Fz;

    /// <summary>
    /// Looks up DALSALOR route codes and Saturday delivery eligibility, using optional caches controlled
    /// by appSettings.
    /// </summary>
    internal sealed class DalsalorRoutes
    {
        /// <summary>
        /// One shared key identifies the US range table, so the lookup and ClearRouteCodeCache
        /// refer to the same cache entry.
        /// </summary>
        static DalsalorRoutes()
        {
            RouteCodesCacheKey = new App.Shipping.Support.CacheKey("dalsalor", "routes", "usa");
        }

        private DalsalorRoutes()
        {
        }

        /// <summary>
        /// Is the destination in the service type and location also available for delivery on Saturday?
        /// </summary>
        /// <param name="serviceTypeCode">Dalsalor service type code</param>
        /// <param name="destinationZip">Destination zip code</param>
        /// <param name="destinationArea">Destination state</param>
        /// <returns></returns>
        public static bool AllowsSaturdayCommitment(string serviceTypeCode, string destinationZip, string destinationArea)
        {
            // The key formats the zip to five characters. Its properties never return null, which
            // the loader relies on.
            var key = new DalsalorDomesticSaturdayCommitmentKey(serviceTypeCode, destinationZip, destinationArea);
            if (DisableDalsalorDomSatComCaching)
            {
                return DalsalorDomesticSaturdayCommitmentLoader(key);
            }

            // On a miss, CacheAccessor calls the loader and stores the result with an expiry of
            // DalsalorDomSatComCacheDuration seconds from now (90 by default).
            return App.Shipping.Support.CacheAccessor.GetOrLoad<bool>(key, DalsalorDomesticSaturdayCommitmentLoader, DateTime.Now.AddSeconds(DalsalorDomSatComCacheDuration));
        }

        private static bool DalsalorDomesticSaturdayCommitmentLoader(App.Shipping.Support.CacheKey key)
        {
            var localKey = key as DalsalorDomesticSaturdayCommitmentKey;
            // A key of any other type answers true without querying.
            if (localKey == null) return true;

            using (var database = new DatabaseClient(DataSources.WeltaZo))
            {
                // Assign parameter values
                var parameters = new StatementParameters();
                parameters.Add("@serviceTypeCode", localKey.ServiceTypeCode);
                parameters.Add("@destinationZip", localKey.DestinationZip);
                // DestinationArea falls back to an empty string, so Trim cannot throw here.
                parameters.Add("@destinationArea", localKey.DestinationArea.Trim());

                // Call
                object result = database.ExecuteScalarProcedure("pelreto_RouteDalsalorDomesticAllowSaturdayCommit", parameters);
                if (Database.IsNull(result)) return false;

                // A null procedure result gives false; otherwise any positive number allows
                // Saturday delivery.
                return Convert.ToInt32(result) > 0;
            }
        }

        /// <summary>
        /// Get a DALSALOR route code.
        /// </summary>
        /// <param name="countryName">country name</param>
        /// <param name="postalCode">destination postal code</param>
        /// <param name="shipDate">ship date</param>
        /// <returns>DALSALORRouteCode</returns>
        public static string GetDalsalorRouteCode(string countryName, string postalCode, DateTime shipDate)
        {
            // countryName must not be null, because Equals is called on it. With caching on, a US
            // code is looked up among the cached ranges; a null or empty answer falls through to
            // the SQL query.
            if (countryName.Equals("United States", StringComparison.CurrentCultureIgnoreCase) && !DisableCacheDalsalorRouteCodeCaching)
            {
                string cacheValue = GetCachedDalsalorRouteCodeValue(FormatZip(postalCode, 5));
                if (!string.IsNullOrEmpty(cacheValue)) return cacheValue;
            }

            // Keeps rows effective on the ship date whose expiration is null or not earlier. The
            // inner query keeps rows whose space-stripped EndZip is at least the prefix, or whose
            // EndZip is empty. The outer query keeps rows whose range contains the stripped zip,
            // or whose EndZip is empty. Parameters are added in the same order as the six
            // placeholders.
            const string Command =
                    @"
                          select DALSALORRouteCode from 
                            (
                                select 
	                                BeginZip, EndZip, DALSALORRouteCode
                                FROM 
	                                rstRouteDALSALOR (nolock)
	                                inner join rstCountries (nolock) on CountryName = ? and ShipToCountry_ID = CountryID and StateCode = IsoAlpha2
                                WHERE 
	                                EffectiveDate <= ? and case when ExpirationDate is null then ? else ExpirationDate end >= ? and
		                        (replace(EndZip,space(1),space(0)) >= ? or coalesce(EndZip,space(0)) = space(0))
                            ) v where replace(?,space(1),space(0)) between replace(BeginZip,space(1),space(0)) and replace(EndZip,space(1),space(0)) or coalesce(EndZip,space(0)) = space(0)
                    ";

            StatementParameters parameters = new StatementParameters();
            parameters.Add("@ShipToCountry", countryName);
            parameters.Add("@Date", shipDate);
            parameters.Add("@Date2", shipDate);
            parameters.Add("@Date3", shipDate);

            // US example: "12345-6789" gives the prefix "123" and the zip "12345".
            if (countryName.Equals("United States", StringComparison.CurrentCultureIgnoreCase))
            {
                // Get first 3 digit of the postal code
                string preFixZipCode = FormatZip(postalCode, 3);

                // Get first 5 digits  of the postal code
                string zipCode = FormatZip(postalCode, 5);

                parameters.Add("@PrefixZipCode", preFixZipCode);
                parameters.Add("@ZipCode", zipCode);
            }
            else
                if (countryName.Equals("United Kingdom", StringComparison.CurrentCultureIgnoreCase))
                {
                    // Examples: "SW1A 1AA" becomes "SW1A1" with prefix "SW1", and "M1 1AE" becomes
                    // "M 011" with prefix "M 0".
                    string reformatedPostalCode = GetUkPostCodeForDalsalorRoute(postalCode);
                    // GetUkPostCodeForDalsalorRoute can return its input unchanged when the code has
                    // fewer than 5 non-space characters. In that case Substring(0, 3) throws if
                    // the string is shorter than 3 characters.
                    string preFixZipCode = reformatedPostalCode.Substring(0, 3);

                    parameters.Add("@PrefixZipCode", preFixZipCode);
                    parameters.Add("@ZipCode", reformatedPostalCode);
                }
            else
            {
                // Other countries use the first three stripped characters as the prefix and pass
                // the postal code as given; the query removes spaces itself.
                parameters.Add("@PrefixZipCode", FormatZip(postalCode, 3));
                parameters.Add("@ZipCode", postalCode);
            }

            using (IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, Command, parameters))
            {
                // No matching row gives an empty string. There is no ORDER BY, so when several
                // rows match, the first row the reader returns wins.
                if (reader.Read() == false) return string.Empty;
                return ((IDataRecord)reader)["DALSALORRouteCode"].ToString();
            }
        }

        /// <summary>
        /// Format a zip code with length
        /// </summary>
        /// <param name="zip">Zip</param>
        /// <param name="length">Length</param>
        /// <returns>Formated zip</returns>
        public static string FormatZip(string zip, int length)
        {
            // Null or empty input is returned unchanged, so null stays null. Spaces and hyphens
            // are removed before trimming: "12345-6789" with length 5 gives "12345", and "123"
            // with length 5 gives "123".
            if (string.IsNullOrEmpty(zip)) return zip;

            string zipWithoutSpacesAndHyphen = zip.Replace(" ", string.Empty).Replace("-", string.Empty);
            if (zipWithoutSpacesAndHyphen.Length < length) return zipWithoutSpacesAndHyphen;

            return zipWithoutSpacesAndHyphen.Substring(0, length);
        }

        /// <summary>
        /// Apply format specification for DALSALOR Quick cost calculator
        /// </summary>
        /// <param name="postalCode">The current value of postalCode</param>
        /// <returns>Reformatted postcode</returns>
        public static string GetUkPostCodeForDalsalorRoute(string postalCode)
        {
            if (string.IsNullOrEmpty(postalCode)) return string.Empty;

            // The insertions below go into this space-free copy, while the regex tests check the
            // original, so they can see where the space was.
            var outward = new StringBuilder(postalCode.Replace(" ", string.Empty));
            if (outward.Length < 5) return postalCode;

            // A single-digit district after one letter, as in "M1 1AE": " 0" is inserted after the
            // letter, so "M11AE" becomes "M 011AE".
            if (Regex.IsMatch(postalCode, @"^[A-Z][0-9][ ]", RegexOptions.IgnoreCase))
            {
                outward.Insert(1, " 0");
            }

            // A two-digit district after one letter, as in "B33 8TH": a space is inserted after
            // the letter, giving "B 338TH".
            if (Regex.IsMatch(postalCode, @"^[A-Z][0-9]{2}[ ]", RegexOptions.IgnoreCase))
            {
                outward.Insert(1, " ");
            }

            // A single digit after two letters, as in "CR2 6XH": a zero is inserted after the
            // letters, giving "CR026XH".
            if (Regex.IsMatch(postalCode, @"^[A-Z]{2}[0-9][ ]", RegexOptions.IgnoreCase))
            {
                outward.Insert(2, "0");
            }

            // The stripped copy has at least five characters, and insertions only lengthen it, so
            // taking five characters is always in range. Codes that match none of the patterns,
            // such as "SW1A1AA", are simply cut to "SW1A1".
            return outward.ToString().Substring(0, 5);
        }

        /// <summary>
        /// Forwards to ShipmentHelpers.fd and adds no logic of its own; ApplyAlternateFormat and
        /// IsValidInput below forward the same way.
        /// </summary>
        public static string ApplyFormat(string input)
        {
            return App.Shipping.Support.ShipmentHelpers.fd(input);
        }

        public static string ApplyAlternateFormat(string input)
        {
            return App.Shipping.Support.ShipmentHelpers.fe(input);
        }

        public static bool IsValidInput(string input)
        {
            return App.Shipping.Support.ShipmentHelpers.fa(input);
        }

        /// <summary>
        /// Read from appSettings on every access. A missing or unparsable value leaves caching on.
        /// </summary>
        private static bool DisableDalsalorDomSatComCaching
        {
            get
            {
                string tmp = ConfigurationManager.AppSettings["DisableDalsalorDomSatComCaching"];
                if (!string.IsNullOrEmpty(tmp) && bool.TryParse(tmp, out bool disable)) return disable;
                return false;
            }
        }

        /// <summary>
        /// How many seconds to cache object
        /// </summary>
        private static int DalsalorDomSatComCacheDuration
        {
            // A missing or unparsable value gives 90; for example, "abc" yields 90 seconds.
            get
            {
                string tmp = ConfigurationManager.AppSettings["DalsalorDomSatComCacheDuration"];
                if (!string.IsNullOrEmpty(tmp) && int.TryParse(tmp, out int duration)) return duration;
                return 90;
            }
        }

        /// <summary>
        /// Return true if DALSALOR Route Code Caching read from database should be disabled
        /// </summary>
        private static bool DisableCacheDalsalorRouteCodeCaching
        {
            get
            {
                // Same parsing rule as the Saturday switch: only a value that parses as a boolean
                // can disable the cache.
                string tmp = ConfigurationManager.AppSettings["DisableCacheDalsalorRouteCodeCaching"];
                if (!string.IsNullOrEmpty(tmp) && bool.TryParse(tmp, out bool disable)) return disable;
                return false;
            }
        }

        /// <summary>
        /// Find in the cached route code ranges the DALSALOR Route Code for a zip code
        /// </summary>
        /// <param name="fiveDigitZip">First 5 chars of the zipcode that identify the area</param>
        /// <returns>DALSALOR RouteCode</returns>
        private static string GetCachedDalsalorRouteCodeValue(string fiveDigitZip)
        {
            // The int returned by ShipmentHelpers.fr is compared against the integer range bounds.
            int zip = App.Shipping.Support.ShipmentHelpers.fr(fiveDigitZip);

            // Unlike the Saturday path, no expiry is passed; GetDalsalorRouteCodes is the loader
            // used on a miss.
            SortedDictionary<int, KeyValuePair<int, string>> routeCodes = App.Shipping.Support.CacheAccessor.GetOrLoad<SortedDictionary<int, KeyValuePair<int, string>>>(RouteCodesCacheKey, GetDalsalorRouteCodes);

            if (routeCodes != null)
            {
                // A linear scan for the first range where BeginZip ≤ zip ≤ EndZip. With a single
                // range {10000: (10299, "R1")}, zip 10150 gives "R1", while zip 10300 matches
                // nothing: the default pair's Value.Value is null, and the caller then queries the
                // database. An empty table behaves the same way.
                KeyValuePair<int, KeyValuePair<int, string>> range = routeCodes.Where(x => x.Key <= zip && x.Value.Key >= zip).FirstOrDefault();
                return range.Value.Value;
            }

            return null;
        }

        /// <summary>
        /// Load the DALSALOR route code ranges of the United States
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private static SortedDictionary<int, KeyValuePair<int, string>> GetDalsalorRouteCodes(App.Shipping.Support.CacheKey key)
        {
            // Loads every US row ordered by BeginZip, with no date window applied.
            const string Command = "select BeginZip, EndZip, DALSALORRouteCode FROM rstRouteDALSALOR (nolock) inner join rstCountries (nolock) on CountryName = ? and ShipToCountry_ID = CountryID and StateCode = IsoAlpha2 order by BeginZip";

            var sqlParameters = new StatementParameters();
            sqlParameters.Add("@ShipToCountry", "United States");

            using (IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, Command, sqlParameters))
            {
                var sortedDictionary = new SortedDictionary<int, KeyValuePair<int, string>>();

                try
                {
                    while (reader.Read())
                    {
                        // BeginZip and EndZip must be non-null integer strings. A DBNull or
                        // non-numeric value throws, and the catch below handles it.
                        var start = int.Parse(reader.GetString(0));
                        // A repeated BeginZip makes the whole table unusable: it is emptied and
                        // returned without logging.
                        if (sortedDictionary.ContainsKey(start))
                        {
                            // DALSALORRouteCode table has an invalid values
                            sortedDictionary.Clear();
                            return sortedDictionary;
                        }

                        sortedDictionary.Add(start, new KeyValuePair<int, string>(int.Parse(reader.GetString(1)), reader.GetString(2)));
                    }
                }
                catch (Exception error)
                {
                    // Logs the failure and returns an empty table, which sends US lookups to the
                    // SQL query.
                    var logger = new SimpleLogging();
                    logger.Log(new Exception("DALSALOR Route Code Data Invalid", error));

                    // DALSALORRouteCode table has an invalid values
                    sortedDictionary.Clear();
                }

                return sortedDictionary;
            }
        }

        /// <summary>
        /// Remove the DalsalorRouteCode cache
        /// </summary>
        public static void ClearRouteCodeCache()
        {
            // Drops the cached range table so the next US lookup reloads it from rstRouteDALSALOR.
            App.Shipping.Support.CacheAccessor.Remove<SortedDictionary<int, KeyValuePair<int, string>>>(RouteCodesCacheKey);
        }

        /// <summary>
        /// Set once in the static constructor.
        /// </summary>
        private static readonly App.Shipping.Support.CacheKey RouteCodesCacheKey;
    }

    /// <summary>
    /// Key for AllowsSaturdayCommitment(serviceTypeCode, destinationZip, destinationArea);
    /// </summary>
    internal class DalsalorDomesticSaturdayCommitmentKey : App.Shipping.Support.CacheKey
    {
        /// <summary>
        /// The base key receives the zip exactly as passed, while the stored DestinationZip is cut
        /// to five characters; "12345-6789" is stored as "12345".
        /// </summary>
        public DalsalorDomesticSaturdayCommitmentKey(string serviceTypeCode, string destinationZip, string destinationArea) : base("dalsalor.route.domsatcom", serviceTypeCode, destinationZip, destinationArea)
        {
            this.serviceTypeCode = serviceTypeCode;
            this.destinationZip = DalsalorRoutes.FormatZip(destinationZip, 5);
            this.destinationArea = destinationArea;
        }

        public string ServiceTypeCode
        {
            // Null inputs read back as empty strings, here and in the two properties below.
            get { return this.serviceTypeCode ?? string.Empty; }
        }

        public string DestinationZip
        {
            get { return this.destinationZip ?? string.Empty; }
        }

        public string DestinationArea
        {
            get { return this.destinationArea ?? string.Empty; }
        }

        private readonly string serviceTypeCode;
        private readonly string destinationZip;
        private readonly string destinationArea;
    }
}
