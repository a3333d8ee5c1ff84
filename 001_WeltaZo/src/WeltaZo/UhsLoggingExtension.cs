/*
 * Appends lines to a time-taken log in Log\UHS\TT under the application base directory and starts
 * a new file for each configured interval. LogTimeTakenFile ensures the folder exists and gets the
 * current file name from TimeTakenLogFileName. That property reads TimeTakenLogFileInterval, which
 * reads the app setting on every call. The message is then appended under a lock keyed on the full
 * path. The interval is not cached, so a changed setting applies from the next message onward.
 */
using System;
using System.IO;
using System.Configuration;
using WeltaZo.Core;
using App.Shipping.Support;

namespace WeltaZo
{
    //UPG5678032 - Start - Tracking Log
    /// <summary>
    /// UHS Logging
    /// </summary>
    internal class UhsLoggingExtension
    {
        /// <summary>
        /// UHS Tracking Log File Interval
        /// </summary>
        private static LogFileInterval TimeTakenLogFileInterval
        {
            get
            {
                // A missing or empty setting gives Week. A set value is parsed by name through
                // ShipmentHelpers.ParseEnum, with LogFileInterval.Day passed as its default.
                string appSettingValue = ConfigurationManager.AppSettings["UhsTimeTakenLogFileInterval"];
                if (!string.IsNullOrEmpty(appSettingValue))
                {
                    return ShipmentHelpers.ParseEnum<LogFileInterval>(appSettingValue, LogFileInterval.Day);
                }
                else
                {
                    return LogFileInterval.Week;
                }
            }
        }

        /// <summary>
        /// UHS Tracking Log FileName
        /// </summary>
        private static string TimeTakenLogFileName
        {
            get
            {
                switch (TimeTakenLogFileInterval)
                {
                    case LogFileInterval.QuarterHour:
                        DateTime quarterHourDateTime = ShipmentHelpers.gj(DateTime.Now, TimeSpan.FromMinutes(15));
                        // The HH_mm format keeps the minutes, so each quarter-hour or half-hour
                        // file gets its own name.
                        return "UhsTimeTaken." + quarterHourDateTime.ToString("yyyyMMdd-HH_mm") + ".txt";
                    case LogFileInterval.HalfHour:
                        DateTime halfHourDateTime = ShipmentHelpers.gj(DateTime.Now, TimeSpan.FromMinutes(30));
                        return "UhsTimeTaken." + halfHourDateTime.ToString("yyyyMMdd-HH_mm") + ".txt";
                    case LogFileInterval.Hour:
                        return "UhsTimeTaken." + DateTime.Now.ToString("yyyyMMdd-HH") + ".txt";
                    case LogFileInterval.Day:
                        return "UhsTimeTaken." + DateTime.Today.ToString("yyyyMMdd") + ".txt";
                    case LogFileInterval.Week:
                        // Weekly files are named with the four-digit year and a two-digit ISO
                        // week, so week 5 becomes UhsTimeTaken.<year>05.txt.
                        return "UhsTimeTaken." + DateTime.Today.ToString("yyyy") + GetIsoWeekOfYear(DateTime.Today).ToString().PadLeft(2, '0') + ".txt";
                    case LogFileInterval.Month:
                        return "UhsTimeTaken." + DateTime.Today.ToString("yyyyMM") + ".txt";
                    case LogFileInterval.Year:
                        return "UhsTimeTaken." + DateTime.Today.ToString("yyyy") + ".txt";
                    default:
                        // Enum values outside the listed cases fall back to the weekly name.
                        return "UhsTimeTaken." + DateTime.Today.ToString("yyyy") + GetIsoWeekOfYear(DateTime.Today).ToString().PadLeft(2, '0') + ".txt";
                }
            }
        }

        /// <summary>
        /// Computes the ISO 8601 week number. DayOfWeek is shifted so that Monday is 0 and Sunday
        /// is 6, and the date is moved to the Thursday of that Monday-based week. The week is that
        /// Thursday's day of year minus one, divided by 7, plus one. For a Sunday, first becomes 6,
        /// so AddDays(-3) lands on the preceding Thursday. A Thursday on day of year 8 gives (7 /
        /// 7) + 1 = 2.
        /// </summary>
        private static int GetIsoWeekOfYear(DateTime dt)
        {
            int first = (int)dt.DayOfWeek;
            if ((first -= 1) < 0)
            {
                first = 6;
            }
            return ((dt.AddDays(3 - first).DayOfYear - 1) / 7) + 1;
        }

        /// <summary>
        /// Log UHS Tracking Log
        /// </summary>
        /// <param name="message">Message for logging</param>
        public static void LogTimeTakenFile(string message)
        {
            // verify the sub folder exists first
            string trackingLogFileFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Log\UHS\TT");
            // Created on demand, so the first message written after the folder is missing still
            // succeeds.
            if (!System.IO.Directory.Exists(trackingLogFileFolder))
            {
                System.IO.Directory.CreateDirectory(trackingLogFileFolder);
            }
            string trackingLogFileName = Path.Combine(trackingLogFileFolder, TimeTakenLogFileName);
            // Interning makes every caller with the same path lock the same string object. Writes
            // to one file from threads in this process therefore run one at a time, while writes
            // to different files do not block each other.
            lock (string.Intern(trackingLogFileName))
            {
                // Append creates the file if it does not exist. FileShare.ReadWrite lets other
                // readers and writers keep the file open while this line is written.
                using (FileStream fileStream = new FileStream(trackingLogFileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                {
                    using (StreamWriter streamWriter = new StreamWriter(fileStream))
                    {
                        streamWriter.WriteLine(message);
                    }
                }
            }
        }

        /// <summary>
        /// Interval covered by one log file
        /// </summary>
        public enum LogFileInterval
        {
            QuarterHour = 0,
            HalfHour = 1,
            Hour = 2,
            Day = 3,
            Week = 4,
            Month = 5,
            Year = 6,
        }
    }
    //UPG5678032 - End - Tracking Log
}
