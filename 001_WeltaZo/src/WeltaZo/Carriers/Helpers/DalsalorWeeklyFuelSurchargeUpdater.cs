/*
 * Keeps the carrier's weekly fuel surcharge percentages in the database up to date, and maps
 * shipment codes to the carrier's service, zone and country codes. One lazily built instance owns
 * a single HttpClient. RefreshFuelSurcharge returns at once while a global cache flag is set.
 * Otherwise it builds a per-week summary from the database, and if any of its four values is
 * missing it calls Populate under a lock. Populate fetches the carrier's current JSON feed, and
 * sometimes the previous one, and writes up to four category rows per feed through UpdateDatabase.
 * Weeks are passed around as year-plus-two-digit-week strings made by GetWeek.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Bx;
using WeltaZo.Carriers.Dalsalor.WeeklyFuelSurcharge;
using WeltaZo.Integration.Resources;
using Fz;
using PlainCache;
using PlainCache.Caches;

namespace WeltaZo.Carriers.Helpers
{
    /// <summary>
    /// Refreshes the weekly fuel surcharge from dalsalor.com.
    /// </summary>
    sealed class DalsalorWeeklyFuelSurchargeUpdater
    {
        /// <summary>
        /// Service codes that FetchCurrent and FetchPrevious keep. Every non-empty code returned by
        /// getCarrierConfigServiceCode is in this list, and WWS is listed without being mapped
        /// there.
        /// </summary>
        private static readonly string[] FUEL_SURCHARGE_SERVICE_INCLUDE = new string[]
        {
            "1DA", "1DM", "1DP", "2DA", "2DM", "3DS", "GND", "USB", "USG", "USL", "USM", "EXW", "WWS", "WXS", "XPD", "XPR"
        };
        /// <summary>
        /// Created once in the constructor with a base address, so GetAll requests only a file
        /// name.
        /// </summary>
        private readonly HttpClient client;
        private static readonly HashSet<string> fscServiceIncl = new HashSet<string>(FUEL_SURCHARGE_SERVICE_INCLUDE);
        /// <summary>
        /// Serializes Populate so that only one thread at a time fetches and writes surcharge data.
        /// </summary>
        private static readonly object _instlock = new object();
        /// <summary>
        /// Lazy&lt;T&gt; in its default thread-safe mode builds the instance on the first Instance
        /// read and hands every caller that same object.
        /// </summary>
        private static readonly Lazy<DalsalorWeeklyFuelSurchargeUpdater> oInstance = new Lazy<DalsalorWeeklyFuelSurchargeUpdater>(() => new DalsalorWeeklyFuelSurchargeUpdater());

        private DalsalorWeeklyFuelSurchargeUpdater()
        {
            client = new HttpClient();
            client.BaseAddress = new Uri("https://www.dalsalor.com/assets/resources/media/");
            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.DefaultRequestHeaders.Add("Cache-Control", "no-cache");
        }

        public static DalsalorWeeklyFuelSurchargeUpdater Instance
        {
            get
            {
                return oInstance.Value;
            }
        }

        /// <summary>
        /// Maps a two-digit service type code to the carrier's three-letter code. Both 03 and 11
        /// give GND, and any code not listed, including null, gives an empty string.
        /// </summary>
        public static string getCarrierConfigServiceCode(string serviceTypeCode)
        {
            switch(serviceTypeCode)
            {
                case "01": return "1DA"; // Next Day Air
                case "14": return "1DM"; // Next Day Air Early
                case "13": return "1DP"; // Next Day Air Saver
                case "02": return "2DA"; // 2nd Day Air
                case "59": return "2DM"; // 2nd Day Air A.M.
                case "12": return "3DS"; // 3 Day Select
                case "03": return "GND"; // Ground
                case "94": return "USB";
                case "93": return "USG";
                case "92": return "USL";
                case "95": return "USM";
                case "54": return "EXW";
                case "11": return "GND"; // Standard
                case "65": return "WXS"; // Saver
                case "08": return "XPD"; // Worldwide Expedited
                case "07": return "XPR"; // Worldwide Express
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Builds the origin zone label. A US origin is split by an exact, case-sensitive state
        /// match into USAK, USHI, USPR, USVI or US48, so TX gives US48 and so does a lowercase hi.
        /// Puerto Rico and Virgin Islands origins give USPR and USVI. Any other country falls
        /// through to DS.GetCountry(originCountry).IsoAlpha2. US48 is the export value that
        /// UpdateDatabase looks for.
        /// </summary>
        public static string getCarrierConfigZoneProfile(string originState, string originCountry)
        {
            if (DS.IsUnitedStates(originCountry))
            {
                if (originState == "AK")
                    return "USAK";
                else if (originState == "HI") 
                    return "USHI"; 
                else if (originState == "PR") 
                    return "USPR"; 
                else if (originState == "VI") 
                    return "USVI"; 
                else
                    return "US48";
            }
            else if (DS.IsPuertoRico(originCountry))
                return "USPR";
            else if (DS.IsVirginIslands(originCountry))
                return "USVI";

            return DS.GetCountry(originCountry).IsoAlpha2;
        }

        /// <summary>
        /// Returns US, CA or MX for those three destinations and otherwise
        /// DS.GetCountry(destinationCountry).IsoAlpha2.
        /// </summary>
        public static string getCarrierConfigCountry(string destinationCountry)
        {
            if (DS.IsUnitedStates(destinationCountry))
                return "US";
            else if (DS.IsCanada(destinationCountry))
                return "CA";
            else if (DS.IsMexico(destinationCountry))
                return "MX";
            else
                return DS.GetCountry(destinationCountry).IsoAlpha2;
        }
        
        public void RefreshFuelSurcharge()
        {
            RefreshFuelSurcharge(DateTime.Today);
        }

        /// <summary>
        /// Works in three steps, each of which can end the call before the next: a global flag
        /// check, a per-week summary check, then Populate under the lock.
        /// </summary>
        public void RefreshFuelSurcharge(DateTime shipDate)
        {
            // While this flag is in the cache, a refresh ran or was confirmed within the check
            // interval, and every call returns here.
            var cacheGlobalKey = new CacheKey("wfs", "ensureweek");
            if (PlainCache.Cache.Get(cacheGlobalKey) != null) { 
                // updated within the interval; skip
                return;
            } 

            string currentWeekBasedOnShipDate = GetWeek(shipDate);
            CacheKey cacheKey = new StaticCacheKey(currentWeekBasedOnShipDate);
            // On a miss, InMemoryCache builds the summary from the database. The entry expires at
            // 23:59:59 today, so one built at 10:00 lives for the rest of the day. The finally
            // block below drops it after any Populate attempt, so the next read sees what Populate
            // stored.
            DalsalorWeeklyFuelSurchargeSummary cached = PlainCache.Cache.GetOrAdd<DalsalorWeeklyFuelSurchargeSummary>(cacheKey, InMemoryCache, DateTime.Today.AddDays(1).AddSeconds(-1d));// until end of today
            // Data counts as available only when all four values are present and the summary is
            // for the ship date's week. A single null value sends the call on to Populate.
            var dataAvail =
                   cached != null
                && cached.AirLimitedQuantity != null
                && cached.GroundLimitedQuantity != null
                && cached.AirInternational != null
                && cached.GroundInternational != null
                && currentWeekBasedOnShipDate == cached.Week;
            if (dataAvail)
            {
                // With the default interval of 3600 seconds, a flag set at 10:00 holds off further
                // checks until 11:00.
                PlainCache.Cache.Add(cacheGlobalKey, DateTime.Now.Ticks, DateTime.Now.AddSeconds(FuelSurchargeCheckIntervalInSeconds));
                return;
            }

            // Calls queued on this lock still run Populate after the first one finishes.
            // Populate's own database check makes them return early when complete data is already
            // stored for its week.
            lock (_instlock)
            {                
                try
                {
                    Populate(shipDate);
                    PlainCache.Cache.Add(cacheGlobalKey, DateTime.Now.Ticks, DateTime.Now.AddSeconds(FuelSurchargeCheckIntervalInSeconds));                    
                }
                catch
                {
                    // Any exception is swallowed here after the week and a message are passed to
                    // DALSALORFuelSurchargeMonitor; this includes an empty feed making
                    // ElementAt(0) throw. The flag is not set, so the next call retries.
                    DALSALORFuelSurchargeMonitor.MonitorAllDALSALORFuelSurchargeServices(currentWeekBasedOnShipDate, "Unable to process data from dalsalor.com");
                }
                finally
                {
                    // remove only the current week
                    PlainCache.Cache.Remove<DalsalorWeeklyFuelSurchargeSummary>(cacheKey);
                }                
            }
        }

        /// <summary>
        /// Cache factory used by GetOrAdd. Only a StaticCacheKey carries a week, read from its
        /// Value; any other key yields null, which RefreshFuelSurcharge treats as no data.
        /// </summary>
        private DalsalorWeeklyFuelSurchargeSummary InMemoryCache(CacheKey key)
        {            
            if((key as StaticCacheKey) != null)
            {
                var curWeek = ((StaticCacheKey)key).Value;
                return FromDatabase(curWeek);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Chooses the target week and returns if the database already holds it. Otherwise it
        /// decides from the current feed's week which feeds to store.
        /// </summary>
        private void Populate(DateTime shipDate)
        {
            string week = GetWeek(shipDate);
            string nextMondayWeek;
            // A ship date whose week starts after next Monday's week is pulled back to that week.
            // For example, on a Wednesday next Monday is 5 days ahead, so a ship date three weeks
            // out is replaced by that Monday's week. On a Monday, next Monday is today.
            if (IsOnPreviousWeek(week, out nextMondayWeek))
                week = nextMondayWeek;

            // Same completeness test as in RefreshFuelSurcharge, but against the possibly adjusted
            // week.
            DalsalorWeeklyFuelSurchargeSummary stored = FromDatabase(week);
            var storedComplete =
                   stored != null
                && stored.AirLimitedQuantity != null
                && stored.GroundLimitedQuantity != null
                && stored.AirInternational != null
                && stored.GroundInternational != null
                && stored.Week == week;
            if (storedComplete)
                return;

            IEnumerable<FuelSurchargePercent> data = FetchCurrent();
            // The feed's week is taken from its first entry only, so an empty feed throws here.
            string dataWeek = GetWeek(data.ElementAt(0).EffectiveDate);
            if (dataWeek.CompareTo(week) == 0)
            {
                UpdateDatabase(data);
                return;
            }

            // When the feed is ahead of the wanted week, both the current and the previous feed
            // are stored.
            if (dataWeek.CompareTo(week) > 0)
            {
                UpdateDatabase(data);
                data = FetchPrevious();
                UpdateDatabase(data);
                return;
            }

            // When the feed is behind the wanted week by exactly one week, nothing is written. Any
            // other gap stores the previous feed.
            if (!IsOnThePreviousWeek(week, dataWeek))
            {
                data = FetchPrevious();
                UpdateDatabase(data);
            }
        }

        /// <summary>
        /// Gets the interval in seconds that the system checks for updated fuel surcharge.
        /// </summary>
        private static double FuelSurchargeCheckIntervalInSeconds
        {
            get {
                // A missing, unparsable, zero or negative setting falls back to 3600 seconds.
                string strSeconds = System.Configuration.ConfigurationManager.AppSettings["DalsalorWeeklyFuelSurchargeCheckIntervalInSeconds"];
                double seconds;
                if(strSeconds != null && double.TryParse(strSeconds, out seconds) && seconds > 0)
                    return seconds;
                return 3600; // 1hr
            }
        }

        /// <summary>
        /// Subtracts the two week keys as integers, so the result is true only for consecutive
        /// weeks within one year. A wanted week ending 05 against a data week ending 04 gives 1.
        /// Week 01 against week 52 of the previous year differs by 49 and gives false, and a
        /// non-numeric key also gives false.
        /// </summary>
        private static bool IsOnThePreviousWeek(string currentWeek, string currentData)
        {
            try { return int.Parse(currentWeek) - int.Parse(currentData) == 1; }
            catch { return false; }            
        }

        /// <summary>
        /// Writes one category row per representative lane found in the feed, then adds an admin
        /// history entry. Every row gets the effective date of the feed's first entry.
        /// </summary>
        private static void UpdateDatabase(IEnumerable<FuelSurchargePercent> data)
        {
            // DateTime.Parse throws on an unparsable date, which ends the refresh in
            // RefreshFuelSurcharge's catch.
            DateTime effectiveDate = DateTime.Parse(data.ElementAt(0).EffectiveDate);
            
            // Each lane is a fixed service and destination exported from US48: 2DA to US, GND to
            // US, XPD to DE and GND to CA. FirstOrDefault gives 0 when no entry matches, so the >
            // 0 test skips missing lanes. A value of 0.125 is stored as 12.5.
            double domesticAir = data.Where(x => x.ExportCountry == "US48" && x.Service == "2DA" && x.ImportCountry == "US").Select(x => x.FSCPercentage).FirstOrDefault();
            if (domesticAir > 0)
                InsertOrUpdateFuelSurcharge(new DalsalorWeeklyFuelSurchargeItem { Category = "Domestic Air", Amount = domesticAir * 100, DateTime = effectiveDate });

            double domesticGround = data.Where(x => x.ExportCountry == "US48" && x.Service == "GND" && x.ImportCountry == "US").Select(x => x.FSCPercentage).FirstOrDefault();
            if (domesticGround > 0)
                InsertOrUpdateFuelSurcharge(new DalsalorWeeklyFuelSurchargeItem { Category = "Domestic Ground", Amount = domesticGround * 100, DateTime = effectiveDate });

            double intlAir = data.Where(x => x.ExportCountry == "US48" && x.Service == "XPD" && x.ImportCountry == "DE").Select(x => x.FSCPercentage).FirstOrDefault();
            if (intlAir > 0)
                InsertOrUpdateFuelSurcharge(new DalsalorWeeklyFuelSurchargeItem { Category = "International Air", Amount = intlAir * 100, DateTime = effectiveDate });

            double intlGround = data.Where(x => x.ExportCountry == "US48" && x.Service == "GND" && x.ImportCountry == "CA").Select(x => x.FSCPercentage).FirstOrDefault();
            if (intlGround > 0)
                InsertOrUpdateFuelSurcharge(new DalsalorWeeklyFuelSurchargeItem { Category = "International Ground", Amount = intlGround * 100, DateTime = effectiveDate });
            
            // Runs even when no category row was written.
            TriggerDateDataChangeUpdateAdminHistory(effectiveDate);
        }

        /// <summary>
        /// Always returns a summary for the given week. A field stays null when no stored row of
        /// its category falls in that week.
        /// </summary>
        public DalsalorWeeklyFuelSurchargeSummary FromDatabase(string week)
        {
            DalsalorWeeklyFuelSurchargeSummary item = new DalsalorWeeklyFuelSurchargeSummary { Week = week };
            // Reads every row, keeps those whose date maps to this week key and sorts them newest
            // first, so each FirstOrDefault below takes the latest row of its category.
            IOrderedEnumerable<DalsalorWeeklyFuelSurchargeItem> items = SelectAllFS().Where(x => GetWeek(x.DateTime) == week).OrderByDescending(x => x.DateTime);
            
            // Each lookup also accepts a shorter label, and a row labelled Ground can fill both
            // ground fields.
            var domInbound = items.FirstOrDefault(x => x.Category == "Domestic Air" || x.Category == "Air");
            if (domInbound != null) item.AirLimitedQuantity = domInbound.Amount; 

            var domOutbound = items.FirstOrDefault(x => x.Category == "Domestic Ground" || x.Category == "Ground");
            if (domOutbound != null) item.GroundLimitedQuantity = domOutbound.Amount;

            var intlInbound = items.FirstOrDefault(x => x.Category == "International Ground" || x.Category == "Ground");
            if (intlInbound != null) item.GroundInternational = intlInbound.Amount;

            var intlOutbound = items.FirstOrDefault(x => x.Category == "International Air" || x.Category == "International");
            if (intlOutbound != null) item.AirInternational = intlOutbound.Amount;

            return item;
        }

        /// <summary>
        /// Runs the select procedure for this carrier with effective-only set and maps columns 1 to
        /// 4 by position. Column 2 is read as decimal and converted to double, and column 4 is read
        /// as text.
        /// </summary>
        private IEnumerable<DalsalorWeeklyFuelSurchargeItem> SelectAllFS()
        {
            List<DalsalorWeeklyFuelSurchargeItem> items = new List<DalsalorWeeklyFuelSurchargeItem>();

            using (SqlConnection con = new SqlConnection(ConnectionStrings.GetConnectionString(DataSources.WeltaZo)))
            {
                con.Open();
                using (SqlCommand cmd = new SqlCommand("pelreto_FuelSurchargeSelect", con))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@carrierAbbreviation", "DALSALOR");
                    cmd.Parameters.AddWithValue("@effectiveOnly", 1);
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            DalsalorWeeklyFuelSurchargeItem item = new DalsalorWeeklyFuelSurchargeItem
                            {
                                Category = reader.GetString(1),
                                Amount = Convert.ToDouble(reader.GetDecimal(2)),
                                DateTime = reader.GetDateTime(3),
                                LastModifiedID = reader[4].ToString()
                            };
                            items.Add(item);
                        }
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// Opens its own connection for each row and passes the carrier, category, amount and
        /// effective date to the edit procedure.
        /// </summary>
        private static void InsertOrUpdateFuelSurcharge(DalsalorWeeklyFuelSurchargeItem item)
        {
            using (SqlConnection con = new SqlConnection(ConnectionStrings.GetConnectionString(DataSources.WeltaZo)))
            {
                con.Open();
                using (SqlCommand cmd = new SqlCommand("pelreto_FuelSurchargeEdit", con))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@carrierAbbreviation", "DALSALOR");
                    cmd.Parameters.AddWithValue("@category", item.Category);
                    cmd.Parameters.AddWithValue("@amount", item.Amount);
                    cmd.Parameters.AddWithValue("@effectiveDate", item.DateTime);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Logs the event in the admin system.
        /// </summary>
        private static void TriggerDateDataChangeUpdateAdminHistory(DateTime effectiveDate)
        {
            // The description holds the effective date as yyyy-MM-dd and is passed as a parameter.
            // The object type and event type are fixed in the SQL, and the timestamp is taken by
            // the server.
            string description = "DALSALOR Fuel Surcharge for " + effectiveDate.ToString("yyyy-MM-dd");
            using(SqlConnection con = new SqlConnection(ConnectionStrings.GetConnectionString(DataSources.WeltaZo)))
            {
                con.Open();
                using(SqlCommand cmd = new SqlCommand("insert into rstAdminHistory ([DateTime],ObjectType,ObjectName,EventType,ObjectID, UserName,SiteName) values(getdate(),'Pub Rate',@description,'Added',null,null,null)", con))
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.Parameters.AddWithValue("@description", description);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        private IEnumerable<FuelSurchargePercent> FetchCurrent()
        {
            return FetchCurrent(true);
        }

        /// <summary>
        /// Keeps entries with Movement E, RateType 01, an export country starting with US (such as
        /// US48 or USAK) and an included service. The query is deferred over the already downloaded
        /// list, so each enumeration in Populate and UpdateDatabase reruns the filter without
        /// another request.
        /// </summary>
        private IEnumerable<FuelSurchargePercent> FetchCurrent(bool filterUsDomestic)
        {
            var items = GetAll("current");
            if (filterUsDomestic)
                return from x in items.FuelSurchargePercent where x.Movement == "E" && x.RateType == "01" && x.ExportCountry.StartsWith("US") && fscServiceIncl.Contains(x.Service) select x;
            else
                return items.FuelSurchargePercent;
        }

        private IEnumerable<FuelSurchargePercent> FetchPrevious()
        {
            return FetchPrevious(true);
        }

        /// <summary>
        /// Same filter as FetchCurrent, applied to the previous feed.
        /// </summary>
        private IEnumerable<FuelSurchargePercent> FetchPrevious(bool filterUsDomestic)
        {
            var items = GetAll("previous");
            if (filterUsDomestic)
                return from x in items.FuelSurchargePercent where x.Movement == "E" && x.RateType == "01" && x.ExportCountry.StartsWith("US") && fscServiceIncl.Contains(x.Service) select x;
            else
                return items.FuelSurchargePercent;
        }

        /// <summary>
        /// Downloads and deserializes one feed file, blocking until the request and the body read
        /// complete.
        /// </summary>
        private DalsalorWeeklyFuelSurcharges GetAll(string source)
        {
            // Only the exact string previous selects the previous file; null or any other value
            // selects the current one.
            var page = (source ?? string.Empty) == "previous" ? "dalsalor_vendor_fsc_previous.json" : "dalsalor_vendor_fsc_current.json";

            // Task.Run unwraps the inner task, so Wait blocks until the response arrives, and a
            // failed request surfaces from Wait as an AggregateException.
            Task<HttpResponseMessage> t = Task.Run(() =>
            {
                return client.GetAsync(page);
            });
            t.Wait();

            using (HttpResponseMessage response = t.Result)
            {
                Task<string> t2 = Task.Run(() =>
                {
                    return response.Content.ReadAsStringAsync();
                });

                t2.Wait();
                // The body is read before the status is checked. A non-success status falls
                // through to the empty set below, while a success returns whatever the
                // deserializer put in output.
                if (response.IsSuccessStatusCode)
                {
                    DalsalorWeeklyFuelSurcharges output;
                    Exception x;
                    JsonHelper.Deserialize(t2.Result, out output, out x);
                    return output;
                }
            }

            // empty set
            return new DalsalorWeeklyFuelSurcharges { FuelSurchargePercent = new List<FuelSurchargePercent>(0) };
        }

        /// <summary>
        /// Checks whether the yearWeek falls after the week of the next Monday.
        /// </summary>
        private bool IsOnPreviousWeek(string yearWeek, out string nextMondayYearWeek)
        {
            // GetNextWeekday returns today itself when today is Monday.
            DateTime nextMonday = GetNextWeekday(DateTime.Today, DayOfWeek.Monday);
            nextMondayYearWeek = GetWeek(nextMonday);
            
            DateTime weekStartDate = GetFirstDayOfIso8601Week(yearWeek);
            DateTime nextMondayStartDate = GetFirstDayOfIso8601Week(nextMondayYearWeek);

            return weekStartDate > nextMondayStartDate;
        }

        private static DateTime GetFirstDayOfIso8601Week(string yearWeek)
        {
            // The key's first four characters are the year and the rest is the week number.
            int year = int.Parse(yearWeek.Substring(0, 4)), week = int.Parse(yearWeek.Substring(4));
            return GetFirstDayOfIso8601Week(year, week);
        }

        /// <summary>
        /// The first day of a ISO 8601 week.
        /// 4 January is always in the first week
        /// https://en.wikipedia.org/wiki/ISO_8601#Week_dates
        /// </summary>
        private static DateTime GetFirstDayOfIso8601Week(int year, int weekOfYear)
        {
            System.DateTime jan1 = new DateTime(year, 1, 1);
            // Offset from 1 January to that week's Thursday. It is negative only when 1 January is
            // a Friday or Saturday.
            int daysOffset = (int)DayOfWeek.Thursday - (int)jan1.DayOfWeek;

            // Get the date of the first Thursday
            DateTime firstThursday = jan1.AddDays(daysOffset);

            // Get the ISO 8601 week of the week with the first Thursday in it
            var cal = CultureInfo.CurrentCulture.Calendar;
            int firstWeek = cal.GetWeekOfYear(firstThursday, System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);

            // ISO 8601 weeks in previous year
            int correctedWeek = weekOfYear;
            // If that Thursday is in week 1, the count starts from it, so one week is subtracted.
            // For example, when 1 January is a Friday, the Thursday is 31 December of the prior
            // year and its week is not 1, so week 1 gives 31 December + 7 − 3 days = Monday 4
            // January.
            if (firstWeek == 1)
                correctedWeek -= 1;

            // Add weeks to the first Monday
            return firstThursday.AddDays(correctedWeek * 7).AddDays(-3);
        }

        private static DateTime GetNextWeekday(DateTime start, DayOfWeek day)
        {
            // Gives the days until the next given weekday, from 0 to 6. Wednesday to Monday gives
            // (1 − 3 + 7) % 7 = 5, and Monday to Monday gives 0.
            int daysToAdd = ((int)day - (int)start.DayOfWeek + 7) % 7;
            return start.AddDays(daysToAdd);
        }
        

        private static string GetWeek(string data)
        {
            DateTime date;
            // An unparsable string falls back to today's week rather than failing.
            if (DateTime.TryParse(data, out date))
                return GetWeek(date);
            else
                return GetWeek(DateTime.Today);
        }

        private static string GetWeek(DateTime date)
        {
            // The year part is the date's calendar year and the week is zero-padded to two digits,
            // so week 7 gives the year followed by 07.
            return string.Format("{0}{1:D2}", date.Year, GetWeekOfYearISO8601(date));
        }

        // https://blogs.msdn.microsoft.com/shawnste/2006/01/24/iso-8601-week-of-year-format-in-microsoft-net/
        // https://en.wikipedia.org/wiki/ISO_8601#Week_dates
        private static int GetWeekOfYearISO8601(DateTime time)
        {
            // If date is Monday, Tuesday or Wednesday use 
            // delimiter that is 3 days later
            var day = CultureInfo.InvariantCulture.Calendar.GetDayOfWeek(time);
            // After the shift, the .NET first-four-day rule gives the ISO week number, which it
            // can otherwise miss for early-week days near the turn of the year.
            if (day >= System.DayOfWeek.Monday && day <= System.DayOfWeek.Wednesday)
            {
                time = time.AddDays(3);
            }
            // Return the week of our adjusted day
            return CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(time, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
        }
    }
}
