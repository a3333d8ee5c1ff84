using App.Shipping.Support;
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.DataObjects;
using WeltaZo.Integration.Resources;

namespace MiretoUtilities
{
    /// <summary>
    /// The suffix is appended with no separator: "Bad zip" becomes "Bad zip(MIRETO)". Both
    /// constructors always use error number 903.
    /// </summary>
    internal class MiretoRuleException : WeltaZoRuleException
    {
        public MiretoRuleException(string errorMessage)
            : base(errorMessage + "(MIRETO)", ERROR_NUMBER)
        {
        }
        public MiretoRuleException(string errorMessage, Exception innerException)
            : base(errorMessage + "(MIRETO)", ERROR_NUMBER, innerException)
        {
        }

        private static int ERROR_NUMBER = 903;
    }

    /// <summary>
    /// Static parsing helpers; on bad input they return null or zero instead of throwing.
    /// </summary>
    internal sealed class ValueParser
    {
        static ValueParser() { }
        private ValueParser() { }
        
        /// <summary>
        /// Attempts to convert a list of string to a Nullable dateTime.
        /// </summary>
        /// <param name="values">Dates another strings.</param>
        /// <returns>Nullable dateTime.</returns>
        public static DateTime? ParseFirstDate(params string[] values)
        {
            // A null or empty array gives null. Entries are tried in order and the first parseable
            // one wins, so ParseFirstDate(null, "x", s) returns the parse of s.
            if (values == null || values.Length == 0)
                return null;

            foreach (var val in values)
            {
                DateTime? result = ParseDate(val);
                if (result.HasValue)
                    return result;
            }
            return null;
        }

        /// <summary>
        /// Atttempts to convert a string to a Nullable dateTime.
        /// </summary>
        /// <param name="value">The date as a  string.</param>
        /// <returns></returns>
        public static DateTime? ParseDate(string value)
        {
            DateTime val;
            // Only the first 19 characters are parsed, the length of "yyyy-MM-ddTHH:mm:ss", so
            // fractional seconds and any offset are dropped before parsing. Parsing uses the
            // current culture.
            if (!string.IsNullOrEmpty(value) && DateTime.TryParse(new string(value.Take(19).ToArray()), out val))
                return val;
            else
                return null;
        }

        /// <summary>
        /// Attempts to convert a string into a decimal formatted as a string.
        /// </summary>
        /// <param name="value">A monetary value.</param>
        /// <returns>A decimal formatted as a string.</returns>
        public static string FormatAmount(string value)
        {
            decimal result;
            // Uses the current culture and accepts a currency symbol and group separators. With
            // en-US, "$1,234.5" gives "1234.50". Null or unparsable input gives "0.00".
            if (decimal.TryParse(value, System.Globalization.NumberStyles.Number | System.Globalization.NumberStyles.AllowCurrencySymbol, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out result))
            {
                return result.ToString("0.00");
            }
            else
            {
                return decimal.Zero.ToString("0.00");
            }
        }

        /// <summary>
        /// Attempts to convert a string into a decimal.
        /// </summary>
        /// <param name="value">The string to convert.</param>
        /// <returns>A decimal.</returns>
        public static double ParseToDouble(string value)
        {
            // A failed parse returns 0, the same result as a real zero amount.
            decimal result;
            if (decimal.TryParse(value, System.Globalization.NumberStyles.Number | System.Globalization.NumberStyles.AllowCurrencySymbol, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out result))
            {
                return decimal.ToDouble(result);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns 2 when the distance given in meters exceeds 5 miles, otherwise 1.
        /// </summary>
        /// <param name="meters"></param>
        /// <returns></returns>
        public static int GetRateZone(double meters)
        {
            // 1609 meters is treated as a mile. Convert.ToInt32 rounds half to even, so 8851 m
            // (about 5.50 miles) rounds to 6 and gives zone 2, while 8800 m (about 5.47 miles)
            // rounds to 5 and gives zone 1. Values beyond the Int32 range throw OverflowException.
            return (Convert.ToInt32(meters / 1609.0) > 5) ? 2 : 1;
        }

        /// <summary>
        /// Trims a zip code to 5 characters (if it exceeds 5 chars).
        /// </summary>
        /// <param name="zipCode"></param>
        /// <returns></returns>
        public static string GetZipPrefix(string zipCode)
        {
            // Null becomes "". "12345-6789" becomes "12345"; shorter values are returned
            // unchanged.
            string zipCodeFormatted = (zipCode ?? string.Empty);
            if (zipCodeFormatted.Length > 5)
                zipCodeFormatted = zipCodeFormatted.Substring(0, 5);
            return zipCodeFormatted;
        }
    }

    /// <summary>
    /// Each getter reads AppSettings on every access; nothing is cached in this class.
    /// </summary>
    internal sealed class MiretoSettings
    {
        static MiretoSettings() { }
        private MiretoSettings() { }

        /// <summary>
        /// The amount of time to wait before setting the "Unable to obtain carrier provided tracking number" message. Default is 4 attempts.
        /// </summary>
        public static int StatusRetryAttempts
        {
            get
            {
                var _ziplineStatusRetryAttempts = System.Configuration.ConfigurationManager.AppSettings["MiretoZiplineStatusRetryAttempts"];
                // A missing or non-integer value gives 4. Anything else is clamped to 1..9, so 0
                // becomes 1 and 15 becomes 9.
                if (string.IsNullOrEmpty(_ziplineStatusRetryAttempts) || !int.TryParse(_ziplineStatusRetryAttempts, out int result))
                {
                    return DefaultRetryAttempts;
                }

                if (result < MinRetryAttempts)
                    return MinRetryAttempts;
                else if (result > MaxRetryAttempts)
                    return MaxRetryAttempts;

                return result;
            }
        }

        /// <summary>
        /// The amount of miliseconds (default 500 miliseconds) to wait between checking for the carrier provided tracking number.
        /// </summary>
        public static int StatusDelay
        {
            get
            {
                var _ziplineStatusDelay = System.Configuration.ConfigurationManager.AppSettings["MiretoZiplineStatusDelay"];
                // There is no range check, so zero or negative values are returned as configured.
                if (string.IsNullOrEmpty(_ziplineStatusDelay) || !int.TryParse(_ziplineStatusDelay, out int result))
                {
                    return DefaultRetryDelayMillisecond;
                }

                return result;
            }
        }

        /// <summary>
        /// If true, server side will process carrier request only. The client is expected to handle retrieving the zipline creation. Default is false.
        /// </summary>
        public static bool CreateOrderOnly
        {
            get
            {
                var _ziplineCreateOrderOnly = System.Configuration.ConfigurationManager.AppSettings["MiretoZiplineCreateOrderOnly"];
                // bool.TryParse accepts only "true" or "false" (any case); values like "1" or
                // "yes" give false.
                if (string.IsNullOrEmpty(_ziplineCreateOrderOnly) || !bool.TryParse(_ziplineCreateOrderOnly, out bool result))
                {
                    return false;
                }

                return result;
            }
        }

        /// <summary>
        /// The Mireto request time-out in milliseconds. Default is 1 minute.
        /// </summary>
        public static int RequestTimeout
        {
            get
            {
                var miretoRequestTimeout = System.Configuration.ConfigurationManager.AppSettings["MiretoRequestTimeout"];
                // The default of 60000 ms is one minute. Configured values are not range-checked.
                if (string.IsNullOrEmpty(miretoRequestTimeout) || !int.TryParse(miretoRequestTimeout, out int result))
                {
                    return DefaultMiretoRequestTimeout;
                }

                return result;
            }
        }

        /// <summary>
        /// The maximum amount in milliseconds that a request can process before logging a time slow request to the "TT" log.
        /// </summary>
        public static int TimeTakenLogThreshold
        {
            get
            { 
                var miretoTimeTakenLogThreshold = ConfigurationManager.AppSettings["MiretoTimeTakenLogThreshold"];
                // The default is 0, and configured values are not range-checked.
                if (string.IsNullOrEmpty(miretoTimeTakenLogThreshold) || !int.TryParse(miretoTimeTakenLogThreshold, out int result))
                {
                    return DefaultMiretoTimeTakenLogThreshold;
                }

                return result;
            }
        }

        private const int DefaultRetryAttempts = 4;
        private const int MinRetryAttempts = 1;
        private const int MaxRetryAttempts = 9;
        private const int DefaultRetryDelayMillisecond = 500;

        // in milliseconds
        private const int DefaultMiretoRequestTimeout = 60000;
        private const int DefaultMiretoTimeTakenLogThreshold = 0;
    }
    /// <summary>
    /// Appends lines to a log file whose name changes with the configured interval, so output rolls
    /// over to a new file per period.
    /// </summary>
    internal class MiretoTimeTakenLogger
    {
        #region private
        
        public enum LogFileInterval
        {
            /// <summary>
            /// Log files created per quarter hour (15 minutes past).
            /// </summary>
            QuarterHour,
            /// <summary>
            /// Log files created per half hour.
            /// </summary>
            HalfHour,
            /// <summary>
            /// Log files created per hour.
            /// </summary>
            Hour,
            /// <summary>
            /// Log files created per day.
            /// </summary>
            Day,
            /// <summary>
            /// Log files created per week.
            /// </summary>
            Week,
            /// <summary>
            /// Log files created per month.
            /// </summary>
            Month,
            /// <summary>
            /// Log files created per year.
            /// </summary>
            Year
        }

        /// <summary>
        /// Returns the desired intervals for which to create mireto time-taken log files.
        /// </summary>
        private static LogFileInterval LogFileIntervalMiretoTimeTaken
        {
            get
            {
                // A missing setting gives Week, while a present value is parsed with Day passed as
                // the fallback, so the two cases can differ.
                var miretoTimeTakenLogFileInterval = ConfigurationManager.AppSettings["MiretoTimeTakenLogFileInterval"];
                if (!string.IsNullOrEmpty(miretoTimeTakenLogFileInterval))
                {
                    return ShipmentHelpers.ParseEnum(miretoTimeTakenLogFileInterval, LogFileInterval.Day);
                }

                return LogFileInterval.Week;
            }
        }

        private static string DailyLogFileName
        {
            get
            {
                // The interval is re-read on every call, so changing the setting switches files on
                // the next write.
                switch (LogFileIntervalMiretoTimeTaken)
                {
                    case LogFileInterval.QuarterHour:
                        DateTime idealMin = ShipmentHelpers.gj(DateTime.Now, TimeSpan.FromMinutes(15));
                        return "MiretoTimeTaken." + idealMin.ToString("yyyyMMdd-HH_mm") + ".txt";

                    case LogFileInterval.HalfHour:
                        DateTime idealHalf = ShipmentHelpers.gj(DateTime.Now, TimeSpan.FromMinutes(30));
                        return "MiretoTimeTaken." + idealHalf.ToString("yyyyMMdd-HH_mm") + ".txt";

                    case LogFileInterval.Hour:
                        return "MiretoTimeTaken." + DateTime.Now.ToString("yyyyMMdd-HH") + ".txt";

                    case LogFileInterval.Day:
                        return "MiretoTimeTaken." + DateTime.Today.ToString("yyyyMMdd") + ".txt";

                    case LogFileInterval.Week:
                        // The name is the calendar year of today plus a two-digit week, so week 3
                        // gives "MiretoTimeTaken.yyyy03.txt".
                        return "MiretoTimeTaken." + DateTime.Today.ToString("yyyy") + GetIso8601WeekOfYear(DateTime.Today).ToString().PadLeft(2, '0') + ".txt";

                    case LogFileInterval.Month:
                        return "MiretoTimeTaken." + DateTime.Today.ToString("yyyyMM") + ".txt";

                    case LogFileInterval.Year:
                        return "MiretoTimeTaken." + DateTime.Today.ToString("yyyy") + ".txt";

                    default:
                        return "MiretoTimeTaken." + DateTime.Today.ToString("yyyy") + GetIso8601WeekOfYear(DateTime.Today).ToString().PadLeft(2, '0') + ".txt";
                }                
            }
        }

        /// <summary>
        /// Week number counted with Monday as the first day, using the week's Thursday. If Jan 1 is
        /// a Friday, it moves back to Dec 31, whose DayOfYear is 365 or 366, giving (364 or 365) /
        /// 7 + 1 = 53. If Jan 7 is then a Thursday, it stays put and gives 6 / 7 + 1 = 1.
        /// </summary>
        private static int GetIso8601WeekOfYear(DateTime time)
        {
            // Index of the day within a week starting on Monday, Sunday being the last day.
            int dayIndex = (int)time.DayOfWeek - 1;
            // DayOfWeek.Sunday is 0, so -1 maps to 6, the last day of the week.
            if (dayIndex < 0)
                dayIndex = 6;

            // Move to the Thursday of the same week and return the week of that day
            return (time.AddDays(3 - dayIndex).DayOfYear - 1) / 7 + 1;
        }
        #endregion

        public static void WriteLogMessage(string message)
        {
            // Log MiretoTimeTaken logs to the root application folder under "Log\MIRETO\TT"
            string baseDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log\\MIRETO\\TT");
            // The folder sits under the application base directory and is created on first use.
            if (!Directory.Exists(baseDir))
                Directory.CreateDirectory(baseDir);

            string logFileName = Path.Combine(baseDir, DailyLogFileName);

            // lock based on the file name so that operation is atomic
            lock (String.Intern(logFileName))
            {
                // FileMode.Append creates the file if missing. FileShare.ReadWrite lets other
                // readers and writers keep it open, and the lock only serializes writers within
                // this process.
                using (var fs = new FileStream(logFileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                {
                    using (var logWriter = new StreamWriter(fs))
                    {
                        // Each call opens and disposes the writer, so every line is flushed before
                        // the lock is released.
                        logWriter.WriteLine(message);
                    }
                }
            }
        }
    }
}
