/*
 * Appends timing entries to text files under Log\Lso\TT beside the application, moving to a new
 * file name for each period. The period comes from the LsoTimeTakenLogFileInterval app setting,
 * which is read on every write. FileName maps the current time to a name, and WriteEntry locks per
 * file.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using App.Shipping.Support;

namespace LsoServiceSupport
{
    class TimingLog
    {
        /// <summary>
        /// An unset or empty setting gives Week; otherwise ShipmentHelpers.ParseEnum receives the
        /// text, with Day as its second argument.
        /// </summary>
        private static LogFileInterval Interval
        {
            get
            {
                var configuredInterval = ConfigurationManager.AppSettings["LsoTimeTakenLogFileInterval"];
                if (!string.IsNullOrEmpty(configuredInterval))
                {
                    return ShipmentHelpers.ParseEnum(configuredInterval, LogFileInterval.Day);
                }
                return LogFileInterval.Week;
            }
        }

        /// <summary>
        /// Re-evaluated on each access, so the moment of the write fixes the period. A Week name
        /// pads the week number, so week 7 adds 07 after the year.
        /// </summary>
        private static string FileName
        {
            get
            {
                switch (Interval)
                {
                    case LogFileInterval.QuarterHour:
                        var quarter = ShipmentHelpers.gj(DateTime.Now, TimeSpan.FromMinutes(15));
                        return "LsoTimeTaken." + quarter.ToString("yyyyMMdd-HH_mm") + ".txt";
                    case LogFileInterval.HalfHour:
                        var half = ShipmentHelpers.gj(DateTime.Now, TimeSpan.FromMinutes(30));
                        return "LsoTimeTaken." + half.ToString("yyyyMMdd-HH_mm") + ".txt";
                    case LogFileInterval.Hour:
                        return "LsoTimeTaken." + DateTime.Now.ToString("yyyyMMdd-HH") + ".txt";
                    case LogFileInterval.Day:
                        return "LsoTimeTaken." + DateTime.Today.ToString("yyyyMMdd") + ".txt";
                    case LogFileInterval.Week:
                        return "LsoTimeTaken." + DateTime.Today.ToString("yyyy") + GetWeekNumber(DateTime.Today).ToString().PadLeft(2, '0') + ".txt";
                    case LogFileInterval.Month:
                        return "LsoTimeTaken." + DateTime.Today.ToString("yyyyMM") + ".txt";
                    case LogFileInterval.Year:
                        return "LsoTimeTaken." + DateTime.Today.ToString("yyyy") + ".txt";
                    default:
                        return "LsoTimeTaken." + DateTime.Today.ToString("yyyy") + GetWeekNumber(DateTime.Today).ToString().PadLeft(2, '0') + ".txt";
                }
            }
        }

        /// <summary>
        /// Moves to the Thursday of the date's Monday-based week and counts weeks by that
        /// Thursday's day of year. For example, a Wednesday moves one day ahead, and a Thursday at
        /// day 10 gives (10 - 1) / 7 + 1 = 2.
        /// </summary>
        private static int GetWeekNumber(DateTime dt)
        {
            // Rules are, starting day of week is Monday, first week of year is the first week with a Thursday in it
            var dayOfWeek = (int)dt.DayOfWeek;
            // DayOfWeek gives Sunday as 0, so subtracting one leaves it at -1, which is reset to
            // 6; Monday becomes 0.
            if ((dayOfWeek = dayOfWeek - 1) < 0) dayOfWeek = 6;
            return (dt.AddDays(3 - dayOfWeek).DayOfYear - 1) / 7 + 1;
        }

        public enum LogFileInterval
        {
            QuarterHour,
            HalfHour,
            Hour,
            Day,
            Week,
            Month,
            Year
        }

        public static void WriteEntry(string message)
        {
            string directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log\\Lso\\TT");
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);
            var path = Path.Combine(directory, FileName);
            // Interning gives equal paths the same string object, so writers that build the path
            // separately share one lock, and their lines in one file don't interleave within this
            // process.
            lock (string.Intern(path))
            {
                using (var fs = new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                {
                    using (var sw = new StreamWriter(fs))
                    {
                        sw.WriteLine(message);
                    }
                }
            }
        }
    }
}
