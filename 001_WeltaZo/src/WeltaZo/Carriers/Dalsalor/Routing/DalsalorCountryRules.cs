/*
 * Answers country-level DALSALOR questions from the WeltaZo reference tables: which postcode
 * formats apply to a country, and whether a destination is on the CIR list, needs a commercial
 * invoice or NAFTA certificate of origin, or accepts direct delivery only. Each postcode format
 * row is turned into a regex pattern while it is read. Countries listed in CachedCountries have
 * their format list kept in a concurrent dictionary; every other country is queried on each call.
 * The destination checks all count matching rows and return true for a count above zero, and false
 * for an empty code or a null result.
 */
namespace WeltaZo.Carriers.Dalsalor.Routing
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Data;
    using Bx;
    using WeltaZo.Data;
    using WeltaZo.Integration.Resources;

    /// <summary>
    /// Country reference lookups against the WeltaZo data source. All members are static; the
    /// private constructor keeps the type from being instantiated.
    /// </summary>
    internal sealed class DalsalorCountryRules
    {
        /// <summary>
        /// Sets the regex constants and the cache before first use. CachedCountries holds lowercase
        /// names because GetPostCodeFormats lowercases its input before the Contains check.
        /// </summary>
        static DalsalorCountryRules()
        {
            AnyPostCodePattern = ".*";
            EmptyPostCodePattern = "^$";
            CachedCountries = new List<string>() { "united states" };
            PostCodeFormatCache = new ConcurrentDictionary<string, List<at.PostalCodeFormat>>();
        }

        private DalsalorCountryRules()
        {
        }

        /// <summary>
        /// Get Upsv2PostCodeFormatInformationLists
        /// </summary>
        /// <param name="countryName"></param>
        /// <returns></returns>
        public static List<at.PostalCodeFormat> GetPostCodeFormats(string countryName)
        {
            // A null country gives a new empty list rather than an exception.
            if (countryName == null) return new List<at.PostalCodeFormat>();

            // Only cached countries reach the dictionary. Its key is the name as passed, not
            // lowercased, so "United States" and "UNITED STATES" are stored as separate entries.
            if (CachedCountries.Contains(countryName.ToLower()))
            {
                List<at.PostalCodeFormat> result;
                if (!PostCodeFormatCache.TryGetValue(countryName, out result))
                {
                    // The value argument is evaluated before GetOrAdd runs, so on a miss the query
                    // always executes. If another thread stored a list first, that stored list is
                    // returned and this one is discarded. The cached list reflects the date of the
                    // first load and is reused after that.
                    result = PostCodeFormatCache.GetOrAdd(countryName, GetPostCodeFormats(countryName, DateTime.Today));
                }
                // Guards against a null value stored in the dictionary.
                if (result == null) result = new List<at.PostalCodeFormat>();
                return result;
            }

            return GetPostCodeFormats(countryName, DateTime.Today);
        }

        /// <summary>
        /// Get Upsv2PostCodeFormatInformationLists
        /// </summary>
        /// <param name="countryName"></param>
        /// <returns></returns>
        public static List<at.PostalCodeFormat> GetPostCodeFormats(string countryName, DateTime requestDate)
        {
            return GetPostCodeFormatInformation(countryName, requestDate);
        }

        /// <summary>
        /// Get Upsv2PostCodeFormatInformationLists
        /// </summary>
        /// <param name="countryName"></param>
        /// <returns></returns>
        private static List<at.PostalCodeFormat> GetPostCodeFormatInformation(string countryName, DateTime requestDate)
        {
            // Looks up format rows for the country by name through rstCountries, filtered by a
            // date window. The three date placeholders all receive requestDate, in the order they
            // appear in the query.
            const string Command =
                    @"
                             select 
	                            AddressFormat,
	                            PostCodeFormat,
	                            PostCodeMinLength
                            from 
	                            rstRouteDALSALORCountriesPostcode
	                            inner join rstCountries on CountryName = ? and DALSALORCountry_ID = CountryID 
                            where 
	                            (datediff(d,?,rstRouteDALSALORCountriesPostcode.EffectiveDate) <=0 and datediff(d,case when rstRouteDALSALORCountriesPostcode.ExpirationDate is null then ? else rstRouteDALSALORCountriesPostcode.ExpirationDate end,?) >=0)
                            ";

            var parms = new StatementParameters();
            parms.Add("@CountryName", countryName);
            parms.Add("@Date1", requestDate);
            parms.Add("@Date2", requestDate);
            parms.Add("@Date3", requestDate);

            using (var reader = Database.ExecuteReader(DataSources.WeltaZo, Command, parms))
            {
                var result = new List<at.PostalCodeFormat>();

                // Each row becomes one PostalCodeFormat. No matching rows gives an empty list,
                // never null.
                while (reader.Read())
                {
                    // fix a pattern to use later
                    var pattern = GetPostCodeRegexPattern(((IDataRecord)reader)["PostCodeFormat"].ToString(), (int)((IDataRecord)reader)["PostCodeMinLength"]);
                    // The (int) casts need PostCodeMinLength to be a non-null int column; a DBNull
                    // value would throw here.
                    var association = new at.PostalCodeFormat(countryName, ((IDataRecord)reader)["AddressFormat"].ToString(), ((IDataRecord)reader)["PostCodeFormat"].ToString(), pattern, (int)((IDataRecord)reader)["PostCodeMinLength"]);
                    result.Add(association);
                }

                return result;
            }
        }

        /// <summary>
        /// Returns true when the destination appears at least once in rstRouteDalsalorCIR. A null or
        /// empty code, or a null or DBNull count, gives false.
        /// </summary>
        public static bool IsCirDestination(string destinationIsoAlpha2)
        {
            if (string.IsNullOrEmpty(destinationIsoAlpha2)) return false;

            const string Command = @"select Count(1) from rstRouteDalsalorCIR where DestinationCountry = ?
                    ";

            var parms = new StatementParameters();
            parms.Add("@DestinationCountry", destinationIsoAlpha2);

            var queryResult = Database.ExecuteScalar(DataSources.WeltaZo, Command, parms);
            if (Database.IsNull(queryResult)) return false;

            return (int)queryResult > 0;
        }

        /// <summary>
        /// Uses "US" as the origin.
        /// </summary>
        public static bool RequiresCommercialInvoice(string destinationIsoAlpha2)
        {
            return RequiresCommercialInvoice("US", destinationIsoAlpha2);
        }

        /// <summary>
        /// True when a PID row for this origin and destination pair has CommercialInvoice set. Only
        /// the destination is checked for empty.
        /// </summary>
        public static bool RequiresCommercialInvoice(string originIsoAlpha2, string destinationIsoAlpha2)
        {
            if (string.IsNullOrEmpty(destinationIsoAlpha2)) return false;

            const string Command = @"select count(1) from rstRouteDalsalorPID where OriginCode = ? and DestinationCode = ? and CommercialInvoice = 1";

            var parms = new StatementParameters();
            parms.Add("@OriginCode", originIsoAlpha2);
            parms.Add("@DestinationCode", destinationIsoAlpha2);

            var queryResult = Database.ExecuteScalar(DataSources.WeltaZo, Command, parms);
            if (Database.IsNull(queryResult)) return false;

            return (int)queryResult > 0;
        }

        /// <summary>
        /// True when any DDO row for the destination has DirectDeliveryOnly set.
        /// </summary>
        public static bool IsDirectDeliveryOnly(string destinationIsoAlpha2)
        {
            if (string.IsNullOrEmpty(destinationIsoAlpha2)) return false;

            const string Command = "select count(1) from rstRouteDalsalorDDO where DestinationCode = ? and DirectDeliveryOnly = 1";

            var parms = new StatementParameters();
            parms.Add("@DestinationCode", destinationIsoAlpha2);

            var queryResult = Database.ExecuteScalar(DataSources.WeltaZo, Command, parms);
            if (Database.IsNull(queryResult)) return false;

            return (int)queryResult > 0;
        }

        /// <summary>
        /// Uses "US" as the origin.
        /// </summary>
        public static bool RequiresNaftaCertificateOfOrigin(string destinationIsoAlpha2)
        {
            return RequiresNaftaCertificateOfOrigin("US", destinationIsoAlpha2);
        }

        /// <summary>
        /// Requires both CommercialInvoice and NaftaCO, so a true result here implies
        /// RequiresCommercialInvoice is also true for the same pair.
        /// </summary>
        public static bool RequiresNaftaCertificateOfOrigin(string originIsoAlpha2, string destinationIsoAlpha2)
        {
            if (string.IsNullOrEmpty(destinationIsoAlpha2)) return false;

            const string Command = @"select count(1) from rstRouteDalsalorPID where OriginCode = ? and DestinationCode = ? and CommercialInvoice = 1 and NaftaCO = 1
                    ";
            var parms = new StatementParameters();
            parms.Add("@OriginCode", originIsoAlpha2);
            parms.Add("@DestinationCode", destinationIsoAlpha2);

            var queryResult = Database.ExecuteScalar(DataSources.WeltaZo, Command, parms);
            if (Database.IsNull(queryResult)) return false;

            return (int)queryResult > 0;
        }

        /// <summary>
        /// Converts a format mask into an anchored regex: each "A" becomes a letter class and each
        /// "9" a digit class, and all other characters pass through as written. For example, "A9A
        /// 9A9" becomes "^[A-Z][0-9][A-Z] [0-9][A-Z][0-9]$". "Z" with a minimum length of 0 allows
        /// only an empty code, "Z" with any other length allows anything, and an empty mask allows
        /// anything.
        /// </summary>
        private static string GetPostCodeRegexPattern(string postCodeFormat, int minLength)
        {
            if (string.IsNullOrEmpty(postCodeFormat)) return AnyPostCodePattern;
            if (postCodeFormat.Equals("Z", StringComparison.CurrentCultureIgnoreCase) && minLength == 0) return EmptyPostCodePattern;
            if (postCodeFormat.Equals("Z", StringComparison.CurrentCultureIgnoreCase)) return AnyPostCodePattern;
            return $"^{postCodeFormat.Replace("A", "[A-Z]").Replace("9", "[0-9]")}$";
        }
        private static readonly string AnyPostCodePattern;
        private static readonly string EmptyPostCodePattern;
        /// <summary>
        /// Lowercase country names whose format lists are cached; it is only read after
        /// construction.
        /// </summary>
        private static readonly List<string> CachedCountries;

        /// <summary>
        /// Per-country format lists, keyed by the country name exactly as the caller passed it.
        /// </summary>
        private static readonly ConcurrentDictionary<string, List<at.PostalCodeFormat>> PostCodeFormatCache;
    }
}
