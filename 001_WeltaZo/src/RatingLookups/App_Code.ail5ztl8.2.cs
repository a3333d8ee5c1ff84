#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.API.AspNet.IIS;
using WeltaZo.API.AspNet.ServiceAccessObjects;
using WeltaZo.API.DataObjects.Notify;
using WeltaZo.API.DataObjects.Result;
using WeltaZo.API.RateEngine;
using WeltaZo.API.Resources;
using WeltaZo.API.Results;
using WeltaZo.API.Security;
using WeltaZo.API.Tools;
using WeltaZo.Integration.Address;
using WeltaZo.Integration.Carriers.FedExLib.TrackService;
using WeltaZo.Integration.Carriers.PurolatorLib2;
#endif
using WeltaZo.Integration.Data;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.DataObjects.Api;
using WeltaZo.Integration.DataObjects.Api.Collections;
using WeltaZo.Integration.DataObjects.Api.Containers;
using WeltaZo.Integration.DataObjects.Api.Items;
using WeltaZo.Integration.DataObjects.File;
using WeltaZo.Integration.DataObjects.File.Shippers;
using WeltaZo.Integration.DataObjects.Location;
using WeltaZo.Integration.DataObjects.Profiles;
using WeltaZo.Integration.DataObjects.Profiles.Activity;
using WeltaZo.Integration.DataObjects.Queues;
#endif
using WeltaZo.Integration.DataObjects.Rating;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.DataObjects.Shared.Activity;
using WeltaZo.Integration.DataObjects.Shared.Rates;
using WeltaZo.Integration.DataObjects.Shared.Shipping;
using WeltaZo.Integration.DataObjects.Shared.Tracking;
using WeltaZo.Integration.DataObjects.Supertrans;
using WeltaZo.Integration.DataObjects.DalsalorLinkObjects;
#endif
using WeltaZo.Integration.Enumerations;
using WeltaZo.Integration.Exceptions;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Logging;
#endif
using WeltaZo.Integration.Resources;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Security;
using WeltaZo.Integration.Tools;
using WeltaZo.Integration.Tools.ExchangeRateTools;
using WeltaZo.Integration.Tools.Tariffs;
#endif
using RatingLookups;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System.Web.Configuration;
using System.Web.Security;
using System.Web.Services;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Linq;
using System.IO.Compression;
using System.Xml.Schema;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Carriers.DALSALOR;
using WeltaZo.Integration.Data.Remote;
using WeltaZo.API.Resources.API;
#endif
using System.Data.Common;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Common.Objects;
#endif
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Resources.Sps;
using WeltaZo.Integration.Carriers.PurolatorLib2.SoapRateService;
using WeltaZo.DatabaseConnections.LocalSqlServer.KeyValuePairs;
#endif
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using WeltaZo.Data;
using App.Shipping.Support;
using Fz;

namespace RatingLookups {
    /// <summary>
    /// Holds static members only, and the private constructor keeps it from being instantiated. The
    /// country checks take a name, an ISO alpha-2 or alpha-3 code, or a numeric code.
    /// </summary>
    internal sealed class CountryLookup {
        static CountryLookup() {
        }
        private CountryLookup() {
        }
        /// <summary>
        /// Delegates to the one-argument overload, whose query accepts a name or any ISO form. The
        /// result is the same for every countryIsoType.
        /// </summary>
        public static WeltaZo.Integration.DataObjects.Rating.Country ResolveCountry(string countryName, WeltaZo.Integration.DataObjects.Rating.CountryIsoType countryIsoType) {
            return ResolveCountry(countryName);
        }
        /// <summary>
        /// Returns null when the input matches no country or the matched row has no name. Otherwise
        /// it returns a Country with the name and all three ISO forms taken from the table.
        /// </summary>
        public static WeltaZo.Integration.DataObjects.Rating.Country ResolveCountry(string input) {
            // просматриваем кеш
            CountryRatingCacheKey dataKey = new CountryRatingCacheKey(input);
            WeltaZo.Integration.DataObjects.Rating.Country result = CacheAccessor.GetOrLoad<WeltaZo.Integration.DataObjects.Rating.Country>(dataKey, LoadCountry);
            // LoadCountry returns an empty Country rather than null when nothing matches, and that
            // result is what GetOrLoad hands back. Evicting it here keeps unknown input out of the
            // cache, so each miss goes to the database again and callers always get null, never an
            // empty Country.
            if (result == null || string.IsNullOrEmpty(result.CountryName)) {
                CacheAccessor.Remove<WeltaZo.Integration.DataObjects.Rating.Country>(dataKey);
                return null;
            }
            return result;
        }
        /// <summary>
        /// Cache loader for ResolveCountry. It expects the CountryRatingCacheKey built there, and any
        /// other key type throws.
        /// </summary>
        private static WeltaZo.Integration.DataObjects.Rating.Country LoadCountry(CacheKey key) {
            CountryRatingCacheKey cacheKey = key as CountryRatingCacheKey;
            if (cacheKey == null) {
                throw new System.Exception("Invalid cache key for rating country info");
            }
            // The derived table lists each country once per form (name, alpha-2, alpha-3 and
            // numeric), so the input may be any of them. UNION drops duplicate (CountryId, Target)
            // rows. Case sensitivity follows the column collation. Only the first matched row is
            // read and there is no ORDER BY, so if one value matches more than one country, which
            // one is returned is not fixed.
            string query = "\r\n                        select \r\n                            CountryName,\r\n\t                        IsoAlpha2,\r\n\t                        IsoAlpha3,\r\n\t                        IsoNumeric3\r\n                        from \r\n                            rstCountries \r\n                            inner join \r\n                            (\r\n                                select CountryId, CountryName as Target from rstCountries union\r\n                                select CountryId, IsoAlpha2 as Target from rstCountries union\r\n                                select CountryId, IsoAlpha3 as Target from rstCountries union \r\n                                select CountryId, IsoNumeric3 as Target from rstCountries\r\n                            ) v on rstCountries.CountryId = v.CountryId and v.Target = @Target\r\n\r\n                    ";
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@Target", cacheKey.Input);
            using (Bx.DatabaseClient dB = new Bx.DatabaseClient(WeltaZo.Integration.Resources.DataSources.WeltaZo)) {
                using (System.Data.IDataReader reader = dB.ExecuteReader(query, parameters)) {
                    if (!reader.Read()) {
                        return new WeltaZo.Integration.DataObjects.Rating.Country();
                    }
                    // DBNull.ToString() gives an empty string. A matched row whose CountryName is
                    // NULL therefore comes back with an empty name, and ResolveCountry evicts it
                    // and reports it as not found.
                    return new WeltaZo.Integration.DataObjects.Rating.Country {
                        CountryName = reader["CountryName"].ToString(), IsoAlpha2 = reader["IsoAlpha2"].ToString(), IsoAlpha3 = reader["IsoAlpha3"].ToString(), IsoNumeric3 = reader["IsoNumeric3"].ToString()
                    };
                };
            }
        }
        public static CountryLookup.CountryPair ResolveCountryPair(string originName, string destinationName) {
            // Unlike ResolveCountry, nothing is checked or evicted here. A lookup failure reaches
            // the caller as an exception from LoadCountryPair.
            return CacheAccessor.GetOrLoad<CountryLookup.CountryPair>(new CountryToCountryCacheKey(originName, destinationName), LoadCountryPair);
        }
        /// <summary>
        /// Cache loader for ResolveCountryPair. It expects the CountryToCountryCacheKey built there, and any
        /// other key type throws.
        /// </summary>
        private static CountryLookup.CountryPair LoadCountryPair(CacheKey key) {
            CountryToCountryCacheKey cacheKey = key as CountryToCountryCacheKey;
            if (cacheKey == null) {
                throw new System.Exception("Invalid cache key for country 2 country info");
            }
            // Each scalar subquery yields NULL when no country has that exact name, and SQL Server
            // raises an error if a name matches more than one row. Only CountryName is compared
            // here; ResolveCountry also accepts ISO codes. The nolock hints let the read see
            // uncommitted rows.
            string query = "select (select CountryID from rstCountries (nolock) where CountryName = @origin) as Origin,(select CountryID Destination from rstCountries (nolock) where CountryName = @destination) as Destination";
            StatementParameters parameters = new StatementParameters();
            // Null names become empty strings so both parameters always carry a value. An empty
            // name matches only a row whose CountryName is empty.
            parameters.Add("@origin", (cacheKey.OriginName ?? string.Empty));
            parameters.Add("@destination", (cacheKey.DestinationName ?? string.Empty));
            using (Bx.DatabaseClient dB = new Bx.DatabaseClient(WeltaZo.Integration.Resources.DataSources.WeltaZo)) {
                using (System.Data.IDataReader reader = dB.ExecuteReader(query, parameters)) {
                    if (!reader.Read()) {
                        throw ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.NotFound, "Country 2 Country Info");
                    }
                    // A NULL in either column, from a name with no match, is not read as 0.
                    // GetInt32 fails on it, so an unknown origin or destination reaches the caller
                    // of ResolveCountryPair as an exception.
                    return new CountryLookup.CountryPair {
                        OriginId = reader.GetInt32(0), DestinationId = reader.GetInt32(1)
                    };
                };
            }
        }
        /// <summary>
        /// The codes are not in declaration order: Name is "0", IsoNumeric3 is "1", IsoName2 is "2"
        /// and IsoName3 is "3". CodeToIsoType must stay the exact inverse, or a code produced here
        /// will decode to a different type.
        /// </summary>
        public static string IsoTypeToCode(WeltaZo.Integration.DataObjects.Rating.CountryIsoType countryIsoType) {
            switch (countryIsoType) {
                case WeltaZo.Integration.DataObjects.Rating.CountryIsoType.Name: {
                        return "0";
                    }

                case WeltaZo.Integration.DataObjects.Rating.CountryIsoType.IsoName2: {
                        return "2";
                    }

                case WeltaZo.Integration.DataObjects.Rating.CountryIsoType.IsoName3: {
                        return "3";
                    }

                case WeltaZo.Integration.DataObjects.Rating.CountryIsoType.IsoNumeric3: {
                        return "1";
                    }

                default: {
                        // Any other value comes back as its enum name, which CodeToIsoType
                        // rejects. Only the four listed types round-trip.
                        return countryIsoType.ToString();
                    }
            }
        }
        public static WeltaZo.Integration.DataObjects.Rating.CountryIsoType CodeToIsoType(string countryIsoType) {
            // Matching is exact and ordinal with no trimming, so " 1" or "01" throws. A null code
            // falls to default and throws as well.
            switch (countryIsoType) {
                case "0": {
                        return WeltaZo.Integration.DataObjects.Rating.CountryIsoType.Name;
                    }

                case "2": {
                        return WeltaZo.Integration.DataObjects.Rating.CountryIsoType.IsoName2;
                    }

                case "3": {
                        return WeltaZo.Integration.DataObjects.Rating.CountryIsoType.IsoName3;
                    }

                case "1": {
                        return WeltaZo.Integration.DataObjects.Rating.CountryIsoType.IsoNumeric3;
                    }

                default: {
                        throw new WeltaZo.Integration.Exceptions.WeltaZoException(WeltaZo.Integration.Resources.MessageManager.GetMessage(WeltaZo.Integration.Resources.MessageKeys.Exceptions.NotFound, "Country Iso Type"), WeltaZo.Integration.Resources.MessageManager.GetMessageNumber(WeltaZo.Integration.Resources.MessageKeys.Exceptions.NotFound));
                    }
            }
        }
        /// <summary>
        /// Only the three countries themselves count. Puerto Rico and the other places in
        /// IsUsJurisdiction return false here, unlike in IsUsOrCanadaOrTerritory.
        /// </summary>
        public static bool IsNorthAmericanCountry(string country) {
            if (IsUnitedStates(country)) {
                return true;
            }
            if (IsCanada(country)) {
                return true;
            }
            if (IsMexico(country)) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Adds the places listed in IsUsJurisdiction to the United States and Canada. Mexico is
        /// not included.
        /// </summary>
        public static bool IsUsOrCanadaOrTerritory(string country) {
            if (IsUnitedStates(country)) {
                return true;
            }
            if (IsCanada(country)) {
                return true;
            }
            if (IsUsJurisdiction(country)) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True for the United States itself and for every place listed below. The result covers
        /// everything IsUnitedStates, IsPuertoRico and IsVirginIslands accept. Null or empty input
        /// returns false.
        /// </summary>
        public static bool IsUsJurisdiction(string country) {
            if (string.IsNullOrEmpty(country)) {
                return false;
            }
            // Letter forms ignore case, but nothing is trimmed, so " US" returns false. Names must
            // match in full, including punctuation such as "VIRGIN ISLANDS (U.S.)". Numeric codes
            // must match the exact digits as written: American Samoa is "16" with no leading zero,
            // so "016" does not match.
            if (country.Equals("UNITED STATES", System.StringComparison.OrdinalIgnoreCase) || country.Equals("US", System.StringComparison.OrdinalIgnoreCase) || country.Equals("USA", System.StringComparison.OrdinalIgnoreCase) || country.Equals("840")) {
                return true;
            }
            if (country.Equals("PUERTO RICO", System.StringComparison.OrdinalIgnoreCase) || country.Equals("PR", System.StringComparison.OrdinalIgnoreCase) || country.Equals("PRI", System.StringComparison.OrdinalIgnoreCase) || country.Equals("630")) {
                return true;
            }
            if (country.Equals("VIRGIN ISLANDS (U.S.)", System.StringComparison.OrdinalIgnoreCase) || country.Equals("VI", System.StringComparison.OrdinalIgnoreCase) || country.Equals("VIR", System.StringComparison.OrdinalIgnoreCase) || country.Equals("850")) {
                return true;
            }
            if (country.Equals("AMERICAN SAMOA", System.StringComparison.OrdinalIgnoreCase) || country.Equals("AS", System.StringComparison.OrdinalIgnoreCase) || country.Equals("ASM", System.StringComparison.OrdinalIgnoreCase) || country.Equals("16")) {
                return true;
            }
            if (country.Equals("GUAM", System.StringComparison.OrdinalIgnoreCase) || country.Equals("GU", System.StringComparison.OrdinalIgnoreCase) || country.Equals("GUM", System.StringComparison.OrdinalIgnoreCase) || country.Equals("316")) {
                return true;
            }
            if (country.Equals("MARSHALL ISLANDS", System.StringComparison.OrdinalIgnoreCase) || country.Equals("MH", System.StringComparison.OrdinalIgnoreCase) || country.Equals("MHL", System.StringComparison.OrdinalIgnoreCase) || country.Equals("584")) {
                return true;
            }
            if (country.Equals("MICRONESIA, FEDERATED STATES OF", System.StringComparison.OrdinalIgnoreCase) || country.Equals("FM", System.StringComparison.OrdinalIgnoreCase) || country.Equals("FSM", System.StringComparison.OrdinalIgnoreCase) || country.Equals("583")) {
                return true;
            }
            if (country.Equals("NORTHERN MARIANA ISLANDS", System.StringComparison.OrdinalIgnoreCase) || country.Equals("MP", System.StringComparison.OrdinalIgnoreCase) || country.Equals("MNP", System.StringComparison.OrdinalIgnoreCase) || country.Equals("580")) {
                return true;
            }
            if (country.Equals("PALAU", System.StringComparison.OrdinalIgnoreCase) || country.Equals("PW", System.StringComparison.OrdinalIgnoreCase) || country.Equals("PLW", System.StringComparison.OrdinalIgnoreCase) || country.Equals("585")) {
                return true;
            }
            return false;
        }
        public static bool IsPuertoRico(string country) {
            if (string.IsNullOrEmpty(country)) {
                return false;
            }
            // These four forms repeat the Puerto Rico entry in IsUsJurisdiction. Keep both in step
            // so a value accepted there is also accepted here.
            if (country.Equals("PUERTO RICO", System.StringComparison.OrdinalIgnoreCase) || country.Equals("PR", System.StringComparison.OrdinalIgnoreCase) || country.Equals("PRI", System.StringComparison.OrdinalIgnoreCase) || country.Equals("630")) {
                return true;
            }
            return false;
        }
        public static bool IsVirginIslands(string country) {
            if (string.IsNullOrEmpty(country)) {
                return false;
            }
            // These four forms repeat the Virgin Islands entry in IsUsJurisdiction. Keep both in
            // step.
            if (country.Equals("VIRGIN ISLANDS (U.S.)", System.StringComparison.OrdinalIgnoreCase) || country.Equals("VI", System.StringComparison.OrdinalIgnoreCase) || country.Equals("VIR", System.StringComparison.OrdinalIgnoreCase) || country.Equals("850")) {
                return true;
            }
            return false;
        }
        public static bool IsUnitedStates(string country) {
            if (string.IsNullOrEmpty(country)) {
                return false;
            }
            if (country.Equals("UNITED STATES", System.StringComparison.OrdinalIgnoreCase) || country.Equals("US", System.StringComparison.OrdinalIgnoreCase) || country.Equals("USA", System.StringComparison.OrdinalIgnoreCase) || country.Equals("840")) {
                return true;
            }
            return false;
        }
        public static bool IsCanada(string country) {
            if (string.IsNullOrEmpty(country)) {
                return false;
            }
            // "CA" here means Canada, while IsValidUsStateCode reads the same value as a state
            // code. Pass a country field to these checks, not a state field. "DE" and "MT" in the
            // EU list are state codes as well.
            if (country.Equals("CANADA", System.StringComparison.OrdinalIgnoreCase) || country.Equals("CA", System.StringComparison.OrdinalIgnoreCase) || country.Equals("CAN", System.StringComparison.OrdinalIgnoreCase) || country.Equals("124")) {
                return true;
            }
            return false;
        }
        public static bool IsMexico(string country) {
            if (string.IsNullOrEmpty(country)) {
                return false;
            }
            if (country.Equals("MEXICO", System.StringComparison.OrdinalIgnoreCase) || country.Equals("MX", System.StringComparison.OrdinalIgnoreCase) || country.Equals("MEX", System.StringComparison.OrdinalIgnoreCase) || country.Equals("484")) {
                return true;
            }
            return false;
        }
        public static bool IsUnitedKingdom(string country) {
            if (string.IsNullOrEmpty(country)) {
                return false;
            }
            if (country.Equals("UNITED KINGDOM", System.StringComparison.OrdinalIgnoreCase) || country.Equals("GB", System.StringComparison.OrdinalIgnoreCase) || country.Equals("GBR", System.StringComparison.OrdinalIgnoreCase) || country.Equals("826")) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Each member matches by name, alpha-2, alpha-3 or numeric code. The United Kingdom is not
        /// in this list and has its own check in IsUnitedKingdom.
        /// </summary>
        public static bool IsEuropeanUnionMember(string country) {
            if (string.IsNullOrEmpty(country)) {
                return false;
            }
            // Numeric codes in this list keep their leading zeros ("040", "056"), so "40" for
            // Austria does not match.
            if (country.Equals("AUSTRIA", System.StringComparison.OrdinalIgnoreCase) || country.Equals("AT", System.StringComparison.OrdinalIgnoreCase) || country.Equals("AUT", System.StringComparison.OrdinalIgnoreCase) || country.Equals("040")) {
                return true;
            }
            if (country.Equals("BELGIUM", System.StringComparison.OrdinalIgnoreCase) || country.Equals("BE", System.StringComparison.OrdinalIgnoreCase) || country.Equals("BEL", System.StringComparison.OrdinalIgnoreCase) || country.Equals("056")) {
                return true;
            }
            if (country.Equals("BULGARIA", System.StringComparison.OrdinalIgnoreCase) || country.Equals("BG", System.StringComparison.OrdinalIgnoreCase) || country.Equals("BGR", System.StringComparison.OrdinalIgnoreCase) || country.Equals("100")) {
                return true;
            }
            if (country.Equals("CROATIA", System.StringComparison.OrdinalIgnoreCase) || country.Equals("HR", System.StringComparison.OrdinalIgnoreCase) || country.Equals("HRV", System.StringComparison.OrdinalIgnoreCase) || country.Equals("191")) {
                return true;
            }
            if (country.Equals("CYPRUS", System.StringComparison.OrdinalIgnoreCase) || country.Equals("CY", System.StringComparison.OrdinalIgnoreCase) || country.Equals("CYP", System.StringComparison.OrdinalIgnoreCase) || country.Equals("196")) {
                return true;
            }
            if (country.Equals("CZECH REPUBLIC", System.StringComparison.OrdinalIgnoreCase) || country.Equals("CZ", System.StringComparison.OrdinalIgnoreCase) || country.Equals("CZE", System.StringComparison.OrdinalIgnoreCase) || country.Equals("203")) {
                return true;
            }
            if (country.Equals("DENMARK", System.StringComparison.OrdinalIgnoreCase) || country.Equals("DK", System.StringComparison.OrdinalIgnoreCase) || country.Equals("DNK", System.StringComparison.OrdinalIgnoreCase) || country.Equals("208")) {
                return true;
            }
            if (country.Equals("ESTONIA", System.StringComparison.OrdinalIgnoreCase) || country.Equals("EE", System.StringComparison.OrdinalIgnoreCase) || country.Equals("EST", System.StringComparison.OrdinalIgnoreCase) || country.Equals("233")) {
                return true;
            }
            if (country.Equals("FINLAND", System.StringComparison.OrdinalIgnoreCase) || country.Equals("FI", System.StringComparison.OrdinalIgnoreCase) || country.Equals("FIN", System.StringComparison.OrdinalIgnoreCase) || country.Equals("246")) {
                return true;
            }
            if (country.Equals("FRANCE", System.StringComparison.OrdinalIgnoreCase) || country.Equals("FR", System.StringComparison.OrdinalIgnoreCase) || country.Equals("FRA", System.StringComparison.OrdinalIgnoreCase) || country.Equals("250")) {
                return true;
            }
            if (country.Equals("GERMANY", System.StringComparison.OrdinalIgnoreCase) || country.Equals("DE", System.StringComparison.OrdinalIgnoreCase) || country.Equals("DEU", System.StringComparison.OrdinalIgnoreCase) || country.Equals("276")) {
                return true;
            }
            if (country.Equals("GREECE", System.StringComparison.OrdinalIgnoreCase) || country.Equals("GR", System.StringComparison.OrdinalIgnoreCase) || country.Equals("GRC", System.StringComparison.OrdinalIgnoreCase) || country.Equals("300")) {
                return true;
            }
            if (country.Equals("HUNGARY", System.StringComparison.OrdinalIgnoreCase) || country.Equals("HU", System.StringComparison.OrdinalIgnoreCase) || country.Equals("HUN", System.StringComparison.OrdinalIgnoreCase) || country.Equals("348")) {
                return true;
            }
            if (country.Equals("IRELAND", System.StringComparison.OrdinalIgnoreCase) || country.Equals("IE", System.StringComparison.OrdinalIgnoreCase) || country.Equals("IRL", System.StringComparison.OrdinalIgnoreCase) || country.Equals("372")) {
                return true;
            }
            if (country.Equals("ITALY", System.StringComparison.OrdinalIgnoreCase) || country.Equals("IT", System.StringComparison.OrdinalIgnoreCase) || country.Equals("ITA", System.StringComparison.OrdinalIgnoreCase) || country.Equals("380")) {
                return true;
            }
            if (country.Equals("LATVIA", System.StringComparison.OrdinalIgnoreCase) || country.Equals("LV", System.StringComparison.OrdinalIgnoreCase) || country.Equals("LVA", System.StringComparison.OrdinalIgnoreCase) || country.Equals("428")) {
                return true;
            }
            if (country.Equals("LITHUANIA", System.StringComparison.OrdinalIgnoreCase) || country.Equals("LT", System.StringComparison.OrdinalIgnoreCase) || country.Equals("LTU", System.StringComparison.OrdinalIgnoreCase) || country.Equals("440")) {
                return true;
            }
            if (country.Equals("LUXEMBOURG", System.StringComparison.OrdinalIgnoreCase) || country.Equals("LU", System.StringComparison.OrdinalIgnoreCase) || country.Equals("LUX", System.StringComparison.OrdinalIgnoreCase) || country.Equals("442")) {
                return true;
            }
            if (country.Equals("MALTA", System.StringComparison.OrdinalIgnoreCase) || country.Equals("MT", System.StringComparison.OrdinalIgnoreCase) || country.Equals("MLT", System.StringComparison.OrdinalIgnoreCase) || country.Equals("470")) {
                return true;
            }
            if (country.Equals("NETHERLANDS", System.StringComparison.OrdinalIgnoreCase) || country.Equals("NL", System.StringComparison.OrdinalIgnoreCase) || country.Equals("NLD", System.StringComparison.OrdinalIgnoreCase) || country.Equals("528")) {
                return true;
            }
            if (country.Equals("POLAND", System.StringComparison.OrdinalIgnoreCase) || country.Equals("PL", System.StringComparison.OrdinalIgnoreCase) || country.Equals("POL", System.StringComparison.OrdinalIgnoreCase) || country.Equals("616")) {
                return true;
            }
            if (country.Equals("PORTUGAL", System.StringComparison.OrdinalIgnoreCase) || country.Equals("PT", System.StringComparison.OrdinalIgnoreCase) || country.Equals("PRT", System.StringComparison.OrdinalIgnoreCase) || country.Equals("620")) {
                return true;
            }
            if (country.Equals("ROMANIA", System.StringComparison.OrdinalIgnoreCase) || country.Equals("RO", System.StringComparison.OrdinalIgnoreCase) || country.Equals("ROM", System.StringComparison.OrdinalIgnoreCase) || country.Equals("642")) {
                return true;
            }
            if (country.Equals("SLOVAKIA", System.StringComparison.OrdinalIgnoreCase) || country.Equals("SK", System.StringComparison.OrdinalIgnoreCase) || country.Equals("SVK", System.StringComparison.OrdinalIgnoreCase) || country.Equals("703")) {
                return true;
            }
            if (country.Equals("SLOVENIA", System.StringComparison.OrdinalIgnoreCase) || country.Equals("SI", System.StringComparison.OrdinalIgnoreCase) || country.Equals("SVN", System.StringComparison.OrdinalIgnoreCase) || country.Equals("705")) {
                return true;
            }
            if (country.Equals("SPAIN", System.StringComparison.OrdinalIgnoreCase) || country.Equals("ES", System.StringComparison.OrdinalIgnoreCase) || country.Equals("ESP", System.StringComparison.OrdinalIgnoreCase) || country.Equals("724")) {
                return true;
            }
            if (country.Equals("SWEDEN", System.StringComparison.OrdinalIgnoreCase) || country.Equals("SE", System.StringComparison.OrdinalIgnoreCase) || country.Equals("SWE", System.StringComparison.OrdinalIgnoreCase) || country.Equals("752")) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Holds the rstCountries CountryId values for an origin and a destination. Both are 0
        /// until set.
        /// </summary>
        internal class CountryPair {
            private int originId;
            private int destinationId;
            public CountryPair() {
            }
            public int OriginId {
                get {
                    return this.originId;
                }

                set {
                    this.originId = value;
                }
            }
            public int DestinationId {
                get {
                    return this.destinationId;
                }

                set {
                    this.destinationId = value;
                }
            }
        }
        /// <summary>
        /// Two-letter region-code checks. Each takes the code alone, ignores case, and returns
        /// false for null, empty or any length other than two.
        /// </summary>
        internal sealed class RegionCodes {
            static RegionCodes() {
            }
            private RegionCodes() {
            }
            internal sealed class UsStateCodes {
                static UsStateCodes() {
                }
                private UsStateCodes() {
                }
                /// <summary>
                /// DC is accepted as a state code. The length test only rejects early: every label
                /// is two letters, so other lengths could not match anyway.
                /// </summary>
                public static bool IsValidUsStateCode(string value) {
                    if (string.IsNullOrEmpty(value)) {
                        return false;
                    }
                    if (value.Length != 2) {
                        return false;
                    }
                    string targetValue = value.ToUpper();
                    switch (targetValue) {
                        case "AL":
                        case "AK":
                        case "AZ":
                        case "AR":
                        case "CA":
                        case "CO":
                        case "CT":
                        case "DE":
                        case "DC":
                        case "FL":
                        case "GA":
                        case "HI":
                        case "ID":
                        case "IL":
                        case "IN":
                        case "IA":
                        case "KS":
                        case "KY":
                        case "LA":
                        case "ME":
                        case "MD":
                        case "MA":
                        case "MI":
                        case "MN":
                        case "MS":
                        case "MO":
                        case "MT":
                        case "NE":
                        case "NV":
                        case "NH":
                        case "NJ":
                        case "NM":
                        case "NY":
                        case "NC":
                        case "ND":
                        case "OH":
                        case "OK":
                        case "OR":
                        case "PA":
                        case "RI":
                        case "SC":
                        case "SD":
                        case "TN":
                        case "TX":
                        case "UT":
                        case "VT":
                        case "VI":
                        case "VA":
                        case "WA":
                        case "WV":
                        case "WI":
                        case "WY": {
                                return true;
                            }

                        default: {
                                return false;
                            }
                    }
                }
                /// <summary>
                /// Valid state codes other than AK and HI, so DC counts as contiguous. The
                /// comparisons ignore case, in line with the upper-casing in IsValidUsStateCode.
                /// </summary>
                public static bool IsContiguousUsState(string value) {
                    if (CountryLookup.RegionCodes.UsStateCodes.IsValidUsStateCode(value)) {
                        if (string.Compare(value, "AK", true) == 0) {
                            return false;
                        }
                        if (string.Compare(value, "HI", true) == 0) {
                            return false;
                        }
                        return true;
                    }
                    return false;
                }
                public static bool IsMilitaryPostCode(string value) {
                    if (string.IsNullOrEmpty(value)) {
                        return false;
                    }
                    if (value.Length != 2) {
                        return false;
                    }
                    string targetValue = value.ToUpper();
                    // Only AA, AE and AP are accepted.
                    if (((targetValue == "AA") || (targetValue == "AE")) || (targetValue == "AP")) {
                        return true;
                    }
                    return false;
                }
                public static bool IsUsTerritoryCode(string value) {
                    if (string.IsNullOrEmpty(value)) {
                        return false;
                    }
                    if (value.Length != 2) {
                        return false;
                    }
                    switch (value.ToUpper()) {
                        case "AS":
                        case "GU":
                        case "FM":
                        case "MH":
                        case "MP":
                        case "PR":
                        case "PW":
                        case "VI": {
                                return true;
                            }

                        default: {
                                return false;
                            }
                    }
                }
                /// <summary>
                /// States and territories, but not military codes. IsMilitaryOrTerritory and
                /// IsAnyUsRegionCode cover those.
                /// </summary>
                public static bool IsUsStateOrTerritory(string value) {
                    if (string.IsNullOrEmpty(value)) {
                        return false;
                    }
                    if (value.Length != 2) {
                        return false;
                    }
                    if (CountryLookup.RegionCodes.UsStateCodes.IsValidUsStateCode(value)) {
                        return true;
                    }
                    if (CountryLookup.RegionCodes.UsStateCodes.IsUsTerritoryCode(value)) {
                        return true;
                    }
                    return false;
                }
                /// <summary>
                /// Military and territory codes only. Ordinary state codes return false.
                /// </summary>
                public static bool IsMilitaryOrTerritory(string value) {
                    if (string.IsNullOrEmpty(value)) {
                        return false;
                    }
                    if (value.Length != 2) {
                        return false;
                    }
                    if (CountryLookup.RegionCodes.UsStateCodes.IsMilitaryPostCode(value)) {
                        return true;
                    }
                    if (CountryLookup.RegionCodes.UsStateCodes.IsUsTerritoryCode(value)) {
                        return true;
                    }
                    return false;
                }
                /// <summary>
                /// The union of the state, military and territory lists. The length check repeats
                /// the one in each callee and only returns early.
                /// </summary>
                public static bool IsAnyUsRegionCode(string value) {
                    if (string.IsNullOrEmpty(value)) {
                        return false;
                    }
                    if (value.Length != 2) {
                        return false;
                    }
                    if (CountryLookup.RegionCodes.UsStateCodes.IsValidUsStateCode(value)) {
                        return true;
                    }
                    if (CountryLookup.RegionCodes.UsStateCodes.IsMilitaryPostCode(value)) {
                        return true;
                    }
                    if (CountryLookup.RegionCodes.UsStateCodes.IsUsTerritoryCode(value)) {
                        return true;
                    }
                    return false;
                }
            }
            internal sealed class CanadianProvinceCodes {
                static CanadianProvinceCodes() {
                }
                private CanadianProvinceCodes() {
                }
                /// <summary>
                /// NF and NL are both accepted. The list also holds NT, NU and YT.
                /// </summary>
                public static bool IsCanadianProvinceCode(string value) {
                    if (string.IsNullOrEmpty(value)) {
                        return false;
                    }
                    if (value.Length != 2) {
                        return false;
                    }
                    string targetValue = value.ToUpper();
                    switch (targetValue) {
                        case "AB":
                        case "BC":
                        case "MB":
                        case "NB":
                        case "NF":
                        case "NL":
                        case "NT":
                        case "NU":
                        case "NS":
                        case "ON":
                        case "PE":
                        case "QC":
                        case "SK":
                        case "YT": {
                                return true;
                            }

                        default: {
                                return false;
                            }
                    }
                }
            }
        }
    }
}
