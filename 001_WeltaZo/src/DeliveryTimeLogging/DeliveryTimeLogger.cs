/*
 * Builds a log file name from the current clock and appends each message as one line to that file
 * under the application's base directory. WriteLog is the only public entry point. It makes sure
 * the Log\Dlv\TT folder exists and asks LogFileName for the current name. It then appends while
 * holding a lock keyed on the full path. Interval is fixed to Week, so names are the year plus a
 * two-digit week, and a new file starts each week.
 */
using System;
using System.IO;
using App.Shipping.Support;

namespace DeliveryTimeLogging
{
    internal class DeliveryTimeLogger
    {
        /// <summary>
        /// LogFileName switches on this value, so returning Week means only the Week branch is
        /// taken.
        /// </summary>
        private static LogFileInterval Interval
        {
            get
            {
                return LogFileInterval.Week;
            }
        }

        private static string LogFileName
        {
            get
            {
                switch (Interval)
                {
                    case LogFileInterval.QuarterHour:
                    {
                        var dt = ShipmentHelpers.gj(DateTime.Now, TimeSpan.FromMinutes(15));
                        return string.Format("DlvTimeTaken.{0}.txt", dt.ToString("yyyyMMdd-HH_mm"));
                    }
                    case LogFileInterval.HalfHour:
                    {
                        var dt = ShipmentHelpers.gj(DateTime.Now, TimeSpan.FromMinutes(30));
                        return string.Format("DlvTimeTaken.{0}.txt", dt.ToString("yyyyMMdd-HH_mm"));
                    }
                    case LogFileInterval.Hour:
                        return string.Format("DlvTimeTaken.{0}.txt", DateTime.Now.ToString("yyyyMMdd-HH"));
                    case LogFileInterval.Day:
                        return string.Format("DlvTimeTaken.{0}.txt", DateTime.Today.ToString("yyyyMMdd"));
                    case LogFileInterval.Week:
                        // The week number is padded to two digits so the names sort in order, e.g.
                        // week 5 gives a name ending in 05.txt after the four-digit year.
                        return string.Format("DlvTimeTaken.{0}{1}.txt", DateTime.Today.ToString("yyyy"), 
                            GetISO8601WeekOfYear(DateTime.Today).ToString().PadLeft(2, '0'));
                    case LogFileInterval.Month:
                        return string.Format("DlvTimeTaken.{0}.txt", DateTime.Today.ToString("yyyyMM"));
                    case LogFileInterval.Year:
                        return string.Format("DlvTimeTaken.{0}.txt", DateTime.Today.ToString("yyyy"));
                    default:
                        return string.Format("DlvTimeTaken.{0}{1}.txt", DateTime.Today.ToString("yyyy"), 
                            GetISO8601WeekOfYear(DateTime.Today).ToString().PadLeft(2, '0'));
                }
            }
        }

        private static int GetISO8601WeekOfYear(DateTime dt)
        {
            // DayOfWeek counts Sunday as 0. Subtracting one makes Monday 0 and wraps Sunday to 6,
            // so a week runs from Monday to Sunday.
            var day = (int)dt.DayOfWeek;

            if ((day = day - 1) < 0)
            {
                day = 6;
            }

            // Moving to the Thursday of the same week and using its day of year gives the week
            // number, e.g. a Thursday on day 10 yields (10 - 1) / 7 + 1 = 2.
            return ((dt.AddDays(3 - day).DayOfYear - 1) / 7) + 1;
        }

        public static void WriteLog(string message)
        {
            var dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log\\Dlv\\TT");

            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            var path = Path.Combine(dir, LogFileName);

            // Interning makes equal path strings the same object, so writers in this process that
            // target one file share one lock and their lines do not interleave.
            lock (string.Intern(path))
            {
                // Append creates the file if it is absent and writes at its end. ReadWrite sharing
                // lets other handles keep reading or writing the file while it is open here.
                using (var store = new FileStream(path, FileMode.Append,
                    FileAccess.Write, FileShare.ReadWrite))
                using (var w = new StreamWriter(store))
                {
                    w.WriteLine(message);
                }
            }
        }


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
}
