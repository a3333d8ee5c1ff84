/*
 * Appends timing lines to text files in a fixed folder below the application base directory. A new
 * file starts for each time interval, which is read from the FwsTimeTakenLogFileInterval app
 * setting. Because the current interval is part of the file name, all lines written within one
 * interval go to the same file.
 */
using System;
using System.Configuration;
using System.IO;
using App.Shipping.Support;

namespace App.Fws.Logging {
    internal class TimeTakenLogger {
        /// <summary>
        /// A missing or empty setting gives Week; any other value goes to
        /// ShipmentHelpers.ParseEnum, with Day as the fallback argument.
        /// </summary>
        static LogFileInterval LogInterval {
            get {
                string confValue = ConfigurationManager.AppSettings["FwsTimeTakenLogFileInterval"];
                return !string.IsNullOrEmpty(confValue) ? ShipmentHelpers.ParseEnum<LogFileInterval>(confValue, LogFileInterval.Day) : LogFileInterval.Week;
            }
        }

        /// <summary>
        /// Quarter-hour and half-hour names pass the interval length to ShipmentHelpers.gj and
        /// format the result down to minutes. The other intervals format the current date directly;
        /// Week uses the year plus a two-digit week, so week 7 gives '07'.
        /// </summary>
        static string LogFileName {
            get {
                switch (LogInterval) {
                    case LogFileInterval.QuarterHour:
                        var date15MinIntervalTime = ShipmentHelpers.gj(DateTime.Now, TimeSpan.FromMinutes(15));
                        return $"FwsTimeTaken.{date15MinIntervalTime.ToString("yyyyMMdd-HH_mm")}.txt";

                    case LogFileInterval.HalfHour:
                        var date30MinIntervalTime = ShipmentHelpers.gj(DateTime.Now, TimeSpan.FromMinutes(30));
                        return $"FwsTimeTaken.{date30MinIntervalTime.ToString("yyyyMMdd-HH_mm")}.txt";

                    case LogFileInterval.Hour:
                        return "FwsTimeTaken." + DateTime.Now.ToString("yyyyMMdd-HH") + ".txt";

                    case LogFileInterval.Day:
                        return "FwsTimeTaken." + DateTime.Today.ToString("yyyyMMdd") + ".txt";

                    case LogFileInterval.Week:
                        return "FwsTimeTaken." + DateTime.Today.ToString("yyyy") + WeekOfYear(DateTime.Today).ToString().PadLeft(2, '0') + ".txt";

                    case LogFileInterval.Month:
                        return "FwsTimeTaken." + DateTime.Today.ToString("yyyyMM") + ".txt";

                    case LogFileInterval.Year:
                        return "FwsTimeTaken." + DateTime.Today.ToString("yyyy") + ".txt";

                    default:
                        return "FwsTimeTaken." + DateTime.Today.ToString("yyyy") + WeekOfYear(DateTime.Today).ToString().PadLeft(2, '0') + ".txt";
                }
            }
        }

        /// <summary>
        /// Moves the date to the Thursday of its Monday-based week, with Sunday counted as day 6,
        /// and numbers the week from that Thursday's day of the year: a Thursday on day 10 gives
        /// (10-1)/7+1 = 2. Near New Year the Thursday can fall in the previous year, giving 52 or
        /// 53.
        /// </summary>
        static int WeekOfYear(DateTime dt) {
            int shift = (int)dt.DayOfWeek - (int)DayOfWeek.Monday;
            if (shift < 0)
                shift = 6;

            return (dt.AddDays(3 - shift).DayOfYear - 1) / 7 + 1;
        }

        public static void WriteLogLine(string message) {
            string logPath = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, @"Log\FWS\TT");
            if (!Directory.Exists(logPath))
                Directory.CreateDirectory(logPath);

            string filePath = Path.Combine(logPath, LogFileName);
            // Locks on the interned path so that writers to the same file in this process take
            // turns; Append creates the file if it is missing.
            lock (string.Intern(filePath)) {
                using (FileStream fileStream = new FileStream(filePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite)) {
                    using (StreamWriter sw = new StreamWriter(fileStream)) {
                        sw.WriteLine(message);
                    }
                }
            }
        }

        public enum LogFileInterval {
            QuarterHour = 0,
            HalfHour = 1,
            Hour = 2,
            Day = 3,
            Week = 4,
            Month = 5,
            Year = 6
        }
    }
}
